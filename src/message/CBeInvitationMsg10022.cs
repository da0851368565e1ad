/*
 * Contract with one optional string, code, sent as tag 1 length-delimited UTF-8.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBeInvitationMsg10022")]
  public partial class CBeInvitationMsg10022 : global::ProtoBuf.IExtensible
  {
    public CBeInvitationMsg10022() {}
    
    /// <summary>
    /// Left at the default empty string, the field is omitted and the message serializes to zero
    /// bytes; a reader that finds no tag 1 also gets an empty string.
    /// </summary>
    private string _code = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code
    {
      get { return _code; }
      set { _code = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares a protobuf-net contract holding just one optional string, otherCode, in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseOtherReturnCodeMsg20047")]
  public partial class CUseOtherReturnCodeMsg20047 : global::ProtoBuf.IExtensible
  {
    public CUseOtherReturnCodeMsg20047() {}
    
    /// <summary>
    /// An empty or null otherCode is not serialized, so the message can encode to zero bytes;
    /// decoding that leaves the field at "".
    /// </summary>
    private string _otherCode = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"otherCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string otherCode
    {
      get { return _otherCode; }
      set { _otherCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries one optional string, msg, as field 1 in length-delimited UTF-8 form.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTeamInviteMsg430")]
  public partial class CTeamInviteMsg430 : global::ProtoBuf.IExtensible
  {
    public CTeamInviteMsg430() {}
    
    /// <summary>
    /// Starts empty, and DefaultValue marks empty as the default, so an unset msg is left out when
    /// writing; msg = "hi" is written as 0x0A 0x02 0x68 0x69.
    /// </summary>
    private string _msg = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

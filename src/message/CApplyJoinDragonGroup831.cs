/*
 * Contract carrying one optional string, groupId, as tag 1 length-delimited.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplyJoinDragonGroup831")]
  public partial class CApplyJoinDragonGroup831 : global::ProtoBuf.IExtensible
  {
    public CApplyJoinDragonGroup831() {}
    
    /// <summary>
    /// Starts at the declared default, so a message without tag 1 reads back as an empty string,
    /// and an empty value is not written at all; "abc" encodes as 0A 03 61 62 63.
    /// </summary>
    private string _groupId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

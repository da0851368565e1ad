/*
 * Protobuf-net contract with an optional string helpMsgInfo at tag 1 and a required int32 index at
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAdvenTureForHelp1019")]
  public partial class CAdvenTureForHelp1019 : global::ProtoBuf.IExtensible
  {
    public CAdvenTureForHelp1019() {}
    
    /// <summary>
    /// helpMsgInfo starts at its DefaultValue, so it is written only after being set to some other
    /// string; a receiver reading no tag 1 keeps the default.
    /// </summary>
    private string _helpMsgInfo = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"helpMsgInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string helpMsgInfo
    {
      get { return _helpMsgInfo; }
      set { _helpMsgInfo = value; }
    }
    /// <summary>
    /// index is always written, even when 0.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

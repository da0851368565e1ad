/*
 * Protobuf-net contract with two required fields, a flag isBattleLeave under tag 1 and an integer
 * roleId under tag 2, both set by the caller before sending.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestEnterSceneMsg14")]
  public partial class CRequestEnterSceneMsg14 : global::ProtoBuf.IExtensible
  {
    public CRequestEnterSceneMsg14() {}
    
    private bool _isBattleLeave;
    /// <summary>
    /// The bool goes out as a varint of 0 or 1, and because the field is required, false is still
    /// written rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isBattleLeave", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isBattleLeave
    {
      get { return _isBattleLeave; }
      set { _isBattleLeave = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Describes one pet card as a protobuf-net message. fuseLevel, level, modelId and reBornNum are
 * required integers, isLeader is a required flag, and petId is an optional string on tag 5. Tags 1
 * to 6 follow the alphabetical order of the wire names, which is why the optional field sits
 * between required ones.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GhostPetVisitCardInfo")]
  public partial class GhostPetVisitCardInfo : global::ProtoBuf.IExtensible
  {
    public GhostPetVisitCardInfo() {}
    
    private int _fuseLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fuseLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fuseLevel
    {
      get { return _fuseLevel; }
      set { _fuseLevel = value; }
    }
    private bool _isLeader;
    /// <summary>
    /// isLeader is required, so false is still written as a one-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isLeader
    {
      get { return _isLeader; }
      set { _isLeader = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// An empty id is skipped on write because it equals the declared default. A reader that sees
    /// no tag 5 keeps the "" initializer, so "" stands for both unset and empty.
    /// </summary>
    private string _petId = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _reBornNum;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"reBornNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reBornNum
    {
      get { return _reBornNum; }
      set { _reBornNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries a required bool canEnter alongside two required integers, worldId and worldType. All
 * three are always serialized.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STeamLeaderEnterMapMsg696")]
  public partial class STeamLeaderEnterMapMsg696 : global::ProtoBuf.IExtensible
  {
    public STeamLeaderEnterMapMsg696() {}
    
    private bool _canEnter;
    /// <summary>
    /// Encoded as varint 0 or 1. It is written even when false, because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool canEnter
    {
      get { return _canEnter; }
      set { _canEnter = value; }
    }
    private int _worldId;
    /// <summary>
    /// worldId and worldType are independent integers. Nothing in this class checks them against
    /// canEnter or against each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    private int _worldType;
    /// <summary>
    /// Tag 3 follows worldId's tag 2. Swapping either tag would make the two values trade places
    /// when the peer reads the message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"worldType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldType
    {
      get { return _worldType; }
      set { _worldType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

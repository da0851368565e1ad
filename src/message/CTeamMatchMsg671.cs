/*
 * Three required integers make up this protobuf-net message: difficulty (1), state (2) and
 * targetId (3). Each is varint-encoded and always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTeamMatchMsg671")]
  public partial class CTeamMatchMsg671 : global::ProtoBuf.IExtensible
  {
    public CTeamMatchMsg671() {}
    
    private int _difficulty;
    /// <summary>
    /// The tag byte is (1 &lt;&lt; 3) | 0 = 0x08; state and targetId get 0x10 and 0x18 the same
    /// way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _targetId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    /// <summary>
    /// Unknown fields from the sender survive a read-write cycle here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

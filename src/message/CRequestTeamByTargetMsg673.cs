/*
 * Protobuf-net request contract with a bool, autoMatch, as field 1, and two ints, difficulty and
 * targetId, as fields 2 and 3. All three are required, so each is written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestTeamByTargetMsg673")]
  public partial class CRequestTeamByTargetMsg673 : global::ProtoBuf.IExtensible
  {
    public CRequestTeamByTargetMsg673() {}
    
    private bool _autoMatch;
    /// <summary>
    /// DataFormat.Default encodes the bool as a one-byte varint, 0 or 1. Being required, false is
    /// still written rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"autoMatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool autoMatch
    {
      get { return _autoMatch; }
      set { _autoMatch = value; }
    }
    private int _difficulty;
    /// <summary>
    /// Varint-encoded and required, so difficulty 0 is sent explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    private int _targetId;
    /// <summary>
    /// Field 3 is required like the others; renumbering it would break peers that read this
    /// message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int targetId
    {
      get { return _targetId; }
      set { _targetId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

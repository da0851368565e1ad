/*
 * Defines a protobuf-net message of three required fields at tags 1, 2 and 3: a bool, autoMatch,
 * and two ints, difficulty and type.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeTeamTargetMsg82")]
  public partial class CChangeTeamTargetMsg82 : global::ProtoBuf.IExtensible
  {
    public CChangeTeamTargetMsg82() {}
    
    /// <summary>
    /// A bool is encoded as varint 0 or 1 under key byte 0x08, and because it is required, false is
    /// still sent as 08 00.
    /// </summary>
    private bool _autoMatch;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"autoMatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool autoMatch
    {
      get { return _autoMatch; }
      set { _autoMatch = value; }
    }
    private int _difficulty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difficulty
    {
      get { return _difficulty; }
      set { _difficulty = value; }
    }
    /// <summary>
    /// Tag 3 gives key byte 0x18; a negative type costs ten varint bytes.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Retains fields with unknown tags so they are written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Groups three required integers and one required float in a protobuf-net contract, with tags 1 to
 * 4 in declaration order. All four fields are marked required, so every one is emitted on each
 * write, and unknown tags are held in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossJoinFightInfoMsg1567")]
  public partial class SBigBossJoinFightInfoMsg1567 : global::ProtoBuf.IExtensible
  {
    public SBigBossJoinFightInfoMsg1567() {}
    
    private int _emboldenCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emboldenCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int emboldenCount
    {
      get { return _emboldenCount; }
      set { _emboldenCount = value; }
    }
    private int _hasTime;
    /// <summary>
    /// Tag numbers, not property names, identify fields on the wire. Renaming a property is
    /// therefore harmless, but renumbering a tag breaks readers of data written earlier.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hasTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hasTime
    {
      get { return _hasTime; }
      set { _hasTime = value; }
    }
    private float _hp;
    /// <summary>
    /// Uses a fixed four-byte encoding, unlike the varint integers around it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

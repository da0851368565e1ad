/*
 * Holds a boss's id, a float hp, a long lastRefreshTime, type and layer as five required
 * protobuf-net fields, tags 1 to 5. hp is the only fixed-width field; the others are varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleBossInfo")]
  public partial class RoleBossInfo : global::ProtoBuf.IExtensible
  {
    public RoleBossInfo() {}
    
    private int _bossId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    private float _hp;
    /// <summary>
    /// A float keeps about seven significant digits, so an hp of 123456789 reads back as 123456792;
    /// FixedSize makes the field always cost four bytes plus its key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    private long _lastRefreshTime;
    /// <summary>
    /// Stored as a varint long, so its byte count depends on its magnitude, and a negative value
    /// costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lastRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastRefreshTime
    {
      get { return _lastRefreshTime; }
      set { _lastRefreshTime = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _layer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"layer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int layer
    {
      get { return _layer; }
      set { _layer = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Holds a list of HieronBossInfo entries together with maxCount, mapId, hyperchannelTime,
 * havebuycount and challengeCount in a protobuf-net message. The boss list is repeated field 1 and
 * every other field is required; hyperchannelTime is the only 64-bit value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HieronInfo")]
  public partial class HieronInfo : global::ProtoBuf.IExtensible
  {
    public HieronInfo() {}
    
    /// <summary>
    /// boosInfo is spelled this way both on the wire and in code. The list is read-only, and
    /// decoding adds one new HieronBossInfo per tag-1 occurrence to whatever the instance already
    /// holds. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HieronBossInfo> _boosInfo = new global::System.Collections.Generic.List<HieronBossInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"boosInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HieronBossInfo> boosInfo
    {
      get { return _boosInfo; }
    }
  
    private int _maxCount;
    /// <summary>
    /// maxCount, havebuycount and challengeCount are independent required ints, and this class
    /// never checks one against another.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxCount
    {
      get { return _maxCount; }
      set { _maxCount = value; }
    }
    private int _mapId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mapId
    {
      get { return _mapId; }
      set { _mapId = value; }
    }
    private long _hyperchannelTime;
    /// <summary>
    /// This is a 64-bit varint, so negative values cost ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hyperchannelTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hyperchannelTime
    {
      get { return _hyperchannelTime; }
      set { _hyperchannelTime = value; }
    }
    private int _havebuycount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"havebuycount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int havebuycount
    {
      get { return _havebuycount; }
      set { _havebuycount = value; }
    }
    private int _challengeCount;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"challengeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int challengeCount
    {
      get { return _challengeCount; }
      set { _challengeCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

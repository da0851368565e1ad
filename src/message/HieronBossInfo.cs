/*
 * Describes one boss as a protobuf-net message. bloodVolume, maxBloodVolume and refreshTime are
 * required 64-bit integers, and bossId is a required integer, on tags 1 to 4. Nothing here checks
 * that bloodVolume stays between 0 and maxBloodVolume.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"HieronBossInfo")]
  public partial class HieronBossInfo : global::ProtoBuf.IExtensible
  {
    public HieronBossInfo() {}
    
    private long _bloodVolume;
    /// <summary>
    /// A long with TwosComplement is a 64-bit varint, so a value such as 5000000000, beyond the int
    /// range, is carried exactly. Negative values take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bloodVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long bloodVolume
    {
      get { return _bloodVolume; }
      set { _bloodVolume = value; }
    }
    private int _bossId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    private long _maxBloodVolume;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"maxBloodVolume", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long maxBloodVolume
    {
      get { return _maxBloodVolume; }
      set { _maxBloodVolume = value; }
    }
    private long _refreshTime;
    /// <summary>
    /// refreshTime is a long, so it can hold values beyond the 32-bit range used by the int time
    /// fields in other messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"refreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long refreshTime
    {
      get { return _refreshTime; }
      set { _refreshTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

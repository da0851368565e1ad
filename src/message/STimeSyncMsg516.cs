/*
 * Carries two required 64-bit integers, time and utcTime.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STimeSyncMsg516")]
  public partial class STimeSyncMsg516 : global::ProtoBuf.IExtensible
  {
    public STimeSyncMsg516() {}
    
    private long _time;
    /// <summary>
    /// Stored as long and encoded as a signed varint, so large positive values fit. A small
    /// positive value takes a few bytes, and a negative one takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long time
    {
      get { return _time; }
      set { _time = value; }
    }
    private long _utcTime;
    /// <summary>
    /// utcTime is a separate field under tag 2. Nothing here derives it from time or checks one
    /// against the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"utcTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long utcTime
    {
      get { return _utcTime; }
      set { _utcTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Holds three required scalars as a protobuf-net message: an int emboldenCount, a long endTime and
 * an int instanceId.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterUnionInstance1928")]
  public partial class SEnterUnionInstance1928 : global::ProtoBuf.IExtensible
  {
    public SEnterUnionInstance1928() {}
    
    /// <summary>
    /// Written even at zero, so a receiver always sees a count; in that case it takes two bytes,
    /// 0x08 0x00.
    /// </summary>
    private int _emboldenCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emboldenCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int emboldenCount
    {
      get { return _emboldenCount; }
      set { _emboldenCount = value; }
    }
    /// <summary>
    /// Uses a long, so values beyond the 32-bit range fit. The encoding is the same varint as the
    /// int fields.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _instanceId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries three required longs, startTime, sumTime and waitTime, at tags 1 to 3 as varints; the
 * class stores them as raw numbers and attaches no unit or epoch.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendNewTranscriptSumTimeMsg2345")]
  public partial class SSendNewTranscriptSumTimeMsg2345 : global::ProtoBuf.IExtensible
  {
    public SSendNewTranscriptSumTimeMsg2345() {}
    
    /// <summary>
    /// A 64-bit varint takes one byte for 0 to 127 and up to ten bytes for large or negative
    /// values; for example 300 takes two bytes.
    /// </summary>
    private long _startTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }
    private long _sumTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sumTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long sumTime
    {
      get { return _sumTime; }
      set { _sumTime = value; }
    }
    private long _waitTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"waitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long waitTime
    {
      get { return _waitTime; }
      set { _waitTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

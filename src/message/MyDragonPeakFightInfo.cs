/*
 * Groups two optional nested messages, a DragonRolePeakFightInfo and a PeakFightShowTips, in a
 * protobuf-net contract. Either may be null, which is written as no field at all, so an instance
 * with both null and no extension data encodes to zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MyDragonPeakFightInfo")]
  public partial class MyDragonPeakFightInfo : global::ProtoBuf.IExtensible
  {
    public MyDragonPeakFightInfo() {}
    
    private DragonRolePeakFightInfo _myRolePeakFightInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"myRolePeakFightInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonRolePeakFightInfo myRolePeakFightInfo
    {
      get { return _myRolePeakFightInfo; }
      set { _myRolePeakFightInfo = value; }
    }
    /// <summary>
    /// Null after reading a message that lacks field 2. Callers must check it independently of
    /// myRolePeakFightInfo.
    /// </summary>
    private PeakFightShowTips _peakFightShowTips = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"peakFightShowTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PeakFightShowTips peakFightShowTips
    {
      get { return _peakFightShowTips; }
      set { _peakFightShowTips = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

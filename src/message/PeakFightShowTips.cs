/*
 * Pairs two optional PeakFightReward messages in a protobuf-net message, addUpInfo at tag 1 and
 * jointInfo at tag 2. Either one can be null, both before encoding and after decoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PeakFightShowTips")]
  public partial class PeakFightShowTips : global::ProtoBuf.IExtensible
  {
    public PeakFightShowTips() {}
    
    /// <summary>
    /// The reference stays null when tag 1 is absent, so readers must check it before use; a
    /// non-null value is written as key 0x0A followed by its length-prefixed body.
    /// </summary>
    private PeakFightReward _addUpInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"addUpInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PeakFightReward addUpInfo
    {
      get { return _addUpInfo; }
      set { _addUpInfo = value; }
    }
    private PeakFightReward _jointInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"jointInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PeakFightReward jointInfo
    {
      get { return _jointInfo; }
      set { _jointInfo = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Describes one protobuf-net message entry of four required integers. It is the element type of
 * the reward lists in ChapterDataInfo and ChapterDataUpdatetUpdateInfo. All four fields are marked
 * required, so each is written on every serialization, even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChapterRewardInfo")]
  public partial class ChapterRewardInfo : global::ProtoBuf.IExtensible
  {
    public ChapterRewardInfo() {}
    
    private int _eventId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    private int _eventParam;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eventParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventParam
    {
      get { return _eventParam; }
      set { _eventParam = value; }
    }
    private int _rewardId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    /// <summary>
    /// Written as a plain varint like the other fields. A small non-negative state takes one byte
    /// after the tag, while a negative one would take ten.
    /// </summary>
    private int _rewardState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    /// <summary>
    /// Keeps fields with numbers not declared here, so data from a wider contract passes through
    /// unchanged when the object is written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Describes a protobuf-net message with the same two fields as ChapterDataInfo: a required integer
 * at field 1 and a repeated ChapterRewardInfo list at field 2. The wire format carries only field
 * numbers, so the two types stay interchangeable while both keep these numbers and types.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChapterDataUpdatetUpdateInfo")]
  public partial class ChapterDataUpdatetUpdateInfo : global::ProtoBuf.IExtensible
  {
    public ChapterDataUpdatetUpdateInfo() {}
    
    private int _chapterId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    /// <summary>
    /// Deserializing into an instance that already has entries adds the new ones after them rather
    /// than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ChapterRewardInfo> _rewardInfo = new global::System.Collections.Generic.List<ChapterRewardInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ChapterRewardInfo> rewardInfo
    {
      get { return _rewardInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

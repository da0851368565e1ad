namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateChapterRewardMsg790")]
  public partial class SUpdateChapterRewardMsg790 : global::ProtoBuf.IExtensible
  {
    public SUpdateChapterRewardMsg790() {}
    
    private int _chapterId;
    /// <summary>
    /// Changing any field number here breaks decoding against peers that still use the old
    /// numbering.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }
    private int _eventId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
    private int _rewardState;
    /// <summary>
    /// A plain int with no enum mapping in this class, so the peer defines what each value means.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

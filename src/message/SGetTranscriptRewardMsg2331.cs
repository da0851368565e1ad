/*
 * Carries five required integers and a repeated list of reward sub-messages; tags 1 to 6 follow
 * the alphabetical order of the field names, which puts the list at tag 3 between newTranscriptId
 * and stars.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetTranscriptRewardMsg2331")]
  public partial class SGetTranscriptRewardMsg2331 : global::ProtoBuf.IExtensible
  {
    public SGetTranscriptRewardMsg2331() {}
    
    /// <summary>
    /// Required, so 0 is still written; as TwosComplement, a negative value costs ten bytes.
    /// </summary>
    private int _lastTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lastTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTimes
    {
      get { return _lastTimes; }
      set { _lastTimes = value; }
    }
    /// <summary>
    /// Distinct from transcriptid at tag 5; the two are separate fields even if they hold the same
    /// number.
    /// </summary>
    private int _newTranscriptId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"newTranscriptId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newTranscriptId
    {
      get { return _newTranscriptId; }
      set { _newTranscriptId = value; }
    }
    /// <summary>
    /// Only the list has no IsRequired: an empty list writes nothing for tag 3, while every integer
    /// tag is always present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GetTranscriptRewardReward> _reward = new global::System.Collections.Generic.List<GetTranscriptRewardReward>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GetTranscriptRewardReward> reward
    {
      get { return _reward; }
    }
  
    private int _stars;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"stars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stars
    {
      get { return _stars; }
      set { _stars = value; }
    }
    private int _transcriptid;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"transcriptid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int transcriptid
    {
      get { return _transcriptid; }
      set { _transcriptid = value; }
    }
    /// <summary>
    /// Named type, which C# allows as a member name; the tag number 6 is what identifies it on the
    /// wire.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

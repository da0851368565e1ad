/*
 * Has exactly the same layout as the accomplish push: one repeated AchievementUpdateInfo list in
 * field 1. The bytes alone therefore do not say which of the two messages was sent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPushAchievementInfoMsg518")]
  public partial class SPushAchievementInfoMsg518 : global::ProtoBuf.IExtensible
  {
    public SPushAchievementInfoMsg518() {}
    
    /// <summary>
    /// Getter-only. Zero entries encode to nothing, which a reader sees as an empty list, never as
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AchievementUpdateInfo> _achievementUpdateInfo = new global::System.Collections.Generic.List<AchievementUpdateInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"achievementUpdateInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AchievementUpdateInfo> achievementUpdateInfo
    {
      get { return _achievementUpdateInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries a list of achievement ids as a single repeated protobuf-net field with tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAchievementIdListResultMsg553")]
  public partial class SAchievementIdListResultMsg553 : global::ProtoBuf.IExtensible
  {
    public SAchievementIdListResultMsg553() {}
    
    /// <summary>
    /// The list exists from construction and is filled in place on read, so it is never null. An
    /// empty list is sent as no bytes at all and arrives empty, and each id gets its own 0x08 key
    /// because the field is not packed.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _achievementId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"achievementId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> achievementId
    {
      get { return _achievementId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

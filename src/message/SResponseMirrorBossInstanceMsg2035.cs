/*
 * Combines a repeated int list in field 1 with a required int in field 2 and a required long in
 * field 3. The list may be empty while the two scalars are always written. This type stores the
 * ids as given, with no ordering or uniqueness enforced.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMirrorBossInstanceMsg2035")]
  public partial class SResponseMirrorBossInstanceMsg2035 : global::ProtoBuf.IExtensible
  {
    public SResponseMirrorBossInstanceMsg2035() {}
    
    /// <summary>
    /// Not packed, so each id is a separate tag-and-varint pair, and three ids take at least six
    /// bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _canRewardMirrorIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"canRewardMirrorIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> canRewardMirrorIds
    {
      get { return _canRewardMirrorIds; }
    }
  
    private int _maxOpenMirrorId;
    /// <summary>
    /// Field 2, sent as 0 when it was never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxOpenMirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxOpenMirrorId
    {
      get { return _maxOpenMirrorId; }
      set { _maxOpenMirrorId = value; }
    }
    private long _nextResetTimer;
    /// <summary>
    /// Field 3, a long, so values past 2,147,483,647 are carried without loss.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextResetTimer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long nextResetTimer
    {
      get { return _nextResetTimer; }
      set { _nextResetTimer = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

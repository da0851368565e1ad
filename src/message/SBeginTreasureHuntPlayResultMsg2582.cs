/*
 * Carries two repeated fields and two required integers as a protobuf-net contract. The two list
 * properties expose only a getter over a readonly field, so protobuf-net fills them in place. The
 * integers are written as varints on every serialization, and unknown tags go to the extension
 * store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBeginTreasureHuntPlayResultMsg2582")]
  public partial class SBeginTreasureHuntPlayResultMsg2582 : global::ProtoBuf.IExtensible
  {
    public SBeginTreasureHuntPlayResultMsg2582() {}
    
    /// <summary>
    /// The list is never null, and reading appends each tag 1 element to it. Without packing, each
    /// int carries its own one-byte key, so three elements cost three key bytes plus their varints.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _hitPosId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hitPosId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> hitPosId
    {
      get { return _hitPosId; }
    }
  
    /// <summary>
    /// An empty list writes nothing for tag 2, so an empty list and an absent field read back the
    /// same way.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureHuntLogInfo> _logInfo = new global::System.Collections.Generic.List<TreasureHuntLogInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"logInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntLogInfo> logInfo
    {
      get { return _logInfo; }
    }
  
    private int _onePlayTime;
    /// <summary>
    /// Required, so zero is still emitted. A negative value encoded as a two's-complement varint
    /// takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"onePlayTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int onePlayTime
    {
      get { return _onePlayTime; }
      set { _onePlayTime = value; }
    }
    private int _playType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"playType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playType
    {
      get { return _playType; }
      set { _playType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The extension store is created only when createIfMissing is true. protobuf-net uses it to
    /// keep fields whose tags this class does not declare.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

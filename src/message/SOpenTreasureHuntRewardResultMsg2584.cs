/*
 * Wraps one repeated field, huntRewardInfo, holding TreasureHuntRewardInfo sub-messages under tag
 * 1. The getter-only list is allocated at construction, so it is empty rather than null when no
 * rewards arrive, and protobuf-net fills it in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenTreasureHuntRewardResultMsg2584")]
  public partial class SOpenTreasureHuntRewardResultMsg2584 : global::ProtoBuf.IExtensible
  {
    public SOpenTreasureHuntRewardResultMsg2584() {}
    
    private readonly global::System.Collections.Generic.List<TreasureHuntRewardInfo> _huntRewardInfo = new global::System.Collections.Generic.List<TreasureHuntRewardInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"huntRewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntRewardInfo> huntRewardInfo
    {
      get { return _huntRewardInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

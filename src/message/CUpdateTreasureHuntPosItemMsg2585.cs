/*
 * Declares a protobuf-net contract whose only content is a repeated list of
 * TreasureHuntItemPosInfo messages in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpdateTreasureHuntPosItemMsg2585")]
  public partial class CUpdateTreasureHuntPosItemMsg2585 : global::ProtoBuf.IExtensible
  {
    public CUpdateTreasureHuntPosItemMsg2585() {}
    
    /// <summary>
    /// The list is created once and exposed get-only, so callers fill it with Add and protobuf-net
    /// appends decoded entries to it; an empty list writes nothing, and each element is sent as its
    /// own length-prefixed entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureHuntItemPosInfo> _rewardItemInfo = new global::System.Collections.Generic.List<TreasureHuntItemPosInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rewardItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntItemPosInfo> rewardItemInfo
    {
      get { return _rewardItemInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

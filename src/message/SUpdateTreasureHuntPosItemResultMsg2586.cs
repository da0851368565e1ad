/*
 * Returns an int result code with a repeated list of TreasureHuntItemPosInfo rewards. The result
 * is required and always written; the list may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateTreasureHuntPosItemResultMsg2586")]
  public partial class SUpdateTreasureHuntPosItemResultMsg2586 : global::ProtoBuf.IExtensible
  {
    public SUpdateTreasureHuntPosItemResultMsg2586() {}
    
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Read-only, so protobuf-net adds each decoded entry to this existing list. Deserializing into
    /// an instance that already has items keeps the old items and appends the new ones after them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasureHuntItemPosInfo> _rewardItemInfo = new global::System.Collections.Generic.List<TreasureHuntItemPosInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasureHuntItemPosInfo> rewardItemInfo
    {
      get { return _rewardItemInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

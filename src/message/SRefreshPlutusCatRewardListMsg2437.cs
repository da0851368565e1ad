/*
 * Sends a repeated list of PlutusCatRewardItem as field 1 and declares nothing else, so the
 * message is just that list plus any unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRefreshPlutusCatRewardListMsg2437")]
  public partial class SRefreshPlutusCatRewardListMsg2437 : global::ProtoBuf.IExtensible
  {
    public SRefreshPlutusCatRewardListMsg2437() {}
    
    /// <summary>
    /// Never null. Decoding adds entries to it, and an empty list writes zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlutusCatRewardItem> _rewardItem = new global::System.Collections.Generic.List<PlutusCatRewardItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlutusCatRewardItem> rewardItem
    {
      get { return _rewardItem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares no data members, so CReqContributionBattleMoneyMsg2246 serializes to nothing beyond the
 * unknown fields kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqContributionBattleMoneyMsg2246")]
  public partial class CReqContributionBattleMoneyMsg2246 : global::ProtoBuf.IExtensible
  {
    public CReqContributionBattleMoneyMsg2246() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

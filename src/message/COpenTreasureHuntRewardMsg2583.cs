/*
 * Declares no fields, so protobuf-net writes an empty body. Unrecognized fields that arrive with
 * it are kept through the lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenTreasureHuntRewardMsg2583")]
  public partial class COpenTreasureHuntRewardMsg2583 : global::ProtoBuf.IExtensible
  {
    public COpenTreasureHuntRewardMsg2583() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

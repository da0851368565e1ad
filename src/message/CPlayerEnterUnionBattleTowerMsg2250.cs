/*
 * A protobuf-net message with no fields, serialized as an empty body. Any unrecognized fields read
 * with it are kept through the lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPlayerEnterUnionBattleTowerMsg2250")]
  public partial class CPlayerEnterUnionBattleTowerMsg2250 : global::ProtoBuf.IExtensible
  {
    public CPlayerEnterUnionBattleTowerMsg2250() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

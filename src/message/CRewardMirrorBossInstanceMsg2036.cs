/*
 * Empty protobuf-net request contract; nothing is written for it, and unknown fields from input
 * are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRewardMirrorBossInstanceMsg2036")]
  public partial class CRewardMirrorBossInstanceMsg2036 : global::ProtoBuf.IExtensible
  {
    public CRewardMirrorBossInstanceMsg2036() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

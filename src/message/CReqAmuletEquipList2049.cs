/*
 * Declares no data members, so CReqAmuletEquipList2049 encodes only the unknown fields its
 * extension object retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAmuletEquipList2049")]
  public partial class CReqAmuletEquipList2049 : global::ProtoBuf.IExtensible
  {
    public CReqAmuletEquipList2049() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

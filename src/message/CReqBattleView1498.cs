/*
 * Declares no data members, so CReqBattleView1498 serializes to nothing beyond unknown fields held
 * in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqBattleView1498")]
  public partial class CReqBattleView1498 : global::ProtoBuf.IExtensible
  {
    public CReqBattleView1498() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

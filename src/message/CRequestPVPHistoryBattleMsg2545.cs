/*
 * Protobuf-net request contract declaring no fields; it always serializes to zero bytes, and
 * unknown input fields go into extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestPVPHistoryBattleMsg2545")]
  public partial class CRequestPVPHistoryBattleMsg2545 : global::ProtoBuf.IExtensible
  {
    public CRequestPVPHistoryBattleMsg2545() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Protobuf-net request contract with no declared fields; it serializes to zero bytes, and
 * unrecognised fields read in go into extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReveiveOrderFinalReward1011")]
  public partial class CReveiveOrderFinalReward1011 : global::ProtoBuf.IExtensible
  {
    public CReveiveOrderFinalReward1011() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries no declared fields; serializing a fresh instance yields zero bytes, and any unrecognized
 * fields kept from an earlier read are the only content written again.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTakeMasterProcessGiftMsg1598")]
  public partial class CTakeMasterProcessGiftMsg1598 : global::ProtoBuf.IExtensible
  {
    public CTakeMasterProcessGiftMsg1598() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares no data members, so a fresh instance serializes to nothing; any unknown fields read
 * into the extension store are written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTreasuryTabType1941")]
  public partial class CTreasuryTabType1941 : global::ProtoBuf.IExtensible
  {
    public CTreasuryTabType1941() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

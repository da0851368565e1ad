/*
 * Declares CGetDirectSellInfoMsg10000 as a protobuf-net contract with no fields; encoding it
 * writes nothing except unknown fields, if any, kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetDirectSellInfoMsg10000")]
  public partial class CGetDirectSellInfoMsg10000 : global::ProtoBuf.IExtensible
  {
    public CGetDirectSellInfoMsg10000() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares CGetGodAmuletAllInfoMsg20019 as a protobuf-net contract with no members; its encoding
 * holds only the unknown fields that the extension object has retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetGodAmuletAllInfoMsg20019")]
  public partial class CGetGodAmuletAllInfoMsg20019 : global::ProtoBuf.IExtensible
  {
    public CGetGodAmuletAllInfoMsg20019() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Protobuf-net contract with no declared fields; serializing a fresh instance yields an empty
 * payload, and any unknown fields read into it are kept and written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAgreeOrRefuseBeMasterMsg1588")]
  public partial class CAgreeOrRefuseBeMasterMsg1588 : global::ProtoBuf.IExtensible
  {
    public CAgreeOrRefuseBeMasterMsg1588() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

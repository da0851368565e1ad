/*
 * Declares no members; protobuf-net creates it through the empty constructor and writes nothing
 * for it except any unknown fields it has kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionPartyActiveListMsg816")]
  public partial class CUnionPartyActiveListMsg816 : global::ProtoBuf.IExtensible
  {
    public CUnionPartyActiveListMsg816() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

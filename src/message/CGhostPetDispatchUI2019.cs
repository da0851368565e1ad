/*
 * Protobuf-net message type without fields, so a new instance serializes to nothing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetDispatchUI2019")]
  public partial class CGhostPetDispatchUI2019 : global::ProtoBuf.IExtensible
  {
    public CGhostPetDispatchUI2019() {}
    
    /// <summary>
    /// Holds unknown fields only once protobuf-net creates it on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

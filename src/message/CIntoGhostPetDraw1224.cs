/*
 * Field-less protobuf-net contract, so a fresh instance serializes to an empty payload.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CIntoGhostPetDraw1224")]
  public partial class CIntoGhostPetDraw1224 : global::ProtoBuf.IExtensible
  {
    public CIntoGhostPetDraw1224() {}
    
    /// <summary>
    /// Holds unrecognized fields once protobuf-net creates it on request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

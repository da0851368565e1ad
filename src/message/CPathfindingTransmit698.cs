/*
 * An empty protobuf-net contract that serializes nothing of its own. Unknown wire fields are
 * stored through the explicit IExtensible member.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPathfindingTransmit698")]
  public partial class CPathfindingTransmit698 : global::ProtoBuf.IExtensible
  {
    public CPathfindingTransmit698() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

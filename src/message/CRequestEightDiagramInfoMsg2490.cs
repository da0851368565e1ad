/*
 * Has no data fields, so an instance serializes to an empty body. Any fields a sender adds are
 * kept in extensionObject for round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestEightDiagramInfoMsg2490")]
  public class CRequestEightDiagramInfoMsg2490 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}

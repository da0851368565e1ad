/*
 * A request with no payload fields, for which protobuf-net writes nothing. GetExtensionObject only
 * allocates extension storage when it is asked to create it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCutOffMasterRelationMsg1581")]
  public partial class CCutOffMasterRelationMsg1581 : global::ProtoBuf.IExtensible
  {
    public CCutOffMasterRelationMsg1581() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

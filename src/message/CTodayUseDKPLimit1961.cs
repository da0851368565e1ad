/*
 * Declares no data; protobuf-net writes an empty message for it apart from any extension fields
 * captured earlier, and reading only fills that store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTodayUseDKPLimit1961")]
  public partial class CTodayUseDKPLimit1961 : global::ProtoBuf.IExtensible
  {
    public CTodayUseDKPLimit1961() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

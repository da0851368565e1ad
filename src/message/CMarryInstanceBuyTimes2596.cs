/*
 * This protobuf-net contract declares no fields, so it is a bare request. A new instance
 * serializes to an empty payload, and unknown fields read into it are held in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMarryInstanceBuyTimes2596")]
  public partial class CMarryInstanceBuyTimes2596 : global::ProtoBuf.IExtensible
  {
    public CMarryInstanceBuyTimes2596() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

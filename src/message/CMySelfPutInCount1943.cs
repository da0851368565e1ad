/*
 * A protobuf-net contract that declares no fields. A new instance sends an empty message, and
 * extensionObject keeps any unknown fields from a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMySelfPutInCount1943")]
  public partial class CMySelfPutInCount1943 : global::ProtoBuf.IExtensible
  {
    public CMySelfPutInCount1943() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

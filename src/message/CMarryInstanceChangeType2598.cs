/*
 * A protobuf-net contract with no fields. Its serialized form is empty unless unknown fields were
 * stored in extensionObject while it was being read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMarryInstanceChangeType2598")]
  public partial class CMarryInstanceChangeType2598 : global::ProtoBuf.IExtensible
  {
    public CMarryInstanceChangeType2598() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

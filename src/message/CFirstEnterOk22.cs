/*
 * Declares CFirstEnterOk22 as an empty protobuf-net contract; the extension object holds wire
 * fields that match no member so that they are written back out on re-encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CFirstEnterOk22")]
  public partial class CFirstEnterOk22 : global::ProtoBuf.IExtensible
  {
    public CFirstEnterOk22() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

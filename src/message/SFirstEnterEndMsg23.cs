/*
 * Declares no data fields, only the extension store that protobuf-net uses for unrecognised
 * fields, so a fresh instance serialises to zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SFirstEnterEndMsg23")]
  public partial class SFirstEnterEndMsg23 : global::ProtoBuf.IExtensible
  {
    public SFirstEnterEndMsg23() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Declares no fields of its own, so on the wire it encodes to zero bytes. Only the extension store
 * can carry unknown fields through a decode and re-encode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExitDrgonGroupResult835")]
  public partial class SExitDrgonGroupResult835 : global::ProtoBuf.IExtensible
  {
    public SExitDrgonGroupResult835() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

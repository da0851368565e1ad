/*
 * Declares no fields of its own, so an instance normally serializes to zero bytes; only unknown
 * fields kept in the extension store are written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResetPeakPointResultMsg1508")]
  public partial class SResetPeakPointResultMsg1508 : global::ProtoBuf.IExtensible
  {
    public SResetPeakPointResultMsg1508() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

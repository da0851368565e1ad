/*
 * Message with no fields of its own: an empty payload decodes to a new instance, so only the
 * message type carries meaning.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialTwoDartCarDieMsg1236")]
  public partial class STrialTwoDartCarDieMsg1236 : global::ProtoBuf.IExtensible
  {
    public STrialTwoDartCarDieMsg1236() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

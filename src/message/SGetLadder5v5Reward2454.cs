/*
 * Defines a protobuf-net message with no fields of its own, so it serializes to zero bytes unless
 * unknown fields were retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetLadder5v5Reward2454")]
  public partial class SGetLadder5v5Reward2454 : global::ProtoBuf.IExtensible
  {
    public SGetLadder5v5Reward2454() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

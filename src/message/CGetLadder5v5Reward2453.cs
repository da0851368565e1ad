/*
 * Declares CGetLadder5v5Reward2453 as a field-less protobuf-net contract; its body is empty except
 * for unknown fields that its extension object kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLadder5v5Reward2453")]
  public partial class CGetLadder5v5Reward2453 : global::ProtoBuf.IExtensible
  {
    public CGetLadder5v5Reward2453() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

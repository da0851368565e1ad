/*
 * Declares CGetOffCarSpriteMsg453 as a protobuf-net contract with no members; encoding writes
 * nothing except unknown fields held in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetOffCarSpriteMsg453")]
  public partial class CGetOffCarSpriteMsg453 : global::ProtoBuf.IExtensible
  {
    public CGetOffCarSpriteMsg453() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

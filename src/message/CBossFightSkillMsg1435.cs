/*
 * Defines a protobuf-net message with no declared fields; an instance serializes to zero bytes
 * unless its extension store holds unknown fields read earlier.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBossFightSkillMsg1435")]
  public partial class CBossFightSkillMsg1435 : global::ProtoBuf.IExtensible
  {
    public CBossFightSkillMsg1435() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Defines a protobuf-net contract with no fields of its own, so it serializes to zero bytes unless
 * its extension store holds captured unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCleanGuidMapSkill694")]
  public partial class SCleanGuidMapSkill694 : global::ProtoBuf.IExtensible
  {
    public SCleanGuidMapSkill694() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

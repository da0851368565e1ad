/*
 * Declares a protobuf-net contract with no members, so its serialized body is empty unless
 * extension storage holds unknown fields copied from a decoded message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CVoiceUnionMemberList1340")]
  public partial class CVoiceUnionMemberList1340 : global::ProtoBuf.IExtensible
  {
    public CVoiceUnionMemberList1340() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries no fields of its own, so protobuf-net writes an empty body for a new instance and echoes
 * back only the unknown fields kept from a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestChatPopList2719")]
  public partial class CRequestChatPopList2719 : global::ProtoBuf.IExtensible
  {
    public CRequestChatPopList2719() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Defines a protobuf-net contract with no fields of its own; its encoding is empty apart from any
 * captured unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDGOpenMsg734")]
  public partial class SDGOpenMsg734 : global::ProtoBuf.IExtensible
  {
    public SDGOpenMsg734() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

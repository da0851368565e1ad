/*
 * Defines a protobuf-net contract with no fields of its own; when no unknown tags were kept in its
 * extension store, its encoding is empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCloseTreasureMapMsg20007")]
  public partial class SCloseTreasureMapMsg20007 : global::ProtoBuf.IExtensible
  {
    public SCloseTreasureMapMsg20007() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

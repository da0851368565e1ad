/*
 * Declares a protobuf contract with no fields. The message serializes to nothing and only its type
 * conveys information, with unknown tags kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SJoinDragonGroupSuccess843")]
  public partial class SJoinDragonGroupSuccess843 : global::ProtoBuf.IExtensible
  {
    public SJoinDragonGroupSuccess843() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

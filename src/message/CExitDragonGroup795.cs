/*
 * A protobuf-net message with no members. It encodes to zero bytes and keeps any unknown fields in
 * the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CExitDragonGroup795")]
  public partial class CExitDragonGroup795 : global::ProtoBuf.IExtensible
  {
    public CExitDragonGroup795() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

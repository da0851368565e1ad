/*
 * A request message with no members. Serializing it yields zero bytes unless extension data was
 * captured earlier, in which case those raw fields are written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCreqDragonGroupOpenTime768")]
  public partial class CCreqDragonGroupOpenTime768 : global::ProtoBuf.IExtensible
  {
    public CCreqDragonGroupOpenTime768() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

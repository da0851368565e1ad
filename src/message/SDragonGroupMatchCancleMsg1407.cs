/*
 * Declares no fields, so a serialized instance is empty apart from any unknown fields preserved
 * through extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupMatchCancleMsg1407")]
  public partial class SDragonGroupMatchCancleMsg1407 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Protobuf-net needs this constructor to create the empty instance on read.
    /// </summary>
    public SDragonGroupMatchCancleMsg1407() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * A fieldless protobuf-net request. Its serialized form is empty, and the extension object is
 * created only when createIfMissing is true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipAutoStrengthPartMsg2443")]
  public partial class CEquipAutoStrengthPartMsg2443 : global::ProtoBuf.IExtensible
  {
    public CEquipAutoStrengthPartMsg2443() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Protobuf-net request contract that declares no fields, so it serializes to an empty body;
 * unrecognised input fields are kept in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionBattleTowerInfoMsg2248")]
  public partial class CRequestUnionBattleTowerInfoMsg2248 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionBattleTowerInfoMsg2248() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

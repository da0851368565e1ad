/*
 * Contract without fields whose serialized form is empty; the only state is extensionObject, which
 * stays null until protobuf-net asks for it with createIfMissing set to true.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplyBeLeaderMsg1513")]
  public partial class CApplyBeLeaderMsg1513 : global::ProtoBuf.IExtensible
  {
    public CApplyBeLeaderMsg1513() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

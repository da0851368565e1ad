/*
 * Has no data members, so it writes no bytes of its own. Unknown tags met while reading are stored
 * in extensionObject and written back later.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionDragonHistoryMsg1304")]
  public partial class CRequestUnionDragonHistoryMsg1304 : global::ProtoBuf.IExtensible {
    public CRequestUnionDragonHistoryMsg1304() {}
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

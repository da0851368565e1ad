/*
 * Declares a protobuf-net message with no fields of its own, able to carry extension data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionBattleTowerOrganOrBuffRemoveMsg2273")]
  public partial class SUnionBattleTowerOrganOrBuffRemoveMsg2273 : global::ProtoBuf.IExtensible
  {
    public SUnionBattleTowerOrganOrBuffRemoveMsg2273() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Passes the field by ref, so the extension store is created only when createIfMissing is
    /// true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

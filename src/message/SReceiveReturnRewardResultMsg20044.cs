/*
 * Has no declared fields and round-trips only the unknown fields kept in the extension object.
 * With none, it serializes to zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceiveReturnRewardResultMsg20044")]
  public partial class SReceiveReturnRewardResultMsg20044 : global::ProtoBuf.IExtensible
  {
    public SReceiveReturnRewardResultMsg20044() {}
    
    /// <summary>
    /// Stays null until Extensible.GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

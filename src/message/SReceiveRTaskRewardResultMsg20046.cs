/*
 * Declares no fields of its own, so a serialized instance holds only whatever extension data it
 * carries. With none, the message is zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceiveRTaskRewardResultMsg20046")]
  public partial class SReceiveRTaskRewardResultMsg20046 : global::ProtoBuf.IExtensible
  {
    public SReceiveRTaskRewardResultMsg20046() {}
    
    /// <summary>
    /// Filled only when unknown fields arrive or when a call passes createIfMissing as true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

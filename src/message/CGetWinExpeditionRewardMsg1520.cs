/*
 * Empty protobuf-net contract, so nothing but extension data can travel in it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetWinExpeditionRewardMsg1520")]
  public partial class CGetWinExpeditionRewardMsg1520 : global::ProtoBuf.IExtensible
  {
    public CGetWinExpeditionRewardMsg1520() {}
    
    /// <summary>
    /// Kept null until protobuf-net requests it, so instances without unknown fields carry no
    /// holder.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

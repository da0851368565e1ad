/*
 * Declares no data members, so the CReceiveDrawDailyReward1274 contract encodes only the unknown
 * fields its extension object kept from an earlier read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReceiveDrawDailyReward1274")]
  public partial class CReceiveDrawDailyReward1274 : global::ProtoBuf.IExtensible
  {
    public CReceiveDrawDailyReward1274() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Empty protobuf-net request contract; no member is serialized, and unknown incoming fields are
 * stored in extensionObject so they survive a round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMonthCardHelpListMsg2702")]
  public partial class CRequestMonthCardHelpListMsg2702 : global::ProtoBuf.IExtensible
  {
    public CRequestMonthCardHelpListMsg2702() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries one repeated list of message.DragonWarAuctionListInfo entries under tag 1. Undeclared
 * fields from the wire are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionDragonHistoryMsg1305")]
  public partial class SResponseUnionDragonHistoryMsg1305 : global::ProtoBuf.IExtensible {
    public SResponseUnionDragonHistoryMsg1305() {}
    
    /// <summary>
    /// The tag number, not the name, identifies this field on the wire. The list is created with
    /// the object, is never null, and has entries added to it during deserialization, so an empty
    /// history arrives as an empty list rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.DragonWarAuctionListInfo> _hisoryInfo = new global::System.Collections.Generic.List<message.DragonWarAuctionListInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hisoryInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.DragonWarAuctionListInfo> hisoryInfo {
      get { return _hisoryInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

/*
 * Carries three repeated lists for protobuf-net: ShopItemData entries at tags 1 and 3 and
 * FriendData entries at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGiveAsPresentPanelInfoMsg1631")]
  public partial class SGiveAsPresentPanelInfoMsg1631 : global::ProtoBuf.IExtensible
  {
    public SGiveAsPresentPanelInfoMsg1631() {}
    
    /// <summary>
    /// Same element type as friendItem; only the tag number, 1 here and 3 there, keeps the two
    /// lists apart on the wire, so swapping the tags would silently swap their contents.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ShopItemData> _fashionItem = new global::System.Collections.Generic.List<ShopItemData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"fashionItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ShopItemData> fashionItem
    {
      get { return _fashionItem; }
    }
  
    /// <summary>
    /// Each list is readonly and getter-only: decoding appends to it, and an empty list writes no
    /// records.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _friendData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(2, Name=@"friendData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> friendData
    {
      get { return _friendData; }
    }
  
    private readonly global::System.Collections.Generic.List<ShopItemData> _friendItem = new global::System.Collections.Generic.List<ShopItemData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"friendItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ShopItemData> friendItem
    {
      get { return _friendItem; }
    }
  
    /// <summary>
    /// Unknown fields are kept here for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

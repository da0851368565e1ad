/*
 * Carries one repeated list of a nested contract type as the only declared field of a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketInterestListMsg191")]
  public partial class SBlackMarketInterestListMsg191 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketInterestListMsg191() {}
    
    /// <summary>
    /// Never null: the list exists from construction, and protobuf-net adds each tag 1 element to
    /// it in arrival order while reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlackMarketItemInfo> _itemInfos = new global::System.Collections.Generic.List<BlackMarketItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlackMarketItemInfo> itemInfos
    {
      get { return _itemInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

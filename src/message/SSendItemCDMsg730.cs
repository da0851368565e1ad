/*
 * Carries two repeated lists, ItemIdCd entries at tag 1 and ItemTypeCd entries at tag 2, which
 * protobuf-net decodes independently; a message may carry either, both or neither.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendItemCDMsg730")]
  public partial class SSendItemCDMsg730 : global::ProtoBuf.IExtensible
  {
    public SSendItemCDMsg730() {}
    
    private readonly global::System.Collections.Generic.List<ItemIdCd> _itemIdCds = new global::System.Collections.Generic.List<ItemIdCd>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemIdCds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemIdCd> itemIdCds
    {
      get { return _itemIdCds; }
    }
  
    /// <summary>
    /// Separate from itemIdCds; each list keeps its own wire order, and nothing here ties an entry
    /// in one list to an entry in the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemTypeCd> _itemTypeCds = new global::System.Collections.Generic.List<ItemTypeCd>();
    [global::ProtoBuf.ProtoMember(2, Name=@"itemTypeCds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemTypeCd> itemTypeCds
    {
      get { return _itemTypeCds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

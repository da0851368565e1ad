/*
 * Contract with two required ints, itemModelId on tag 1 and pageIndex on tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBlackMarketGetOthersSellMsg201")]
  public partial class CBlackMarketGetOthersSellMsg201 : global::ProtoBuf.IExtensible
  {
    public CBlackMarketGetOthersSellMsg201() {}
    
    private int _itemModelId;
    /// <summary>
    /// itemModelId 300 encodes as 08 AC 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _pageIndex;
    /// <summary>
    /// Required, so page 0 is still sent as 10 00; with the itemModelId above the full message is
    /// 08 AC 02 10 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pageIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pageIndex
    {
      get { return _pageIndex; }
      set { _pageIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

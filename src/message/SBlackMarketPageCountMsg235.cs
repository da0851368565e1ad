/*
 * Carries three required integers for protobuf-net under tags 1 to 3, each written as a varint on
 * every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketPageCountMsg235")]
  public partial class SBlackMarketPageCountMsg235 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketPageCountMsg235() {}
    
    private int _itemType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    private int _pageCount;
    /// <summary>
    /// After its tag, a value of 5 costs one byte, 300 costs two, and -1 costs ten under
    /// TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pageCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pageCount
    {
      get { return _pageCount; }
      set { _pageCount = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    /// <summary>
    /// Stays null until GetExtensionObject is called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

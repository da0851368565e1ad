/*
 * Bundles seven required integers into the protobuf-net contract CGetBlackMarketPageCountMsg234,
 * with tags 1 to 7 in the alphabetical order of the member names. It overlaps with
 * CGetBlackMarketItemListMsg192 by name only, because the numbers differ. For example, itemType is
 * tag 1 here and tag 2 there, so the two encodings cannot be read as one another. Unknown incoming
 * fields are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetBlackMarketPageCountMsg234")]
  public partial class CGetBlackMarketPageCountMsg234 : global::ProtoBuf.IExtensible
  {
    public CGetBlackMarketPageCountMsg234() {}
    
    /// <summary>
    /// Required like every member of this class, so all seven integers are written even when zero,
    /// and an untouched instance still encodes seven fields.
    /// </summary>
    private int _itemType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    private int _nameId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nameId
    {
      get { return _nameId; }
      set { _nameId = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    /// <summary>
    /// This class has three type-like members, itemType, subType and type, as separate tags 1, 4
    /// and 5; each is set and encoded on its own.
    /// </summary>
    private int _subType;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Tag 6, which comes before weightMin at tag 7 because of the alphabetical numbering. Nothing
    /// here checks that weightMax is at least weightMin.
    /// </summary>
    private int _weightMax;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"weightMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weightMax
    {
      get { return _weightMax; }
      set { _weightMax = value; }
    }
    private int _weightMin;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"weightMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int weightMin
    {
      get { return _weightMin; }
      set { _weightMin = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

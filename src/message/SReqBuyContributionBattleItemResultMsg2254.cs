/*
 * Describes its content as a protobuf-net contract of seven tags: six required integers that are
 * always written, one optional nested ItemTempInfo that is written only when non-null, and one
 * repeated list of ReqBuyContributionBattleItemResultKvInfo entries that writes one sub-message
 * per element. Unknown tags from a peer are kept in the extension object and written back
 * unchanged.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqBuyContributionBattleItemResultMsg2254")]
  public partial class SReqBuyContributionBattleItemResultMsg2254 : global::ProtoBuf.IExtensible
  {
    public SReqBuyContributionBattleItemResultMsg2254() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Null by default; readers that find no tag 2 get null here rather than an empty ItemTempInfo.
    /// </summary>
    private ItemTempInfo _itemTempInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"itemTempInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemTempInfo itemTempInfo
    {
      get { return _itemTempInfo; }
      set { _itemTempInfo = value; }
    }
    /// <summary>
    /// Readonly with no setter, so protobuf-net appends decoded entries to this list; code that
    /// sends this message must add to it instead of assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ReqBuyContributionBattleItemResultKvInfo> _kvInfo = new global::System.Collections.Generic.List<ReqBuyContributionBattleItemResultKvInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"kvInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ReqBuyContributionBattleItemResultKvInfo> kvInfo
    {
      get { return _kvInfo; }
    }
  
    /// <summary>
    /// TwosComplement stores the value as an ordinary varint: small positive values take one or two
    /// bytes, while any negative value takes ten.
    /// </summary>
    private int _money;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int money
    {
      get { return _money; }
      set { _money = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _shopType;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int shopType
    {
      get { return _shopType; }
      set { _shopType = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

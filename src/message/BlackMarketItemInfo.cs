/*
 * Protobuf-net contract for one record with seventeen tagged fields: five required int32 fields, a
 * required 64-bit beginTime, three required bools, an optional string id, and seven optional
 * sub-message fields that stay null unless set or read. Tag numbers run in alphabetical order of
 * the field names, from addPriceTimes at 1 to spiritStoneEquip at 17. A new field needs a fresh
 * unused tag rather than slotting into that order, or data written with the old numbering would be
 * misread.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlackMarketItemInfo")]
  public partial class BlackMarketItemInfo : global::ProtoBuf.IExtensible
  {
    public BlackMarketItemInfo() {}
    
    /// <summary>
    /// Required, so addPriceTimes is written even at 0, as is every other required field in this
    /// class.
    /// </summary>
    private int _addPriceTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"addPriceTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addPriceTimes
    {
      get { return _addPriceTimes; }
      set { _addPriceTimes = value; }
    }
    /// <summary>
    /// Null by default; while null nothing is written for tag 2, and reading data without tag 2
    /// leaves it null rather than creating an empty AmuletInfo.
    /// </summary>
    private AmuletInfo _amuletInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"amuletInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AmuletInfo amuletInfo
    {
      get { return _amuletInfo; }
      set { _amuletInfo = value; }
    }
    private AntiqueItemInfo _antiqueItemInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AntiqueItemInfo antiqueItemInfo
    {
      get { return _antiqueItemInfo; }
      set { _antiqueItemInfo = value; }
    }
    /// <summary>
    /// beginTime is a long encoded as a 64-bit varint, so it holds values past the int32 range; a
    /// negative value takes ten bytes.
    /// </summary>
    private long _beginTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    /// <summary>
    /// currPrice and fixedPrice are separate required fields; nothing in this class keeps them in
    /// any relation to each other.
    /// </summary>
    private int _currPrice;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPrice
    {
      get { return _currPrice; }
      set { _currPrice = value; }
    }
    /// <summary>
    /// Like amuletInfo, antiqueItemInfo, equipInfo, itemInfo, mountEquip and spiritStoneEquip, this
    /// sub-message is length-delimited on the wire and may come back null, so readers need a null
    /// check.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    private EquipItemInfo _equipInfo = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"equipInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EquipItemInfo equipInfo
    {
      get { return _equipInfo; }
      set { _equipInfo = value; }
    }
    private int _favoriteTimes;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"favoriteTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int favoriteTimes
    {
      get { return _favoriteTimes; }
      set { _favoriteTimes = value; }
    }
    private int _fixedPrice;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"fixedPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fixedPrice
    {
      get { return _fixedPrice; }
      set { _fixedPrice = value; }
    }
    /// <summary>
    /// Optional string whose initial value equals its DefaultValue, so protobuf-net omits it while
    /// unchanged and a receiver cannot tell that from an absent tag 10.
    /// </summary>
    private string _id = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// isHot, isNew and pricing are required bools, each written as a one-byte varint after its tag
    /// even when false.
    /// </summary>
    private bool _isHot;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"isHot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isHot
    {
      get { return _isHot; }
      set { _isHot = value; }
    }
    private bool _isNew;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"isNew", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isNew
    {
      get { return _isNew; }
      set { _isNew = value; }
    }
    private NormalItemInfo _itemInfo = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"itemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public NormalItemInfo itemInfo
    {
      get { return _itemInfo; }
      set { _itemInfo = value; }
    }
    private MountEquipInfo _mountEquip = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MountEquipInfo mountEquip
    {
      get { return _mountEquip; }
      set { _mountEquip = value; }
    }
    private bool _pricing;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"pricing", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool pricing
    {
      get { return _pricing; }
      set { _pricing = value; }
    }
    private int _remainTime;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainTime
    {
      get { return _remainTime; }
      set { _remainTime = value; }
    }
    private SpiritStoneEquipInfo _spiritStoneEquip = null;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"spiritStoneEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SpiritStoneEquipInfo spiritStoneEquip
    {
      get { return _spiritStoneEquip; }
      set { _spiritStoneEquip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

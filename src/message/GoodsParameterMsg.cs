/*
 * Describes one goods entry as a protobuf-net message. It holds five required integers (count,
 * createtime, expiration, itemId and price), two required flags (isSystemPut and myself), a
 * required serverId string and an optional source string. Five optional nested detail messages
 * follow on tags 10 to 14. These nested messages are independent fields, so the class does not
 * limit how many of them are set, and a reader must check each one for null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GoodsParameterMsg")]
  public partial class GoodsParameterMsg : global::ProtoBuf.IExtensible
  {
    public GoodsParameterMsg() {}
    
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _createtime;
    /// <summary>
    /// createtime and expiration are 32-bit signed ints, so whatever unit they use, values above
    /// 2147483647 cannot be stored. Any comparison between the two is left to callers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"createtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int createtime
    {
      get { return _createtime; }
      set { _createtime = value; }
    }
    private int _expiration;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"expiration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expiration
    {
      get { return _expiration; }
      set { _expiration = value; }
    }
    private bool _isSystemPut;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isSystemPut", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSystemPut
    {
      get { return _isSystemPut; }
      set { _isSystemPut = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private bool _myself;
    /// <summary>
    /// myself is a plain required bool, so false is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool myself
    {
      get { return _myself; }
      set { _myself = value; }
    }
    private int _price;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }
    /// <summary>
    /// serverId is required yet has no initializer, so it starts null, while the other strings in
    /// this class start as "".
    /// </summary>
    private string _serverId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    /// <summary>
    /// Omitted on write when it is "", and left at "" when tag 9 is absent.
    /// </summary>
    private string _source = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string source
    {
      get { return _source; }
      set { _source = value; }
    }
    /// <summary>
    /// Each nested detail field pairs a null initializer with DefaultValue(null). It is written, as
    /// a length-delimited sub-message, only when non-null, and it stays null when its tag is
    /// missing.
    /// </summary>
    private AmuletInfo _amuletInfo = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"amuletInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AmuletInfo amuletInfo
    {
      get { return _amuletInfo; }
      set { _amuletInfo = value; }
    }
    private AntiqueItemInfo _antiqueItemInfo = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"antiqueItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AntiqueItemInfo antiqueItemInfo
    {
      get { return _antiqueItemInfo; }
      set { _antiqueItemInfo = value; }
    }
    /// <summary>
    /// Despite the plural name, equipItemInfos holds a single EquipItemInfo rather than a
    /// collection; itemInfos below likewise holds one NormalItemInfo.
    /// </summary>
    private EquipItemInfo _equipItemInfos = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"equipItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EquipItemInfo equipItemInfos
    {
      get { return _equipItemInfos; }
      set { _equipItemInfos = value; }
    }
    private NormalItemInfo _itemInfos = null;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public NormalItemInfo itemInfos
    {
      get { return _itemInfos; }
      set { _itemInfos = value; }
    }
    private MountEquipInfo _mountEquip = null;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public MountEquipInfo mountEquip
    {
      get { return _mountEquip; }
      set { _mountEquip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags, such as any above 14, are kept here on decode and written back when the
    /// instance is serialised again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

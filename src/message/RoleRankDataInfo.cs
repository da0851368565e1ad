/*
 * Carries one role's ranking row as an 18-tag protobuf-net message: rank and rankPara, name,
 * several level and power figures, a union name and head info, a skills list, flags and an avatar.
 * Most numbers are required varints that are written even when zero. The two strings are optional
 * and skipped when empty, and the two nested messages are optional and skipped when null. skills
 * is a repeated field whose list object is created once and filled in place during
 * deserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleRankDataInfo")]
  public partial class RoleRankDataInfo : global::ProtoBuf.IExtensible
  {
    public RoleRankDataInfo() {}
    
    private int _rank;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _rankPara;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rankPara", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankPara
    {
      get { return _rankPara; }
      set { _rankPara = value; }
    }
    private string _name = "";
    /// <summary>
    /// An empty name is left out on write, and because the initializer is also "", a missing name
    /// reads back as empty rather than null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _carrer;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int carrer
    {
      get { return _carrer; }
      set { _carrer = value; }
    }
    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Nested UnionHeadInfo message, written length-prefixed under tag 9 only when it is non-null;
    /// when the incoming data lacks it, the property stays null, so readers must check it before
    /// use.
    /// </summary>
    private UnionHeadInfo _headInfo = null;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"headInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    private int _power;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Readonly and getter-only: protobuf-net adds each incoming element to this existing list, and
    /// callers change skills through methods such as Add or Clear rather than by assigning a new
    /// list; reading into an already filled instance appends to what is there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _skills = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Without IsPacked, each element is written separately under key byte 0x70 (field 14, varint);
    /// three skills cost three keys plus their values, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> skills
    {
      get { return _skills; }
    }
  
    private bool _isFrenzy;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"isFrenzy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFrenzy
    {
      get { return _isFrenzy; }
      set { _isFrenzy = value; }
    }
    private int _glamour;
    /// <summary>
    /// From field 16 onward the key no longer fits in one byte: (16 &lt;&lt; 3) | 0 = 128 encodes
    /// as 0x80 0x01, so glamour and camp each spend two bytes on their key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"glamour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glamour
    {
      get { return _glamour; }
      set { _glamour = value; }
    }
    private int _camp;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    /// <summary>
    /// Optional like headInfo; under tag 18 with the length-delimited wire type its key is (18
    /// &lt;&lt; 3) | 2 = 146, written as 0x92 0x01, and a null avatar writes nothing.
    /// </summary>
    private Avatar _avatar = null;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

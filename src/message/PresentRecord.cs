/*
 * Describes one record as a protobuf-net message with thirteen fields under tags 1 to 13: ten
 * required ints, one required bool and two optional strings. Every required field is written on
 * each encode, so an all-zero record still emits eleven keys, each followed by 0x00, for 22 bytes
 * in all. senderName and unionName are skipped when they equal "". Every tag is at most 15, so
 * each key fits in one byte.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PresentRecord")]
  public partial class PresentRecord : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net uses this parameterless constructor when decoding; it sets nothing, so fields
    /// start at their initializers or their C# defaults.
    /// </summary>
    public PresentRecord() {}
    
    private int _battlePower;
    /// <summary>
    /// Encoded as a varint after the key 0x08; a value of 300 takes two bytes after the key, 0xAC
    /// 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _giftId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private bool _onLine;
    /// <summary>
    /// A required bool, so false still appears on the wire as 0x20 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"onLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool onLine
    {
      get { return _onLine; }
      set { _onLine = value; }
    }
    private int _senderCarrer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"senderCarrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int senderCarrer
    {
      get { return _senderCarrer; }
      set { _senderCarrer = value; }
    }
    private int _senderId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"senderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int senderId
    {
      get { return _senderId; }
      set { _senderId = value; }
    }
    private int _senderLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"senderLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int senderLevel
    {
      get { return _senderLevel; }
      set { _senderLevel = value; }
    }
    private string _senderName = "";
    /// <summary>
    /// Left out when it equals "", so "" and an absent name decode to the same value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string senderName
    {
      get { return _senderName; }
      set { _senderName = value; }
    }
    private int _senderPeakLevel;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"senderPeakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int senderPeakLevel
    {
      get { return _senderPeakLevel; }
      set { _senderPeakLevel = value; }
    }
    private int _senderSex;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"senderSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int senderSex
    {
      get { return _senderSex; }
      set { _senderSex = value; }
    }
    private int _time;
    /// <summary>
    /// A 32-bit int with no unit or epoch stated here, unlike the long battleTime of
    /// PVPHistoryBattleInfo; a negative value takes 10 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private int _titleRank;
    /// <summary>
    /// The key is (12&lt;&lt;3)|0 = 96, which is still a single byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"titleRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleRank
    {
      get { return _titleRank; }
      set { _titleRank = value; }
    }
    private string _unionName = "";
    /// <summary>
    /// The key for tag 13 is (13&lt;&lt;3)|2 = 106; the field is left out when it equals "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

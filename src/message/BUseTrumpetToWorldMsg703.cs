/*
 * Describes a world-broadcast chat message with eighteen protobuf-net members under tags 1 to 18.
 * The thirteen ints are required and always written, and the four strings default to empty and are
 * omitted while empty. The TxtDataMsg content is an optional sub-message, written only when it is
 * non-null. The tags follow the alphabetical order of the fields, and only they identify fields on
 * the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUseTrumpetToWorldMsg703")]
  public partial class BUseTrumpetToWorldMsg703 : global::ProtoBuf.IExtensible
  {
    public BUseTrumpetToWorldMsg703() {}
    
    /// <summary>
    /// As a tag 1 varint, a battlePower of 1000 encodes as 08 E8 07.
    /// </summary>
    private int _battlePower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlePower
    {
      get { return _battlePower; }
      set { _battlePower = value; }
    }
    private int _chatPopId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatPopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chatPopId
    {
      get { return _chatPopId; }
      set { _chatPopId = value; }
    }
    /// <summary>
    /// Null unless assigned or decoded, so readers must check it. Tag 3 with the length-delimited
    /// wire type gives the key byte 1A ahead of the nested bytes.
    /// </summary>
    private TxtDataMsg _content = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TxtDataMsg content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _fromCampId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"fromCampId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromCampId
    {
      get { return _fromCampId; }
      set { _fromCampId = value; }
    }
    private int _fromCareer;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"fromCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromCareer
    {
      get { return _fromCareer; }
      set { _fromCareer = value; }
    }
    /// <summary>
    /// Initialised to "" to match DefaultValue, so an absent tag 6 reads as empty rather than null,
    /// and an empty value is skipped on write.
    /// </summary>
    private string _fromHeadIcon = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"fromHeadIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromHeadIcon
    {
      get { return _fromHeadIcon; }
      set { _fromHeadIcon = value; }
    }
    private string _fromName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"fromName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string fromName
    {
      get { return _fromName; }
      set { _fromName = value; }
    }
    /// <summary>
    /// Required, so even a fromRoleId of 0 is written, as 40 00 (the key is 8 shifted left 3).
    /// </summary>
    private int _fromRoleId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"fromRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromRoleId
    {
      get { return _fromRoleId; }
      set { _fromRoleId = value; }
    }
    private int _fromSex;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"fromSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fromSex
    {
      get { return _fromSex; }
      set { _fromSex = value; }
    }
    private int _headFrameId;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int headFrameId
    {
      get { return _headFrameId; }
      set { _headFrameId = value; }
    }
    /// <summary>
    /// The varint key for tag 11 is 58, so a level of 50 serializes as 58 32.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    private int _powerRankLevel;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int powerRankLevel
    {
      get { return _powerRankLevel; }
      set { _powerRankLevel = value; }
    }
    /// <summary>
    /// Tag 14 still fits a one-byte key, 70, because keys stay single-byte up to tag 15.
    /// </summary>
    private int _second;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }
    /// <summary>
    /// As a TwosComplement int, a negative sendTime would take ten bytes after its key.
    /// </summary>
    private int _sendTime;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"sendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sendTime
    {
      get { return _sendTime; }
      set { _sendTime = value; }
    }
    /// <summary>
    /// Tag 16 is the first that needs a two-byte key: 16 shifted left 3 is 128, which encodes as 80
    /// 01.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _unionName = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Tag 18 with wire type 2 gives the key 146, written as 92 01, followed by the string length
    /// and the UTF-8 bytes; the field is skipped entirely while empty.
    /// </summary>
    private string _url = "";
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    /// <summary>
    /// Created on demand to keep fields with tags outside 1 to 18 across a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

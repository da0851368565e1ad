/*
 * Defines the protobuf-net contract BuffInfo, which BMonsterEnterMsg28 and BRoleEnterMsg25 hold as
 * repeated buffs entries. Each entry is encoded there as a length-prefixed nested message. Only
 * dataModelId and keepTime are required; the other seven ints are optional with default 0. An
 * entry whose optional fields are all 0 therefore costs only its two required members. Unknown
 * tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuffInfo")]
  public class BuffInfo : global::ProtoBuf.IExtensible
  {
    public BuffInfo() {}
    
    private int _dataModelId;
    /// <summary>
    /// Required varint after key byte 0x08. For example, 300 is written as 0x08 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataModelId
    {
      get { return _dataModelId; }
      set { _dataModelId = value; }
    }
    private int _layerNum = default(int);
    /// <summary>
    /// Optional ints in this class are omitted at 0. A reader gets 0 both when the sender wrote 0
    /// and when it wrote nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"layerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int layerNum
    {
      get { return _layerNum; }
      set { _layerNum = value; }
    }
    private int _lastTime = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private int _keepTime;
    /// <summary>
    /// Required although it follows optional tags 2 and 3, so it is always written, even at 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"keepTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int keepTime
    {
      get { return _keepTime; }
      set { _keepTime = value; }
    }
    private int _ttype = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ttype
    {
      get { return _ttype; }
      set { _ttype = value; }
    }
    private int _panel = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"panel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int panel
    {
      get { return _panel; }
      set { _panel = value; }
    }
    private int _hasArtShow = default(int);
    /// <summary>
    /// Declared as int rather than bool, so any integer round-trips, not just 0 and 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"hasArtShow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hasArtShow
    {
      get { return _hasArtShow; }
      set { _hasArtShow = value; }
    }
    private int _hide = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hide", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hide
    {
      get { return _hide; }
      set { _hide = value; }
    }
    private int _createrId = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"createrId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int createrId
    {
      get { return _createrId; }
      set { _createrId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps tags that this class does not declare so they are written back unchanged. It is
    /// created only when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

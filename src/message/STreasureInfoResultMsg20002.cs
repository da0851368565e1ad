/*
 * Describes a treasure state as one protobuf-net message with fifteen tags: five repeated lists
 * (of int, CeleRankRoleInfo and ItemInfo), four optional strings, two optional CeleRankRoleInfo
 * references, and the required numbers endTime, finishCount, itemId and keyId. Tags follow the
 * alphabetical order of the field names from 1 to 15. A new member should take an unused tag
 * rather than renumber the existing ones, or old payloads decode into the wrong fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STreasureInfoResultMsg20002")]
  public partial class STreasureInfoResultMsg20002 : global::ProtoBuf.IExtensible
  {
    public STreasureInfoResultMsg20002() {}
    
    /// <summary>
    /// Repeated int field, written as one tagged varint per element because it is not packed;
    /// deserializing appends to this list, which starts empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _allDebrisList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allDebrisList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> allDebrisList
    {
      get { return _allDebrisList; }
    }
  
    /// <summary>
    /// Optional with default "": a value equal to the default is skipped on write, and when the tag
    /// is missing the property keeps its initializer value, so readers get "" rather than null.
    /// </summary>
    private string _bgPicId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bgPicId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bgPicId
    {
      get { return _bgPicId; }
      set { _bgPicId = value; }
    }
    /// <summary>
    /// Same encoding as allDebrisList but under tag 3; the two lists are independent, and nothing
    /// here keeps one a subset of the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _currDebrisList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"currDebrisList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> currDebrisList
    {
      get { return _currDebrisList; }
    }
  
    /// <summary>
    /// A long with TwosComplement is a varint of up to ten bytes; the field is required, so 0 is
    /// still written.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _finishCount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"finishCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int finishCount
    {
      get { return _finishCount; }
      set { _finishCount = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _keyId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"keyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int keyId
    {
      get { return _keyId; }
      set { _keyId = value; }
    }
    /// <summary>
    /// Optional sub-message: null is not written, and when tag 8 is absent the property stays null,
    /// so callers must check it before use.
    /// </summary>
    private CeleRankRoleInfo _localOwnerRankInfo = null;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"localOwnerRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CeleRankRoleInfo localOwnerRankInfo
    {
      get { return _localOwnerRankInfo; }
      set { _localOwnerRankInfo = value; }
    }
    /// <summary>
    /// Repeated sub-messages, each written as its own length-delimited entry under tag 9, in list
    /// order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CeleRankRoleInfo> _localRoleRankInfo = new global::System.Collections.Generic.List<CeleRankRoleInfo>();
    [global::ProtoBuf.ProtoMember(9, Name=@"localRoleRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeleRankRoleInfo> localRoleRankInfo
    {
      get { return _localRoleRankInfo; }
    }
  
    private string _mapPicId = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"mapPicId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mapPicId
    {
      get { return _mapPicId; }
      set { _mapPicId = value; }
    }
    /// <summary>
    /// Nullable like localOwnerRankInfo; the two rank references are separate tags, and either can
    /// be present without the other.
    /// </summary>
    private CeleRankRoleInfo _ownerRankInfo = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ownerRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CeleRankRoleInfo ownerRankInfo
    {
      get { return _ownerRankInfo; }
      set { _ownerRankInfo = value; }
    }
    /// <summary>
    /// Defaults to "" and is left out of the output while it equals that default.
    /// </summary>
    private string _rankReward = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"rankReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rankReward
    {
      get { return _rankReward; }
      set { _rankReward = value; }
    }
    /// <summary>
    /// Repeated ItemInfo sub-messages; the property has no setter, so callers fill the list with
    /// Add rather than assigning a new one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _rewardItem = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(13, Name=@"rewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> rewardItem
    {
      get { return _rewardItem; }
    }
  
    /// <summary>
    /// Separate from localRoleRankInfo at tag 9; both hold CeleRankRoleInfo entries but decode into
    /// separate lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CeleRankRoleInfo> _roleRankInfo = new global::System.Collections.Generic.List<CeleRankRoleInfo>();
    [global::ProtoBuf.ProtoMember(14, Name=@"roleRankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeleRankRoleInfo> roleRankInfo
    {
      get { return _roleRankInfo; }
    }
  
    /// <summary>
    /// Tag 15 is the highest tag here and the highest tag whose key still fits in one byte.
    /// </summary>
    private string _titlePicId = "";
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"titlePicId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string titlePicId
    {
      get { return _titlePicId; }
      set { _titlePicId = value; }
    }
    /// <summary>
    /// Keeps fields whose tags the serializer cannot map, so they survive a read-then-write round
    /// trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}

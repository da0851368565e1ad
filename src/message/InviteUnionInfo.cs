/*
 * Protobuf-net contract for one entry of the inviteInfo list in SResponseInviteMsg384. Tags are
 * not contiguous and the property order does not follow them: 1, 2, 3 and 5 are required, while 4,
 * 6, 7, 8, 12, 13, 14, 17 and 20 to 23 are optional. Optional fields that equal their default are
 * not written, and a reader that finds them absent keeps that default. Fields whose tag is not
 * declared here, such as 9 or 15, are kept in the extension object instead of being lost.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"InviteUnionInfo")]
  [Serializable]
  public class InviteUnionInfo : IExtensible
  {
    private int _unionId;
    private string _unionName;
    private int _unionLv;
    private string _chairmanName;
    private int _maxNum;
    private int _weekActiveNum;
    private int _limitLevelJoin;
    private int _activeNum;
    /// <summary>
    /// Initialized to "" to match its DefaultValue. An object built locally or read without tag 17
    /// then holds "" and not null, and "" is not written back out.
    /// </summary>
    private string _uninoNotice = "";
    private int _chairmanId;
    private int _chairmanBattlePower;
    private int _currentNum;
    private bool _isAutoJoin;
    private int _unionCamp;
    private UnionHeadInfo _headInfo;
    private int _boom;
    private IExtension extensionObject;

    /// <summary>
    /// Wire identity comes from the tag number, not from declaration order. A new field must use a
    /// tag that is not already taken, and renaming a property does not change the wire format.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }

    /// <summary>
    /// Required string with no initializer, so it is null on a new instance until it is set or read
    /// from tag 2.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }

    [ProtoMember(3, IsRequired = true, Name = @"unionLv", DataFormat = DataFormat.TwosComplement)]
    public int unionLv
    {
      get { return _unionLv; }
      set { _unionLv = value; }
    }

    /// <summary>
    /// Tag 5 sits between the optional tags 4 and 6 that are declared later in the class. Only the
    /// tag number matters for the encoding.
    /// </summary>
    [ProtoMember(5, IsRequired = true, Name = @"chairmanName", DataFormat = DataFormat.Default)]
    public string chairmanName
    {
      get { return _chairmanName; }
      set { _chairmanName = value; }
    }

    /// <summary>
    /// Optional: 0 is skipped on write, and a missing tag 8 reads back as 0, for example when a
    /// sender leaves maxNum at 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(8, IsRequired = false, Name = @"maxNum", DataFormat = DataFormat.TwosComplement)]
    public int maxNum
    {
      get { return _maxNum; }
      set { _maxNum = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(12, IsRequired = false, Name = @"weekActiveNum", DataFormat = DataFormat.TwosComplement)]
    public int weekActiveNum
    {
      get { return _weekActiveNum; }
      set { _weekActiveNum = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(13, IsRequired = false, Name = @"limitLevelJoin", DataFormat = DataFormat.TwosComplement)]
    public int limitLevelJoin
    {
      get { return _limitLevelJoin; }
      set { _limitLevelJoin = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(14, IsRequired = false, Name = @"activeNum", DataFormat = DataFormat.TwosComplement)]
    public int activeNum
    {
      get { return _activeNum; }
      set { _activeNum = value; }
    }

    [DefaultValue("")]
    [ProtoMember(17, IsRequired = false, Name = @"uninoNotice", DataFormat = DataFormat.Default)]
    public string uninoNotice
    {
      get { return _uninoNotice; }
      set { _uninoNotice = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(20, IsRequired = false, Name = @"chairmanId", DataFormat = DataFormat.TwosComplement)]
    public int chairmanId
    {
      get { return _chairmanId; }
      set { _chairmanId = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(21, IsRequired = false, Name = @"chairmanBattlePower", DataFormat = DataFormat.TwosComplement)]
    public int chairmanBattlePower
    {
      get { return _chairmanBattlePower; }
      set { _chairmanBattlePower = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(22, IsRequired = false, Name = @"currentNum", DataFormat = DataFormat.TwosComplement)]
    public int currentNum
    {
      get { return _currentNum; }
      set { _currentNum = value; }
    }

    /// <summary>
    /// Bool with default false, so false is not written. A reader that gets no tag 23 leaves
    /// isAutoJoin false.
    /// </summary>
    [DefaultValue(false)]
    [ProtoMember(23, IsRequired = false, Name = @"isAutoJoin", DataFormat = DataFormat.Default)]
    public bool isAutoJoin
    {
      get { return _isAutoJoin; }
      set { _isAutoJoin = value; }
    }

    /// <summary>
    /// Declared after tag 23 but numbered 4. It fills the gap between the required tags 3 and 5.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name = @"unionCamp", DataFormat = DataFormat.TwosComplement)]
    public int unionCamp
    {
      get { return _unionCamp; }
      set { _unionCamp = value; }
    }

    /// <summary>
    /// Nested message with default null. A null headInfo omits tag 6, and a reader leaves the
    /// property null when the tag is missing, so consumers must check before using it.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(6, IsRequired = false, Name = @"headInfo", DataFormat = DataFormat.Default)]
    public UnionHeadInfo headInfo
    {
      get { return _headInfo; }
      set { _headInfo = value; }
    }

    /// <summary>
    /// Optional int under tag 7. It is omitted when 0 and reads back as 0 when absent.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(7, IsRequired = false, Name = @"boom", DataFormat = DataFormat.TwosComplement)]
    public int boom
    {
      get { return _boom; }
      set { _boom = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

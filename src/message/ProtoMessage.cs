#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;

namespace message {

  #region Messages

  /// <summary>
  /// S 27-25广播玩家灵羽槽数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSoulFeatherSlotLevel2648")]
  public partial class SSoulFeatherSlotLevel2648 : pb::IExtensible {
    /// <summary>
    /// Nested record held by reference: it is null until assigned or filled in by a read, so code
    /// that reads soulFeatherSlot should check it before use.
    /// </summary>
    private message.SoulFeatherSlot _soulFeatherSlot;
    /// <summary>
    /// Written under tag 1 as a length-prefixed sub-message, whose key byte is 0x0A (field 1, wire
    /// type 2), followed by the record's byte length and its own encoded fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherSlot", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public message.SoulFeatherSlot soulFeatherSlot {
      get { return _soulFeatherSlot; }
      set { _soulFeatherSlot = value; }
    }

    /// <summary>
    /// Holds fields read from the wire that this class does not declare, so a message that is read
    /// and written back keeps them. It stays null until something asks for it with createIfMissing
    /// set to true.
    /// </summary>
    private pb::IExtension extensionObject;
    /// <summary>
    /// Explicit interface member, so it is reachable only through an IExtensible reference. The
    /// field is passed by ref so the helper can create the extension object on first demand and
    /// store it here.
    /// </summary>
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端 27.25灵羽槽激活
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherSlotActivate2649")]
  public partial class CSoulFeatherSlotActivate2649 : pb::IExtensible {
    /// <summary>
    /// Encoded as a plain varint: an id of 5 is written as the two bytes 08 05. Under
    /// TwosComplement a negative id takes ten bytes, because the sign is not zig-zag folded.
    /// </summary>
    private int _soulFeatherId;
    /// <summary>
    /// IsRequired makes the serializer write this field even when it is 0, so an explicit id always
    /// reaches the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 服务端 27.25灵羽槽激活
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSoulFeatherSlotActivate2650")]
  public partial class SSoulFeatherSlotActivate2650 : pb::IExtensible {
    private int _soulFeatherId;
    /// <summary>
    /// Required as well, so false is still written as 10 00 (field 2, varint 0) rather than being
    /// dropped as a default.
    /// </summary>
    private bool _activateState;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }
    /// <summary>
    /// Tag 2 follows tag 1 on the wire. An activated id of 7 gives the body 08 07 10 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activateState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool activateState {
      get { return _activateState; }
      set { _activateState = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端 请求灵羽槽强化
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherStrengthen2651")]
  public partial class CSoulFeatherStrengthen2651 : pb::IExtensible {
    private int _soulFeatherId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 服务端 灵羽槽强化成功
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSoulFeatherStrengthen2652")]
  public partial class SSoulFeatherStrengthen2652 : pb::IExtensible {
    private int _soulFeatherId;
    private int _soulFeatherStrengthenId;
    /// <summary>
    /// The three required ints are written in tag order 1, 2, 3. With ids 1 and 2 and an exp value
    /// of 300 the body is 08 01 10 02 18 AC 02, because 300 needs two varint bytes: 300 &amp; 0x7F
    /// = 0x2C with the continue bit becomes 0xAC, then 300 &gt;&gt; 7 = 2.
    /// </summary>
    private int _strengthenExpValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherStrengthenId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherStrengthenId {
      get { return _soulFeatherStrengthenId; }
      set { _soulFeatherStrengthenId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strengthenExpValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int strengthenExpValue {
      get { return _strengthenExpValue; }
      set { _strengthenExpValue = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端 请求灵羽槽觉醒
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherWake2653")]
  public partial class CSoulFeatherWake2653 : pb::IExtensible {
    private int _soulFeatherId;
    /// <summary>
    /// Same two required ints under the same tags as the reply class below. A body made from either
    /// class therefore decodes into the other, and the two stay interchangeable only while their
    /// tags and types match.
    /// </summary>
    private int _soulFeatherWake;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherWake", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherWake {
      get { return _soulFeatherWake; }
      set { _soulFeatherWake = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 服务端 灵羽槽觉醒成功
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSoulFeatherWake2654")]
  public partial class SSoulFeatherWake2654 : pb::IExtensible {
    private int _soulFeatherId;
    /// <summary>
    /// Both fields are written even when 0, so a level of 0 reaches the receiver as an explicit
    /// value, not an absent one.
    /// </summary>
    private int _soulFeatherWake;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"soulFeatherId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherId {
      get { return _soulFeatherId; }
      set { _soulFeatherId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"soulFeatherWake", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int soulFeatherWake {
      get { return _soulFeatherWake; }
      set { _soulFeatherWake = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// C 27-25请求灵羽物品背包数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherBagItemInfo2655")]
  public partial class CSoulFeatherBagItemInfo2655 : pb::IExtensible {
    /// <summary>
    /// With no members, an instance serializes to zero bytes; the request is conveyed entirely by
    /// which type the body is decoded into. Any fields it happens to carry end up in this extension
    /// slot.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// S 27-25灵羽物品背包数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSoulFeatherBagItemInfo2656")]
  public partial class SSoulFeatherBagItemInfo2656 : pb::IExtensible {
    /// <summary>
    /// Get-only and created with the object, so soulFeatherBagItemInfo is never null. The
    /// serializer adds each decoded entry to this same list instead of replacing it, and callers
    /// fill it with Add rather than by assignment.
    /// </summary>
    private readonly scg::List<message.SoulFeatherBagItemInfo> _soulFeatherBagItemInfo = new scg::List<message.SoulFeatherBagItemInfo>();
    /// <summary>
    /// Each element is written as its own tag-1 length-prefixed record, in list order. An empty
    /// list writes nothing, so a reply with no items is byte-for-byte the same as an empty body.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"soulFeatherBagItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<message.SoulFeatherBagItemInfo> soulFeatherBagItemInfo {
      get { return _soulFeatherBagItemInfo; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 灵羽物品数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoulFeatherBagItemInfo")]
  public partial class SoulFeatherBagItemInfo : pb::IExtensible {
    private int _itemId;
    private int _resolveNum;
    private bool _activateState;
    private int _currentNumber;
    private int _horcruxId;
    /// <summary>
    /// All five members of an item record are required. Every entry therefore carries all five
    /// fields, even when a count is 0 or activateState is false; an entry with every value at zero
    /// still costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId {
      get { return _itemId; }
      set { _itemId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resolveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resolveNum {
      get { return _resolveNum; }
      set { _resolveNum = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"activateState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool activateState {
      get { return _activateState; }
      set { _activateState = value; }
    }
    /// <summary>
    /// currentNumber and resolveNum are independent ints here; the class puts no bound on either
    /// one and no relation between them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currentNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentNumber {
      get { return _currentNumber; }
      set { _currentNumber = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"horcruxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int horcruxId {
      get { return _horcruxId; }
      set { _horcruxId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端请求 灵羽直接分解道具
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSoulFeatherBagResolveInfo2657")]
  public partial class CSoulFeatherBagResolveInfo2657 : pb::IExtensible {
    /// <summary>
    /// Deserializing into an instance that already holds entries, as a merge does, appends the
    /// decoded entries after the existing ones instead of clearing the list first.
    /// </summary>
    private readonly scg::List<message.SoulFeatherResolve> _soulFeatherResolve = new scg::List<message.SoulFeatherResolve>();
    [global::ProtoBuf.ProtoMember(1, Name=@"soulFeatherResolve", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<message.SoulFeatherResolve> soulFeatherResolve {
      get { return _soulFeatherResolve; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 灵羽分解数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SoulFeatherResolve")]
  public partial class SoulFeatherResolve : pb::IExtensible {
    private int _itemId;
    private int _resolveNumber;
    private int _horcruxId;
    /// <summary>
    /// No member here bounds resolveNumber. Zero or negative counts are carried exactly as given,
    /// and a negative one is sent in ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId {
      get { return _itemId; }
      set { _itemId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resolveNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resolveNumber {
      get { return _resolveNumber; }
      set { _resolveNumber = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"horcruxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int horcruxId {
      get { return _horcruxId; }
      set { _horcruxId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端请求 遗迹探险按钮显示状态
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestRaidersLostArkActMsg2658")]
  public partial class CRequestRaidersLostArkActMsg2658 : pb::IExtensible {
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 服务端返回遗迹探险按钮显示状态
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseRaidersLostArkActMsg2659")]
  public partial class SResponseRaidersLostArkActMsg2659 : pb::IExtensible {
    /// <summary>
    /// actState and lastTime are bare ints, with no enum or unit attached in this class. Both are
    /// required, so a 0 in either field arrives explicitly.
    /// </summary>
    private int _actState;
    private int _lastTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"actState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actState {
      get { return _actState; }
      set { _actState = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime {
      get { return _lastTime; }
      set { _lastTime = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 服务端通知客户端遗迹探险开启
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendRaidersLostArkBattleMsg2660")]
  public partial class SSendRaidersLostArkBattleMsg2660 : pb::IExtensible {
    /// <summary>
    /// An empty body: the message carries meaning only by its type, and it serializes to zero
    /// bytes.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端请求开启遗迹探险战斗场景
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEnterRaidersLostArkWorldMsg2661")]
  public partial class CEnterRaidersLostArkWorldMsg2661 : pb::IExtensible {
    /// <summary>
    /// Also empty, so sending it costs only whatever framing wraps the body.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 客户端请求功能预告数据
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqFuncPreheat2669")]
  public partial class CReqFuncPreheat2669 : pb::IExtensible {
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRespFuncPreheat2670")]
  public partial class SRespFuncPreheat2670 : pb::IExtensible {
    /// <summary>
    /// Field declaration order differs from tag order. protobuf-net writes members by ascending
    /// tag, so the seven strings (tags 1 to 7) go out before the two lists (tags 8 and 9).
    /// </summary>
    private readonly scg::List<message.KeyValuePair> _award_status = new scg::List<message.KeyValuePair>();
    private readonly scg::List<message.Parameter> _parameters = new scg::List<message.Parameter>();
    /// <summary>
    /// Each string initializer matches the DefaultValue("") on its property. An empty string is not
    /// written, and a string absent from the wire keeps "". A null assigned locally is also skipped
    /// and so is read back as "".
    /// </summary>
    private string _background_2 = "";
    private string _item_show = "";
    private string _explain_txt2 = "";
    private string _background_3 = "";
    private string _unlocking_condition = "";
    private string _explain_txt3 = "";
    private string _item_award = "";
    /// <summary>
    /// Optional under tag 1: the value "ab" goes out as 0A 02 61 62, that is the key, the byte
    /// length, then the UTF-8 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"background_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string background_2 {
      get { return _background_2; }
      set { _background_2 = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_show", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item_show {
      get { return _item_show; }
      set { _item_show = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"explain_txt2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string explain_txt2 {
      get { return _explain_txt2; }
      set { _explain_txt2 = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"background_3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string background_3 {
      get { return _background_3; }
      set { _background_3 = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"unlocking_condition", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unlocking_condition {
      get { return _unlocking_condition; }
      set { _unlocking_condition = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"explain_txt3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string explain_txt3 {
      get { return _explain_txt3; }
      set { _explain_txt3 = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"item_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item_award {
      get { return _item_award; }
      set { _item_award = value; }
    }
    /// <summary>
    /// Each KeyValuePair is a separate tag-8 record. Repeated members carry no IsRequired because
    /// they are written only when they hold entries.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, Name=@"award_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<message.KeyValuePair> award_status {
      get { return _award_status; }
    }

    /// <summary>
    /// An element whose three ints are all 0 still takes a list slot. It is written as 4A 00, a
    /// zero-length sub-message (key (9 &lt;&lt; 3) | 2 = 0x4A), and read back as a Parameter with
    /// every value 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, Name=@"parameters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<message.Parameter> parameters {
      get { return _parameters; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqGetPreheatReward2671")]
  public partial class CReqGetPreheatReward2671 : pb::IExtensible {
    private int _position;
    /// <summary>
    /// Optional with default 0, so position 0 is never sent, and an absent position reads back as
    /// 0. The receiver cannot tell the two apart.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position {
      get { return _position; }
      set { _position = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRespGetPreheatReward2672")]
  public partial class SRespGetPreheatReward2672 : pb::IExtensible {
    private int _position;
    /// <summary>
    /// DefaultValue(null) means a null award_status is left off the wire and read back as null. Any
    /// non-null value, even one whose own members are all defaults, is written as a tag-2
    /// sub-message.
    /// </summary>
    private message.KeyValuePair _award_status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position {
      get { return _position; }
      set { _position = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"award_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.KeyValuePair award_status {
      get { return _award_status; }
      set { _award_status = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Parameter")]
  public partial class Parameter : pb::IExtensible {
    private int _key;
    private int _parameter1;
    private int _parameter2;
    /// <summary>
    /// With all three members optional and defaulting to 0, a Parameter with key 3 and zeros
    /// elsewhere encodes as just 08 03; the zero parameters add no bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int key {
      get { return _key; }
      set { _key = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"parameter1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int parameter1 {
      get { return _parameter1; }
      set { _parameter1 = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"parameter2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int parameter2 {
      get { return _parameter2; }
      set { _parameter2 = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetUpDiamondSkill2673")]
  public partial class CGhostPetUpDiamondSkill2673 : pb::IExtensible {
    /// <summary>
    /// GhostPetUpId is a string, where the other ids in this file are ints. Because of the ""
    /// default, an empty id is not written at all.
    /// </summary>
    private string _GhostPetUpId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GhostPetUpId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string GhostPetUpId {
      get { return _GhostPetUpId; }
      set { _GhostPetUpId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetUpDiamondSkill2674")]
  public partial class SGhostPetUpDiamondSkill2674 : pb::IExtensible {
    private string _GhostPetUpId = "";
    private int _DiamondSkillLeve;
    /// <summary>
    /// All three members are optional. A reply with isSuccess false and DiamondSkillLeve 0 omits
    /// both, so only a non-empty GhostPetUpId goes on the wire; a reply with every value at its
    /// default encodes to zero bytes.
    /// </summary>
    private bool _isSuccess;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GhostPetUpId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string GhostPetUpId {
      get { return _GhostPetUpId; }
      set { _GhostPetUpId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"DiamondSkillLeve", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int DiamondSkillLeve {
      get { return _DiamondSkillLeve; }
      set { _DiamondSkillLeve = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isSuccess {
      get { return _isSuccess; }
      set { _isSuccess = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLieTipsReadMsg2692")]
  public partial class CLieTipsReadMsg2692 : pb::IExtensible {
    /// <summary>
    /// Empty body; only its type tells the receiver what it means.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpJewwlMsg2693")]
  public partial class CUpJewwlMsg2693 : pb::IExtensible {
    private int _posId;
    private int _holeId;
    /// <summary>
    /// posId and holeId both default to 0 and are skipped when 0. A slot numbered 0 is still read
    /// back as 0, because the field initializer is also 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int posId {
      get { return _posId; }
      set { _posId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int holeId {
      get { return _holeId; }
      set { _holeId = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// 升级月卡协议
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpgradeMonthCardMsg2694")]
  public partial class CUpgradeMonthCardMsg2694 : pb::IExtensible {
    /// <summary>
    /// Empty body with no fields; it serializes to zero bytes.
    /// </summary>
    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 通知客户端升级月卡结果
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpgradeMonthCardResultMsg2695")]
  public partial class SUpgradeMonthCardResultMsg2695 : pb::IExtensible {
    private int _currLevelId;
    private int _resultCode;
    /// <summary>
    /// Required, unlike the optional members of the neighbouring classes, so a currLevelId or
    /// resultCode of 0 is still written, for example resultCode 0 as 10 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevelId {
      get { return _currLevelId; }
      set { _currLevelId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode {
      get { return _resultCode; }
      set { _resultCode = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// 通知后台创建月卡攻略
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCreateMonthCardHelpMsg2696")]
  public partial class CCreateMonthCardHelpMsg2696 : pb::IExtensible {
    private int _index;
    private int _channel;
    /// <summary>
    /// index and channel are required ints, keyed 08 and 10 on the wire, and both are written even
    /// when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index {
      get { return _index; }
      set { _index = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channel {
      get { return _channel; }
      set { _channel = value; }
    }

    private pb::IExtension extensionObject;
    pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  #endregion

}

#endregion Designer generated code

/*
 * Declares protobuf-net data contracts: plain classes whose properties carry field tag numbers,
 * with no logic beyond getters and setters. The serializer builds each instance through its
 * parameterless constructor and fills the properties by tag. Some contracts nest others:
 * SNpcServiceInfoResultMsg572 can carry an NpcAntiqueServiceInfo (which holds a list of
 * AntiqueBuyTraitInfo), a SellGoodsInfo (which holds a list of NpcSellGoodsList) and a
 * TheDartServiceInfo, and SReceiveUnionFCResultMsg562 carries a UnionActivityInfo. No class shares
 * state with another. Every class keeps fields with unknown tags in its own extension object, so a
 * read followed by a write keeps them.
 */
namespace message 
{
    /// <summary>
    /// The contract Name feeds protobuf-net's schema naming only; the wire carries tag numbers, so
    /// renaming the class or a property leaves the bytes unchanged as long as each tag stays the
    /// same.
    /// </summary>
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SReponseUnionBaseMsg560")]
    public class SReponseUnionBaseMsg560 : ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before it assigns
        /// fields; if another constructor is ever added, this one must stay or the serializer has
        /// nothing to call.
        /// </summary>
        public SReponseUnionBaseMsg560() {}

        private int _unionId;
        /// <summary>
        /// IsRequired = true makes protobuf-net write unionId even when it is 0; for example, 0
        /// still emits key byte 0x08 (tag 1, varint) followed by 0x00.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        /// <summary>
        /// The list is readonly and has only a getter, so it is never null; protobuf-net adds each
        /// decoded BuildInfo to it, an empty list writes nothing, and merging into an instance that
        /// already holds items appends to them.
        /// </summary>
        private readonly System.Collections.Generic.List<message.BuildInfo> _buildInfo = new System.Collections.Generic.List<message.BuildInfo>();
        /// <summary>
        /// Only the tag number identifies a field on the wire, so declaring tag 7 ahead of tags 2
        /// to 6 does not affect decoding; each BuildInfo is written length-delimited under key (7
        /// &lt;&lt; 3) | 2 = 58.
        /// </summary>
        [ProtoBuf.ProtoMember(7, Name=@"buildInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.BuildInfo> buildInfo
        {
            get { return _buildInfo; }
        }

        private int _state = default(int);
        /// <summary>
        /// With IsRequired = false and DefaultValue 0, a state of 0 is not written at all, and a
        /// reader that finds no field 2 leaves it at 0, so 0 and absent cannot be told apart; state
        /// = 3 writes 0x10 0x03.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _visitNum = default(int);
        /// <summary>
        /// TwosComplement is a plain varint: small non-negative values take one or two bytes (300
        /// becomes 0xAC 0x02), while any negative value such as -1 takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"visitNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int visitNum
        {
            get { return _visitNum; }
            set { _visitNum = value; }
        }
        private int _ticket = default(int);
        /// <summary>
        /// ticket, foreignMoney and position use the same optional rule under tags 4 to 6; the
        /// field initializer and the DefaultValue attribute must agree, because a value equal to
        /// DefaultValue is skipped on write and the reader falls back to the initializer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }
        private int _foreignMoney = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"foreignMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int foreignMoney
        {
            get { return _foreignMoney; }
            set { _foreignMoney = value; }
        }
        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Returns the instance's extension store through Extensible, which creates it only when
        /// createIfMissing is true; protobuf-net puts fields with unrecognised tags there, so
        /// serializing the instance again writes them back out.
        /// </summary>
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Stays null until the serializer meets an unknown field or asks for the store with
        /// createIfMissing; each instance owns its own store.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
  }
    
    /// <summary>
    /// Carries a single required int, so a serialized instance is always at least two bytes: key
    /// 0x08 and the varint value.
    /// </summary>
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"CReceiveUnionFCMsg561")]
    public class CReceiveUnionFCMsg561 : ProtoBuf.IExtensible
    {
        public CReceiveUnionFCMsg561() {}
        
        private int _activityId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int activityId
        {
            get { return _activityId; }
            set { _activityId = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SReceiveUnionFCResultMsg562")]
    public class SReceiveUnionFCResultMsg562 : ProtoBuf.IExtensible
    {
        public SReceiveUnionFCResultMsg562() {}
        
        private bool _result;
        /// <summary>
        /// A bool with DataFormat.Default is written as varint 0 or 1; because the field is
        /// required, false is still written as 0x08 0x00.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Starts as null because no default object is built here; when set, the nested
        /// UnionActivityInfo is written length-delimited under key (2 &lt;&lt; 3) | 2 = 18.
        /// </summary>
        private message.UnionActivityInfo _activityInfo = default(message.UnionActivityInfo);
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activityInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public message.UnionActivityInfo activityInfo
        {
            get { return _activityInfo; }
            set { _activityInfo = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SPackageResultMsg563")]
    public class SPackageResultMsg563 : ProtoBuf.IExtensible
    {
        public SPackageResultMsg563() {}
        
    /// <summary>
    /// The repeated ints are not marked packed, so each element gets its own key; the list [5, 7]
    /// is written as 08 05 08 07, and order and duplicates are kept as given.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _packagegId = new System.Collections.Generic.List<int>();
        [ProtoBuf.ProtoMember(1, Name=@"packagegId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> packagegId
        {
            get { return _packagegId; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    /// <summary>
    /// Declares no fields, so an instance without extension data serializes to zero bytes and only
    /// the message type can tell instances apart.
    /// </summary>
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestStampsProgressMsg564")]
    public class CRequestStampsProgressMsg564 : ProtoBuf.IExtensible
    {
        public CRequestStampsProgressMsg564() {}
        
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SStampsProgressMsg565")]
    public class SStampsProgressMsg565 : ProtoBuf.IExtensible
    {
        public SStampsProgressMsg565() {}
        
    /// <summary>
    /// Same layout as packagegId in SPackageResultMsg563: a getter-only, never-null int list
    /// written one key per element under tag 1.
    /// </summary>
    private readonly System.Collections.Generic.List<int> _stampsId = new System.Collections.Generic.List<int>();
        [ProtoBuf.ProtoMember(1, Name=@"stampsId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> stampsId
        {
            get { return _stampsId; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SupdateStampsMsg566")]
    public class SupdateStampsMsg566 : ProtoBuf.IExtensible
    {
        public SupdateStampsMsg566() {}
        
        private int _stampsId;
        /// <summary>
        /// Here stampsId is a single required int, while SStampsProgressMsg565 uses the same name
        /// for a repeated int list; both use tag 1 but belong to separate contracts, so they never
        /// mix.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"stampsId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int stampsId
        {
            get { return _stampsId; }
            set { _stampsId = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestUnionLogMsg567")]
    public class CRequestUnionLogMsg567 : ProtoBuf.IExtensible
    {
        public CRequestUnionLogMsg567() {}
        
        private int _startIndex;
        /// <summary>
        /// Nothing here relates startIndex to endIndex; any pair, including one with start above
        /// end or negative values, is serialized exactly as set.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"startIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int startIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        
        private int _endIndex;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int endIndex
        {
            get { return _endIndex; }
            set { _endIndex = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseUnionLogResultMsg568")]
    public class SResponseUnionLogResultMsg568 : ProtoBuf.IExtensible
    {
        public SResponseUnionLogResultMsg568() {}
        
    /// <summary>
    /// Getter-only list of UnionLogInfo entries under tag 1; an empty list writes no bytes, so an
    /// empty result and a missing field read back the same.
    /// </summary>
    private readonly System.Collections.Generic.List<message.UnionLogInfo> _unionLogInfo = new System.Collections.Generic.List<message.UnionLogInfo>();
        [ProtoBuf.ProtoMember(1, Name=@"unionLogInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.UnionLogInfo> unionLogInfo
        {
            get { return _unionLogInfo; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestUnionVisitListMsg569")]
    public class CRequestUnionVisitListMsg569 : ProtoBuf.IExtensible
    {
        public CRequestUnionVisitListMsg569() {}
        
        private int _position;
        /// <summary>
        /// Both fields are required, so position and startIndex are always written even when 0,
        /// which keeps a zero position distinct from an unset one only by the code that assigns it.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"position", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        
        private int _startIndex;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startIndex", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int startIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseUnionVisitListResultMsg570")]
    public class SResponseUnionVisitListResultMsg570 : ProtoBuf.IExtensible
    {
        public SResponseUnionVisitListResultMsg570() {}
        
    /// <summary>
    /// Each UnionInfo is a length-delimited entry under key (1 &lt;&lt; 3) | 2 = 10, appended in
    /// wire order to this never-null list.
    /// </summary>
    private readonly System.Collections.Generic.List<message.UnionInfo> _unionInfo = new System.Collections.Generic.List<message.UnionInfo>();
        [ProtoBuf.ProtoMember(1, Name=@"unionInfo", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.UnionInfo> unionInfo
        {
            get { return _unionInfo; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    [System.Serializable, ProtoBuf.ProtoContract(Name=@"CClickNpcServiceMsg571")]
    public class CClickNpcServiceMsg571 : ProtoBuf.IExtensible
    {
        public CClickNpcServiceMsg571() {}
        
        private int _npcSpriteId;
        /// <summary>
        /// npcSpriteId and serviceId are required and always written; param and npcModelId further
        /// down are optional and are left out when 0.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcSpriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int npcSpriteId
        {
            get { return _npcSpriteId; }
            set { _npcSpriteId = value; }
        }
        
        private int _serviceId;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serviceId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int serviceId
        {
            get { return _serviceId; }
            set { _serviceId = value; }
        }
        
        private int _param = default(int);
        /// <summary>
        /// param is dropped from the output when it is 0, so a receiver sees the same thing for
        /// param = 0 and for a message built without it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int param
        {
            get { return _param; }
            set { _param = value; }
        }
        private int _npcModelId = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"npcModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int npcModelId
        {
            get { return _npcModelId; }
            set { _npcModelId = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    /// <summary>
    /// There is no explicit constructor; the compiler supplies the parameterless one that
    /// protobuf-net needs, and it disappears if any other constructor is declared.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SNpcServiceInfoResultMsg572")]
    public class SNpcServiceInfoResultMsg572 : global::ProtoBuf.IExtensible
    {
    
        private int _npcSpriteId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int npcSpriteId
        {
            get { return _npcSpriteId; }
            set { _npcSpriteId = value; }
        }
        
        private int _serviceId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"serviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int serviceId
        {
            get { return _serviceId; }
            set { _serviceId = value; }
        }
        
        /// <summary>
        /// Optional nested message with DefaultValue null: a null npcService is not written, and a
        /// reader that finds no tag 3 leaves it null, so consumers must check before dereferencing.
        /// </summary>
        private message.NpcAntiqueServiceInfo _npcService = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"npcService", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.NpcAntiqueServiceInfo npcService
        {
            get { return _npcService; }
            set { _npcService = value; }
        }
    /// <summary>
    /// Tag 4 reuses the UnionInfo list shape from SResponseUnionVisitListResultMsg570; as with the
    /// other lists, deserialized entries append in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.UnionInfo> _unionInfo = new global::System.Collections.Generic.List<message.UnionInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"unionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.UnionInfo> unionInfo
        {
            get { return _unionInfo; }
        }
      
        private int _position = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// goods and theDartServiceInfo follow the same null-means-absent rule as npcService, so
        /// any mix of the three nested parts can be present in one message.
        /// </summary>
        private message.SellGoodsInfo _goods = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.SellGoodsInfo goods
        {
            get { return _goods; }
            set { _goods = value; }
        }
        /// <summary>
        /// Optional int under tag 7, omitted when 0; its name differs from npcModelId in
        /// CClickNpcServiceMsg571, but only tag numbers matter on the wire.
        /// </summary>
        private int _nocModelId = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"nocModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nocModelId
        {
            get { return _nocModelId; }
            set { _nocModelId = value; }
        }
        private message.TheDartServiceInfo _theDartServiceInfo = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"theDartServiceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.TheDartServiceInfo theDartServiceInfo
        {
            get { return _theDartServiceInfo; }
            set { _theDartServiceInfo = value; }
        }
        /// <summary>
        /// Declaring the extension field before the interface method has no effect; only the
        /// field's storage matters to GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
     /// <summary>
     /// All four ints are required, so every field is written even when 0; an all-zero instance
     /// takes eight bytes: keys 0x08, 0x10, 0x18 and 0x20, each followed by 0x00.
     /// </summary>
     [System.Serializable, ProtoBuf.ProtoContract(Name=@"TheDartServiceInfo")]
    public class TheDartServiceInfo : ProtoBuf.IExtensible
    {
        public TheDartServiceInfo() {}
        
        private int _currModelId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currModelId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int currModelId
        {
            get { return _currModelId; }
            set { _currModelId = value; }
        }
        
        private int _freeUpdareTimes;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"freeUpdareTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int freeUpdareTimes
        {
            get { return _freeUpdareTimes; }
            set { _freeUpdareTimes = value; }
        }
        
        private int _theDartTimes;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"theDartTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int theDartTimes
        {
            get { return _theDartTimes; }
            set { _theDartTimes = value; }
        }
        
        private int _costMoneyTimes;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"costMoneyTimes", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int costMoneyTimes
        {
            get { return _costMoneyTimes; }
            set { _costMoneyTimes = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
    /// <summary>
    /// Mixes required ints (tags 1 to 4 and 10), a repeated trait list, optional ints and an
    /// optional position message; only the optional ones are skipped when they hold their defaults.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name=@"NpcAntiqueServiceInfo")]
    public class NpcAntiqueServiceInfo : ProtoBuf.IExtensible
    {
      
        private int _npcSpriteId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcSpriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int npcSpriteId
        {
            get { return _npcSpriteId; }
            set { _npcSpriteId = value; }
        }
        
        private int _haveGold;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"haveGold", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int haveGold
        {
            get { return _haveGold; }
            set { _haveGold = value; }
        }
        
        private int _havesilary;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"havesilary", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int havesilary
        {
            get { return _havesilary; }
            set { _havesilary = value; }
        }
        
        private int _buyNums;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"buyNums", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int buyNums
        {
            get { return _buyNums; }
            set { _buyNums = value; }
        }
    /// <summary>
    /// Each AntiqueBuyTraitInfo is written length-delimited under tag 5; the list is never null and
    /// keeps wire order on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.AntiqueBuyTraitInfo> _traits = new global::System.Collections.Generic.List<message.AntiqueBuyTraitInfo>();
        [ProtoBuf.ProtoMember(5, Name=@"traits", DataFormat = ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.AntiqueBuyTraitInfo> traits
        {
            get { return _traits; }
        }
  
        /// <summary>
        /// liveEndTime, mapId and npcModelId are optional ints omitted when 0, so a 0 received in
        /// any of them may mean that the sender never set it.
        /// </summary>
        private int _liveEndTime = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"liveEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int liveEndTime
        {
            get { return _liveEndTime; }
            set { _liveEndTime = value; }
        }
        private int _mapId = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
        /// <summary>
        /// A null pos is not written, and an absent tag 8 leaves it null after deserialization.
        /// </summary>
        private message.Vector2Msg _pos = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.Vector2Msg pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private int _npcModelId = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"npcModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int npcModelId
        {
            get { return _npcModelId; }
            set { _npcModelId = value; }
        }
        private int _highAntique;
        /// <summary>
        /// Tag 10 gives key (10 &lt;&lt; 3) | 0 = 80 (0x50), still a single byte because it is
        /// below 128; only tags 16 and above need two-byte keys.
        /// </summary>
        [ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"highAntique", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int highAntique
        {
            get { return _highAntique; }
            set { _highAntique = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
  /// <summary>
  /// Eight required ints, all always written; an all-zero trait takes sixteen bytes, and as a list
  /// element it adds two more bytes for its own key and length.
  /// </summary>
  [System.Serializable, ProtoBuf.ProtoContract(Name=@"AntiqueBuyTraitInfo")]
    public class AntiqueBuyTraitInfo : ProtoBuf.IExtensible
    {
        public AntiqueBuyTraitInfo() {}
        
        private int _traitId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"traitId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int traitId
        {
            get { return _traitId; }
            set { _traitId = value; }
        }
        
        private int _dynastyRatio;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dynastyRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int dynastyRatio
        {
            get { return _dynastyRatio; }
            set { _dynastyRatio = value; }
        }
        
        private int _typeRatio;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"typeRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int typeRatio
        {
            get { return _typeRatio; }
            set { _typeRatio = value; }
        }
        
        private int _categoryRatio;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"categoryRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int categoryRatio
        {
            get { return _categoryRatio; }
            set { _categoryRatio = value; }
        }
        
        private int _textureRatio;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"textureRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int textureRatio
        {
            get { return _textureRatio; }
            set { _textureRatio = value; }
        }
        
        private int _styleRatio;
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"styleRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int styleRatio
        {
            get { return _styleRatio; }
            set { _styleRatio = value; }
        }
        
        private int _itemRatio;
        [ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"itemRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int itemRatio
        {
            get { return _itemRatio; }
            set { _itemRatio = value; }
        }
        
        /// <summary>
        /// finalRatio is stored and sent on its own; nothing in this class computes it from the
        /// other seven ratios, so a sender must set each of them.
        /// </summary>
        private int _finalRatio;
        [ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"finalRatio", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int finalRatio
        {
            get { return _finalRatio; }
            set { _finalRatio = value; }
        }
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
    
   /// <summary>
   /// Serves as the element type of SellGoodsInfo.sellGoodsList; its three ints are required and
   /// always written.
   /// </summary>
   [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NpcSellGoodsList")]
    public class NpcSellGoodsList : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Nothing here keeps goodsIndex values unique or ordered; a list holding repeated indices
        /// round-trips with the duplicates intact and in their original order.
        /// </summary>
        private int _goodsIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goodsIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goodsIndex
        {
            get { return _goodsIndex; }
            set { _goodsIndex = value; }
        }
        
        private int _goodsid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goodsid
        {
            get { return _goodsid; }
            set { _goodsid = value; }
        }
        
        private int _buyTimes;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"buyTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buyTimes
        {
            get { return _buyTimes; }
            set { _buyTimes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SellGoodsInfo")]
    public class SellGoodsInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Getter-only, never-null list; entries decoded from tag 1 append to it, so a fresh
        /// instance is needed to avoid mixing old and new goods.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.NpcSellGoodsList> _sellGoodsList = new global::System.Collections.Generic.List<message.NpcSellGoodsList>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sellGoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.NpcSellGoodsList> sellGoodsList
        {
            get { return _sellGoodsList; }
        }

        /// <summary>
        /// Optional int under tag 2 that is skipped when 0; a SellGoodsInfo with an empty list and
        /// refresh 0 serializes to zero bytes.
        /// </summary>
        private int _refresh = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"refresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refresh
        {
            get { return _refresh; }
            set { _refresh = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

     [System.Serializable, ProtoBuf.ProtoContract(Name=@"CSellNpcAntiqueMsg573")]
    public class CSellNpcAntiqueMsg573 : ProtoBuf.IExtensible
    {
        public CSellNpcAntiqueMsg573() {}
        
        private int _npcSpriteId;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcSpriteId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int npcSpriteId
        {
            get { return _npcSpriteId; }
            set { _npcSpriteId = value; }
        }
        
        /// <summary>
        /// Strings with DataFormat.Default are written as UTF-8 with a length prefix; for example,
        /// "ab" becomes key 0x12, length 0x02, then the two bytes.
        /// </summary>
        private string _antiqueId;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"antiqueId", DataFormat = ProtoBuf.DataFormat.Default)]
        public string antiqueId
        {
            get { return _antiqueId; }
            set { _antiqueId = value; }
        }
        
        /// <summary>
        /// Optional itemId sits at tag 3 between two required strings; tag order on the wire does
        /// not depend on which fields are required.
        /// </summary>
        private int _itemId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }
        
        /// <summary>
        /// A second required string under tag 4, encoded like antiqueId with key (4 &lt;&lt; 3) | 2
        /// = 34 (0x22).
        /// </summary>
        private string _antiqueName;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"antiqueName", DataFormat = ProtoBuf.DataFormat.Default)]
        public string antiqueName
        {
            get { return _antiqueName; }
            set { _antiqueName = value; }
        }
        /// <summary>
        /// Same extension hook as the other contracts, so unknown fields sent with this message
        /// survive a read-then-write cycle.
        /// </summary>
        ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        private ProtoBuf.IExtension extensionObject;
  }
}

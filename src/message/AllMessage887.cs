/*
 * Declares protobuf-net message contracts as plain property bags: each class maps its properties
 * to numbered protobuf fields, and the serializer creates an instance through the parameterless
 * constructor, then fills it from the wire. Some messages nest others:
 * SAuctionItemBiddingOrFixedRecord884 holds a list of AuctionItemBiddingOrFixedRecord,
 * SResponseExploreInfoMsg886 holds ExploreBossInfo entries and one RoleExploreInfo, and
 * SAntiqueRedPointMsg891 and SAuthenticSuccessAntiqueRedPointMsg892 carry AntiqueRedPoint. No
 * class holds logic or shared state, and every class keeps fields it cannot map in a private
 * extension store so they survive a read and re-write. Three classes declare no members at all.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace message {
    /// <summary>
    /// Wire compatibility rests on the field numbers 1 to 8 below, not on the property names, so
    /// renumbering a member breaks decoding of bytes written with the old numbers, while renaming a
    /// property does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="AuctionItemInfo")]
    [global::System.Serializable]
    public class AuctionItemInfo : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Parameterless constructor used by the serializer, which builds an empty instance and
        /// then assigns each decoded field through its property setter.
        /// </summary>
        public AuctionItemInfo() {
        }
        
        /// <summary>
        /// Starts at 0; because field 1 is required it is always written, so a decoded instance
        /// carries the sender's value even when that value is 0.
        /// </summary>
        private int _itemId;
        /// <summary>
        /// TwosComplement is a plain varint: 300 encodes as the two bytes 0xAC 0x02, while any
        /// negative int is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="itemId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId {
            get {
                return _itemId;
            }
            set {
                _itemId = value;
            }
        }
        /// <summary>
        /// A long uses the same varint encoding, up to ten bytes; the value is stored as read, with
        /// no unit conversion or range check.
        /// </summary>
        private long _endTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="endTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public long endTime {
            get {
                return _endTime;
            }
            set {
                _endTime = value;
            }
        }
        private bool _isMaxOutPrice;
        /// <summary>
        /// Bools go on the wire as a varint 0 or 1; being required, false is written too rather
        /// than omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="isMaxOutPrice", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public bool isMaxOutPrice {
            get {
                return _isMaxOutPrice;
            }
            set {
                _isMaxOutPrice = value;
            }
        }
        /// <summary>
        /// Stored as int, so a value above 2147483647 cannot be represented, and the setter does no
        /// range check.
        /// </summary>
        private int _currPrice;
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="currPrice", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int currPrice {
            get {
                return _currPrice;
            }
            set {
                _currPrice = value;
            }
        }
        /// <summary>
        /// No initializer, so id is null on a fresh instance and stays null after decoding bytes
        /// that lack field 5; readers must allow for null.
        /// </summary>
        private string _id;
        /// <summary>
        /// Strings are written as a length prefix followed by their UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name="id", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }
        private string _activityId;
        [global::ProtoBuf.ProtoMember(6, IsRequired=true, Name="activityId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string activityId {
            get {
                return _activityId;
            }
            set {
                _activityId = value;
            }
        }
        /// <summary>
        /// Kept apart from currPrice; the class stores both values independently and nothing here
        /// keeps them consistent.
        /// </summary>
        private int _biddingPrice;
        [global::ProtoBuf.ProtoMember(7, IsRequired=true, Name="biddingPrice", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int biddingPrice {
            get {
                return _biddingPrice;
            }
            set {
                _biddingPrice = value;
            }
        }
        /// <summary>
        /// Optional field whose empty-string initializer must match DefaultValue(""): the
        /// serializer omits the field when the value equals the default, and a reader that finds it
        /// missing keeps the initializer, so if the two differed, a sent empty string would decode
        /// as the other value.
        /// </summary>
        private string _roleName = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="roleName", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName {
            get {
                return _roleName;
            }
            set {
                _roleName = value;
            }
        }
        /// <summary>
        /// Holds fields read from the wire that match no member of this class and is created only
        /// when first needed; this store is what lets such fields be written back out unchanged.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, reachable only through IExtensible;
        /// Extensible.GetExtensionObject returns the existing store, creates one when
        /// createIfMissing is true, and otherwise may return null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// All five fields are required, so every encoded instance carries each of them; type and
    /// outPriceType are open ints and the class does not restrict which values they may hold.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CAuctionItemBiddingOrFixed881")]
    [global::System.Serializable]
    public class CAuctionItemBiddingOrFixed881 : global::ProtoBuf.IExtensible {
        public CAuctionItemBiddingOrFixed881() {
        }
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
        /// <summary>
        /// Both strings start null; the constructor assigns nothing, so each must be set explicitly
        /// to carry a value in fields 2 and 3.
        /// </summary>
        private string _activityId;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="activityId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string activityId {
            get {
                return _activityId;
            }
            set {
                _activityId = value;
            }
        }
        private string _id;
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="id", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }
        /// <summary>
        /// outPrice and outPriceType travel as independent fields 4 and 5; the class does not tie
        /// one to the other.
        /// </summary>
        private int _outPrice;
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="outPrice", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int outPrice {
            get {
                return _outPrice;
            }
            set {
                _outPrice = value;
            }
        }
        private int _outPriceType;
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name="outPriceType", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int outPriceType {
            get {
                return _outPriceType;
            }
            set {
                _outPriceType = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Uses the same numbers as CAuctionItemBiddingOrFixed881 for type, activityId, id and
    /// outPriceType, but puts a bool result at field 4 where that class has outPrice; bytes of one
    /// decoded as the other would misread field 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SAuctionItemBiddingOrFixed882")]
    [global::System.Serializable]
    public class SAuctionItemBiddingOrFixed882 : global::ProtoBuf.IExtensible {
        public SAuctionItemBiddingOrFixed882() {
        }
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
        private string _activityId;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="activityId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string activityId {
            get {
                return _activityId;
            }
            set {
                _activityId = value;
            }
        }
        private string _id;
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="id", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string id {
            get {
                return _id;
            }
            set {
                _id = value;
            }
        }
        /// <summary>
        /// Required, so a false outcome is still written explicitly rather than left for the reader
        /// to assume.
        /// </summary>
        private bool _result;
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="result", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get {
                return _result;
            }
            set {
                _result = value;
            }
        }
        private int _outPriceType;
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name="outPriceType", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int outPriceType {
            get {
                return _outPriceType;
            }
            set {
                _outPriceType = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Single required int; the encoded body is one tag byte plus the varint, so type 2 gives the
    /// bytes 0x08 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CAuctionItemBiddingOrFixedRecord883")]
    [global::System.Serializable]
    public class CAuctionItemBiddingOrFixedRecord883 : global::ProtoBuf.IExtensible {
        public CAuctionItemBiddingOrFixedRecord883() {
        }
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Repeats the type field of CAuctionItemBiddingOrFixedRecord883 at field 1 and adds a repeated
    /// list of AuctionItemBiddingOrFixedRecord entries at field 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SAuctionItemBiddingOrFixedRecord884")]
    [global::System.Serializable]
    public class SAuctionItemBiddingOrFixedRecord884 : global::ProtoBuf.IExtensible {
        public SAuctionItemBiddingOrFixedRecord884() {
        }
        
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="type", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get {
                return _type;
            }
            set {
                _type = value;
            }
        }

        /// <summary>
        /// Readonly and exposed without a setter: the serializer adds decoded entries to this
        /// existing list, so it is never null, and decoding into an instance that already has
        /// entries appends rather than replaces. Each entry is written as its own length-delimited
        /// field 2, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AuctionItemBiddingOrFixedRecord> _auctionItemBiddingOrFixedRecord = new global::System.Collections.Generic.List<AuctionItemBiddingOrFixedRecord>();
        [global::ProtoBuf.ProtoMember(2, Name="auctionItemBiddingOrFixedRecord", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AuctionItemBiddingOrFixedRecord> auctionItemBiddingOrFixedRecord {
            get {
                return _auctionItemBiddingOrFixedRecord;
            }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Entry type for the list in SAuctionItemBiddingOrFixedRecord884: five required ints plus an
    /// optional roleName.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="AuctionItemBiddingOrFixedRecord")]
    [global::System.Serializable]
    public class AuctionItemBiddingOrFixedRecord : global::ProtoBuf.IExtensible {
        public AuctionItemBiddingOrFixedRecord() {
        }
        
        private int _unionActivityId;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="unionActivityId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionActivityId {
            get {
                return _unionActivityId;
            }
            set {
                _unionActivityId = value;
            }
        }
        /// <summary>
        /// A 32-bit int, unlike the long endTime in AuctionItemInfo, so any time value here is
        /// limited to the int range.
        /// </summary>
        private int _finishOutPriceTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="finishOutPriceTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int finishOutPriceTime {
            get {
                return _finishOutPriceTime;
            }
            set {
                _finishOutPriceTime = value;
            }
        }
        private int _itemId;
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="itemId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId {
            get {
                return _itemId;
            }
            set {
                _itemId = value;
            }
        }
        private int _outPrice;
        [global::ProtoBuf.ProtoMember(4, IsRequired=true, Name="outPrice", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int outPrice {
            get {
                return _outPrice;
            }
            set {
                _outPrice = value;
            }
        }
        private int _outPriceType;
        [global::ProtoBuf.ProtoMember(5, IsRequired=true, Name="outPriceType", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int outPriceType {
            get {
                return _outPriceType;
            }
            set {
                _outPriceType = value;
            }
        }
        /// <summary>
        /// With the empty default, an entry whose roleName is empty is sent without field 6 and
        /// reads back as empty.
        /// </summary>
        private string _roleName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="roleName", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName {
            get {
                return _roleName;
            }
            set {
                _roleName = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// No declared members: a fresh instance encodes to zero bytes, and any bytes read into it land
    /// only in the extension store.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CRequestExploreInfoMsg885")]
    [global::System.Serializable]
    public class CRequestExploreInfoMsg885 : global::ProtoBuf.IExtensible {
        public CRequestExploreInfoMsg885() {
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Only eventUUId is required; fields 2 to 7 are optional with defaults 0 or "", so after
    /// decoding, a zero value and an absent field cannot be told apart.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="ExploreBossInfo")]
    [global::System.Serializable]
    public class ExploreBossInfo : global::ProtoBuf.IExtensible {
        public ExploreBossInfo() {
        }
        
        /// <summary>
        /// No initializer, so eventUUId is null until assigned or decoded.
        /// </summary>
        private string _eventUUId;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="eventUUId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string eventUUId {
            get {
                return _eventUUId;
            }
            set {
                _eventUUId = value;
            }
        }
        private int _eventId;
        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="eventId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventId {
            get {
                return _eventId;
            }
            set {
                _eventId = value;
            }
        }
        private int _eventQuality;
        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="eventQuality", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventQuality {
            get {
                return _eventQuality;
            }
            set {
                _eventQuality = value;
            }
        }
        /// <summary>
        /// lastTime and lastCount are both omitted on the wire when 0, so sending 0 produces no
        /// bytes for fields 4 or 5.
        /// </summary>
        private int _lastTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="lastTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastTime {
            get {
                return _lastTime;
            }
            set {
                _lastTime = value;
            }
        }
        private int _lastCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="lastCount", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastCount {
            get {
                return _lastCount;
            }
            set {
                _lastCount = value;
            }
        }
        private string _createName = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="createName", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string createName {
            get {
                return _createName;
            }
            set {
                _createName = value;
            }
        }
        /// <summary>
        /// Same optional-int rule as eventId: 0 is never written for field 7.
        /// </summary>
        private int _eventWorldId;
        [global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="eventWorldId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventWorldId {
            get {
                return _eventWorldId;
            }
            set {
                _eventWorldId = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// state is the only required member; the rest are optional ints defaulting to 0, plus a
    /// repeated int list.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="RoleExploreInfo")]
    [global::System.Serializable]
    public class RoleExploreInfo : global::ProtoBuf.IExtensible {
        public RoleExploreInfo() {
        }
        
        private int _state;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="state", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int state {
            get {
                return _state;
            }
            set {
                _state = value;
            }
        }
        private int _exploreModelId;
        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="exploreModelId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exploreModelId {
            get {
                return _exploreModelId;
            }
            set {
                _exploreModelId = value;
            }
        }
        private int _worldId;
        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="worldId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int worldId {
            get {
                return _worldId;
            }
            set {
                _worldId = value;
            }
        }
        /// <summary>
        /// Not packed: each int is written with its own tag and varint, so the ids 5, 6, 7 encode
        /// as 0x20 0x05 0x20 0x06 0x20 0x07. The list is readonly and filled in place, so decoding
        /// twice into one instance accumulates ids.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _areaOrganId = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name="areaOrganId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> areaOrganId {
            get {
                return _areaOrganId;
            }
        }
        
        /// <summary>
        /// A separate field from the list; nothing here checks that its value appears in
        /// areaOrganId.
        /// </summary>
        private int _currAreaOrganId;
        [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="currAreaOrganId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currAreaOrganId {
            get {
                return _currAreaOrganId;
            }
            set {
                _currAreaOrganId = value;
            }
        }
        private int _exploreOrganId;
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="exploreOrganId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exploreOrganId {
            get {
                return _exploreOrganId;
            }
            set {
                _exploreOrganId = value;
            }
        }
        private int _eventOrganId;
        [global::ProtoBuf.ProtoMember(7, IsRequired=false, Name="eventOrganId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int eventOrganId {
            get {
                return _eventOrganId;
            }
            set {
                _eventOrganId = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Only haveFengShui is required; the fs fields, lastHelpTime, the boss list and the nested
    /// RoleExploreInfo may all be absent on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SResponseExploreInfoMsg886")]
    [global::System.Serializable]
    public class SResponseExploreInfoMsg886 : global::ProtoBuf.IExtensible {
        public SResponseExploreInfoMsg886() {
        }
        
        /// <summary>
        /// The class does not link this flag to the fs fields below; they can be set or left at
        /// their defaults whatever its value.
        /// </summary>
        private bool _haveFengShui;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="haveFengShui", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public bool haveFengShui {
            get {
                return _haveFengShui;
            }
            set {
                _haveFengShui = value;
            }
        }
        /// <summary>
        /// Empty by default and omitted on the wire when empty, like the other optional strings in
        /// this file.
        /// </summary>
        private string _fsName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired=false, Name="fsName", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string fsName {
            get {
                return _fsName;
            }
            set {
                _fsName = value;
            }
        }
        private int _fsLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="fsLevel", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fsLevel {
            get {
                return _fsLevel;
            }
            set {
                _fsLevel = value;
            }
        }
        private int _fsSex;
        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="fsSex", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fsSex {
            get {
                return _fsSex;
            }
            set {
                _fsSex = value;
            }
        }
        private int _fsCarrer;
        [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="fsCarrer", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fsCarrer {
            get {
                return _fsCarrer;
            }
            set {
                _fsCarrer = value;
            }
        }
        /// <summary>
        /// Optional here, so 0 is not written; SFengShuiHelpResultMsg888 declares the same name as
        /// required.
        /// </summary>
        private int _lastHelpTime;
        [global::ProtoBuf.ProtoMember(6, IsRequired=false, Name="lastHelpTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastHelpTime {
            get {
                return _lastHelpTime;
            }
            set {
                _lastHelpTime = value;
            }
        }
        /// <summary>
        /// Each ExploreBossInfo is written as a length-delimited sub-message under field 7; the
        /// list starts empty, is never null and grows in place on decode.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExploreBossInfo> _exploreBoss = new global::System.Collections.Generic.List<ExploreBossInfo>();
        [global::ProtoBuf.ProtoMember(7, Name="exploreBoss", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExploreBossInfo> exploreBoss {
            get {
                return _exploreBoss;
            }
        }
        
        /// <summary>
        /// Defaults to null and, being optional with DefaultValue(null), is written only when set;
        /// after decoding bytes without field 8 it stays null, so callers must check before using
        /// it.
        /// </summary>
        private RoleExploreInfo _exploreInfo = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired=false, Name="exploreInfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public RoleExploreInfo exploreInfo {
            get {
                return _exploreInfo;
            }
            set {
                _exploreInfo = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Same empty shape as CRequestExploreInfoMsg885; both encode to zero bytes, so only the
    /// contract type, not the payload, tells them apart.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CRequestFengShuiHelpMsg887")]
    [global::System.Serializable]
    public class CRequestFengShuiHelpMsg887 : global::ProtoBuf.IExtensible {
        public CRequestFengShuiHelpMsg887() {
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// A required int plus a repeated list of ExplorePointInfo.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SFengShuiHelpResultMsg888")]
    [global::System.Serializable]
    public class SFengShuiHelpResultMsg888 : global::ProtoBuf.IExtensible {
        public SFengShuiHelpResultMsg888() {
        }
        
        /// <summary>
        /// Required here, so this message always carries a lastHelpTime, including 0, unlike the
        /// optional field of the same name in SResponseExploreInfoMsg886.
        /// </summary>
        private int _lastHelpTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="lastHelpTime", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastHelpTime {
            get {
                return _lastHelpTime;
            }
            set {
                _lastHelpTime = value;
            }
        }

        /// <summary>
        /// Entries go under field 2 as repeated length-delimited items; the list is created with
        /// the instance and is never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ExplorePointInfo> _pointInfo = new global::System.Collections.Generic.List<ExplorePointInfo>();
        [global::ProtoBuf.ProtoMember(2, Name="pointInfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<ExplorePointInfo> pointInfo {
            get {
                return _pointInfo;
            }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// One required string at field 1, with the same name, number and type as
    /// ExploreBossInfo.eventUUId, so a value can be copied across directly.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CSelectExploreBossMsg889")]
    [global::System.Serializable]
    public class CSelectExploreBossMsg889 : global::ProtoBuf.IExtensible {
        public CSelectExploreBossMsg889() {
        }
        
        private string _eventUUId;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="eventUUId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string eventUUId {
            get {
                return _eventUUId;
            }
            set {
                _eventUUId = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// One required bool; a fresh instance holds false and encodes as 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SSelectExploreBossResultMsg890")]
    [global::System.Serializable]
    public class SSelectExploreBossResultMsg890 : global::ProtoBuf.IExtensible {
        public SSelectExploreBossResultMsg890() {
        }
        
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="result", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get {
                return _result;
            }
            set {
                _result = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Holds only a repeated AntiqueRedPoint list; with no entries, the message encodes to zero
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SAntiqueRedPointMsg891")]
    [global::System.Serializable]
    public class SAntiqueRedPointMsg891 : global::ProtoBuf.IExtensible {
        public SAntiqueRedPointMsg891() {
        }
        
        private readonly global::System.Collections.Generic.List<AntiqueRedPoint> _redPoint = new global::System.Collections.Generic.List<AntiqueRedPoint>();
        [global::ProtoBuf.ProtoMember(1, Name="redPoint", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AntiqueRedPoint> redPoint {
            get {
                return _redPoint;
            }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Used both as list entries in SAntiqueRedPointMsg891 and as the single required member of
    /// SAuthenticSuccessAntiqueRedPointMsg892, so changing its field numbers affects both messages.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="AntiqueRedPoint")]
    [global::System.Serializable]
    public class AntiqueRedPoint : global::ProtoBuf.IExtensible {
        public AntiqueRedPoint() {
        }
        
        private int _indexId;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="indexId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int indexId {
            get {
                return _indexId;
            }
            set {
                _indexId = value;
            }
        }
        private int _collectionId;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="collectionId", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int collectionId {
            get {
                return _collectionId;
            }
            set {
                _collectionId = value;
            }
        }
        /// <summary>
        /// Starts null like the other uninitialized strings; indexId and collectionId start at 0.
        /// </summary>
        private string _antiqueId;
        [global::ProtoBuf.ProtoMember(3, IsRequired=true, Name="antiqueId", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public string antiqueId {
            get {
                return _antiqueId;
            }
            set {
                _antiqueId = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    [global::ProtoBuf.ProtoContract(Name="SAuthenticSuccessAntiqueRedPointMsg892")]
    [global::System.Serializable]
    public class SAuthenticSuccessAntiqueRedPointMsg892 : global::ProtoBuf.IExtensible {
        public SAuthenticSuccessAntiqueRedPointMsg892() {
        }
        
        /// <summary>
        /// No initializer, so unlike the lists elsewhere in this file it starts null; to carry a
        /// value it must be given an AntiqueRedPoint, which is then written as a length-delimited
        /// sub-message.
        /// </summary>
        private AntiqueRedPoint _redPoint;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="redPoint", DataFormat=global::ProtoBuf.DataFormat.Default)]
        public AntiqueRedPoint redPoint {
            get {
                return _redPoint;
            }
            set {
                _redPoint = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// A single required int at field 1, with the same number and type as RoleExploreInfo.state, so
    /// for that field the bytes of one decode as the other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SUpdateExploreStateMsg893")]
    [global::System.Serializable]
    public class SUpdateExploreStateMsg893 : global::ProtoBuf.IExtensible {
        public SUpdateExploreStateMsg893() {
        }
        
        private int _state;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="state", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int state {
            get {
                return _state;
            }
            set {
                _state = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Another member-less contract; its encoded body is empty unless retained unknown fields are
    /// present.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="CReqCanInviteSwornMember894")]
    [global::System.Serializable]
    public class CReqCanInviteSwornMember894 : global::ProtoBuf.IExtensible {
        public CReqCanInviteSwornMember894() {
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Two required int states, followed by an optional nested SwornUiInfo and two optional bools.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name="SwornTasbInfo")]
    [global::System.Serializable]
    public class SwornTasbInfo : global::ProtoBuf.IExtensible {
        public SwornTasbInfo() {
        }
        
        private int _swornState;
        [global::ProtoBuf.ProtoMember(1, IsRequired=true, Name="swornState", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int swornState {
            get {
                return _swornState;
            }
            set {
                _swornState = value;
            }
        }
        /// <summary>
        /// Both states are independent required ints; nothing here relates selfswornState to
        /// swornState.
        /// </summary>
        private int _selfswornState;
        [global::ProtoBuf.ProtoMember(2, IsRequired=true, Name="selfswornState", DataFormat=global::ProtoBuf.DataFormat.TwosComplement)]
        public int selfswornState {
            get {
                return _selfswornState;
            }
            set {
                _selfswornState = value;
            }
        }
        /// <summary>
        /// A nested message reference that stays null until assigned; it is left out of the
        /// encoding when null and stays null when field 3 is absent.
        /// </summary>
        private SwornUiInfo _swornUiInfo = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired=false, Name="swornUiInfo", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public SwornUiInfo swornUiInfo {
            get {
                return _swornUiInfo;
            }
            set {
                _swornUiInfo = value;
            }
        }
        /// <summary>
        /// The default(bool) initializer is false and matches DefaultValue, so false is never
        /// written and an absent field 4 reads as false; sending true costs two bytes, 0x20 0x01.
        /// </summary>
        private bool _canFreeModifyTitle = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired=false, Name="canFreeModifyTitle", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool canFreeModifyTitle {
            get {
                return _canFreeModifyTitle;
            }
            set {
                _canFreeModifyTitle = value;
            }
        }
        /// <summary>
        /// Same rule at field 5: true encodes as 0x28 0x01, and false produces no bytes.
        /// </summary>
        private bool _canJoinSworn = default(bool);
        [global::ProtoBuf.ProtoMember(5, IsRequired=false, Name="canJoinSworn", DataFormat=global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool canJoinSworn {
            get {
                return _canJoinSworn;
            }
            set {
                _canJoinSworn = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

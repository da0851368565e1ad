/*
 * Defines protobuf-net message contracts for union data: a member entry, a join applicant, a
 * building level, a union emblem header, the union summary itself, and a war-flag entry. Each
 * class keeps private backing fields behind plain get/set properties, and the [ProtoMember] tag
 * numbers, not declaration order, decide what goes on the wire. UnionInfo nests one UnionHeadInfo
 * and a list of UnionWarFlagInfo, and UnionWarFlagInfo nests a Vector2Msg, so serializing
 * UnionInfo walks down through those types. Every class implements IExtensible so that fields this
 * schema does not know survive a decode-and-re-encode round trip.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;
namespace message
{
    /// <summary>
    /// Member entry as sent in a union member list; tags 1–4, 6–9 and 12 are required, and the rest
    /// are optional, so they cost nothing on the wire while they stay at their defaults.
    /// </summary>
    [Serializable, ProtoContract(Name=@"UnionMemberInfo")]
    public class UnionMemberInfo : IExtensible
    {
        /// <summary>
        /// Backing fields for required members have no initializer; ints start at 0 and strings at
        /// null until a caller or the deserializer sets them.
        /// </summary>
        private int _roleId;
        private int _sex;
        private int _career;
        private int _level;
        /// <summary>
        /// Optional fields are initialized to the same value their [DefaultValue] declares, so a
        /// freshly constructed object and one decoded from a message that omitted the field read
        /// the same.
        /// </summary>
        private int _peakLevel = default(int);
        private int _vipLevel;
        private string _name;
        private int _job;
        private int _battlePower;
        private int _weekDevotion = default(int);
        private int _allDevotion = default(int);
        private bool _isOnLine;
        private int _teamId = default(int);
        private int _camp = default(int);
        private int _weekActiveNum = default(int);
        private int _activeNum = default(int);
        /// <summary>
        /// Readonly and created eagerly, so weekParticipation is never null; code fills it through
        /// Add instead of replacing it, because the property has no setter.
        /// </summary>
        private readonly List<int> _weekParticipation = new List<int>();
        private int _joinTime = default(int);
        private int _tranNum = default(int);
        private int _isTranNum = default(int);
        private int _powerRankLevel = default(int);
        /// <summary>
        /// Starts as "" to match [DefaultValue("")], so an absent field reads as an empty string
        /// rather than null.
        /// </summary>
        private string _dragonGroupName = "";
        private int _joinTeamState = default(int);
        private int _teamTargetId = default(int);
        /// <summary>
        /// Held as a long, so unlike the int fields it can carry values beyond the 32-bit range on
        /// tag 26.
        /// </summary>
        private long _offlineTime = default(long);
        /// <summary>
        /// Lazily created store for unknown fields, handed out through
        /// IExtensible.GetExtensionObject; stays null until protobuf-net needs to keep or read
        /// extra data.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Tag 1 is this field's wire identity; changing the number breaks compatibility with
        /// peers, while renaming the property does not, because the wire carries only tags.
        /// IsRequired = true makes protobuf-net always write it, even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// With IsRequired = false and a [DefaultValue] of 0, protobuf-net skips writing the field
        /// when it equals 0, so a receiver cannot tell "sent as 0" from "not sent".
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"peakLevel", DataFormat = DataFormat.TwosComplement)]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        /// <summary>
        /// Required string with no initializer, so the value stays null until assigned; set it
        /// before serializing.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(8, IsRequired = true, Name=@"job", DataFormat = DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
        [ProtoMember(9, IsRequired = true, Name=@"battlePower", DataFormat = DataFormat.TwosComplement)]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(10, IsRequired = false, Name=@"weekDevotion", DataFormat = DataFormat.TwosComplement)]
        public int weekDevotion
        {
            get { return _weekDevotion; }
            set { _weekDevotion = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(11, IsRequired = false, Name=@"allDevotion", DataFormat = DataFormat.TwosComplement)]
        public int allDevotion
        {
            get { return _allDevotion; }
            set { _allDevotion = value; }
        }
        /// <summary>
        /// Encoded as a varint 0 or 1; required, so false is still written explicitly.
        /// </summary>
        [ProtoMember(12, IsRequired = true, Name=@"isOnLine", DataFormat = DataFormat.Default)]
        public bool isOnLine
        {
            get { return _isOnLine; }
            set { _isOnLine = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(13, IsRequired = false, Name=@"teamId", DataFormat = DataFormat.TwosComplement)]
        public int teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(14, IsRequired = false, Name=@"camp", DataFormat = DataFormat.TwosComplement)]
        public int camp
        {
            get { return _camp; }
            set { _camp = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(15, IsRequired = false, Name=@"weekActiveNum", DataFormat = DataFormat.TwosComplement)]
        public int weekActiveNum
        {
            get { return _weekActiveNum; }
            set { _weekActiveNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(16, IsRequired = false, Name=@"activeNum", DataFormat = DataFormat.TwosComplement)]
        public int activeNum
        {
            get { return _activeNum; }
            set { _activeNum = value; }
        }
        /// <summary>
        /// Tag 19 is declared before tag 17 and tags 20–26 further down; only the number matters.
        /// Without IsPacked, each element is written as its own tag-19 entry, so a list of three
        /// ints emits three key/value pairs. Decoding into an object whose list already has items
        /// appends to them.
        /// </summary>
        [ProtoMember(19, Name=@"weekParticipation", DataFormat = DataFormat.TwosComplement)]
        public List<int> weekParticipation
        {
            get { return _weekParticipation; }
        }

        /// <summary>
        /// TwosComplement writes a plain varint: 300 takes two bytes, but any negative int such as
        /// -1 takes ten bytes, because it is sign-extended to 64 bits.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(17, IsRequired = false, Name=@"joinTime", DataFormat = DataFormat.TwosComplement)]
        public int joinTime
        {
            get { return _joinTime; }
            set { _joinTime = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(20, IsRequired = false, Name=@"tranNum", DataFormat = DataFormat.TwosComplement)]
        public int tranNum
        {
            get { return _tranNum; }
            set { _tranNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(21, IsRequired = false, Name=@"isTranNum", DataFormat = DataFormat.TwosComplement)]
        public int isTranNum
        {
            get { return _isTranNum; }
            set { _isTranNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(22, IsRequired = false, Name=@"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        /// <summary>
        /// Tag 25 sits before tags 23 and 24 in source order; protobuf-net sorts by tag when
        /// writing, so moving the property changes nothing on the wire.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(25, IsRequired = false, Name=@"dragonGroupName", DataFormat = DataFormat.Default)]
        public string dragonGroupName
        {
            get { return _dragonGroupName; }
            set { _dragonGroupName = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(23, IsRequired = false, Name=@"joinTeamState", DataFormat = DataFormat.TwosComplement)]
        public int joinTeamState
        {
            get { return _joinTeamState; }
            set { _joinTeamState = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(24, IsRequired = false, Name=@"teamTargetId", DataFormat = DataFormat.TwosComplement)]
        public int teamTargetId
        {
            get { return _teamTargetId; }
            set { _teamTargetId = value; }
        }
        /// <summary>
        /// Optional long on tag 26 with a default of 0, so a value of 0 is omitted when writing.
        /// </summary>
        [DefaultValue(default(long))]
        [ProtoMember(26, IsRequired = false, Name=@"offlineTime", DataFormat = DataFormat.TwosComplement)]
        public long offlineTime
        {
            get { return _offlineTime; }
            set { _offlineTime = value; }
        }
        /// <summary>
        /// Implements IExtensible by delegating to Extensible.GetExtensionObject, which creates the
        /// extension store in extensionObject only when createIfMissing is true and otherwise may
        /// return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pending join request entry; tags 1–9 are required and only campId and powerRankLevel are
    /// optional.
    /// </summary>
    [Serializable, ProtoContract(Name=@"ApplyMemberInfo")]
    public class ApplyMemberInfo : IExtensible
    {
        private int _roleId;
        private int _career;
        private int _level;
        /// <summary>
        /// Unlike UnionMemberInfo, peakLevel is required here, so it is always serialized, even
        /// when 0, and has no [DefaultValue].
        /// </summary>
        private int _peakLevel;
        private int _vipLevel;
        private string _name;
        private int _battlePower;
        private int _sex;
        private int _createTime;
        /// <summary>
        /// campId and powerRankLevel follow the optional pattern: initialized to 0 and omitted from
        /// the output while they stay 0.
        /// </summary>
        private int _campId = default(int);
        private int _powerRankLevel = default(int);
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"career", DataFormat = DataFormat.TwosComplement)]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"peakLevel", DataFormat = DataFormat.TwosComplement)]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"battlePower", DataFormat = DataFormat.TwosComplement)]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }
        [ProtoMember(8, IsRequired = true, Name=@"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        /// <summary>
        /// createTime is a required int on tag 9; because it is 32-bit, values must fit in the int
        /// range before assignment.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name=@"createTime", DataFormat = DataFormat.TwosComplement)]
        public int createTime
        {
            get { return _createTime; }
            set { _createTime = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(10, IsRequired = false, Name=@"campId", DataFormat = DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(11, IsRequired = false, Name=@"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        /// <summary>
        /// Same lazily created unknown-field store as the other contracts in this namespace.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Minimal pair of a building id and its level, both required, so both are written on every
    /// serialization.
    /// </summary>
    [Serializable, ProtoContract(Name=@"BuildInfo")]
    public class BuildInfo : IExtensible
    {
        private int _buildId;
        private int _level;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name=@"buildId", DataFormat = DataFormat.TwosComplement)]
        public int buildId
        {
            get { return _buildId; }
            set { _buildId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Emblem data nested inside UnionInfo on tag 10; floorId and markName are required, and
    /// floorColor is optional with a default of 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"UnionHeadInfo")]
    public class UnionHeadInfo : IExtensible
    {
        private int _floorId;
        private string _markName;
        private int _floorColor = default(int);
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name=@"floorId", DataFormat = DataFormat.TwosComplement)]
        public int floorId
        {
            get { return _floorId; }
            set { _floorId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"markName", DataFormat = DataFormat.Default)]
        public string markName
        {
            get { return _markName; }
            set { _markName = value; }
        }
        /// <summary>
        /// floorColor 0 is omitted when writing, so a decoded header lacking tag 3 reports 0.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name=@"floorColor", DataFormat = DataFormat.TwosComplement)]
        public int floorColor
        {
            get { return _floorColor; }
            set { _floorColor = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Union summary message; only unionId, name, level, currentNum, maxNum and applyType are
    /// required, and everything else, including the nested header and war-flag list, is optional.
    /// </summary>
    [Serializable, ProtoContract(Name=@"UnionInfo")]
    public class UnionInfo : IExtensible
    {
        private int _unionId;
        private int _campId = default(int);
        private string _name;
        private int _level;
        private int _position = default(int);
        private int _boomNum = default(int);
        private int _currentNum;
        private int _maxNum;
        private int _applyType;
        private int _weekActiveNum = default(int);
        private int _limitLevelJoin = default(int);
        private int _activeNum = default(int);
        private int _dayActiveNum = default(int);
        private int _preserveMoney = default(int);
        /// <summary>
        /// Property and wire name keep the spelling uninoNotice; the contract Name strings mirror
        /// property names exactly, so keep them consistent if either changes.
        /// </summary>
        private string _uninoNotice = "";
        private string _chairmanName = "";
        private int _dayLoginRoleNum = default(int);
        private int _chairmanId = default(int);
        private int _chairmanBattlePower = default(int);
        private bool _isAutoJoin = default(bool);
        /// <summary>
        /// Null by default and declared [DefaultValue(null)], so headInfo is not written when
        /// unset, and readers must check for null before dereferencing.
        /// </summary>
        private UnionHeadInfo _headInfo = null;
        private int _ticket = default(int);
        private int _powerRankLevel = default(int);
        private int _technologyAllLevel = default(int);
        /// <summary>
        /// Readonly and eagerly created like weekParticipation, so warFlagInfo is never null and is
        /// filled by adding items.
        /// </summary>
        private readonly List<UnionWarFlagInfo> _warFlagInfo = new List<UnionWarFlagInfo>();
        private int _money = default(int);
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name=@"unionId", DataFormat = DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"campId", DataFormat = DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name=@"boomNum", DataFormat = DataFormat.TwosComplement)]
        public int boomNum
        {
            get { return _boomNum; }
            set { _boomNum = value; }
        }
        /// <summary>
        /// currentNum and maxNum are both required ints; nothing in this class checks that
        /// currentNum stays at or below maxNum.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name=@"currentNum", DataFormat = DataFormat.TwosComplement)]
        public int currentNum
        {
            get { return _currentNum; }
            set { _currentNum = value; }
        }
        [ProtoMember(8, IsRequired = true, Name=@"maxNum", DataFormat = DataFormat.TwosComplement)]
        public int maxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        [ProtoMember(9, IsRequired = true, Name=@"applyType", DataFormat = DataFormat.TwosComplement)]
        public int applyType
        {
            get { return _applyType; }
            set { _applyType = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(12, IsRequired = false, Name=@"weekActiveNum", DataFormat = DataFormat.TwosComplement)]
        public int weekActiveNum
        {
            get { return _weekActiveNum; }
            set { _weekActiveNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(13, IsRequired = false, Name=@"limitLevelJoin", DataFormat = DataFormat.TwosComplement)]
        public int limitLevelJoin
        {
            get { return _limitLevelJoin; }
            set { _limitLevelJoin = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(14, IsRequired = false, Name=@"activeNum", DataFormat = DataFormat.TwosComplement)]
        public int activeNum
        {
            get { return _activeNum; }
            set { _activeNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(15, IsRequired = false, Name=@"dayActiveNum", DataFormat = DataFormat.TwosComplement)]
        public int dayActiveNum
        {
            get { return _dayActiveNum; }
            set { _dayActiveNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(16, IsRequired = false, Name=@"preserveMoney", DataFormat = DataFormat.TwosComplement)]
        public int preserveMoney
        {
            get { return _preserveMoney; }
            set { _preserveMoney = value; }
        }
        [DefaultValue("")]
        [ProtoMember(17, IsRequired = false, Name=@"uninoNotice", DataFormat = DataFormat.Default)]
        public string uninoNotice
        {
            get { return _uninoNotice; }
            set { _uninoNotice = value; }
        }
        [DefaultValue("")]
        [ProtoMember(18, IsRequired = false, Name=@"chairmanName", DataFormat = DataFormat.Default)]
        public string chairmanName
        {
            get { return _chairmanName; }
            set { _chairmanName = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(19, IsRequired = false, Name=@"dayLoginRoleNum", DataFormat = DataFormat.TwosComplement)]
        public int dayLoginRoleNum
        {
            get { return _dayLoginRoleNum; }
            set { _dayLoginRoleNum = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(20, IsRequired = false, Name=@"chairmanId", DataFormat = DataFormat.TwosComplement)]
        public int chairmanId
        {
            get { return _chairmanId; }
            set { _chairmanId = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(21, IsRequired = false, Name=@"chairmanBattlePower", DataFormat = DataFormat.TwosComplement)]
        public int chairmanBattlePower
        {
            get { return _chairmanBattlePower; }
            set { _chairmanBattlePower = value; }
        }
        [DefaultValue(default(bool))]
        [ProtoMember(22, IsRequired = false, Name=@"isAutoJoin", DataFormat = DataFormat.Default)]
        public bool isAutoJoin
        {
            get { return _isAutoJoin; }
            set { _isAutoJoin = value; }
        }
        /// <summary>
        /// headInfo uses tag 10 although it is declared after tag 22; DataFormat.Default for a
        /// message type means the nested UnionHeadInfo is written as a length-prefixed sub-message.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(10, IsRequired = false, Name=@"headInfo", DataFormat = DataFormat.Default)]
        public UnionHeadInfo headInfo
        {
            get { return _headInfo; }
            set { _headInfo = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(11, IsRequired = false, Name=@"ticket", DataFormat = DataFormat.TwosComplement)]
        public int ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(23, IsRequired = false, Name=@"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(24, IsRequired = false, Name=@"technologyAllLevel", DataFormat = DataFormat.TwosComplement)]
        public int technologyAllLevel
        {
            get { return _technologyAllLevel; }
            set { _technologyAllLevel = value; }
        }
        /// <summary>
        /// Each UnionWarFlagInfo is written as a separate length-prefixed tag-25 entry, so an empty
        /// list contributes no bytes. Decoding into an instance that already holds flags appends
        /// the new ones after the old.
        /// </summary>
        [ProtoMember(25, Name=@"warFlagInfo", DataFormat = DataFormat.Default)]
        public List<UnionWarFlagInfo> warFlagInfo
        {
            get { return _warFlagInfo; }
        }

        /// <summary>
        /// money is optional on tag 26 with a default of 0, so a value of 0 is not sent.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(26, IsRequired = false, Name=@"money", DataFormat = DataFormat.TwosComplement)]
        public int money
        {
            get { return _money; }
            set { _money = value; }
        }
        /// <summary>
        /// Keeps unknown UnionInfo fields so that re-encoding a decoded message preserves them.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One war-flag entry inside UnionInfo.warFlagInfo; all five fields are required, including the
    /// nested targetPos message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"UnionWarFlagInfo")]
    public class UnionWarFlagInfo : IExtensible
    {
        private int _worldId;
        private int _warflagLevel;
        private int _id;
        private int _mapId;
        /// <summary>
        /// Reference-typed and not initialized, so targetPos is null until assigned even though the
        /// field is required.
        /// </summary>
        private Vector2Msg _targetPos;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name=@"worldId", DataFormat = DataFormat.TwosComplement)]
        public int worldId
        {
            get { return _worldId; }
            set { _worldId = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"warflagLevel", DataFormat = DataFormat.TwosComplement)]
        public int warflagLevel
        {
            get { return _warflagLevel; }
            set { _warflagLevel = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"mapId", DataFormat = DataFormat.TwosComplement)]
        public int mapId
        {
            get { return _mapId; }
            set { _mapId = value; }
        }
        /// <summary>
        /// Required nested message on tag 5, written length-prefixed; assign a Vector2Msg before
        /// serializing a UnionWarFlagInfo or a UnionInfo that contains one.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name=@"targetPos", DataFormat = DataFormat.Default)]
        public Vector2Msg targetPos
        {
            get { return _targetPos; }
            set { _targetPos = value; }
        }
        /// <summary>
        /// Same IExtensible pattern as the other classes: the extension store is created only on
        /// demand.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

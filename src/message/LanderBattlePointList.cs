/*
 * Holds one participant's battle result as a protobuf-net message. Tags 1 to 10 are required (nine
 * ints and the string name), tags 11 and 12 are repeated int lists, and tags 13 to 24 are optional
 * ints and bools that default to 0 or false. A sender fills the properties; protobuf-net writes
 * the required tags always and the optional ones only when they differ from their default. Reading
 * a message into an instance that already holds data appends to both lists, while the scalars are
 * overwritten.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LanderBattlePointList")]
    public partial class LanderBattlePointList : IExtensible
    {
        /// <summary>
        /// protobuf-net calls this parameterless constructor before it reads the fields.
        /// </summary>
        public LanderBattlePointList() { }
		
        private int _ladderType;
        /// <summary>
        /// ladderType is required here as tag 1, unlike SResponseLadderHistoryMsg614.ladderType, so
        /// 0 is still sent.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ladderType", DataFormat = DataFormat.TwosComplement)]
        public int ladderType
        {
            get { return _ladderType; }
            set { _ladderType = value; }
        }
        private int _rank;
        [ProtoMember(2, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _campId;
        [ProtoMember(3, IsRequired = true, Name = @"campId", DataFormat = DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }
        private string _name;
        /// <summary>
        /// A length-prefixed UTF-8 string, written even when empty because it is required.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _career;
        [ProtoMember(5, IsRequired = true, Name = @"career", DataFormat = DataFormat.TwosComplement)]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        private int _level;
        [ProtoMember(6, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peakLevel;
        [ProtoMember(7, IsRequired = true, Name = @"peakLevel", DataFormat = DataFormat.TwosComplement)]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        private int _killNum;
        [ProtoMember(8, IsRequired = true, Name = @"killNum", DataFormat = DataFormat.TwosComplement)]
        public int killNum
        {
            get { return _killNum; }
            set { _killNum = value; }
        }
        private int _beKillNum;
        [ProtoMember(9, IsRequired = true, Name = @"beKillNum", DataFormat = DataFormat.TwosComplement)]
        public int beKillNum
        {
            get { return _beKillNum; }
            set { _beKillNum = value; }
        }
        private int _point;
        /// <summary>
        /// point is required, so a zero score is sent explicitly instead of being left for the
        /// reader to default.
        /// </summary>
        [ProtoMember(10, IsRequired = true, Name = @"point", DataFormat = DataFormat.TwosComplement)]
        public int point
        {
            get { return _point; }
            set { _point = value; }
        }
        private readonly List<int> _commendIds = new List<int>();
        /// <summary>
        /// commendIds and useSkillIds are separate repeated fields. Each id goes out as its own
        /// tag-11 or tag-12 varint entry because no packing is requested, so three ids under 128 in
        /// commendIds cost six bytes (a one-byte key plus a one-byte value each).
        /// </summary>
        [ProtoMember(11, Name = @"commendIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> commendIds
        {
            get { return _commendIds; }
        }
  
        private readonly List<int> _useSkillIds = new List<int>();
        [ProtoMember(12, Name = @"useSkillIds", DataFormat = DataFormat.TwosComplement)]
        public List<int> useSkillIds
        {
            get { return _useSkillIds; }
        }
  
        private int _hurtValue;
        /// <summary>
        /// From here on every member is optional with a DefaultValue, so a result with all twelve
        /// at their defaults adds no bytes for them; a hurtValue of 0 is simply not written.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"hurtValue", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int hurtValue
        {
            get { return _hurtValue; }
            set { _hurtValue = value; }
        }
        private int _hurtPercent;
        /// <summary>
        /// hurtPercent is a bare int with no scaling applied here, sent exactly as the sender set
        /// it.
        /// </summary>
        [ProtoMember(14, IsRequired = false, Name = @"hurtPercent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int hurtPercent
        {
            get { return _hurtPercent; }
            set { _hurtPercent = value; }
        }
        private int _beHurtValue;
        [ProtoMember(15, IsRequired = false, Name = @"beHurtValue", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int beHurtValue
        {
            get { return _beHurtValue; }
            set { _beHurtValue = value; }
        }
        private int _beHurtPercent;
        /// <summary>
        /// Tags 16 and above need a two-byte key because 16 shifted left three bits is 128, more
        /// than one varint byte holds; a nonzero beHurtPercent therefore costs at least three
        /// bytes.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"beHurtPercent", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int beHurtPercent
        {
            get { return _beHurtPercent; }
            set { _beHurtPercent = value; }
        }
        private bool _isMvp;
        /// <summary>
        /// Bools use DataFormat.Default and go out as varint 0 or 1, but with IsRequired false a
        /// false value is never written, so only true flags appear on the wire.
        /// </summary>
        [ProtoMember(17, IsRequired = false, Name = @"isMvp", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isMvp
        {
            get { return _isMvp; }
            set { _isMvp = value; }
        }
        private int _ladderBigGrade;
        [ProtoMember(18, IsRequired = false, Name = @"ladderBigGrade", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ladderBigGrade
        {
            get { return _ladderBigGrade; }
            set { _ladderBigGrade = value; }
        }
        private bool _isWin;
        [ProtoMember(19, IsRequired = false, Name = @"isWin", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isWin
        {
            get { return _isWin; }
            set { _isWin = value; }
        }
        private int _roleId;
        /// <summary>
        /// roleId is optional here, whereas LadderRankInfo and CampRankInfo require it; a reader
        /// can't tell a zero roleId from an absent one.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _roleSex;
        [ProtoMember(21, IsRequired = false, Name = @"roleSex", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int roleSex
        {
            get { return _roleSex; }
            set { _roleSex = value; }
        }
        private bool _isRobot;
        /// <summary>
        /// False is the default, so a record read without tag 22 has isRobot false.
        /// </summary>
        [ProtoMember(22, IsRequired = false, Name = @"isRobot", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isRobot
        {
            get { return _isRobot; }
            set { _isRobot = value; }
        }
        private int _powerRankLevel;
        [ProtoMember(23, IsRequired = false, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private bool _isInleft;
        /// <summary>
        /// isInleft has the highest tag, 24; a new member needs an unused tag number so that
        /// existing readers keep matching tags 1 to 24.
        /// </summary>
        [ProtoMember(24, IsRequired = false, Name = @"isInleft", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isInleft
        {
            get { return _isInleft; }
            set { _isInleft = value; }
        }
  
        /// <summary>
        /// Tags this class doesn't declare, for example any above 24, are kept in this object
        /// instead of being dropped, and are written back with the known fields.
        /// </summary>
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

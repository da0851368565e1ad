/*
 * Describes one member entry in full detail, including rank, position, amulet, team and sworn data
 * and an offline time. It is a protobuf-net contract with tags 1 to 17 in declaration order. Every
 * member here is marked required, the strings included, so each one is written on every
 * serialization whatever its value. This differs from the sibling contracts, whose optional
 * strings drop out while they are "". The using directives let the attributes appear without the
 * global:: prefixes used in the other files, and the encoded result is the same.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"DragonGroupMemberInfo")]
    public partial class DragonGroupMemberInfo : IExtensible
    {
        /// <summary>
        /// The deserializer uses this parameterless constructor to create the instance before it
        /// fills in the fields by tag.
        /// </summary>
        public DragonGroupMemberInfo() { }

        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        /// <summary>
        /// This string is required, so an empty value is still written as tag 2 with a length of 0.
        /// </summary>
        private string _roleNmae = "";
        [ProtoMember(2, IsRequired = true, Name = @"roleNmae", DataFormat = DataFormat.Default)]
        public string roleNmae
        {
            get { return _roleNmae; }
            set { _roleNmae = value; }
        }
        private int _roleSex;
        [ProtoMember(3, IsRequired = true, Name = @"roleSex", DataFormat = DataFormat.TwosComplement)]
        public int roleSex
        {
            get { return _roleSex; }
            set { _roleSex = value; }
        }
        private int _career;
        [ProtoMember(4, IsRequired = true, Name = @"career", DataFormat = DataFormat.TwosComplement)]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        private int _level;
        [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peaklevel;
        [ProtoMember(6, IsRequired = true, Name = @"peaklevel", DataFormat = DataFormat.TwosComplement)]
        public int peaklevel
        {
            get { return _peaklevel; }
            set { _peaklevel = value; }
        }
        private int _battlePower;
        [ProtoMember(7, IsRequired = true, Name = @"battlePower", DataFormat = DataFormat.TwosComplement)]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }
        private int _powerRankLevel;
        [ProtoMember(8, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private int _position;
        [ProtoMember(9, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        private int _amuletType;
        [ProtoMember(10, IsRequired = true, Name = @"amuletType", DataFormat = DataFormat.TwosComplement)]
        public int amuletType
        {
            get { return _amuletType; }
            set { _amuletType = value; }
        }
        private int _amuletStep;
        [ProtoMember(11, IsRequired = true, Name = @"amuletStep", DataFormat = DataFormat.TwosComplement)]
        public int amuletStep
        {
            get { return _amuletStep; }
            set { _amuletStep = value; }
        }
        private int _joinTeamState;
        [ProtoMember(12, IsRequired = true, Name = @"joinTeamState", DataFormat = DataFormat.TwosComplement)]
        public int joinTeamState
        {
            get { return _joinTeamState; }
            set { _joinTeamState = value; }
        }
        /// <summary>
        /// Unlike the int members here, this 64-bit varint holds values beyond 2147483647, such as
        /// 5000000000, at full width.
        /// </summary>
        private long _offlineTime;
        [ProtoMember(13, IsRequired = true, Name = @"offlineTime", DataFormat = DataFormat.TwosComplement)]
        public long offlineTime
        {
            get { return _offlineTime; }
            set { _offlineTime = value; }
        }
        private int _sworn;
        [ProtoMember(14, IsRequired = true, Name = @"sworn", DataFormat = DataFormat.TwosComplement)]
        public int sworn
        {
            get { return _sworn; }
            set { _sworn = value; }
        }
        /// <summary>
        /// Because it is required, swornTitle is emitted even when empty. That costs two bytes: the
        /// one-byte key for tag 15 and a zero length.
        /// </summary>
        private string _swornTitle = "";
        [ProtoMember(15, IsRequired = true, Name = @"swornTitle", DataFormat = DataFormat.Default)]
        public string swornTitle
        {
            get { return _swornTitle; }
            set { _swornTitle = value; }
        }
        private int _teamTargetId;
        [ProtoMember(16, IsRequired = true, Name = @"teamTargetId", DataFormat = DataFormat.TwosComplement)]
        public int teamTargetId
        {
            get { return _teamTargetId; }
            set { _teamTargetId = value; }
        }
        /// <summary>
        /// Tags from 16 upward need a two-byte key, because 16 shifted left by 3 is 128. As a
        /// result, teamTargetId (tag 16) and teamId (tag 17) each cost one more byte than the
        /// fields at tags 1 to 15.
        /// </summary>
        private int _teamId;
        [ProtoMember(17, IsRequired = true, Name = @"teamId", DataFormat = DataFormat.TwosComplement)]
        public int teamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        /// <summary>
        /// Keeps tags this contract does not declare, so they are written back out unchanged. The
        /// library creates it lazily through GetExtensionObject.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Declares two protobuf-net contracts. DragonGroupInfo carries thirteen required fields followed
 * by six optional ones numbered 14 to 19. ResponseRoleInfo carries three required fields: roleId,
 * roleName and roleSex. ResponseRoleInfo is also embedded as the info field of
 * SSomeOneResponseGragonGroup748. Each class keeps unknown wire fields in its own extensionObject,
 * so they are written back when the object is re-serialized.
 */
using System;
using ProtoBuf;
namespace message
{
    /// <summary>
    /// Fields 1 to 13 are required, so protobuf-net writes them on every serialize even when an int
    /// is 0. Fields 14 to 19 are skipped whenever they equal their DefaultValue.
    /// </summary>
    [Serializable, ProtoContract(Name = @"DragonGroupInfo")]
    public class DragonGroupInfo : IExtensible
    {
        private string _groupId;
        [ProtoMember(1, IsRequired = true, Name = @"groupId", DataFormat = DataFormat.Default)]
        public string groupId
        {
            get { return _groupId; }
            set { _groupId = value; }
        }
        private int _groupHeadId;
        /// <summary>
        /// TwosComplement encodes ints as plain varints: groupHeadId 5 becomes 10 05, but a
        /// negative value such as -1 takes ten bytes after the tag.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"groupHeadId", DataFormat = DataFormat.TwosComplement)]
        public int groupHeadId
        {
            get { return _groupHeadId; }
            set { _groupHeadId = value; }
        }
        private string _groupName;
        [ProtoMember(3, IsRequired = true, Name = @"groupName", DataFormat = DataFormat.Default)]
        public string groupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }
        private int _grouplevel;
        [ProtoMember(4, IsRequired = true, Name = @"grouplevel", DataFormat = DataFormat.TwosComplement)]
        public int grouplevel
        {
            get { return _grouplevel; }
            set { _grouplevel = value; }
        }
        private int _groupState;
        [ProtoMember(5, IsRequired = true, Name = @"groupState", DataFormat = DataFormat.TwosComplement)]
        public int groupState
        {
            get { return _groupState; }
            set { _groupState = value; }
        }
        private int _groupSize;
        [ProtoMember(6, IsRequired = true, Name = @"groupSize", DataFormat = DataFormat.TwosComplement)]
        public int groupSize
        {
            get { return _groupSize; }
            set { _groupSize = value; }
        }
        private int _leaderId;
        [ProtoMember(7, IsRequired = true, Name = @"leaderId", DataFormat = DataFormat.TwosComplement)]
        public int leaderId
        {
            get { return _leaderId; }
            set { _leaderId = value; }
        }
        private string _leaderName;
        [ProtoMember(8, IsRequired = true, Name = @"leaderName", DataFormat = DataFormat.Default)]
        public string leaderName
        {
            get { return _leaderName; }
            set { _leaderName = value; }
        }
        private int _leaderCareerId;
        [ProtoMember(9, IsRequired = true, Name = @"leaderCareerId", DataFormat = DataFormat.TwosComplement)]
        public int leaderCareerId
        {
            get { return _leaderCareerId; }
            set { _leaderCareerId = value; }
        }
        private int _leaderCamp;
        [ProtoMember(10, IsRequired = true, Name = @"leaderCamp", DataFormat = DataFormat.TwosComplement)]
        public int leaderCamp
        {
            get { return _leaderCamp; }
            set { _leaderCamp = value; }
        }
        private int _leaderSex;
        [ProtoMember(11, IsRequired = true, Name = @"leaderSex", DataFormat = DataFormat.TwosComplement)]
        public int leaderSex
        {
            get { return _leaderSex; }
            set { _leaderSex = value; }
        }
        private int _level;
        [ProtoMember(12, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peaklevel;
        [ProtoMember(13, IsRequired = true, Name = @"peaklevel", DataFormat = DataFormat.TwosComplement)]
        public int peaklevel
        {
            get { return _peaklevel; }
            set { _peaklevel = value; }
        }
        /// <summary>
        /// The initializer matches the DefaultValue attribute, so a new object omits field 14 when
        /// serialized, and a message without field 14 reads back with this same initial value. When
        /// written, field 14 is length-delimited under tag byte 0x72.
        /// </summary>
        private string _leaderUnionName = "";
        [ProtoMember(14, IsRequired = false, Name = @"leaderUnionName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string leaderUnionName
        {
            get { return _leaderUnionName; }
            set { _leaderUnionName = value; }
        }
        private int _inviteType;
        /// <summary>
        /// The tag byte is 15 &lt;&lt; 3 = 0x78; 15 is the last field number that fits a one-byte
        /// tag. An inviteType of 0 equals DefaultValue(0) and is not written at all.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name = @"inviteType", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int inviteType
        {
            get { return _inviteType; }
            set { _inviteType = value; }
        }
        private int _icon;
        /// <summary>
        /// Field numbers from 16 up need a two-byte tag: icon 3 encodes as 80 01 03, while icon 0
        /// produces no bytes.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private int _iconBackGround;
        [ProtoMember(17, IsRequired = false, Name = @"iconBackGround", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int iconBackGround
        {
            get { return _iconBackGround; }
            set { _iconBackGround = value; }
        }
        /// <summary>
        /// Like the other optional ints, this backing field starts at 0, matching DefaultValue(0).
        /// A missing field 18 therefore reads back as 0, and a value of 0 is not sent.
        /// </summary>
        private int _applyState;
        [ProtoMember(18, IsRequired = false, Name = @"applyState", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int applyState
        {
            get { return _applyState; }
            set { _applyState = value; }
        }
        private int _leaderPower;
        [ProtoMember(19, IsRequired = false, Name = @"leaderPower", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(0)]
        public int leaderPower
        {
            get { return _leaderPower; }
            set { _leaderPower = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Returns the store of unrecognized fields; with createIfMissing false it returns null
        /// when none were read.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// All three fields are required. roleName is a length-prefixed string under tag 0x12, and the
    /// two ints are plain varints under tags 0x08 and 0x18.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResponseRoleInfo")]
    public class ResponseRoleInfo : IExtensible
    {
        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _roleName;
        [ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        private int _roleSex;
        [ProtoMember(3, IsRequired = true, Name = @"roleSex", DataFormat = DataFormat.TwosComplement)]
        public int roleSex
        {
            get { return _roleSex; }
            set { _roleSex = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

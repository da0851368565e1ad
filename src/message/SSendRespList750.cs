/*
 * Defines two protobuf-net contracts. SSendRespList750 holds two repeated lists of
 * CanRespRoleInfo: friendlist as field 1 and unionlist as field 2. CanRespRoleInfo describes one
 * entry with eight required fields and an optional unionName. Each list element is encoded as a
 * nested length-prefixed message carrying its own fields, and both classes keep unrecognized
 * fields in their own extensionObject.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace message
{
    [Serializable, ProtoContract(Name = @"SSendRespList750")]
    public class SSendRespList750 : IExtensible
    {
        /// <summary>
        /// The list is get-only and readonly, so deserialization appends decoded entries to this
        /// existing list rather than replacing it. Reading into an object that already has items
        /// therefore adds to them. An empty list emits no field 1 bytes at all.
        /// </summary>
        private readonly List<CanRespRoleInfo> _friendlist = new List<CanRespRoleInfo>();
        [ProtoMember(1, Name = @"friendlist", DataFormat = DataFormat.Default)]
        public List<CanRespRoleInfo> friendlist
        {
            get { return _friendlist; }
        }
        
        /// <summary>
        /// Follows the same rules as friendlist, under field 2. Entries in the two lists are
        /// independent CanRespRoleInfo objects and may repeat a roleId, since nothing here checks
        /// for duplicates.
        /// </summary>
        private readonly List<CanRespRoleInfo> _unionlist = new List<CanRespRoleInfo>();
        [ProtoMember(2, Name = @"unionlist", DataFormat = DataFormat.Default)]
        public List<CanRespRoleInfo> unionlist
        {
            get { return _unionlist; }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Fields 1 to 8 are required and written on every serialize, with the ints as plain varints.
    /// For example, roleId 300 and level 1 begin the record with 08 AC 02 10 01.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CanRespRoleInfo")]
    public class CanRespRoleInfo : IExtensible
    {
        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private int _level;
        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peaklevel;
        [ProtoMember(3, IsRequired = true, Name = @"peaklevel", DataFormat = DataFormat.TwosComplement)]
        public int peaklevel
        {
            get { return _peaklevel; }
            set { _peaklevel = value; }
        }
        private int _careerId;
        [ProtoMember(4, IsRequired = true, Name = @"careerId", DataFormat = DataFormat.TwosComplement)]
        public int careerId
        {
            get { return _careerId; }
            set { _careerId = value; }
        }
        private int _camp;
        [ProtoMember(5, IsRequired = true, Name = @"camp", DataFormat = DataFormat.TwosComplement)]
        public int camp
        {
            get { return _camp; }
            set { _camp = value; }
        }
        private string _name;
        [ProtoMember(6, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _sex;
        [ProtoMember(7, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private int _inviteState;
        /// <summary>
        /// inviteState is required like the other fields, so a value of 0 still goes out as 40 00.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name = @"inviteState", DataFormat = DataFormat.TwosComplement)]
        public int inviteState
        {
            get { return _inviteState; }
            set { _inviteState = value; }
        }
        private string _unionName = "";
        /// <summary>
        /// unionName is the only optional field. Its initializer equals the DefaultValue, so it is
        /// left out when unchanged and keeps that initial value when field 9 is absent. Otherwise
        /// it is written under tag 0x4A.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"unionName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

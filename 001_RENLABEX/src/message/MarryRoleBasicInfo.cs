using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"MarryRoleBasicInfo")]
    public partial class MarryRoleBasicInfo : IExtensible
    {
        public MarryRoleBasicInfo() { }

        private int _roleId;
        [ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _name = "";
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _career;
        [ProtoMember(3, IsRequired = true, Name = @"career", DataFormat = DataFormat.TwosComplement)]
        public int career
        {
            get { return _career; }
            set { _career = value; }
        }
        private int _sex;
        [ProtoMember(4, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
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
        private int _power;
        [ProtoMember(7, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        private int _powerRankLevel;
        [ProtoMember(8, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private int _viplevel;
        [ProtoMember(9, IsRequired = true, Name = @"viplevel", DataFormat = DataFormat.TwosComplement)]
        public int viplevel
        {
            get { return _viplevel; }
            set { _viplevel = value; }
        }
        private int _homeId;
        [ProtoMember(10, IsRequired = true, Name = @"homeId", DataFormat = DataFormat.TwosComplement)]
        public int homeId
        {
            get { return _homeId; }
            set { _homeId = value; }
        }
        private string _homeName = "";
        [ProtoMember(11, IsRequired = true, Name = @"homeName", DataFormat = DataFormat.Default)]
        public string homeName
        {
            get { return _homeName; }
            set { _homeName = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"OutlineFriendData")]
    public partial class OutlineFriendData : IExtensible
    {
        public OutlineFriendData() { }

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
        private int _powerRankLevel;
        [ProtoMember(7, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private int _weight;
        [ProtoMember(8, IsRequired = true, Name = @"weight", DataFormat = DataFormat.TwosComplement)]
        public int weight
        {
            get { return _weight; }
            set { _weight = value; }
        }
        private int _blessNum;
        [ProtoMember(9, IsRequired = true, Name = @"blessNum", DataFormat = DataFormat.TwosComplement)]
        public int blessNum
        {
            get { return _blessNum; }
            set { _blessNum = value; }
        }
        private bool _isblessed;
        [ProtoMember(10, IsRequired = true, Name = @"isblessed", DataFormat = DataFormat.Default)]
        public bool isblessed
        {
            get { return _isblessed; }
            set { _isblessed = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

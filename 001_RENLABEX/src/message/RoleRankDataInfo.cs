using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"RoleRankDataInfo")]
    public partial class RoleRankDataInfo : IExtensible
    {
        public RoleRankDataInfo() { }

        private int _rank;
        [ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _roleId;
        [ProtoMember(2, IsRequired = true, Name = @"roleId", DataFormat = DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        private string _name = "";
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _level;
        [ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _peakLevel;
        [ProtoMember(5, IsRequired = true, Name = @"peakLevel", DataFormat = DataFormat.TwosComplement)]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }
        private int _carrer;
        [ProtoMember(6, IsRequired = true, Name = @"carrer", DataFormat = DataFormat.TwosComplement)]
        public int carrer
        {
            get { return _carrer; }
            set { _carrer = value; }
        }
        private int _sex;
        [ProtoMember(7, IsRequired = true, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        private string _unionName = "";
        [ProtoMember(8, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }
        private int _vipLevel;
        [ProtoMember(9, IsRequired = true, Name = @"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }
        private int _rankPara;
        [ProtoMember(10, IsRequired = true, Name = @"rankPara", DataFormat = DataFormat.TwosComplement)]
        public int rankPara
        {
            get { return _rankPara; }
            set { _rankPara = value; }
        }
        private int _power;
        [ProtoMember(11, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }
        private bool _isFrenzy;
        [ProtoMember(12, IsRequired = true, Name = @"isFrenzy", DataFormat = DataFormat.Default)]
        public bool isFrenzy
        {
            get { return _isFrenzy; }
            set { _isFrenzy = value; }
        }
        private int _powerRankLevel;
        [ProtoMember(13, IsRequired = true, Name = @"powerRankLevel", DataFormat = DataFormat.TwosComplement)]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }
        private readonly List<int> _skills = new List<int>();
        [ProtoMember(14, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<int> skills
        {
            get { return _skills; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LuckDrawGameData")]
    public partial class LuckDrawGameData : IExtensible
    {
        public LuckDrawGameData() { }

        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private long _endTime;
        [ProtoMember(2, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private string _headerImage = "";
        [ProtoMember(3, IsRequired = true, Name = @"headerImage", DataFormat = DataFormat.Default)]
        public string headerImage
        {
            get { return _headerImage; }
            set { _headerImage = value; }
        }
        private int _lotNumber;
        [ProtoMember(4, IsRequired = true, Name = @"lotNumber", DataFormat = DataFormat.TwosComplement)]
        public int lotNumber
        {
            get { return _lotNumber; }
            set { _lotNumber = value; }
        }
        private string _unitPrice = "";
        [ProtoMember(5, IsRequired = true, Name = @"unitPrice", DataFormat = DataFormat.Default)]
        public string unitPrice
        {
            get { return _unitPrice; }
            set { _unitPrice = value; }
        }
        private string _fivePrice = "";
        [ProtoMember(6, IsRequired = true, Name = @"fivePrice", DataFormat = DataFormat.Default)]
        public string fivePrice
        {
            get { return _fivePrice; }
            set { _fivePrice = value; }
        }
        private string _showPrize = "";
        [ProtoMember(7, IsRequired = true, Name = @"showPrize", DataFormat = DataFormat.Default)]
        public string showPrize
        {
            get { return _showPrize; }
            set { _showPrize = value; }
        }
        private string _specialShowPrice = "";
        [ProtoMember(8, IsRequired = true, Name = @"specialShowPrice", DataFormat = DataFormat.Default)]
        public string specialShowPrice
        {
            get { return _specialShowPrice; }
            set { _specialShowPrice = value; }
        }
        private string _rankingReward = "";
        [ProtoMember(9, IsRequired = true, Name = @"rankingReward", DataFormat = DataFormat.Default)]
        public string rankingReward
        {
            get { return _rankingReward; }
            set { _rankingReward = value; }
        }
        private string _luckySpecialEffects = "";
        [ProtoMember(10, IsRequired = true, Name = @"luckySpecialEffects", DataFormat = DataFormat.Default)]
        public string luckySpecialEffects
        {
            get { return _luckySpecialEffects; }
            set { _luckySpecialEffects = value; }
        }
        private string _weaponShow = "";
        [ProtoMember(11, IsRequired = true, Name = @"weaponShow", DataFormat = DataFormat.Default)]
        public string weaponShow
        {
            get { return _weaponShow; }
            set { _weaponShow = value; }
        }
        private string _fashionShow = "";
        [ProtoMember(12, IsRequired = true, Name = @"fashionShow", DataFormat = DataFormat.Default)]
        public string fashionShow
        {
            get { return _fashionShow; }
            set { _fashionShow = value; }
        }
        private string _mountShow = "";
        [ProtoMember(13, IsRequired = true, Name = @"mountShow", DataFormat = DataFormat.Default)]
        public string mountShow
        {
            get { return _mountShow; }
            set { _mountShow = value; }
        }
        private string _petShow = "";
        [ProtoMember(14, IsRequired = true, Name = @"petShow", DataFormat = DataFormat.Default)]
        public string petShow
        {
            get { return _petShow; }
            set { _petShow = value; }
        }
        private string _wingShow = "";
        [ProtoMember(15, IsRequired = true, Name = @"wingShow", DataFormat = DataFormat.Default)]
        public string wingShow
        {
            get { return _wingShow; }
            set { _wingShow = value; }
        }
        private readonly List<LuckDrawBoxData> _boxList = new List<LuckDrawBoxData>();
        [ProtoMember(16, Name = @"boxList", DataFormat = DataFormat.Default)]
        public List<LuckDrawBoxData> boxList
        {
            get { return _boxList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

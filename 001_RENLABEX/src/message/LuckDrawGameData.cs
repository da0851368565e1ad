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

        private long _endTime;
        [ProtoMember(1, IsRequired = true, Name = @"endTime", DataFormat = DataFormat.TwosComplement)]
        public long endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }
        private int _lotNumber;
        [ProtoMember(2, IsRequired = true, Name = @"lotNumber", DataFormat = DataFormat.TwosComplement)]
        public int lotNumber
        {
            get { return _lotNumber; }
            set { _lotNumber = value; }
        }
        private int _fivePrice;
        [ProtoMember(3, IsRequired = true, Name = @"fivePrice", DataFormat = DataFormat.TwosComplement)]
        public int fivePrice
        {
            get { return _fivePrice; }
            set { _fivePrice = value; }
        }
        private int _headerImage;
        [ProtoMember(4, IsRequired = true, Name = @"headerImage", DataFormat = DataFormat.TwosComplement)]
        public int headerImage
        {
            get { return _headerImage; }
            set { _headerImage = value; }
        }
        private string _showPrize = "";
        [ProtoMember(5, IsRequired = true, Name = @"showPrize", DataFormat = DataFormat.Default)]
        public string showPrize
        {
            get { return _showPrize; }
            set { _showPrize = value; }
        }
        private string _specialShowPrice = "";
        [ProtoMember(6, IsRequired = true, Name = @"specialShowPrice", DataFormat = DataFormat.Default)]
        public string specialShowPrice
        {
            get { return _specialShowPrice; }
            set { _specialShowPrice = value; }
        }
        private string _rankingReward = "";
        [ProtoMember(7, IsRequired = true, Name = @"rankingReward", DataFormat = DataFormat.Default)]
        public string rankingReward
        {
            get { return _rankingReward; }
            set { _rankingReward = value; }
        }
        private string _luckySpecialEffects = "";
        [ProtoMember(8, IsRequired = true, Name = @"luckySpecialEffects", DataFormat = DataFormat.Default)]
        public string luckySpecialEffects
        {
            get { return _luckySpecialEffects; }
            set { _luckySpecialEffects = value; }
        }
        private string _fashionShow = "";
        [ProtoMember(9, IsRequired = true, Name = @"fashionShow", DataFormat = DataFormat.Default)]
        public string fashionShow
        {
            get { return _fashionShow; }
            set { _fashionShow = value; }
        }
        private string _mountShow = "";
        [ProtoMember(10, IsRequired = true, Name = @"mountShow", DataFormat = DataFormat.Default)]
        public string mountShow
        {
            get { return _mountShow; }
            set { _mountShow = value; }
        }
        private string _petShow = "";
        [ProtoMember(11, IsRequired = true, Name = @"petShow", DataFormat = DataFormat.Default)]
        public string petShow
        {
            get { return _petShow; }
            set { _petShow = value; }
        }
        private readonly List<LuckDrawBoxData> _boxList = new List<LuckDrawBoxData>();
        [ProtoMember(12, Name = @"boxList", DataFormat = DataFormat.Default)]
        public List<LuckDrawBoxData> boxList
        {
            get { return _boxList; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

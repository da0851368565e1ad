using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TotalDaysRechageInfo")]
    public partial class TotalDaysRechageInfo : IExtensible
    {
        public TotalDaysRechageInfo() { }

        private int _index;
        [ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        private int _needRechageJadeNum;
        [ProtoMember(2, IsRequired = true, Name = @"needRechageJadeNum", DataFormat = DataFormat.TwosComplement)]
        public int needRechageJadeNum
        {
            get { return _needRechageJadeNum; }
            set { _needRechageJadeNum = value; }
        }
        private int _currSatisfyDays;
        [ProtoMember(3, IsRequired = true, Name = @"currSatisfyDays", DataFormat = DataFormat.TwosComplement)]
        public int currSatisfyDays
        {
            get { return _currSatisfyDays; }
            set { _currSatisfyDays = value; }
        }
        private int _maxDays;
        [ProtoMember(4, IsRequired = true, Name = @"maxDays", DataFormat = DataFormat.TwosComplement)]
        public int maxDays
        {
            get { return _maxDays; }
            set { _maxDays = value; }
        }
        private int _state;
        [ProtoMember(5, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private readonly List<ItemPair> _items = new List<ItemPair>();
        [ProtoMember(6, Name = @"items", DataFormat = DataFormat.Default)]
        public List<ItemPair> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

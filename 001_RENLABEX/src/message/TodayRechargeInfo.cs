using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TodayRechargeInfo")]
    public partial class TodayRechargeInfo : IExtensible
    {
        public TodayRechargeInfo() { }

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
        private int _currRechageJadeNum;
        [ProtoMember(3, IsRequired = true, Name = @"currRechageJadeNum", DataFormat = DataFormat.TwosComplement)]
        public int currRechageJadeNum
        {
            get { return _currRechageJadeNum; }
            set { _currRechageJadeNum = value; }
        }
        private int _state;
        [ProtoMember(4, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private readonly List<ItemPair> _items = new List<ItemPair>();
        [ProtoMember(5, Name = @"items", DataFormat = DataFormat.Default)]
        public List<ItemPair> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

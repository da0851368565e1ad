using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"QuickBuyItemInfo")]
    public partial class QuickBuyItemInfo : IExtensible
    {
        public QuickBuyItemInfo() { }

        private int _goodsId;
        [ProtoMember(1, IsRequired = true, Name = @"goodsId", DataFormat = DataFormat.TwosComplement)]
        public int goodsId
        {
            get { return _goodsId; }
            set { _goodsId = value; }
        }
        private int _buyValue;
        [ProtoMember(2, IsRequired = true, Name = @"buyValue", DataFormat = DataFormat.TwosComplement)]
        public int buyValue
        {
            get { return _buyValue; }
            set { _buyValue = value; }
        }
        private int _lastNum;
        [ProtoMember(3, IsRequired = true, Name = @"lastNum", DataFormat = DataFormat.TwosComplement)]
        public int lastNum
        {
            get { return _lastNum; }
            set { _lastNum = value; }
        }
        private int _addItemId;
        [ProtoMember(4, IsRequired = true, Name = @"addItemId", DataFormat = DataFormat.TwosComplement)]
        public int addItemId
        {
            get { return _addItemId; }
            set { _addItemId = value; }
        }
        private int _quickBuyType;
        [ProtoMember(5, IsRequired = true, Name = @"quickBuyType", DataFormat = DataFormat.TwosComplement)]
        public int quickBuyType
        {
            get { return _quickBuyType; }
            set { _quickBuyType = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

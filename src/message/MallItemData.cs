/*
 * Defines a protobuf-net contract with eight required int fields, three optional ints and a
 * repeated list of ItemPair. It is the list element of SSendMallListMsg218 and the optional nested
 * item of SMallItemBuyResultMsg220, so changing a tag number here changes both messages. The
 * required ints are written even at 0. The optional ones (interestDiscount, vipNum and lifeNum)
 * are omitted at 0, and the list writes one entry per element.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MallItemData")]
    public partial class MallItemData : global::ProtoBuf.IExtensible
    {
        public MallItemData() {}
        
        /// <summary>
        /// Tags 1 to 3 use the same numbers and int types as dataId, itemId and itemBuyType in
        /// CBuyMallItemMsg219, but the two contracts are separate types and cannot stand in for
        /// each other in code.
        /// </summary>
        private int _dataId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }

        private int _itemId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private int _itemBuyType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemBuyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemBuyType
        {
            get { return _itemBuyType; }
            set { _itemBuyType = value; }
        }

        /// <summary>
        /// baseValue and floatValue are plain ints; nothing here relates the two or checks their
        /// ranges.
        /// </summary>
        private int _baseValue;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"baseValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int baseValue
        {
            get { return _baseValue; }
            set { _baseValue = value; }
        }

        private int _floatValue;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"floatValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int floatValue
        {
            get { return _floatValue; }
            set { _floatValue = value; }
        }

        /// <summary>
        /// Nothing ties totalNum, daySellNum and weekSellNum together; each is sent exactly as set.
        /// </summary>
        private int _totalNum;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"totalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int totalNum
        {
            get { return _totalNum; }
            set { _totalNum = value; }
        }

        private int _daySellNum;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"daySellNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int daySellNum
        {
            get { return _daySellNum; }
            set { _daySellNum = value; }
        }

        private int _weekSellNum;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"weekSellNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int weekSellNum
        {
            get { return _weekSellNum; }
            set { _weekSellNum = value; }
        }

        /// <summary>
        /// An interestDiscount of 0 is not written. A reader then keeps this 0 initializer, which
        /// matches the DefaultValue.
        /// </summary>
        private int _interestDiscount = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"interestDiscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int interestDiscount
        {
            get { return _interestDiscount; }
            set { _interestDiscount = value; }
        }

        /// <summary>
        /// The list is readonly with no setter, so protobuf-net fills it by adding elements. Each
        /// ItemPair is written as its own length-prefixed entry under tag 10, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<ItemPair> _items = new List<ItemPair>();
        [global::ProtoBuf.ProtoMember(10, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemPair> items
        {
            get { return _items; }
        }

        /// <summary>
        /// vipNum and lifeNum follow the same rule: a value of 0 is dropped on write and read back
        /// as 0.
        /// </summary>
        private int _vipNum = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"vipNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipNum
        {
            get { return _vipNum; }
            set { _vipNum = value; }
        }

        private int _lifeNum = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"lifeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lifeNum
        {
            get { return _lifeNum; }
            set { _lifeNum = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

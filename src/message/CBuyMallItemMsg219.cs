/*
 * Defines a protobuf-net contract of four int fields at tags 1 to 4. All four are marked required,
 * so each is written on every serialization, even when it is 0. Each int uses varint encoding:
 * small non-negative values take one or two bytes, but any negative value takes ten.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBuyMallItemMsg219")]
    public partial class CBuyMallItemMsg219 : global::ProtoBuf.IExtensible
    {
        public CBuyMallItemMsg219() {}
        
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
        /// itemBuyNum is not range-checked here, so 0 or a negative count is sent exactly as given.
        /// </summary>
        private int _itemBuyNum;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemBuyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemBuyNum
        {
            get { return _itemBuyNum; }
            set { _itemBuyNum = value; }
        }
        /// <summary>
        /// Starts null. protobuf-net creates it only when createIfMissing is true, for example to
        /// hold fields read under tags this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }  
}

/*
 * Defines a protobuf-net contract that mixes required and optional fields. itemId, itemSellNum and
 * isBind are always written, while equipId and extendLimitTime are written only when they differ
 * from their defaults of the empty string and 0. Because optional fields at their default are
 * dropped, a reader cannot tell an unset equipId from one set to the empty string.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMallSellItemMsg221")]
    public partial class CMallSellItemMsg221 : global::ProtoBuf.IExtensible
    {
        public CMallSellItemMsg221() {}
        
        private int _itemId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        /// <summary>
        /// Initialized to the empty string to match the DefaultValue, so a reader that finds no tag
        /// 2 keeps the empty string rather than null.
        /// </summary>
        private string _equipId = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string equipId
        {
            get { return _equipId; }
            set { _equipId = value; }
        }

        private int _itemSellNum;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemSellNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemSellNum
        {
            get { return _itemSellNum; }
            set { _itemSellNum = value; }
        }

        /// <summary>
        /// isBind is an int rather than a bool, so any value is carried, not only 0 and 1.
        /// </summary>
        private int _isBind;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isBind
        {
            get { return _isBind; }
            set { _isBind = value; }
        }

        /// <summary>
        /// This is a long varint. A value of 0 is omitted, and any negative value costs ten bytes
        /// on the wire.
        /// </summary>
        private long _extendLimitTime = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"extendLimitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long extendLimitTime
        {
            get { return _extendLimitTime; }
            set { _extendLimitTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Records one entry as a protobuf-net contract with one string and five numeric members, all
 * marked required. Unlike the optional strings in the other contracts, sellName has no
 * DefaultValue and is written even when empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"NpcSellRecord")]
    public partial class NpcSellRecord : IExtensible
    {
        public NpcSellRecord() { }

        /// <summary>
        /// Required and without a default, so "" is written as key 0x0A plus a zero length byte.
        /// The initial value keeps the property non-null on a fresh instance.
        /// </summary>
        private string _sellName = "";
        [ProtoMember(1, IsRequired = true, Name = @"sellName", DataFormat = DataFormat.Default)]
        public string sellName
        {
            get { return _sellName; }
            set { _sellName = value; }
        }
        private int _buyNpcName;
        [ProtoMember(2, IsRequired = true, Name = @"buyNpcName", DataFormat = DataFormat.TwosComplement)]
        public int buyNpcName
        {
            get { return _buyNpcName; }
            set { _buyNpcName = value; }
        }
        private int _antiqueName;
        [ProtoMember(3, IsRequired = true, Name = @"antiqueName", DataFormat = DataFormat.TwosComplement)]
        public int antiqueName
        {
            get { return _antiqueName; }
            set { _antiqueName = value; }
        }
        private int _sellGold;
        [ProtoMember(4, IsRequired = true, Name = @"sellGold", DataFormat = DataFormat.TwosComplement)]
        public int sellGold
        {
            get { return _sellGold; }
            set { _sellGold = value; }
        }
        private int _sellSilary;
        [ProtoMember(5, IsRequired = true, Name = @"sellSilary", DataFormat = DataFormat.TwosComplement)]
        public int sellSilary
        {
            get { return _sellSilary; }
            set { _sellSilary = value; }
        }
        /// <summary>
        /// A 64-bit value encoded as a varint. Positive values below 2^35 fit in five bytes, while
        /// negative values take ten.
        /// </summary>
        private long _sellTime;
        [ProtoMember(6, IsRequired = true, Name = @"sellTime", DataFormat = DataFormat.TwosComplement)]
        public long sellTime
        {
            get { return _sellTime; }
            set { _sellTime = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Declares protobuf-net data contracts with no logic beyond property access. EveryDayRechargeInfo
 * holds a repeated list of EveryDayAward, each of which holds a repeated list of GiftBag, while
 * CTakeEveryDayRechargeMsg1265 stands alone with two integers. Each class keeps fields with
 * undeclared numbers in its own extension object so they survive a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace message
{
    /// <summary>
    /// Required, so it is written even when false.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EveryDayRechargeInfo")]
    public class EveryDayRechargeInfo : IExtensible
    {
        public EveryDayRechargeInfo() { }

        private bool _everyDayBox;
        [ProtoMember(1, IsRequired = true, Name = @"everyDayBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool everyDayBox
        {
            get { return _everyDayBox; }
            set { _everyDayBox = value; }
        }
        /// <summary>
        /// Never null. Each EveryDayAward is written as its own field 2 message, and reading into
        /// an existing instance appends to what is already there.
        /// </summary>
        private readonly List<EveryDayAward> _awardInfo = new List<EveryDayAward>();
        [ProtoMember(2, Name = @"awardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<EveryDayAward> awardInfo
        {
            get { return _awardInfo; }
        }

        /// <summary>
        /// Written length-delimited, and only when it differs from its DefaultValue.
        /// </summary>
        private string _url = "";
        [ProtoMember(3, IsRequired = false, Name = @"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string url
        {
            get { return _url; }
            set { _url = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// id and state are required and always written, while purchasableCount and totalPurchase are
    /// left out when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EveryDayAward")]
    public class EveryDayAward : IExtensible
    {
        public EveryDayAward() { }
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _state;
        [ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Get-only like awardInfo, so entries are added to it rather than the list being replaced.
        /// </summary>
        private readonly List<GiftBag> _giftBag = new List<GiftBag>();
        [ProtoMember(3, Name = @"giftBag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<GiftBag> giftBag
        {
            get { return _giftBag; }
        }
        private int _purchasableCount;
        [ProtoMember(4, IsRequired = false, Name = @"purchasableCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int purchasableCount
        {
            get { return _purchasableCount; }
            set { _purchasableCount = value; }
        }
        private int _totalPurchase;
        [ProtoMember(5, IsRequired = false, Name = @"totalPurchase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int totalPurchase
        {
            get { return _totalPurchase; }
            set { _totalPurchase = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// type is required and id is optional with default 0. So id 0 with type 2 encodes as just the
    /// two bytes 0x10 0x02: the key (2 &lt;&lt; 3) | 0 = 16, then the varint 2.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CTakeEveryDayRechargeMsg1265")]
    public class CTakeEveryDayRechargeMsg1265 : IExtensible
    {
        public CTakeEveryDayRechargeMsg1265() { }

        private int _id;
        [ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

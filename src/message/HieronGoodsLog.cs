namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="HieronGoodsLog"), Serializable]
    public class HieronGoodsLog : IExtensible
    {
        private int _goodsModelId;
        private int _goodsCount;
        private long _droptime;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 2; skipped on write when 0, so after reading, a zero count cannot be told apart from
        /// a missing one.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="goodsCount", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int goodsCount
        {
            get
            {
                return this._goodsCount;
            }
            set
            {
                this._goodsCount = value;
            }
        }

        /// <summary>
        /// Tag 1, although it is declared after goodsCount.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="goodsModelId", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int goodsModelId
        {
            get
            {
                return this._goodsModelId;
            }
            set
            {
                this._goodsModelId = value;
            }
        }

        /// <summary>
        /// Tag 3 is a 64-bit varint whose default is a long 0; a negative value takes ten bytes on
        /// the wire.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="droptime", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public long droptime
        {
            get
            {
                return this._droptime;
            }
            set
            {
                this._droptime = value;
            }
        }

        /// <summary>
        /// Holds unknown fields so they are kept when the entry is re-serialized.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="SUpdateHieronBossList2230"), Serializable]
    public class SUpdateHieronBossList2230 : IExtensible
    {
        private HieronBossInfo _bossInfo;
        private long _hyperchannelTime;
        private IExtension extensionObject;

        /// <summary>
        /// Nested message at tag 1; it is left out when null, and a reader that gets no tag 1 sees
        /// null.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(1, IsRequired=false, Name="bossInfo", DataFormat=DataFormat.Default)]
        public HieronBossInfo bossInfo
        {
            get
            {
                return this._bossInfo;
            }
            set
            {
                this._bossInfo = value;
            }
        }

        /// <summary>
        /// A 64-bit varint at tag 2, omitted when 0, so a zero time and a missing one read the
        /// same.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="hyperchannelTime", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public long hyperchannelTime
        {
            get
            {
                return this._hyperchannelTime;
            }
            set
            {
                this._hyperchannelTime = value;
            }
        }

        /// <summary>
        /// Returns the lazily created unknown-field store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

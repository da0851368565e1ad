namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="SHieronRewardCount2236"), Serializable]
    public class SHieronRewardCount2236 : IExtensible
    {
        private int _rewardCount;
        private IExtension extensionObject;

        /// <summary>
        /// Omitted from the payload when 0, so an empty message reads back as a rewardCount of 0.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="rewardCount", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int rewardCount
        {
            get
            {
                return this._rewardCount;
            }
            set
            {
                this._rewardCount = value;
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

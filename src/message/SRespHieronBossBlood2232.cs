namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="SRespHieronBossBlood2232"), Serializable]
    public class SRespHieronBossBlood2232 : IExtensible
    {
        /// <summary>
        /// Created once and never replaced, so it is never null; deserialization adds to it.
        /// </summary>
        private readonly List<HieronBossInfo> _bossInfo = new List<HieronBossInfo>();
        private IExtension extensionObject;

        /// <summary>
        /// Getter only: callers add items to the returned list, and an empty list serializes to
        /// nothing.
        /// </summary>
        [ProtoMember(1, Name="bossInfo", DataFormat=DataFormat.Default)]
        public List<HieronBossInfo> bossInfo
        {
            get
            {
                return this._bossInfo;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

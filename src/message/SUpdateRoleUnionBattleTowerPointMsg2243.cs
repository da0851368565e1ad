namespace message
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="SUpdateRoleUnionBattleTowerPointMsg2243"), Serializable]
    public class SUpdateRoleUnionBattleTowerPointMsg2243 : IExtensible
    {
        private UnionBattleTowerRankInfo _rankInfo;
        private IExtension extensionObject;

        /// <summary>
        /// Marked required and has no default; a new instance starts with it null, so assign it
        /// before serializing.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="rankInfo", DataFormat=DataFormat.Default)]
        public UnionBattleTowerRankInfo rankInfo
        {
            get
            {
                return this._rankInfo;
            }
            set
            {
                this._rankInfo = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="CReqHieronBossBlood2231"), Serializable]
    public class CReqHieronBossBlood2231 : IExtensible
    {
        private int _crossMapId;
        private IExtension extensionObject;

        /// <summary>
        /// Optional with DefaultValue(0): protobuf-net skips it when it is 0, and an absent field
        /// leaves the backing field at 0, so 0 and "not sent" look the same to a reader.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="crossMapId", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int crossMapId
        {
            get
            {
                return this._crossMapId;
            }
            set
            {
                this._crossMapId = value;
            }
        }

        /// <summary>
        /// Supplies the unknown-field store, created lazily when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

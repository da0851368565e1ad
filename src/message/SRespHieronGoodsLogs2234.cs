namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="SRespHieronGoodsLogs2234"), Serializable]
    public class SRespHieronGoodsLogs2234 : IExtensible
    {
        /// <summary>
        /// Readonly and pre-created, so readers can iterate over it without a null check.
        /// </summary>
        private readonly List<HieronGoodsLog> _logs = new List<HieronGoodsLog>();
        private IExtension extensionObject;

        /// <summary>
        /// There is no setter, so fill the list through Add; an empty list writes no bytes.
        /// </summary>
        [ProtoMember(1, Name="logs", DataFormat=DataFormat.Default)]
        public List<HieronGoodsLog> logs
        {
            get
            {
                return this._logs;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

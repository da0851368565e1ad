/*
 * Server reply with the second arena's battle records, one Expedition2Info per entry in a repeated
 * tag-1 list.
 */
namespace message
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary> 返回竞技2对战记录 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SRespExpedition2RecordListMsg2405")]
    public class SRespExpedition2RecordListMsg2405 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Never null, because the list is built with the object. An empty record list encodes to
        /// nothing and reads back as an empty list.
        /// </summary>
        private readonly List<Expedition2Info> _expedition2Infos = new List<Expedition2Info>();
        [ProtoMember(1, Name="expedition2Infos", DataFormat=DataFormat.Default)]
        public List<Expedition2Info> expedition2Infos
        {
            get { return _expedition2Infos; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

/*
 * Server reply with the second arena's ranking: a repeated list of role rank entries, plus the
 * requesting role's own entry as a separate required sub-message.
 */
namespace message
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary> 返回竞技2排行榜信息 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SRespExpedition2RankListMsg2403")]
    public class SRespExpedition2RankListMsg2403 : IExtensible
    {
        private RoleRankDataInfo _ownerRankData;
        private IExtension extensionObject;
        /// <summary>
        /// Created with the object and exposed without a setter, so the list is never null.
        /// protobuf-net appends each incoming entry to it, and an empty ranking writes nothing for
        /// tag 1.
        /// </summary>
        private readonly List<RoleRankDataInfo> _roleRankData = new List<RoleRankDataInfo>();
        [ProtoMember(1, Name="roleRankData", DataFormat=DataFormat.Default)]
        public List<RoleRankDataInfo> roleRankData
        {
            get { return _roleRankData; }
        }
		/*
		  自己的排行信息
		*/		
        [ProtoMember(2, IsRequired=true, Name="ownerRankData", DataFormat=DataFormat.Default)]
        public RoleRankDataInfo ownerRankData
        {
            get { return _ownerRankData; }
            set { _ownerRankData = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

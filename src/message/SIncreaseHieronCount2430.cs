/*
 * Server push of a running total of cross-server rewards. The total is tagged with the map it
 * belongs to, so the receiver can check whether it applies to its current map.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 跨服奖励获取累加 S -> C
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SIncreaseHieronCount2430")]
    public class SIncreaseHieronCount2430 : IExtensible
    {
        private int _crossMapId;
        /// <summary>
        /// Both fields are optional with default 0 and are omitted when 0. A message with both at 0
        /// encodes to no bytes and decodes back to two zeros.
        /// </summary>
        private int _crossRewardCount;
        private IExtension extensionObject;
        
		/* 属于谁的累计（判断是否是当前的）
		  
		*/		
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="crossMapId", DataFormat=DataFormat.TwosComplement)]
        public int crossMapId
        {
            get { return _crossMapId; }
            set { _crossMapId = value; }
        }
		/* 累计获取量
		  
		*/		
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="crossRewardCount", DataFormat=DataFormat.TwosComplement)]
        public int crossRewardCount
        {
            get { return _crossRewardCount; }
            set { _crossRewardCount = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

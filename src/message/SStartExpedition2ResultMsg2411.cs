/*
 * Server answer to a challenge request, mirroring the request's target rank and optional role id
 * with a required result flag.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 发起挑战 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SStartExpedition2ResultMsg2411")]
    public class SStartExpedition2ResultMsg2411 : IExtensible
    {
        private bool _result;
        /// <summary>
        /// Optional with default 0, as in the request. An unset role id is not written and decodes
        /// as 0, so a reply for a rank-only challenge carries no tag 2.
        /// </summary>
        private int _roleId;
        /// <summary>
        /// Tags differ from the request, where rank is tag 1. Here result takes tag 1 and rank tag
        /// 3, so the two messages cannot be read as one another.
        /// </summary>
        private int _rank;
        private IExtension extensionObject;
        
		/*
		  返回结果
		*/		
        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
		/*
		 roleId
		*/		
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="roleId", DataFormat=DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
		/*
		  竞技排名
		*/		
        [ProtoMember(3, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

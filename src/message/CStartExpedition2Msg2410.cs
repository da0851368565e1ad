/*
 * Client request to start an arena challenge. It names the target by rank and, optionally, by role
 * id, plus a flag asking whether the target's online status should be checked.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 发起挑战 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CStartExpedition2Msg2410")]
    public class CStartExpedition2Msg2410 : IExtensible
    {
        private int _rank;
        /// <summary>
        /// Optional with default 0, so a role id of 0 is not written, and a missing field reads
        /// back as 0.
        /// </summary>
        private int _roleId;
        /// <summary>
        /// Required bool, encoded as a varint 0 or 1 and always written, so false is sent
        /// explicitly.
        /// </summary>
        private bool _isCheck;
        private IExtension extensionObject;
        
		/*
		  竞技排名
		*/		
        [ProtoMember(1, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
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
		  是否检测被挑战人在线
		*/		
        [ProtoMember(3, IsRequired=true, Name="isCheck", DataFormat=DataFormat.Default)]
        public bool isCheck
        {
            get { return _isCheck; }
            set { _isCheck = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

/*
 * Server answer to a title level-up. It returns the title id, a required success flag and the
 * refreshed level the client uses to update its title list.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 提升称号等级结果 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SUpTitleLvResultMsg2421")]
    public class SUpTitleLvResultMsg2421 : IExtensible
    {
        private int _titleId;
        private bool _result;
        /// <summary>
        /// Optional with default 0, so a level of 0 is not written. A reply that leaves lv unset
        /// reads back as 0, and the receiver cannot tell that from a real level 0.
        /// </summary>
        private int _lv;
        private IExtension extensionObject;
        
		/*
		  此ID能成功 这2行用来刷新外面的称号状态列表
		*/		
        [ProtoMember(1, IsRequired=true, Name="titleId", DataFormat=DataFormat.TwosComplement)]
        public int titleId
        {
            get { return _titleId; }
            set { _titleId = value; }
        }
		/*
		  返回结果
		*/		
        [ProtoMember(2, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
		/*
		  只用于刷列表 刷新的称号等级
		*/		
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

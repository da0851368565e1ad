/*
 * Server reply to a purchase of challenge attempts. It echoes the start index and count from the
 * request and adds a required success flag.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 购买挑战次数返回 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SBuyNumExpedition2ResultMsg2407")]
    public class SBuyNumExpedition2ResultMsg2407 : IExtensible
    {
        private int _startBuyIndex;
        /// <summary>
        /// Follows the same optional-default rule as the request: a count of 0 is omitted and
        /// decodes as 0. A reply for a default single purchase therefore carries no buyNum field at
        /// all.
        /// </summary>
        private int _buyNum;
        /// <summary>
        /// Required, so a failed purchase still writes false explicitly.
        /// </summary>
        private bool _result;
        private IExtension extensionObject;
        
		/*
		  购买挑战次数的起始索引位置 例如:当前已购买次数是3 buyNum 是3 则次数从4开始第4~6次
		*/		
        [ProtoMember(1, IsRequired=true, Name="startBuyIndex", DataFormat=DataFormat.TwosComplement)]
        public int startBuyIndex
        {
            get { return _startBuyIndex; }
            set { _startBuyIndex = value; }
        }
		/*
		  购买数量0为默认购买一次，若大于0则为批量购买，数量为输入的值
		*/		
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="buyNum", DataFormat=DataFormat.TwosComplement)]
        public int buyNum
        {
            get { return _buyNum; }
            set { _buyNum = value; }
        }
		/*
		  购买次数成功
		*/		
        [ProtoMember(3, IsRequired=true, Name="result", DataFormat=DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

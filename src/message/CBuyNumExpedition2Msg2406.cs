/*
 * Client request to buy extra challenge attempts. protobuf-net serializes it as two varint fields,
 * and any unrecognized fields are kept in the extension object so they survive a round trip.
 */
namespace message
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 请求购买挑战次数 C=>S  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="CBuyNumExpedition2Msg2406")]
    public class CBuyNumExpedition2Msg2406 : IExtensible
    {
        private int _startBuyIndex;
        /// <summary>
        /// Optional with default 0, so protobuf-net leaves a 0 off the wire and an absent field
        /// reads back as 0. The receiver cannot tell a sent 0 from one never set.
        /// </summary>
        private int _buyNum;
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
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

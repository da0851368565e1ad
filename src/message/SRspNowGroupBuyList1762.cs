/*
 * Returns zero or more GroupBuyInfo entries as a repeated protobuf field at tag 1, with each
 * element written as a separate length-delimited sub-message.
 */
using System;
using System.Collections.Generic;
                        
namespace message
{
        
    /// <summary>
    /// 回应当前组合购买信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspNowGroupBuyList1762")]
    public class SRspNowGroupBuyList1762 : global::ProtoBuf.IExtensible
    {
        public SRspNowGroupBuyList1762() {}
        
        /// <summary>
        /// The list is initialized once and has no setter, so decoding appends into it. An empty
        /// reply yields an empty list rather than null, and entries keep their wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.GroupBuyInfo> _groupBuyInfo = new global::System.Collections.Generic.List<message.GroupBuyInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"groupBuyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.GroupBuyInfo> groupBuyInfo
        {
            get { return _groupBuyInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

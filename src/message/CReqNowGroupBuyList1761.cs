/*
 * Declares a protobuf-net contract with no fields, so an instance serializes to zero bytes and its
 * meaning comes entirely from how it is framed and dispatched. Only unknown fields can be carried,
 * through the extension object.
 */
using System;
                        
namespace message
{
    /// <summary>
    /// 请求当前可购买组合大礼包的信息
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqNowGroupBuyList1761")]
    public class CReqNowGroupBuyList1761 : global::ProtoBuf.IExtensible
    {
        public CReqNowGroupBuyList1761() {}
        
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

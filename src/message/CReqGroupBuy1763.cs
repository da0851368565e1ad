/*
 * Builds a request with two required ints, id at tag 1 and num at tag 2, which protobuf-net
 * serializes as varints. IsRequired forces both onto the wire even when they are zero.
 */
using System;
                        
namespace message
{
    /// <summary>
    /// 请求购买
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqGroupBuy1763")]
    public class CReqGroupBuy1763 : global::ProtoBuf.IExtensible
    {
        public CReqGroupBuy1763() {}
        
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _num;
        /// <summary>
        /// There is no range check here, so a zero or negative num is transmitted as is; -1 would
        /// occupy ten bytes under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

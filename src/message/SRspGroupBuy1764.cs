/*
 * Answers a purchase with required ints id at tag 1 and rst at tag 2 and an optional
 * PlayerGroupBuyData at tag 3, all handled by protobuf-net through the properties.
 */
using System;
                        
namespace message
{
    /// <summary>
    /// 回应组合购买
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspGroupBuy1764")]
    public class SRspGroupBuy1764 : global::ProtoBuf.IExtensible
    {
        public SRspGroupBuy1764() {}
        
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _rst;
        /// <summary>
        /// rst is a bare int whose codes are not defined in this type. id and rst are written even
        /// when they are zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rst
        {
            get { return _rst; }
            set { _rst = value; }
        }
        private PlayerGroupBuyData _playerData = null;
        /// <summary>
        /// playerData defaults to null and is skipped on send while null, so a decoded response may
        /// lack it and readers need a null check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"playerData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerGroupBuyData playerData
        {
            get { return _playerData; }
            set { _playerData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

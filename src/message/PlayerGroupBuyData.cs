/*
 * Groups three required int counters, totalBuy at tag 1, playerBuy at tag 2 and nowPrice at tag 3,
 * which protobuf-net writes as varints even when they are zero.
 */
using System;
                        
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerGroupBuyData")]
    public class PlayerGroupBuyData : global::ProtoBuf.IExtensible
    {
        public PlayerGroupBuyData() {}
        
        private int _totalBuy;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"totalBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int totalBuy
        {
            get { return _totalBuy; }
            set { _totalBuy = value; }
        }
        private int _playerBuy;
        /// <summary>
        /// No invariant links playerBuy to totalBuy here; the type stores whatever values are set
        /// or decoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playerBuy
        {
            get { return _playerBuy; }
            set { _playerBuy = value; }
        }
        private int _nowPrice;
        /// <summary>
        /// nowPrice is an int here, unlike the string price in GroupBuyData, so it encodes directly
        /// as a varint; 50 becomes 0x18 0x32.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nowPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nowPrice
        {
            get { return _nowPrice; }
            set { _nowPrice = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

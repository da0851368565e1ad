/*
 * Defines a protobuf message with required integers type under tag 3 and unionActivityIdOrSort
 * under tag 1, and a repeated list of AuctionItemInfo entries under tag 2. Tag numbers, not
 * declaration order, identify each field, so changing a number here breaks compatibility with data
 * encoded using the old one.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SAuctionItemListMsg878")]
    public partial class SAuctionItemListMsg878 : global::ProtoBuf.IExtensible
    {
        public SAuctionItemListMsg878() {}
        
        private int _type;
        /// <summary>
        /// Required, so type is written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _unionActivityIdOrSort;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"unionActivityIdOrSort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionActivityIdOrSort
        {
            get { return _unionActivityIdOrSort; }
            set { _unionActivityIdOrSort = value; }
        }
        /// <summary>
        /// Getter-only list: entries decoded for tag 2 are appended to this instance rather than
        /// replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AuctionItemInfo> _auctionItemInfo = new global::System.Collections.Generic.List<AuctionItemInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"auctionItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AuctionItemInfo> auctionItemInfo
        {
            get { return _auctionItemInfo; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Defines a protobuf message with a required integer type under tag 3, an optional string id under
 * tag 2, a repeated list of AuctionItemInfo entries under tag 1 and an optional integer
 * unionActivityIdOrSort under tag 4. Unknown wire fields are kept in the extension object.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRefreshAuctionItemMsg874")]
    public partial class SRefreshAuctionItemMsg874 : global::ProtoBuf.IExtensible
    {
        public SRefreshAuctionItemMsg874() {}
        
        private int _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Initialised to "" to match its DefaultValue, so an empty id is skipped on write and an
        /// absent tag 2 reads back as "" rather than null.
        /// </summary>
        private string _id = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Fixed list instance with no setter; decoded entries are appended to it in wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AuctionItemInfo> _auctionItemInfo = new global::System.Collections.Generic.List<AuctionItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"auctionItemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AuctionItemInfo> auctionItemInfo
        {
            get { return _auctionItemInfo; }
        }

        private int _unionActivityIdOrSort;
        /// <summary>
        /// Optional with default 0: a value of 0 is omitted on write and an absent tag 4 reads back
        /// as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"unionActivityIdOrSort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionActivityIdOrSort
        {
            get { return _unionActivityIdOrSort; }
            set { _unionActivityIdOrSort = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

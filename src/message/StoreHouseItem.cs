/*
 * Protobuf-net contract used as the element type of the list in SStoreHouseItemsListMsg1751. It
 * holds a required int itemId at tag 1, a required int itemNum at tag 2 and a required string id
 * at tag 3.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StoreHouseItem")]
    public class StoreHouseItem : global::ProtoBuf.IExtensible
    {
        public StoreHouseItem() { }

        private int _itemId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemId
        {
            get { return _itemId; }
            set { _itemId = value; }
        }

        private int _itemNum;

        /// <summary>
        /// itemNum is a signed int with no range check, so zero and negative counts pass through
        /// unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemNum
        {
            get { return _itemNum; }
            set { _itemNum = value; }
        }

        private string _id;

        /// <summary>
        /// Tag 3 matches the id field of CBuyStoreHouseItemMsg1752 and SBuyStoreHouseItemMsg1753 in
        /// number and type. Key byte 26 precedes the length and the UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

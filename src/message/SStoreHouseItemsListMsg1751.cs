/*
 * Protobuf-net contract holding a repeated list of StoreHouseItem messages at tag 1 and a required
 * int, maxNum, at tag 2. The class does not enforce any link between the list's count and maxNum.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;
using System.Collections.Generic;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SStoreHouseItemsListMsg1751")]
    public class SStoreHouseItemsListMsg1751 : global::ProtoBuf.IExtensible
    {
        public SStoreHouseItemsListMsg1751() { }

        /// <summary>
        /// Created here and exposed read-only, so the reference never changes and readers append
        /// StoreHouseItem entries into it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.StoreHouseItem> _storeHouseItems = new global::System.Collections.Generic.List<message.StoreHouseItem>();

        [global::ProtoBuf.ProtoMember(1, Name = @"storeHouseItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.StoreHouseItem> storeHouseItems
        {
            get { return _storeHouseItems; }
        }

        private int _maxNum;

        /// <summary>
        /// Always written: maxNum 0 encodes as 10 00 after the list entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"maxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

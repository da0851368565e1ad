/*
 * Defines a protobuf-net contract holding a repeated list of BlackMarketSaleItemBaseInfo under tag
 * 1. Each element is written as a length-prefixed nested message, in list order.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketGetSaleItemBaseInfoMsg224")]
    public partial class SBlackMarketGetSaleItemBaseInfoMsg224 : global::ProtoBuf.IExtensible
    {
        public SBlackMarketGetSaleItemBaseInfoMsg224() {}
        
        /// <summary>
        /// An empty list produces no bytes for tag 1. A reader then gets an empty list, never null,
        /// because the list is created here with the object.
        /// </summary>
        private readonly List<message.BlackMarketSaleItemBaseInfo> _itemInfos = new List<message.BlackMarketSaleItemBaseInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.BlackMarketSaleItemBaseInfo> itemInfos
        {
            get { return _itemInfos; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

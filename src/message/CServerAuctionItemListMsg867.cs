/*
 * Declares an empty protobuf contract message whose only state is the extension object, which
 * stays null until an unknown field is read or GetExtensionObject is called with createIfMissing
 * true.
 */
#pragma warning disable CS0169, CS0649, CS1591, IDE0079, IDE1006
namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CServerAuctionItemListMsg867")]
    public partial class CServerAuctionItemListMsg867 : global::ProtoBuf.IExtensible
    {
        public CServerAuctionItemListMsg867() {}
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Protobuf-net contract whose only content is the string id, written at tag 3 rather than tag 1.
 * The same tag carries id in StoreHouseItem.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CBuyStoreHouseItemMsg1752")]
    public class CBuyStoreHouseItemMsg1752 : global::ProtoBuf.IExtensible
    {
        public CBuyStoreHouseItemMsg1752() { }

        private string _id;

        /// <summary>
        /// Tag 3 gives key byte 26, (3&lt;&lt;3)|2, followed by the length and the UTF-8 bytes.
        /// Changing the number breaks readers that expect 26.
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

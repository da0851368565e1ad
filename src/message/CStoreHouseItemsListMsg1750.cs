/*
 * Protobuf-net contract with no declared fields. An instance encodes to an empty payload, so its
 * meaning rests on the message type alone.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CStoreHouseItemsListMsg1750")]
    public class CStoreHouseItemsListMsg1750 : global::ProtoBuf.IExtensible
    {
        public CStoreHouseItemsListMsg1750() { }

        /// <summary>
        /// Unknown tags from a peer are parked here and written back when the object is serialized
        /// again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

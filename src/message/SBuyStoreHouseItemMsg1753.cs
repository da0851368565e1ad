/*
 * Protobuf-net contract returning a string id at tag 3 and a required bool result at tag 4. The id
 * field shares its tag and type with CBuyStoreHouseItemMsg1752, so the request's bytes decode into
 * this class's id.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SBuyStoreHouseItemMsg1753")]
    public class SBuyStoreHouseItemMsg1753 : global::ProtoBuf.IExtensible
    {
        public SBuyStoreHouseItemMsg1753() { }

        private string _id;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _result;

        /// <summary>
        /// Tag 4 gives key byte 32 (hex 20). IsRequired keeps false on the wire as 20 00 rather
        /// than omitting it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

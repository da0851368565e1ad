/*
 * Pairs a required text id with a repeated list of TxtParaDataMsg entries. protobuf-net writes
 * each entry as its own length-delimited element under field 2.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TxtDataMsg")]
    public partial class TxtDataMsg : global::ProtoBuf.IExtensible
    {
        private int _txtId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int txtId
        {
            get { return _txtId; }
            set { _txtId = value; }
        }
        /// <summary>
        /// The list is readonly and exposed only through a getter, so protobuf-net fills it by
        /// adding to the existing instance. Deserializing into an object that already has entries
        /// appends to them, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<message.TxtParaDataMsg> _paraIds = new global::System.Collections.Generic.List<message.TxtParaDataMsg>();
        [global::ProtoBuf.ProtoMember(2, Name = @"paraIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<message.TxtParaDataMsg> paraIds => _paraIds;
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

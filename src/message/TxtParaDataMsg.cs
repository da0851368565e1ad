/*
 * Describes one entry of the paraIds list in TxtDataMsg: three required members, index, type and
 * context, which protobuf-net writes on every serialization.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TxtParaDataMsg")]
    public partial class TxtParaDataMsg : global::ProtoBuf.IExtensible
    {
        private int _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// context has no initializer, so a freshly constructed entry returns null here until it is
        /// set or filled from a message.
        /// </summary>
        private string _context;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }
        /// <summary>
        /// Created only when protobuf-net requests it, this store keeps any field numbers the entry
        /// does not declare and writes them back on reserialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

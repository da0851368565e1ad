/*
 * Protobuf-net contract with one string, name, at tag 1. Protobuf-net creates it through the
 * parameterless constructor and then sets the property from the stream.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BChangeUnionName1755")]
    public class BChangeUnionName1755 : global::ProtoBuf.IExtensible
    {
        public BChangeUnionName1755() { }

        private string _name;

        /// <summary>
        /// Serialized as key byte 10, that is (1&lt;&lt;3)|2 for a length-delimited value, followed
        /// by the length and the UTF-8 bytes. Peers match on the tag, not the name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

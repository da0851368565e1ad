/*
 * Protobuf-net contract holding one string, name, at tag 1. It has the same field layout as
 * BChangeUnionName1755, so bytes from one decode as the other.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CChangeUnionName1754")]
    public class CChangeUnionName1754 : global::ProtoBuf.IExtensible
    {
        public CChangeUnionName1754() { }

        private string _name;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Stores fields whose tags this class does not declare, so they survive a read followed by
        /// a write. The storage is allocated only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

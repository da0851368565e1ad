/*
 * Wraps one required int, organId, as tag 1 of a protobuf-net contract. A serialized instance is
 * therefore at least two bytes: one key byte plus a varint of one to ten bytes.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CEnterDungeonMsg160")]
    public partial class CEnterDungeonMsg160 : global::ProtoBuf.IExtensible
    {
        private int _organId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int organId
        {
            get { return _organId; }
            set { _organId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

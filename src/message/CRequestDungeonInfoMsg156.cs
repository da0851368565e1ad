/*
 * Has no fields of its own, so as a protobuf-net contract it carries an empty payload. Tags met
 * while reading are kept only in the extension object for rewriting.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRequestDungeonInfoMsg156")]
    public partial class CRequestDungeonInfoMsg156 : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

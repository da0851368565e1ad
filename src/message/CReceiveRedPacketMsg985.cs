/*
 * Declares a protobuf-net contract with no fields, so its serialized form is empty apart from any
 * unknown fields kept in extensionObject and written back out.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CReceiveRedPacketMsg985")]
    public class CReceiveRedPacketMsg985 : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

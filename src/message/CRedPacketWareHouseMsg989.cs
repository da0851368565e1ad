/*
 * Declares an empty protobuf-net contract whose only state is the extension store, which keeps
 * unrecognized fields read from the wire so they can be written again.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRedPacketWareHouseMsg989")]
    public class CRedPacketWareHouseMsg989 : global::ProtoBuf.IExtensible {
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

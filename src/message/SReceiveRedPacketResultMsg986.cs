/*
 * Defines a protobuf-net message holding only a repeated list of RedPacketOutInfo entries at tag
 * 1; an empty list serializes to no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SReceiveRedPacketResultMsg986")]
    public class SReceiveRedPacketResultMsg986 : global::ProtoBuf.IExtensible {
        /// <summary>
        /// Each list element is written as its own length-delimited tag-1 record, and
        /// deserialization appends to this read-only list.
        /// </summary>
        private readonly List<RedPacketOutInfo> _redPacketOutInfo = new List<RedPacketOutInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"redPacketOutInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RedPacketOutInfo> redPacketOutInfo {
            get { return _redPacketOutInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

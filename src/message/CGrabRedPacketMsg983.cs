/*
 * Defines a protobuf-net contract with a required string redPacketId and an integer type; a string
 * of the same name also appears in RedPacketOutInfo at tag 3.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGrabRedPacketMsg983")]
    public class CGrabRedPacketMsg983 : global::ProtoBuf.IExtensible {
        private string _redPacketId;

        /// <summary>
        /// Strings use DataFormat.Default, which protobuf encodes as length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"redPacketId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string redPacketId {
            get { return _redPacketId; }
            set { _redPacketId = value; }
        }

        private int _type;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Creates the store for unknown fields only when it is first needed, so tags this class
        /// does not declare survive a read and a rewrite.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

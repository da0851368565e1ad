/*
 * Defines a protobuf-net message that pairs a required result flag with a RedPacketInInfo, which
 * in turn holds the RedPacketOutInfo and the participant list.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SGrabRedPacketResultMsg984")]
    public class SGrabRedPacketResultMsg984 : global::ProtoBuf.IExtensible {
        private bool _result;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get { return _result; }
            set { _result = value; }
        }

        private RedPacketInInfo _redPacketInInfo;

        /// <summary>
        /// The whole RedPacketInInfo tree, including its nested RedPacketOutInfo and every
        /// participant entry, is encoded as one length-delimited sub-message under tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"redPacketInInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RedPacketInInfo redPacketInInfo {
            get { return _redPacketInInfo; }
            set { _redPacketInInfo = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

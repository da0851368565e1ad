/*
 * Defines a protobuf-net message whose first four fields mirror RedPacketInInfo, a nested
 * RedPacketOutInfo followed by ownerId, ownerSex and ownerCareer, and which adds optional owner
 * details at tags 5 to 9. Those optional fields are skipped when they equal their DefaultValue, 0
 * for the integers and null for txtParaDataMsg, and a reader that finds them missing keeps the
 * initializer value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendInRedPacketMsg982")]
    public class SSendInRedPacketMsg982 : global::ProtoBuf.IExtensible {
        /// <summary>
        /// The nested RedPacketOutInfo is encoded as a length-delimited sub-message containing its
        /// own required and optional fields.
        /// </summary>
        private RedPacketOutInfo _redPacketOutInfo;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"redPacketOutInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RedPacketOutInfo redPacketOutInfo {
            get { return _redPacketOutInfo; }
            set { _redPacketOutInfo = value; }
        }

        private int _ownerId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerId {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        private int _ownerSex;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ownerSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerSex {
            get { return _ownerSex; }
            set { _ownerSex = value; }
        }

        private int _ownerCareer;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ownerCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerCareer {
            get { return _ownerCareer; }
            set { _ownerCareer = value; }
        }

        /// <summary>
        /// ownerLevel at tag 5 writes nothing when it is 0; a level of 60 costs two bytes, a key
        /// byte and one varint byte.
        /// </summary>
        private int _ownerLevel = default(int);

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"ownerLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ownerLevel {
            get { return _ownerLevel; }
            set { _ownerLevel = value; }
        }

        private int _ownerPeakLevel = default(int);

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"ownerPeakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ownerPeakLevel {
            get { return _ownerPeakLevel; }
            set { _ownerPeakLevel = value; }
        }

        /// <summary>
        /// txtParaDataMsg defaults to null and is left out when null; RedPacketOutInfo has its own
        /// txtParaDataMsg field at tag 12, so the two are independent.
        /// </summary>
        private TxtParaDataMsg _txtParaDataMsg = null;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"txtParaDataMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TxtParaDataMsg txtParaDataMsg {
            get { return _txtParaDataMsg; }
            set { _txtParaDataMsg = value; }
        }

        /// <summary>
        /// ownerHeadFrameId and ownerChatPopId follow the same rule: the initializer, the
        /// DefaultValue and the reader fallback all use 0, and changing one without the others
        /// would make unset values read back differently from what was written.
        /// </summary>
        private int _ownerHeadFrameId = default(int);

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ownerHeadFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ownerHeadFrameId {
            get { return _ownerHeadFrameId; }
            set { _ownerHeadFrameId = value; }
        }

        private int _ownerChatPopId = default(int);

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"ownerChatPopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ownerChatPopId {
            get { return _ownerChatPopId; }
            set { _ownerChatPopId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Tags outside 1 to 9 that are read from the wire land in extensionObject, which is
        /// created on first need when createIfMissing is true, and they are written back on
        /// serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

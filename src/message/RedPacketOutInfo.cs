/*
 * Defines the red packet descriptor shared by RedPacketInInfo, SSendInRedPacketMsg982 and
 * SReceiveRedPacketResultMsg986. Tags 1 to 7 are required and written even when they hold default
 * values; tags 8 to 12 are optional, carry DefaultValue attributes, and are left out of the output
 * when they equal those defaults. A reader that finds an optional tag missing keeps the field
 * initializer, so both sides end up with the same value.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RedPacketOutInfo")]
    public class RedPacketOutInfo : global::ProtoBuf.IExtensible {
        /// <summary>
        /// redPacketNote and the optional txtParaDataMsg at tag 12 share the type TxtParaDataMsg
        /// but are separate fields with separate tags.
        /// </summary>
        private TxtParaDataMsg _redPacketNote;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"redPacketNote", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TxtParaDataMsg redPacketNote {
            get { return _redPacketNote; }
            set { _redPacketNote = value; }
        }

        private int _type;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }

        private string _redPacketId;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"redPacketId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string redPacketId {
            get { return _redPacketId; }
            set { _redPacketId = value; }
        }

        private int _state;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int state {
            get { return _state; }
            set { _state = value; }
        }

        private string _ownerName;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"ownerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ownerName {
            get { return _ownerName; }
            set { _ownerName = value; }
        }

        /// <summary>
        /// surplusTime and createTime are plain 32-bit integers; this class applies no unit or
        /// range to them.
        /// </summary>
        private int _surplusTime;

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int surplusTime {
            get { return _surplusTime; }
            set { _surplusTime = value; }
        }

        private int _createTime;

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int createTime {
            get { return _createTime; }
            set { _createTime = value; }
        }

        /// <summary>
        /// The initializer and the DefaultValue attribute must agree: protobuf-net omits the field
        /// when it equals 0, and the reader relies on the initializer to restore 0 when the tag is
        /// absent.
        /// </summary>
        private int _careerId = default(int);

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int careerId {
            get { return _careerId; }
            set { _careerId = value; }
        }

        private int _powerRankLevel = default(int);

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int powerRankLevel {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }

        /// <summary>
        /// With DefaultValue false, only a true isCommand is written, taking two bytes on the wire
        /// (one key byte for tag 10, one value byte); false produces nothing.
        /// </summary>
        private bool _isCommand = default(bool);

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"isCommand", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isCommand {
            get { return _isCommand; }
            set { _isCommand = value; }
        }

        /// <summary>
        /// commandStr starts as an empty string rather than null, matching DefaultValue(""), so an
        /// unset or empty value is skipped when writing and reads back as empty.
        /// </summary>
        private string _commandStr = "";

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"commandStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string commandStr {
            get { return _commandStr; }
            set { _commandStr = value; }
        }

        /// <summary>
        /// A null txtParaDataMsg matches its DefaultValue and is not serialized; the reader leaves
        /// it null when tag 12 is absent.
        /// </summary>
        private TxtParaDataMsg _txtParaDataMsg = null;

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"txtParaDataMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TxtParaDataMsg txtParaDataMsg {
            get { return _txtParaDataMsg; }
            set { _txtParaDataMsg = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

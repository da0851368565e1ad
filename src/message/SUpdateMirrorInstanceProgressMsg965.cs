/*
 * Defines a protobuf-net message with three required integers, mirrorId, currPoint and lastTime,
 * and an optional bossId and bossName at tags 4 and 5. When no boss details are set, the writer
 * skips both optional tags and the message holds only the three required fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUpdateMirrorInstanceProgressMsg965")]
    public class SUpdateMirrorInstanceProgressMsg965 : global::ProtoBuf.IExtensible {
        private int _mirrorId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mirrorId {
            get { return _mirrorId; }
            set { _mirrorId = value; }
        }

        private int _currPoint;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"currPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currPoint {
            get { return _currPoint; }
            set { _currPoint = value; }
        }

        private int _lastTime;

        /// <summary>
        /// lastTime is a plain int32 varint; the class does not fix its unit.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastTime {
            get { return _lastTime; }
            set { _lastTime = value; }
        }

        private int _bossId = default(int);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bossId {
            get { return _bossId; }
            set { _bossId = value; }
        }

        /// <summary>
        /// bossName starts as an empty string and its DefaultValue is "", so an empty name is
        /// omitted and a missing tag reads back as empty rather than null.
        /// </summary>
        private string _bossName = "";

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"bossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string bossName {
            get { return _bossName; }
            set { _bossName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

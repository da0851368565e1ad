/*
 * Defines a protobuf-net message whose only required field is the result flag at tag 1; the
 * integers at tags 2 to 5 and 7 to 9 are optional with a default of 0, and tag 6 is a repeated
 * list of AtInstanceDropItems. A writer skips any optional integer equal to 0 and an empty list,
 * so a false result with nothing else set serializes to just the result field.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;


namespace message {

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SMirrorInstanceEndMsg967")]
    public class SMirrorInstanceEndMsg967 : global::ProtoBuf.IExtensible {
        private bool _result;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// With DefaultValue 0, a useTime of 0 looks the same on the wire as one that was never
        /// set; both read back as 0 through the initializer.
        /// </summary>
        private int _useTime = default(int);

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"useTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int useTime {
            get { return _useTime; }
            set { _useTime = value; }
        }

        private int _bestTime = default(int);

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"bestTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bestTime {
            get { return _bestTime; }
            set { _bestTime = value; }
        }

        /// <summary>
        /// overstep, like the other optional ints, is encoded as a plain varint, so a value such as
        /// 300 takes two bytes while a negative value takes ten.
        /// </summary>
        private int _overstep = default(int);

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"overstep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int overstep {
            get { return _overstep; }
            set { _overstep = value; }
        }

        private int _canJumpId = default(int);

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"canJumpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int canJumpId {
            get { return _canJumpId; }
            set { _canJumpId = value; }
        }

        /// <summary>
        /// dropItems has no setter; the deserializer adds each tag-6 element to this existing list,
        /// so reading into a reused instance appends to the earlier entries.
        /// </summary>
        private readonly List<AtInstanceDropItems> _dropItems = new List<AtInstanceDropItems>();

        [global::ProtoBuf.ProtoMember(6, Name = @"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AtInstanceDropItems> dropItems {
            get { return _dropItems; }
        }

        private int _currProgress = default(int);

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"currProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int currProgress {
            get { return _currProgress; }
            set { _currProgress = value; }
        }

        private int _bestProgress = default(int);

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"bestProgress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int bestProgress {
            get { return _bestProgress; }
            set { _bestProgress = value; }
        }

        /// <summary>
        /// mirrorId is optional here at tag 9, while SUpdateMirrorInstanceProgressMsg965 declares a
        /// mirrorId as required at tag 1.
        /// </summary>
        private int _mirrorId = default(int);

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mirrorId {
            get { return _mirrorId; }
            set { _mirrorId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Holds one data contract of sixteen numbered fields that protobuf-net reads and writes through
 * the ProtoMember attributes, each value kept in a private backing field behind a plain property.
 * Scalar ints go out as varints and dir as a 4-byte float. The name string and the nested
 * Vector2Msg, Avatar, PropPairMsg and BuffInfo values go out as length-prefixed blocks. The two
 * lists are created once and exposed only through getters, so reading fills them in place and
 * callers add to them rather than replace them. Fields read under tags this class does not declare
 * are kept in the extension object, so they are written out again.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"BCopySpriteEnterMsg161")]
    public partial class BCopySpriteEnterMsg161 : global::ProtoBuf.IExtensible
    {
        private int _id;
        /// <summary>
        /// IsRequired makes the serializer write id even when it is 0. Under TwosComplement a value
        /// from 0 to 127 fits in one varint byte, while any negative id costs ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Starts as the empty string, and DefaultValue matches that, so an unchanged name is left
        /// out of the output and reads back as empty.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private int _careerId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int careerId
        {
            get { return _careerId; }
            set { _careerId = value; }
        }

        private int _sex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Readonly and never replaced. Merging data into an existing instance appends each
        /// incoming PropPairMsg to this same list in wire order instead of clearing it first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
        [global::ProtoBuf.ProtoMember(6, Name = @"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PropPairMsg> props
        {
            get { return _props; }
        }

        /// <summary>
        /// Has no initializer, so curPos stays null until it is set or read. It is nested under tag
        /// 7 as its own length-prefixed message.
        /// </summary>
        private Vector2Msg _curPos;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector2Msg curPos
        {
            get { return _curPos; }
            set { _curPos = value; }
        }

        /// <summary>
        /// FixedSize stores the float as four raw bytes, so with its one-byte key a written dir
        /// costs 5 bytes. A value of 0 matches the default and is skipped.
        /// </summary>
        private float _dir;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float dir
        {
            get { return _dir; }
            set { _dir = value; }
        }

        private int _currState;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currState
        {
            get { return _currState; }
            set { _currState = value; }
        }

        private int _campId;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }

        private int _monsterId;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"monsterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int monsterId
        {
            get { return _monsterId; }
            set { _monsterId = value; }
        }

        private Avatar _avatar;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Avatar avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        private int _targetId;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"targetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int targetId
        {
            get { return _targetId; }
            set { _targetId = value; }
        }

        /// <summary>
        /// Fills in place the same way as props. An empty list writes nothing for tag 14.
        /// </summary>
        private readonly global::System.Collections.Generic.List<BuffInfo> _buffs = new global::System.Collections.Generic.List<BuffInfo>();
        [global::ProtoBuf.ProtoMember(14, Name = @"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<BuffInfo> buffs
        {
            get { return _buffs; }
        }

        /// <summary>
        /// Optional with a default of 0, so only nonzero values reach the wire.
        /// </summary>
        private int _peekLevel;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"peekLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int peekLevel
        {
            get { return _peekLevel; }
            set { _peekLevel = value; }
        }

        /// <summary>
        /// Tag 16 is the first tag here whose key needs two bytes. The key is (16 &lt;&lt; 3) | 0 =
        /// 128, one past the largest one-byte varint.
        /// </summary>
        private int _battleRelation;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleRelation
        {
            get { return _battleRelation; }
            set { _battleRelation = value; }
        }
        /// <summary>
        /// Holds unknown fields captured while reading. It stays null until the serializer asks for
        /// it with createIfMissing set, and only the explicit IExtensible method below reaches it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

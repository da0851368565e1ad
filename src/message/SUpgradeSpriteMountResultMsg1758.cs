/*
 * Protobuf-net contract with a required bool result at tag 1, a required int currStarId at tag 2
 * and three optional ints, currlevelExp, currGradeId and currBless, at tags 3 to 5. The three
 * optional ints default to 0 and are dropped from the wire when 0, so a reader cannot tell 0 from
 * absent for them.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUpgradeSpriteMountResultMsg1758")]
    public class SUpgradeSpriteMountResultMsg1758 : global::ProtoBuf.IExtensible
    {
        public SUpgradeSpriteMountResultMsg1758() { }

        private bool _result;

        /// <summary>
        /// Always written. result true with currStarId 4 and nothing else set encodes as 08 01 10
        /// 04.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _currStarId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"currStarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currStarId
        {
            get { return _currStarId; }
            set { _currStarId = value; }
        }

        private int _currlevelExp;

        /// <summary>
        /// Optional, default 0; currlevelExp 200 adds 18 C8 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"currlevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currlevelExp
        {
            get { return _currlevelExp; }
            set { _currlevelExp = value; }
        }

        private int _currGradeId;

        /// <summary>
        /// Tag 4 gives key byte 32 (hex 20); a value of 0 produces no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"currGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currGradeId
        {
            get { return _currGradeId; }
            set { _currGradeId = value; }
        }

        private int _currBless;

        /// <summary>
        /// Tag 5 gives key byte 40 (hex 28). Like the other optional ints, it costs ten bytes if
        /// negative.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"currBless", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currBless
        {
            get { return _currBless; }
            set { _currBless = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

/*
 * Protobuf-net contract with the same five fields, tags and formats as
 * SLeaderSetEnterDragonCaptureListResultMsg1733: three required ints matching
 * CLeaderSetSignDragonCaptureListMsg1734 at tags 1 to 3, a required bool at tag 4 and an optional
 * int at tag 5. A full message with values 1, 2, 3, true and 4 encodes as 08 01 10 02 18 03 20 01
 * 28 04.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SLeaderSetSignDragonCaptureListResultMsg1735")]
    public class SLeaderSetSignDragonCaptureListResultMsg1735 : global::ProtoBuf.IExtensible
    {
        public SLeaderSetSignDragonCaptureListResultMsg1735() { }

        private int _captureId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private int _setType;

        /// <summary>
        /// setType keeps its tag 2 position from the request; readers depend on the number, not the
        /// property order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"setType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setType
        {
            get { return _setType; }
            set { _setType = value; }
        }

        private int _roleId;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private bool _result;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _currNum;

        /// <summary>
        /// Optional: currNum 0 is omitted when writing, so readers cannot tell 0 from a missing
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"currNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currNum
        {
            get { return _currNum; }
            set { _currNum = value; }
        }

        /// <summary>
        /// Keeps tags above 5 and any other undeclared ones, so a peer's extra fields survive a
        /// read and a re-send.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

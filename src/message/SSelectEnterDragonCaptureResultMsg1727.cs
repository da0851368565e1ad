/*
 * Protobuf-net contract echoing captureId at tag 1 and type at tag 3, around an int result at tag
 * 2. In CSelectEnterDragonCaptureMsg1726, type is at tag 2, so decoding that request with this
 * class would put its type value into result.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSelectEnterDragonCaptureResultMsg1727")]
    public class SSelectEnterDragonCaptureResultMsg1727 : global::ProtoBuf.IExtensible
    {
        public SSelectEnterDragonCaptureResultMsg1727() { }

        private int _captureId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private int _result;

        /// <summary>
        /// result is an int here rather than a bool, so any varint value is carried. It is always
        /// written because of IsRequired.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _type;

        /// <summary>
        /// Optional with default 0, so type 0 is omitted and an absent tag 3 reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

/*
 * Protobuf-net contract returning captureId at tag 1 and a bool result at tag 2, both required.
 * captureId sits at the same tag as in CGetEnterDragonCaptureRewardMsg1728.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRewardEnterDragonCaptureResultMsg1729")]
    public class SRewardEnterDragonCaptureResultMsg1729 : global::ProtoBuf.IExtensible
    {
        public SRewardEnterDragonCaptureResultMsg1729() { }

        private int _captureId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private bool _result;

        /// <summary>
        /// Required bool: both true and false are written, as 10 01 or 10 00. With captureId 9 and
        /// result true, the payload is 08 09 10 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

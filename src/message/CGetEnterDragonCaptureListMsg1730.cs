/*
 * Protobuf-net contract with a single int, captureId, at tag 1. Its wire layout matches
 * CGetEnterDragonCaptureRewardMsg1728, so the bytes alone do not tell the two apart.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetEnterDragonCaptureListMsg1730")]
    public class CGetEnterDragonCaptureListMsg1730 : global::ProtoBuf.IExtensible
    {
        public CGetEnterDragonCaptureListMsg1730() { }

        private int _captureId;

        /// <summary>
        /// TwosComplement writes a plain varint: captureId 5 becomes bytes 08 05. Any negative
        /// value takes ten bytes because it is sign-extended to 64 bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

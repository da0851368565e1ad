/*
 * Protobuf-net contract with one required int, captureId, at tag 1. Protobuf-net sets it through
 * the public setter after creating the object with the empty constructor.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CGetEnterDragonCaptureRewardMsg1728")]
    public class CGetEnterDragonCaptureRewardMsg1728 : global::ProtoBuf.IExtensible
    {
        public CGetEnterDragonCaptureRewardMsg1728() { }

        private int _captureId;

        /// <summary>
        /// IsRequired makes the serializer write the field even when captureId is 0, giving bytes
        /// 08 00, instead of dropping it as a default.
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

/*
 * Protobuf-net contract with a required captureId at tag 1 and an optional type at tag 2 that
 * defaults to 0. Only captureId is always present on the wire; type appears only when it is
 * nonzero.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSelectEnterDragonCaptureMsg1726")]
    public class CSelectEnterDragonCaptureMsg1726 : global::ProtoBuf.IExtensible
    {
        public CSelectEnterDragonCaptureMsg1726() { }

        private int _captureId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private int _type;

        /// <summary>
        /// Optional with DefaultValue 0: protobuf-net skips the field when type is 0. A reader that
        /// finds no tag 2 keeps the constructor value 0, so 0 and absent mean the same. A type of 2
        /// adds bytes 10 02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

/*
 * Protobuf-net contract with three required ints, captureId, setType and roleId, at tags 1 to 3.
 * The same three tags, types and names open SLeaderSetEnterDragonCaptureListResultMsg1733. Each
 * property is a plain field wrapper with no checks.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CLeaderSetEnterDragonCaptureListMsg1732")]
    public class CLeaderSetEnterDragonCaptureListMsg1732 : global::ProtoBuf.IExtensible
    {
        public CLeaderSetEnterDragonCaptureListMsg1732() { }

        private int _captureId;

        /// <summary>
        /// Written as key byte 8 and then the varint; captureId 300 encodes as 08 AC 02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureId
        {
            get { return _captureId; }
            set { _captureId = value; }
        }

        private int _setType;

        /// <summary>
        /// Tag 2 gives key byte 16. IsRequired keeps a setType of 0 on the wire as hex 10 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"setType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int setType
        {
            get { return _setType; }
            set { _setType = value; }
        }

        private int _roleId;

        /// <summary>
        /// Tag 3 gives key byte 24 (hex 18). The field order in the class need not match the tag
        /// order, since readers locate fields by tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

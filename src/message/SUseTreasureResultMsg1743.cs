/*
 * Protobuf-net contract with a required bool result at tag 1 and a required int treasureId at tag
 * 2. This is the reverse of the tag order used for treasureId and result in
 * SRandomTreasureChartStuntStockResultMsg1741.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SUseTreasureResultMsg1743")]
    public class SUseTreasureResultMsg1743 : global::ProtoBuf.IExtensible
    {
        public SUseTreasureResultMsg1743() { }

        private bool _result;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _treasureId;

        /// <summary>
        /// treasureId sits at tag 2 (key byte 16), unlike tag 1 in CUseTreasureMsg1742. result true
        /// with treasureId 7 encodes as 08 01 10 07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int treasureId
        {
            get { return _treasureId; }
            set { _treasureId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

/*
 * Protobuf-net contract with one required int, treasureId, at tag 1. The same tag carries
 * treasureId in CRandomTreasureChartStuntStockMsg1740, while SUseTreasureResultMsg1743 places it
 * at tag 2.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUseTreasureMsg1742")]
    public class CUseTreasureMsg1742 : global::ProtoBuf.IExtensible
    {
        public CUseTreasureMsg1742() { }

        private int _treasureId;

        /// <summary>
        /// Always written because of IsRequired: treasureId 0 still produces 08 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

/*
 * Protobuf-net contract sending one required int, treasureId, at tag 1.
 * SRandomTreasureChartStuntStockResultMsg1741 carries a treasureId at the same tag, with result
 * and a list added.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CRandomTreasureChartStuntStockMsg1740")]
    public class CRandomTreasureChartStuntStockMsg1740 : global::ProtoBuf.IExtensible
    {
        public CRandomTreasureChartStuntStockMsg1740() { }

        private int _treasureId;

        /// <summary>
        /// IsRequired writes treasureId even when it is 0. treasureId 7 encodes as 08 07, and the
        /// field needs between one and ten varint bytes.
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

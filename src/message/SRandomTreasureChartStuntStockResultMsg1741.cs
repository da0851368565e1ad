/*
 * Protobuf-net contract carrying a required treasureId at tag 1, a required bool result at tag 2
 * and a repeated int list, stuntStocks, at tag 3. The list is created with the object and exposed
 * without a setter, so protobuf-net fills it in place while reading.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using global::ProtoBuf;
using System.Collections.Generic;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRandomTreasureChartStuntStockResultMsg1741")]
    public class SRandomTreasureChartStuntStockResultMsg1741 : global::ProtoBuf.IExtensible
    {
        public SRandomTreasureChartStuntStockResultMsg1741() { }

        private int _treasureId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int treasureId
        {
            get { return _treasureId; }
            set { _treasureId = value; }
        }

        private bool _result;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Readonly and initialized here so the list is never null. Deserializing into an existing
        /// instance appends to whatever the list already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _stuntStocks = new global::System.Collections.Generic.List<int>();

        /// <summary>
        /// Not packed: each element is written as its own key 18 plus a varint, so the list 3, 5
        /// encodes as 18 03 18 05, and an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"stuntStocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> stuntStocks
        {
            get { return _stuntStocks; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#endregion
#pragma warning restore CS1591, CS0612

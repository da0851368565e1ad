/*
 * Protobuf record for one entry of a union list, holding unionName, hurtValue, rank and unionId.
 * All four fields are required and written on every serialization.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"WorldBossUnionInfo")]
    public class WorldBossUnionInfo : IExtensible
    {
        private string _unionName;

        [ProtoMember(1, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }

        /// <summary>
        /// hurtValue is a 32-bit signed int written as a varint. A value of 300 takes two bytes
        /// (0xAC 0x02), and values above 2147483647 cannot be held in this field.
        /// </summary>
        private int _hurtValue;

        [ProtoMember(2, IsRequired = true, Name = @"hurtValue", DataFormat = DataFormat.TwosComplement)]
        public int hurtValue
        {
            get { return _hurtValue; }
            set { _hurtValue = value; }
        }

        private int _rank;

        [ProtoMember(3, IsRequired = true, Name = @"rank", DataFormat = DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        /// <summary>
        /// unionId is matched by its tag 4 when decoding, so its position in the class does not
        /// affect reading. A union is carried here by both its name and its numeric id.
        /// </summary>
        private int _unionId;

        [ProtoMember(4, IsRequired = true, Name = @"unionId", DataFormat = DataFormat.TwosComplement)]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}

/*
 * Defines one entry of the list that SRedPacketRecordInfoResultMsg988 carries at tag 6: four
 * required integers, money, time, type and moneyType, under tags 1 to 4.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"OutInRecPacketRecordInfo")]
    public class OutInRecPacketRecordInfo : global::ProtoBuf.IExtensible {
        private int _money;

        /// <summary>
        /// TwosComplement encodes the int as a plain varint: small non-negative amounts take one or
        /// two bytes, while a negative value is sign-extended to 64 bits and takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int money {
            get { return _money; }
            set { _money = value; }
        }

        private int _time;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int time {
            get { return _time; }
            set { _time = value; }
        }

        private int _type;

        /// <summary>
        /// type and moneyType are opaque codes here; the class stores whatever integers the sender
        /// writes and does not check them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type {
            get { return _type; }
            set { _type = value; }
        }

        private int _moneyType;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"moneyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int moneyType {
            get { return _moneyType; }
            set { _moneyType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

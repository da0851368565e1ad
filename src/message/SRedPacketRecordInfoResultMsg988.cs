/*
 * Defines a protobuf-net message with five required integer totals, bestNum, outNum, outMoney,
 * inNum and inMoney at tags 1 to 5, followed by a repeated list of OutInRecPacketRecordInfo
 * entries at tag 6. The class keeps no link between the totals and the list; the counts and sums
 * are whatever the sender puts in.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRedPacketRecordInfoResultMsg988")]
    public class SRedPacketRecordInfoResultMsg988 : global::ProtoBuf.IExtensible {
        private int _bestNum;

        /// <summary>
        /// Required ints are written even when 0, so each of the five totals costs at least two
        /// bytes: one for the key and one for the varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bestNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int bestNum {
            get { return _bestNum; }
            set { _bestNum = value; }
        }

        private int _outNum;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"outNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int outNum {
            get { return _outNum; }
            set { _outNum = value; }
        }

        private int _outMoney;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"outMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int outMoney {
            get { return _outMoney; }
            set { _outMoney = value; }
        }

        private int _inNum;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"inNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int inNum {
            get { return _inNum; }
            set { _inNum = value; }
        }

        private int _inMoney;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"inMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int inMoney {
            get { return _inMoney; }
            set { _inMoney = value; }
        }

        /// <summary>
        /// The list is filled by appending during deserialization, since it is readonly and has no
        /// setter; an empty list adds nothing to the output.
        /// </summary>
        private readonly List<OutInRecPacketRecordInfo> _outInRecPacketRecordInfo = new List<OutInRecPacketRecordInfo>();

        [global::ProtoBuf.ProtoMember(6, Name = @"outInRecPacketRecordInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<OutInRecPacketRecordInfo> outInRecPacketRecordInfo {
            get { return _outInRecPacketRecordInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

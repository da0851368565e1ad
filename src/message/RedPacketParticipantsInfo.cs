/*
 * Defines one element of RedPacketInInfo.partList: a participant id, an integer money amount and a
 * name string, all required, under tags 1 to 3.
 */
using System;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RedPacketParticipantsInfo")]
    public class RedPacketParticipantsInfo : global::ProtoBuf.IExtensible {
        private int _partId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"partId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partId {
            get { return _partId; }
            set { _partId = value; }
        }

        private int _money;

        /// <summary>
        /// A money of 150 encodes as a two-byte varint after the one-byte key; values from 0 to 127
        /// fit in a single byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int money {
            get { return _money; }
            set { _money = value; }
        }

        private string _partName;

        /// <summary>
        /// partName is length-prefixed UTF-8, so its encoded size depends on its byte count, not
        /// its character count.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"partName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string partName {
            get { return _partName; }
            set { _partName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

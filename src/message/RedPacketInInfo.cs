/*
 * Defines a protobuf-net message that wraps a RedPacketOutInfo and adds the owner's id, sex and
 * career, money, num, moneyType and a repeated list of RedPacketParticipantsInfo entries.
 * SGrabRedPacketResultMsg984 carries one instance at tag 2. Field tags, not declaration order, fix
 * the wire layout: partList is declared fifth but uses tag 7.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace message {
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RedPacketInInfo")]
    public class RedPacketInInfo : global::ProtoBuf.IExtensible {
        private RedPacketOutInfo _redPacketOutInfo;

        /// <summary>
        /// The nested RedPacketOutInfo is encoded as a length-delimited sub-message under tag 1,
        /// carrying its own required fields and optional defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"redPacketOutInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RedPacketOutInfo redPacketOutInfo {
            get { return _redPacketOutInfo; }
            set { _redPacketOutInfo = value; }
        }

        private int _ownerId;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerId {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        private int _ownerSex;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ownerSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerSex {
            get { return _ownerSex; }
            set { _ownerSex = value; }
        }

        private int _ownerCareer;

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ownerCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ownerCareer {
            get { return _ownerCareer; }
            set { _ownerCareer = value; }
        }

        /// <summary>
        /// The list is created once and has no setter, so the deserializer appends each tag-7 entry
        /// to this instance; reading into an object that already holds entries adds to them rather
        /// than replacing them. An empty list writes nothing.
        /// </summary>
        private readonly List<RedPacketParticipantsInfo> _partList = new List<RedPacketParticipantsInfo>();

        [global::ProtoBuf.ProtoMember(7, Name = @"partList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RedPacketParticipantsInfo> partList {
            get { return _partList; }
        }

        private int _money;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int money {
            get { return _money; }
            set { _money = value; }
        }

        private int _num;

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int num {
            get { return _num; }
            set { _num = value; }
        }

        private int _moneyType;

        /// <summary>
        /// moneyType uses tag 8, the highest in this class, one above partList's tag 7.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"moneyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

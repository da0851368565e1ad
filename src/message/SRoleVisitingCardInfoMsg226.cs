/*
 * Defines a protobuf-net contract of 28 fields at tags 1 to 28, none of them marked required. They
 * are twenty ints, four strings, three repeated lists and one nested
 * SSendCombatPowerInfoUpdate148. Each int or string is written only when it differs from 0 or the
 * empty string, each list writes one entry per element, and the nested message is written only
 * when it is not null. An empty payload therefore decodes into an object with zeros, empty
 * strings, empty lists and a null msg148. Every initializer matches its DefaultValue, so the value
 * dropped on write equals the value kept on read.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleVisitingCardInfoMsg226")]
    public partial class SRoleVisitingCardInfoMsg226 : global::ProtoBuf.IExtensible
    {
        public SRoleVisitingCardInfoMsg226() {}
        
        /// <summary>
        /// Even id is optional: an id of 0 is not sent, so a receiver cannot tell a zero id from a
        /// missing one.
        /// </summary>
        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Starts as the empty string, not null. An empty name is omitted on write and read back as
        /// empty.
        /// </summary>
        private string _name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// careerId, level and sex are plain ints with no range checks; each is dropped from the
        /// output only when it is exactly 0.
        /// </summary>
        private int _careerId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int careerId
        {
            get { return _careerId; }
            set { _careerId = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _sex = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        /// <summary>
        /// campId is at tag 6. A small positive value takes one or two bytes as a varint, while a
        /// negative value takes ten.
        /// </summary>
        private int _campId = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int campId
        {
            get { return _campId; }
            set { _campId = value; }
        }

        private int _peakLevel = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }

        /// <summary>
        /// gsValue and exp are 32-bit ints, so the largest value they can carry is 2147483647.
        /// </summary>
        private int _gsValue = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"gsValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gsValue
        {
            get { return _gsValue; }
            set { _gsValue = value; }
        }

        private int _exp = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        /// <summary>
        /// Getter-only list at tag 10. A read appends InterestInfo entries, so decoding the same
        /// payload twice into one object leaves every entry in the list twice.
        /// </summary>
        private readonly List<message.InterestInfo> _interestData = new List<message.InterestInfo>();
        [global::ProtoBuf.ProtoMember(10, Name=@"interestData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.InterestInfo> interestData
        {
            get { return _interestData; }
        }

        /// <summary>
        /// unionId and unionName (tags 11 and 12) are independent, so a message may carry either
        /// one without the other.
        /// </summary>
        private int _unionId = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionId
        {
            get { return _unionId; }
            set { _unionId = value; }
        }

        private string _unionName = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }

        /// <summary>
        /// Tag 13 is what identifies this field on the wire. The Name in the attribute matters for
        /// schema output rather than for the binary encoding.
        /// </summary>
        private int _firendFavor = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"firendFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firendFavor
        {
            get { return _firendFavor; }
            set { _firendFavor = value; }
        }

        private int _titleId = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int titleId
        {
            get { return _titleId; }
            set { _titleId = value; }
        }

        /// <summary>
        /// dragonGroupName, like the other strings, is written as length-prefixed UTF-8, and an
        /// empty value writes nothing.
        /// </summary>
        private string _dragonGroupName = "";
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"dragonGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string dragonGroupName
        {
            get { return _dragonGroupName; }
            set { _dragonGroupName = value; }
        }

        /// <summary>
        /// Repeated strings at tag 16, one entry per element in list order. An empty string element
        /// is still written as its own zero-length entry.
        /// </summary>
        private readonly List<string> _titleName = new List<string>();
        [global::ProtoBuf.ProtoMember(16, Name=@"titleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> titleName
        {
            get { return _titleName; }
        }
  
        /// <summary>
        /// roleServerId and powerRankLevel (tags 17 and 18) are dropped at 0, like the other
        /// optional ints.
        /// </summary>
        private int _roleServerId = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"roleServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleServerId
        {
            get { return _roleServerId; }
            set { _roleServerId = value; }
        }

        private int _powerRankLevel = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int powerRankLevel
        {
            get { return _powerRankLevel; }
            set { _powerRankLevel = value; }
        }

        /// <summary>
        /// Null until set, and skipped on write while null. A reader fills msg148 from tag 19 only
        /// when that tag is present, so callers must check msg148 for null.
        /// </summary>
        private message.SSendCombatPowerInfoUpdate148 _msg148 = null;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"msg148", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.SSendCombatPowerInfoUpdate148 msg148
        {
            get { return _msg148; }
            set { _msg148 = value; }
        }

        /// <summary>
        /// Tag 20 holds a list of GhostPetVisitCardInfo, each written as a length-prefixed nested
        /// message. An empty list leaves tag 20 out entirely.
        /// </summary>
        private readonly List<message.GhostPetVisitCardInfo> _inBattlePetInfo = new List<message.GhostPetVisitCardInfo>();
        [global::ProtoBuf.ProtoMember(20, Name=@"inBattlePetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.GhostPetVisitCardInfo> inBattlePetInfo
        {
            get { return _inBattlePetInfo; }
        }

        /// <summary>
        /// totoalGiftNum (tag 21) and totalGiveGiftNum (tag 26) are separate fields, and nothing
        /// here keeps them in step.
        /// </summary>
        private int _totoalGiftNum = default(int);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"totoalGiftNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totoalGiftNum
        {
            get { return _totoalGiftNum; }
            set { _totoalGiftNum = value; }
        }

        /// <summary>
        /// glamour and glamourRank are independent ints. A glamourRank of 0 cannot be told apart
        /// from one that was never sent.
        /// </summary>
        private int _glamour = default(int);
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"glamour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int glamour
        {
            get { return _glamour; }
            set { _glamour = value; }
        }

        private int _glamourRank = default(int);
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"glamourRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int glamourRank
        {
            get { return _glamourRank; }
            set { _glamourRank = value; }
        }

        private int _secretLove = default(int);
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"secretLove", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int secretLove
        {
            get { return _secretLove; }
            set { _secretLove = value; }
        }

        /// <summary>
        /// mateName at tag 25 follows the string rule: an empty value is omitted and read back as
        /// empty, and it is never null unless a caller assigns null.
        /// </summary>
        private string _mateName = "";
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"mateName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mateName
        {
            get { return _mateName; }
            set { _mateName = value; }
        }

        private int _totalGiveGiftNum = default(int);
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"totalGiveGiftNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int totalGiveGiftNum
        {
            get { return _totalGiveGiftNum; }
            set { _totalGiveGiftNum = value; }
        }

        /// <summary>
        /// For example, a vipLevel of 3 encodes as a two-byte key, since tag numbers above 15 need
        /// a second key byte, followed by the single byte 3.
        /// </summary>
        private int _vipLevel = default(int);
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        /// <summary>
        /// marryEquipTotalLevel has the highest tag, 28. A new field needs an unused tag, because
        /// reusing an existing tag would make payloads decode into the wrong member.
        /// </summary>
        private int _marryEquipTotalLevel = default(int);
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"marryEquipTotalLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int marryEquipTotalLevel
        {
            get { return _marryEquipTotalLevel; }
            set { _marryEquipTotalLevel = value; }
        }
        /// <summary>
        /// Starts null, and protobuf-net creates it only when createIfMissing is true, to keep tags
        /// this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

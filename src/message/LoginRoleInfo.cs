/*
 * Describes one role as a protobuf-net message, mixing required integers and a name with optional
 * display and timing values and a nested Avatar message. Seven members (roleId, roleName,
 * careerId, sex, level, battlePower and camp) are marked required and are always written. The rest
 * are skipped when they hold their default. Numbers 10 to 13, 16, 19 and 20 have no member here,
 * so any such field met while reading ends up in the extension object instead of a property.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoginRoleInfo")]
    public partial class LoginRoleInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A required int is written even at 0, so a roleId of 0 still costs two bytes: key 0x08
        /// and value 0x00.
        /// </summary>
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private string _roleName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private int _careerId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"careerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int careerId
        {
            get { return _careerId; }
            set { _careerId = value; }
        }

        private int _sex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _battlePower;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battlePower
        {
            get { return _battlePower; }
            set { _battlePower = value; }
        }

        /// <summary>
        /// The nested Avatar is written as a length-delimited sub-message under key (7 &lt;&lt; 3)
        /// | 2 = 58. It defaults to null and is skipped while null. It also stays null after
        /// reading a message that lacks it, so callers must check it before use.
        /// </summary>
        private message.Avatar _avatar = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.Avatar avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

        private int _peakLevel;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int peakLevel
        {
            get { return _peakLevel; }
            set { _peakLevel = value; }
        }

        /// <summary>
        /// camp is required even though it comes after the optional peakLevel. Field order and
        /// IsRequired are independent, and protobuf-net writes members in field-number order.
        /// </summary>
        private int _camp;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int camp
        {
            get { return _camp; }
            set { _camp = value; }
        }

        private int _roleState;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"roleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleState
        {
            get { return _roleState; }
            set { _roleState = value; }
        }

        /// <summary>
        /// dateDue, roleCTime and roleLevelMTime are plain 32-bit ints with a default of 0. A sent
        /// 0 is therefore indistinguishable from an unset field, and negative values take ten bytes
        /// as varints.
        /// </summary>
        private int _dateDue;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"dateDue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dateDue
        {
            get { return _dateDue; }
            set { _dateDue = value; }
        }

        private int _roleCTime;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"roleCTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleCTime
        {
            get { return _roleCTime; }
            set { _roleCTime = value; }
        }

        private int _roleLevelMTime;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = @"roleLevelMTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int roleLevelMTime
        {
            get { return _roleLevelMTime; }
            set { _roleLevelMTime = value; }
        }

        /// <summary>
        /// Fields 21 to 23 also need two-byte keys, since (21 &lt;&lt; 3) | 0 = 168 is above 127.
        /// </summary>
        private int _weaponFasionId;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"weaponFasionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int weaponFasionId
        {
            get { return _weaponFasionId; }
            set { _weaponFasionId = value; }
        }

        private int _suitFasionId;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"suitFasionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int suitFasionId
        {
            get { return _suitFasionId; }
            set { _suitFasionId = value; }
        }

        private int _turnJobGrade;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"turnJobGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int turnJobGrade
        {
            get { return _turnJobGrade; }
            set { _turnJobGrade = value; }
        }
        /// <summary>
        /// On-demand store for unrecognised fields, including any that arrive under the unused
        /// numbers listed above; they are written back out if this role is reserialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006

/*
 * Holds a flat set of int counters as one protobuf-net contract, one ProtoMember per counter under
 * tags 1 to 29, with 18 and 19 unused. Tags 1 to 7 and 9 to 11 are required and written on every
 * serialization. Decoration and every tag from 12 upward are optional, default to 0, and are
 * written only when nonzero. Every value is a TwosComplement varint and no tag holds a list or
 * nested message. Data under tags the class does not declare, 18 and 19 included, goes to the
 * extension object.
 */
using System;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SRoleCoinInfoInitMsg151")]
    public partial class SRoleCoinInfoInitMsg151 : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required, so gold goes out even at 0, as one key byte and one value byte. A value such
        /// as 1000 takes two value bytes, and a negative value takes ten.
        /// </summary>
        private int _gold;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        private int _silver;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int silver
        {
            get { return _silver; }
            set { _silver = value; }
        }

        private int _jade;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"jade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int jade
        {
            get { return _jade; }
            set { _jade = value; }
        }

        private int _physical;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"physical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int physical
        {
            get { return _physical; }
            set { _physical = value; }
        }

        private int _vitality;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"vitality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vitality
        {
            get { return _vitality; }
            set { _vitality = value; }
        }

        private int _honor;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int honor
        {
            get { return _honor; }
            set { _honor = value; }
        }

        private int _prestige;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"prestige", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int prestige
        {
            get { return _prestige; }
            set { _prestige = value; }
        }

        /// <summary>
        /// The first optional field. Because DefaultValue is 0 and IsRequired is false, a
        /// decoration of 0 is left off the wire, and tag 8 reads back as 0 when absent.
        /// </summary>
        private int _decoration;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"decoration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int decoration
        {
            get { return _decoration; }
            set { _decoration = value; }
        }

        /// <summary>
        /// Required again after the optional tag 8, so required and optional fields are interleaved
        /// by tag rather than grouped.
        /// </summary>
        private int _experience;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int experience
        {
            get { return _experience; }
            set { _experience = value; }
        }

        private int _unionDevote;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"unionDevote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int unionDevote
        {
            get { return _unionDevote; }
            set { _unionDevote = value; }
        }

        private int _talent;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"talent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int talent
        {
            get { return _talent; }
            set { _talent = value; }
        }

        /// <summary>
        /// Optional like decoration. From here to the end of the class, every field is skipped when
        /// it is 0.
        /// </summary>
        private int _leak;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"leak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int leak
        {
            get { return _leak; }
            set { _leak = value; }
        }

        private int _notBindGold;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"notBindGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int notBindGold
        {
            get { return _notBindGold; }
            set { _notBindGold = value; }
        }

        private int _luckDrawCoin;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"luckDrawCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int luckDrawCoin
        {
            get { return _luckDrawCoin; }
            set { _luckDrawCoin = value; }
        }

        private int _skillArmItemEssence;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"skillArmItemEssence", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skillArmItemEssence
        {
            get { return _skillArmItemEssence; }
            set { _skillArmItemEssence = value; }
        }

        /// <summary>
        /// Tag 16 is the first tag here whose key takes two bytes: (16 &lt;&lt; 3) is 128, one past
        /// the largest one-byte varint. Each nonzero value from here on therefore costs at least
        /// three bytes.
        /// </summary>
        private int _jobTalent;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"jobTalent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int jobTalent
        {
            get { return _jobTalent; }
            set { _jobTalent = value; }
        }

        /// <summary>
        /// Matched on the binary wire by tag 17. The Name string only labels the field in the
        /// contract.
        /// </summary>
        private int _DKP;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"DKP", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DKP
        {
            get { return _DKP; }
            set { _DKP = value; }
        }

        /// <summary>
        /// Tags jump from 17 to 20 here. Anything received under 18 or 19 is not mapped to a
        /// property and lands in the extension object instead of being dropped.
        /// </summary>
        private int _acupoints;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"acupoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int acupoints
        {
            get { return _acupoints; }
            set { _acupoints = value; }
        }

        private int _amuletEnergy;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name = @"amuletEnergy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int amuletEnergy
        {
            get { return _amuletEnergy; }
            set { _amuletEnergy = value; }
        }

        private int _gubi;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name = @"gubi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gubi
        {
            get { return _gubi; }
            set { _gubi = value; }
        }

        /// <summary>
        /// The tower counters at tags 23 to 26 are independent ints, and nothing in the class ties
        /// their values together.
        /// </summary>
        private int _tower;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name = @"tower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tower
        {
            get { return _tower; }
            set { _tower = value; }
        }

        private int _towerPoint;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name = @"towerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int towerPoint
        {
            get { return _towerPoint; }
            set { _towerPoint = value; }
        }

        private int _towerRole;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name = @"towerRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int towerRole
        {
            get { return _towerRole; }
            set { _towerRole = value; }
        }

        private int _towerUnionPoint;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name = @"towerUnionPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int towerUnionPoint
        {
            get { return _towerUnionPoint; }
            set { _towerUnionPoint = value; }
        }

        private int _treasureHuntCoin;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"treasureHuntCoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int treasureHuntCoin
        {
            get { return _treasureHuntCoin; }
            set { _treasureHuntCoin = value; }
        }

        private int _soulFeather;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name = @"soulFeather", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int soulFeather
        {
            get { return _soulFeather; }
            set { _soulFeather = value; }
        }

        /// <summary>
        /// Tag 29 is the highest tag declared. A new counter needs a tag above it or one of the
        /// unused 18 and 19, because each tag in a contract must stay unique.
        /// </summary>
        private int _tombOrder;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name = @"tombOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tombOrder
        {
            get { return _tombOrder; }
            set { _tombOrder = value; }
        }
        /// <summary>
        /// Stays null until the serializer calls for it with createIfMissing true, and only then is
        /// a buffer for unknown fields created.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Defines a protobuf-net contract with six required ints and five repeated lists of nested
 * messages. The ints (roleId at tag 1, and health through armor at tags 3 to 7) are written on
 * every serialization, even at 0. The lists at tags 2 and 8 to 11 are getter-only: each is created
 * with the object and filled by appending during a read. As a result, a list is empty rather than
 * null when none of its entries were received.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleEquipsInfoMsg228")]
    public partial class SRoleEquipsInfoMsg228 : global::ProtoBuf.IExtensible
    {
        public SRoleEquipsInfoMsg228() {}
        
        private int _roleId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// Tag 2 sits between the ints in the class, but protobuf-net matches fields by tag rather
        /// than by declaration order, so where a field sits in the class does not affect decoding.
        /// </summary>
        private readonly List<message.EquipItemInfo> _equips = new List<message.EquipItemInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"equips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.EquipItemInfo> equips
        {
            get { return _equips; }
        }
  
        private int _health;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"health", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int health
        {
            get { return _health; }
            set { _health = value; }
        }

        /// <summary>
        /// attackMin and attackMax are independent fields; nothing here keeps attackMin at or below
        /// attackMax.
        /// </summary>
        private int _attackMin;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"attackMin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int attackMin
        {
            get { return _attackMin; }
            set { _attackMin = value; }
        }

        private int _attackMax;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attackMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int attackMax
        {
            get { return _attackMax; }
            set { _attackMax = value; }
        }

        private int _defense;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"defense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int defense
        {
            get { return _defense; }
            set { _defense = value; }
        }

        private int _armor;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"armor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int armor
        {
            get { return _armor; }
            set { _armor = value; }
        }

        /// <summary>
        /// posLevels, starLevels and soulLevels share the PosLevel element type but use distinct
        /// tags 8, 10 and 11, so entries never mix between the three lists when read.
        /// </summary>
        private readonly List<message.PosLevel> _posLevels = new List<message.PosLevel>();
        [global::ProtoBuf.ProtoMember(8, Name=@"posLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.PosLevel> posLevels
        {
            get { return _posLevels; }
        }

        /// <summary>
        /// Each PosInlayInfo is written as its own length-prefixed entry under tag 9, in list
        /// order.
        /// </summary>
        private readonly List<message.PosInlayInfo> _posInlayInfos = new List<message.PosInlayInfo>();
        [global::ProtoBuf.ProtoMember(9, Name=@"posInlayInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.PosInlayInfo> posInlayInfos
        {
            get { return _posInlayInfos; }
        }

        private readonly List<message.PosLevel> _starLevels = new List<message.PosLevel>();
        [global::ProtoBuf.ProtoMember(10, Name=@"starLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.PosLevel> starLevels
        {
            get { return _starLevels; }
        }

        private readonly List<message.PosLevel> _soulLevels = new List<message.PosLevel>();
        [global::ProtoBuf.ProtoMember(11, Name=@"soulLevels", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<message.PosLevel> soulLevels
        {
            get { return _soulLevels; }
        }
        /// <summary>
        /// Holds fields read under tags not declared here, so that writing the object again can
        /// emit them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

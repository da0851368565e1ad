namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="UnionBattleTowerRankInfo"), Serializable]
    public class UnionBattleTowerRankInfo : IExtensible
    {
        private int _roleId;
        /// <summary>
        /// Initialized to the same empty string as its DefaultValue, so a message without tag 9
        /// reads back as "" rather than null.
        /// </summary>
        private string _roleName = "";
        private int _unionId;
        private int _rank;
        private int _point;
        private int _helpKillNum;
        private int _killRoleNum;
        private int _killMonsterNum;
        /// <summary>
        /// The only float among the fields; the other numeric fields are ints.
        /// </summary>
        private float _battlePoint;
        private int _ownerUnionShopMoney;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 2; skipped on write when 0.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="unionId", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int unionId
        {
            get
            {
                return this._unionId;
            }
            set
            {
                this._unionId = value;
            }
        }

        /// <summary>
        /// Tag 4; a point value of 0 is not sent.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="point", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int point
        {
            get
            {
                return this._point;
            }
            set
            {
                this._point = value;
            }
        }

        /// <summary>
        /// The highest tag, 10; declared third but written last.
        /// </summary>
        [DefaultValue(0), ProtoMember(10, IsRequired=false, Name="ownerUnionShopMoney", DataFormat=DataFormat.TwosComplement)]
        public int ownerUnionShopMoney
        {
            get
            {
                return this._ownerUnionShopMoney;
            }
            set
            {
                this._ownerUnionShopMoney = value;
            }
        }

        /// <summary>
        /// Tag 5, an optional varint left out when 0.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="helpKillNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int helpKillNum
        {
            get
            {
                return this._helpKillNum;
            }
            set
            {
                this._helpKillNum = value;
            }
        }

        /// <summary>
        /// Tag 3; a rank of 0 is omitted, so 0 cannot be sent as a rank distinct from an absent
        /// one.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                this._rank = value;
            }
        }

        /// <summary>
        /// Tag 6, omitted when 0.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="killRoleNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int killRoleNum
        {
            get
            {
                return this._killRoleNum;
            }
            set
            {
                this._killRoleNum = value;
            }
        }

        /// <summary>
        /// Tag 9; an empty name is not written, and a null name writes nothing either, but a reader
        /// then gets the initializer's empty string, not null.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="roleName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string roleName
        {
            get
            {
                return this._roleName;
            }
            set
            {
                this._roleName = value;
            }
        }

        /// <summary>
        /// FixedSize stores the float as 4 bytes after the tag instead of a varint; a value of 0 is
        /// skipped.
        /// </summary>
        [DefaultValue((float) 0f), ProtoMember(8, IsRequired=false, Name="battlePoint", DataFormat=DataFormat.FixedSize)]
        public float battlePoint
        {
            get
            {
                return this._battlePoint;
            }
            set
            {
                this._battlePoint = value;
            }
        }

        /// <summary>
        /// Tag 7, omitted when 0.
        /// </summary>
        [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="killMonsterNum", DataFormat=DataFormat.TwosComplement)]
        public int killMonsterNum
        {
            get
            {
                return this._killMonsterNum;
            }
            set
            {
                this._killMonsterNum = value;
            }
        }

        /// <summary>
        /// Tag 1 and the only required field, so it is written even when 0; it is declared last but
        /// leads the payload.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
        public int roleId
        {
            get
            {
                return this._roleId;
            }
            set
            {
                this._roleId = value;
            }
        }

        /// <summary>
        /// Keeps unrecognised tags so they survive a read and rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

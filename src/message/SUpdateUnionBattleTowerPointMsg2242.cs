namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="SUpdateUnionBattleTowerPointMsg2242"), Serializable]
    public class SUpdateUnionBattleTowerPointMsg2242 : IExtensible
    {
        /// <summary>
        /// The backing fields are listed in tag order, 1 to 8, which the property declarations
        /// below do not follow.
        /// </summary>
        private int _ownerPoint;
        private int _enemyPoint;
        private int _ownerTowerNum;
        private int _enemyTowerNum;
        private int _ownerUnionExp;
        private int _enemyUnionExp;
        private int _ownerUnionLevel;
        private int _enemyUnionLevel;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so both point values are always present in the payload, and a 0 is still
        /// written.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="ownerPoint", DataFormat=DataFormat.TwosComplement)]
        public int ownerPoint
        {
            get
            {
                return this._ownerPoint;
            }
            set
            {
                this._ownerPoint = value;
            }
        }

        /// <summary>
        /// Tag 2 is the enemy counterpart of ownerPoint and is equally required.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="enemyPoint", DataFormat=DataFormat.TwosComplement)]
        public int enemyPoint
        {
            get
            {
                return this._enemyPoint;
            }
            set
            {
                this._enemyPoint = value;
            }
        }

        /// <summary>
        /// From here on every field is optional: a 0 is not written, so the receiver cannot tell 0
        /// from not sent. For example, with all six optional values at 0, the payload holds only
        /// tags 1 and 2.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="ownerTowerNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ownerTowerNum
        {
            get
            {
                return this._ownerTowerNum;
            }
            set
            {
                this._ownerTowerNum = value;
            }
        }

        /// <summary>
        /// Tag 5 pairs with enemyUnionExp at tag 6 and is skipped when 0.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="ownerUnionExp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ownerUnionExp
        {
            get
            {
                return this._ownerUnionExp;
            }
            set
            {
                this._ownerUnionExp = value;
            }
        }

        /// <summary>
        /// Tag 6; an enemy exp of 0 reads back the same as an absent field.
        /// </summary>
        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="enemyUnionExp", DataFormat=DataFormat.TwosComplement)]
        public int enemyUnionExp
        {
            get
            {
                return this._enemyUnionExp;
            }
            set
            {
                this._enemyUnionExp = value;
            }
        }

        /// <summary>
        /// Tag 7 pairs with enemyUnionLevel at tag 8.
        /// </summary>
        [DefaultValue(0), ProtoMember(7, IsRequired=false, Name="ownerUnionLevel", DataFormat=DataFormat.TwosComplement)]
        public int ownerUnionLevel
        {
            get
            {
                return this._ownerUnionLevel;
            }
            set
            {
                this._ownerUnionLevel = value;
            }
        }

        /// <summary>
        /// Tag 8, the highest in this message, so it is written last.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="enemyUnionLevel", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int enemyUnionLevel
        {
            get
            {
                return this._enemyUnionLevel;
            }
            set
            {
                this._enemyUnionLevel = value;
            }
        }

        /// <summary>
        /// Tag 4, declared last but serialized between tags 3 and 5.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="enemyTowerNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int enemyTowerNum
        {
            get
            {
                return this._enemyTowerNum;
            }
            set
            {
                this._enemyTowerNum = value;
            }
        }

        /// <summary>
        /// Returns the unknown-field store, created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

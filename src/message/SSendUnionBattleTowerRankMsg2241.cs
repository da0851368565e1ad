namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    [ProtoContract(Name="SSendUnionBattleTowerRankMsg2241"), Serializable]
    public class SSendUnionBattleTowerRankMsg2241 : IExtensible
    {
        /// <summary>
        /// All three lists are readonly and built at construction, so none is ever null;
        /// protobuf-net appends into them on read.
        /// </summary>
        private readonly List<UnionBattleTowerRankInfo> _rankInfo = new List<UnionBattleTowerRankInfo>();
        private readonly List<UnionBattleRankInfo> _otherRankInfo = new List<UnionBattleRankInfo>();
        private readonly List<UnionBattleRankInfo> _ownerRankInfo = new List<UnionBattleRankInfo>();
        private int _listType;
        private int _isAll;
        private UnionBattleTowerRankInfo _ownerInfo;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 6; declared first but written last, because protobuf-net writes fields by ascending
        /// tag.
        /// </summary>
        [ProtoMember(6, Name="ownerRankInfo", DataFormat=DataFormat.Default)]
        public List<UnionBattleRankInfo> ownerRankInfo
        {
            get
            {
                return this._ownerRankInfo;
            }
        }

        /// <summary>
        /// Optional and skipped on write when 0.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="isAll", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int isAll
        {
            get
            {
                return this._isAll;
            }
            set
            {
                this._isAll = value;
            }
        }

        /// <summary>
        /// Required at tag 2, so it is written even when 0.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="listType", DataFormat=DataFormat.TwosComplement)]
        public int listType
        {
            get
            {
                return this._listType;
            }
            set
            {
                this._listType = value;
            }
        }

        /// <summary>
        /// Tag 5 has the same element type as ownerRankInfo but is a separate list.
        /// </summary>
        [ProtoMember(5, Name="otherRankInfo", DataFormat=DataFormat.Default)]
        public List<UnionBattleRankInfo> otherRankInfo
        {
            get
            {
                return this._otherRankInfo;
            }
        }

        /// <summary>
        /// A single nested UnionBattleTowerRankInfo, the same type as the rankInfo elements. A null
        /// value is not written, and the property stays null if tag 4 is absent.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(4, IsRequired=false, Name="ownerInfo", DataFormat=DataFormat.Default)]
        public UnionBattleTowerRankInfo ownerInfo
        {
            get
            {
                return this._ownerInfo;
            }
            set
            {
                this._ownerInfo = value;
            }
        }

        /// <summary>
        /// Tag 1, so its entries are written before every other field.
        /// </summary>
        [ProtoMember(1, Name="rankInfo", DataFormat=DataFormat.Default)]
        public List<UnionBattleTowerRankInfo> rankInfo
        {
            get
            {
                return this._rankInfo;
            }
        }

        /// <summary>
        /// Returns the unknown-field store, created only on request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}

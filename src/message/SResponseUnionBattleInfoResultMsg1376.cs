/*
 * Reports union battle status in fifteen protobuf fields. There is one required integer,
 * currState, then twelve optional scalars, then two repeated lists: rankInfo of
 * UnionBattlePointRank entries and getRoleContinuationBattleRewards of integers. The optional
 * scalars follow the same default rule: at 0 or the empty string they are not written, and a
 * payload that omits them reads back as those values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SResponseUnionBattleInfoResultMsg1376")]
    public class SResponseUnionBattleInfoResultMsg1376 : IExtensible
    {
        /// <summary>
        /// currState is the only required member, so it is the one value always present in the
        /// payload, even when 0.
        /// </summary>
        private int _currState;
        private int _battleUnionId;
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an absent battleUnionName reads as empty, not
        /// null.
        /// </summary>
        private string _battleUnionName = "";
        /// <summary>
        /// Both lists are readonly and get-only, and protobuf-net appends decoded items into them.
        /// An empty list writes nothing, so an empty list and an absent one look the same.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::message.UnionBattlePointRank> _rankInfo = new global::System.Collections.Generic.List<global::message.UnionBattlePointRank>();
        private int _currRankLevel;
        private int _battleType;
        private int _unionLevel;
        private int _battleCount;
        private int _battleTime;
        private int _battleResult;
        private int _battlePoint;
        private int _seasonId;
        private int _seasonState;
        private int _winning;
        private readonly global::System.Collections.Generic.List<int> _getRoleContinuationBattleRewards = new global::System.Collections.Generic.List<int>();
        private IExtension extensionObject;
        public SResponseUnionBattleInfoResultMsg1376() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currState
        {
            get { return _currState; }
            set { _currState = value; }
        }

        /// <summary>
        /// With DefaultValue 0, a battleUnionId of 0 is not sent. A reader cannot tell 0 from an
        /// absent field, so 0 doubles as "not set".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"battleUnionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleUnionId
        {
            get { return _battleUnionId; }
            set { _battleUnionId = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"battleUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string battleUnionName
        {
            get { return _battleUnionName; }
            set { _battleUnionName = value; }
        }
        [global::ProtoBuf.ProtoMember(4, Name = @"rankInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::message.UnionBattlePointRank> rankInfo
        {
            get { return _rankInfo; }
        }

        /// <summary>
        /// Fields 5 to 14 share one pattern: each is an optional int sent as a TwosComplement
        /// varint and omitted at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"currRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currRankLevel
        {
            get { return _currRankLevel; }
            set { _currRankLevel = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"battleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleType
        {
            get { return _battleType; }
            set { _battleType = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"unionLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int unionLevel
        {
            get { return _unionLevel; }
            set { _unionLevel = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"battleCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleCount
        {
            get { return _battleCount; }
            set { _battleCount = value; }
        }

        /// <summary>
        /// battleTime is an int like the other scalars, so its value must fit in 32 bits, while
        /// SevenGoalsInfo.endtime is a long.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"battleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleTime
        {
            get { return _battleTime; }
            set { _battleTime = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"battleResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleResult
        {
            get { return _battleResult; }
            set { _battleResult = value; }
        }

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"battlePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battlePoint
        {
            get { return _battlePoint; }
            set { _battlePoint = value; }
        }

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"seasonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int seasonId
        {
            get { return _seasonId; }
            set { _seasonId = value; }
        }

        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"seasonState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int seasonState
        {
            get { return _seasonState; }
            set { _seasonState = value; }
        }

        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"winning", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int winning
        {
            get { return _winning; }
            set { _winning = value; }
        }
        /// <summary>
        /// Repeated ints without IsPacked are written as one tag and one varint per element, not as
        /// a single packed block. For example, three elements cost three tags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, Name = @"getRoleContinuationBattleRewards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> getRoleContinuationBattleRewards
        {
            get { return _getRoleContinuationBattleRewards; }
        }

        /// <summary>
        /// Holds any fields this class does not declare, such as tags above 15, so they survive a
        /// read and a re-write.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

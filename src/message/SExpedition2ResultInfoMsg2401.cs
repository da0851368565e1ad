/*
 * Server snapshot of the second arena's state for one mode: challenge and purchase counts, season
 * points, win tallies, refresh time, season, rest flag, claimed season rewards, current local
 * streak and a quick-challenge display flag, plus the per-role list in tag 1. Members are declared
 * out of tag order, but protobuf-net writes them by tag number, from info at 1 to isShowQuick at
 * 13.
 */
namespace message
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    /// <summary> 竞技2玩法信息 S=>C  推荐使用无   
    ///注释信息 
    /// </summary>
    [Serializable, ProtoContract(Name="SExpedition2ResultInfoMsg2401")]
    public class SExpedition2ResultInfoMsg2401 : IExtensible
    {
        private int _challengeNum;
        private int _seasonPoint;
        private int _getRewardWinning;
        private int _winning;
        private int _hasBuyNum;
        private long _lastRefreshTime;
        private int _seasonId;
        private bool _isRest;
        private int _type;
        private int _winNum;
        private bool _isShowQuick;
        private IExtension extensionObject;
        
        /// <summary>
        /// Optional with default false, so only true is written. A sender that omits tag 13 decodes
        /// as false.
        /// </summary>
        [DefaultValue(false), ProtoMember(13, IsRequired=false, Name="isShowQuick", DataFormat=DataFormat.Default)]
        public bool isShowQuick
        {
            get { return _isShowQuick; }
            set { _isShowQuick = value; }
        }
		/*
		  挑战次数
		*/		
        [ProtoMember(2, IsRequired=true, Name="challengeNum", DataFormat=DataFormat.TwosComplement)]
        public int challengeNum
        {
            get { return _challengeNum; }
            set { _challengeNum = value; }
        }
		/*
		  赛季积分 只有 跨服有
		*/		
        [ProtoMember(3, IsRequired=true, Name="seasonPoint", DataFormat=DataFormat.TwosComplement)]
        public int seasonPoint
        {
            get { return _seasonPoint; }
            set { _seasonPoint = value; }
        }
		/*
		  达成领取奖励的胜利场次
		*/		
        [ProtoMember(4, IsRequired=true, Name="getRewardWinning", DataFormat=DataFormat.TwosComplement)]
        public int getRewardWinning
        {
            get { return _getRewardWinning; }
            set { _getRewardWinning = value; }
        }
		/*
		  总胜利场次
		*/		
        [ProtoMember(5, IsRequired=true, Name="winning", DataFormat=DataFormat.TwosComplement)]
        public int winning
        {
            get { return _winning; }
            set { _winning = value; }
        }
		/*
		  已购买次数
		*/		
        [ProtoMember(6, IsRequired=true, Name="hasBuyNum", DataFormat=DataFormat.TwosComplement)]
        public int hasBuyNum
        {
            get { return _hasBuyNum; }
            // This is the count a purchase request's startBuyIndex builds on. In the purchase
            // message's example, with 3 already bought, a batch of 3 covers attempts 4 to 6.
            set { _hasBuyNum = value; }
        }
		/*
		  上次刷新时间
		*/		
        [ProtoMember(7, IsRequired=true, Name="lastRefreshTime", DataFormat=DataFormat.TwosComplement)]
        public long lastRefreshTime
        {
            // A 64-bit varint time stamp whose unit this type does not fix.
            get { return _lastRefreshTime; }
            set { _lastRefreshTime = value; }
        }
		/*
		  赛季
		*/		
        [ProtoMember(8, IsRequired=true, Name="seasonId", DataFormat=DataFormat.TwosComplement)]
        public int seasonId
        {
            get { return _seasonId; }
            set { _seasonId = value; }
        }
		/*
		  是否是合服休赛期
		*/		
        [ProtoMember(9, IsRequired=true, Name="isRest", DataFormat=DataFormat.Default)]
        public bool isRest
        {
            get { return _isRest; }
            set { _isRest = value; }
        }
		/*
		  领取过的赛季奖励列表 只有 跨服有
		*/		
        [ProtoMember(10, Name="getSeasonRewardList", DataFormat=DataFormat.TwosComplement)]
        public List<int> getSeasonRewardList
        {
            // Read-only repeated field. protobuf-net fills the existing list when reading, so no
            // setter is needed and the list is never null, and callers add to it rather than
            // replace it.
            get { return _getSeasonRewardList; }
        }
		/*
		  类型 0：跨服 1：本服
		*/		
        [ProtoMember(11, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
		/*
		  本服当前连赢次数
		*/		
        [ProtoMember(12, IsRequired=true, Name="winNum", DataFormat=DataFormat.TwosComplement)]
        public int winNum
        {
            // Kept separate from winning at tag 5. Neither value is derived from the other in this
            // type.
            get { return _winNum; }
            set { _winNum = value; }
        }
        /// <summary>
        /// Built with the object, so info is never null. An empty list writes nothing for tag 1,
        /// and on reading each element arrives as its own length-prefixed
        /// ExpeditionRoleIndexNoInfo.
        /// </summary>
        private readonly List<ExpeditionRoleIndexNoInfo> _info = new List<ExpeditionRoleIndexNoInfo>();
		/*
		  玩家信息
		*/		
        [ProtoMember(1, Name="info", DataFormat=DataFormat.Default)]
        public List<ExpeditionRoleIndexNoInfo> info
        {
            get { return _info; }
        }
        /// <summary>
        /// Declared after its getter, which is valid because all field initializers run when the
        /// object is constructed, before any property can be read.
        /// </summary>
        private readonly List<int> _getSeasonRewardList = new List<int>();
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing); }
    }
}

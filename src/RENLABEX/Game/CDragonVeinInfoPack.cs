/*
 * Client-side data holders for the union dragon vein territory war and the union war, each filled
 * from a network message object. Most classes copy message fields in a constructor or SetUp,
 * casting integer codes to enums or turning the value 1 into a bool. Some classes look up config
 * rows in AData dictionaries on first read and cache them, and the cache is dropped when the key
 * changes. CDragonMapInfo gathers CUnionTerritoyInfo objects by captureId from full or partial
 * refresh messages, with the player's own territory kept apart. COwnDragonVeinInfo tracks the
 * player's own sign-up and entry state through the result messages.
 */
using LiteExtra;
using LiteCommon;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.DataTemplate;
using RENLABEX.Ui;
using UnityEngine;
using message;
using System;

namespace RENLABEX.Game
{
	/// <summary>
	/// 龙脉整体状态信息
	/// </summary>
    public class DragonVeinStateInfo
    {
        public E_DragonVeinStateEnum m_EDragonVeinState;
        public string m_strEnemyUnionName = "";
        public DragonWarAuctionInfo m_AuctionInfo;
        public UnionDragonWarOpenInfo m_OpenServerInfo;
        public int m_nSignDragonId;
        /// <summary>
        /// Private and read only by m_bBattleIsOver, which compares it directly with
        /// CGameMaster.Instance.CurServerTime, so the two must be on the same time scale.
        /// </summary>
        int m_nSignEndTime;
        public DragonBattleState m_DragonBattleState = DragonBattleState.None;//选战天龙龙脉本周结果
        public Ui.E_Result m_BattleResult;//龙脉本周战斗结果
        public List<CItemInfo> m_ltAwardItemInfo;
        /// <summary>
        /// Builds the whole state from one response. The nested auction and open-server data are
        /// wrapped in their own classes, and the integer codes are cast straight to enums with no
        /// range check. The reward list is rebuilt in message order, one CItemInfo per reward item.
        /// </summary>
        public DragonVeinStateInfo(SResponseUnionDragonWarMsg1578 msg)
        {
            m_AuctionInfo = new DragonWarAuctionInfo(msg.auctionInfo);
            m_OpenServerInfo = new UnionDragonWarOpenInfo(msg.openInfo);
            m_EDragonVeinState = (E_DragonVeinStateEnum)msg.currState;
            m_nSignEndTime = msg.signEndTime;
            m_nSignDragonId = msg.signDragonId;
            m_DragonBattleState = (DragonBattleState)msg.dragonBattleState;
            m_BattleResult = (Ui.E_Result)msg.battleState;
            // In a constructor the list always starts null, so this creates it, and Clear leaves
            // it empty before the rewards are appended.
            if (m_ltAwardItemInfo == null)
            {
                m_ltAwardItemInfo = new List<CItemInfo>();
            }
            m_ltAwardItemInfo.Clear();
            for (int i = 0; i < msg.rewardItems.Count; ++i)
            {
                m_ltAwardItemInfo.Add(new CItemInfo(msg.rewardItems[i]));
            }
        }


        //玩家龙脉是否报名
        public bool m_bSignUpState
        {
            // Any nonzero sign dragon id counts as signed up; zero means not signed.
            get { return m_nSignDragonId != 0; }
        }
        //龙脉是否结束
        public bool m_bBattleIsOver
        {
            get
            {
                // Evaluated live on each read. With m_nSignEndTime 1000, a server time of 999
                // gives false and a server time of 1000 gives true.
                return CGameMaster.Instance.CurServerTime >= m_nSignEndTime;
            }
        }
    }
	/// <summary>
	/// 战天龙龙脉拍卖信息
	/// </summary>
    public class DragonWarAuctionInfo
    {
        public int m_nAuctionEndTime;
        public int m_nAuctionId;
        public AuctionState m_eAuctionState;

        public DragonWarAuctionInfo(UnionDragonWarAuctionInfo info)
        {
            // Fields are copied as received, and auctionState is cast to AuctionState unchecked.
            m_nAuctionEndTime = info.endTime;
            m_nAuctionId = info.auctionDragonId;
            m_eAuctionState = (AuctionState)(info.auctionState);
        }
    }
	/// <summary>
	/// 战天龙龙脉开服信息
	/// </summary>
    public class UnionDragonWarOpenInfo
    {
        public List<int> m_ltOpenServerId;
        public List<int> m_ltUnOpenServerId;

        public UnionDragonWarOpenInfo(message.UnionDragonWarOpenInfo info)
        {
            // Both lists are stored by reference, so this object and the message share the same
            // List instances and a change made through either is seen by both.
            m_ltOpenServerId = info.openServerId;
            m_ltUnOpenServerId = info.unOpenServerId;
        }
    }
    /// <summary>
    /// 跨服龙脉-服务器开服信息
    /// </summary>
    public class CServerDragonVeinOpenInfo
    {
        public int serverId;
        public string serverName;
        public int isOpen;
        /// <summary>
        /// Copies the id, the name and the raw isOpen integer, which stays unconverted here.
        /// CDragonServerOpenInfo.IsOpen, by contrast, treats only 1 as open.
        /// </summary>
        public void SetUp(ServerDragonOpenInfo info)
        {
            this.serverId = info.serverId;
            this.serverName = info.serverName;
            this.isOpen = info.isOpen;
        }
        public CServerDragonVeinOpenInfo(ServerDragonOpenInfo info)
        {
            SetUp(info);
        }
    }


    /// <summary>
    /// 跨服龙脉-当前报名信息
    /// </summary>
    public class CUnionDragonVeinCurrentSignInfo
    {
        public int captureId;//{class=int; desc="占领Id";}
        public List<CUnionDragonVeinPlayerInfo> m_unionDragonVeinPlayerInfoList = new List<CUnionDragonVeinPlayerInfo>();//{desc="报名玩家信息";}
        /// <summary>
        /// Adds one entry per player in the battle detail message, then sorts. The list is not
        /// cleared first, so entries from an earlier SetUp on the same instance stay and are
        /// re-sorted together with the new ones.
        /// </summary>
        public void SetUp(SSendDragonBattleDetailMsg1290 msg)
        {
            this.captureId = msg.captureId;
            for (int i = 0; i < msg.player.Count; i++)
            {
                CUnionDragonVeinPlayerInfo data = new CUnionDragonVeinPlayerInfo(msg.player[i]);
                m_unionDragonVeinPlayerInfoList.Add(data);
            }
            // Sorting is skipped for zero or one entries, where the order cannot change.
            if (m_unionDragonVeinPlayerInfoList.Count >= 2)
            {
                // Order is signType ascending, then online before offline (isOnline compared in
                // reverse), then roleId ascending. Example: with equal signType, A has isOnline 1
                // and B has 0, so 0.CompareTo(1) gives -1 and A comes first. The roleId tie-break
                // fixes the result even though List.Sort is not stable.
                m_unionDragonVeinPlayerInfoList.Sort(
                    (CUnionDragonVeinPlayerInfo a, CUnionDragonVeinPlayerInfo b) =>
                    {
                        if (a.signType != b.signType)
                        {
                            return a.signType.CompareTo(b.signType);
                        }
                        if (a.isOnline != b.isOnline)
                        {
                            return b.isOnline.CompareTo(a.isOnline);
                        }
                        return a.roleId.CompareTo(b.roleId);
                    }
                );
            }
            
        }
        /// <summary>
        /// Same flow for the enter-capture list message: entries are appended to the existing ones,
        /// then ordered by battlePower descending and roleId ascending. Example: powers 500 and 800
        /// put the 800 player first, and equal powers fall back to the lower roleId.
        /// </summary>
        public void SetUp(SSendEnterDragonCaptureListMsg1731 msg)
        {
            this.captureId = msg.captureId;
            for (int i = 0; i < msg.enterPlayInfo.Count; i++)
            {
                CUnionDragonVeinPlayerInfo data = new CUnionDragonVeinPlayerInfo(msg.enterPlayInfo[i]);
                m_unionDragonVeinPlayerInfoList.Add(data);
            }
            if (m_unionDragonVeinPlayerInfoList.Count >= 2)
            {
                m_unionDragonVeinPlayerInfoList.Sort(
                    (CUnionDragonVeinPlayerInfo a, CUnionDragonVeinPlayerInfo b) =>
                    {
                        if (a.battlePower != b.battlePower)
                        {
                            return b.battlePower.CompareTo(a.battlePower);
                        }
                        return a.roleId.CompareTo(b.roleId);
                    }
                );
            }
        }
        /// <summary>
        /// Each constructor calls the SetUp overload for its own message type, so the sort order
        /// depends on which message built the instance.
        /// </summary>
        public CUnionDragonVeinCurrentSignInfo(SSendDragonBattleDetailMsg1290 msg)
        {
            SetUp(msg);
        }
        public CUnionDragonVeinCurrentSignInfo(SSendEnterDragonCaptureListMsg1731 msg)
        {
            SetUp(msg);
        }
    }
    /// <summary>
    /// 跨服龙脉-报名玩家信息
    /// </summary>
    public class CUnionDragonVeinPlayerInfo
    {
        public int roleId;
        public int level;
        public int peaklevel;
        public int career;
        public int sex;
        public int isOnline;
        public int rankPowerLevel;
        public int signType;
        public int unionJob;
        public int battlePower;
        public int enterCaptureTime;    // 进入占领的时间（已确认进入副本）{class=int; desc="进入占领的时间（已确认进入副本）";}
        public string name;
        /// <summary>
        /// Copies every field of the message player record, enterCaptureTime included, with no
        /// conversion.
        /// </summary>
        public void SetUp(DragonBattlePlayerInfo info)
        {
            this.roleId = info.roleId;
            this.level = info.level;
            this.peaklevel = info.peaklevel;
            this.career = info.career;
            this.sex = info.sex;
            this.isOnline = info.isOnline;
            this.rankPowerLevel = info.rankPowerLevel;
            this.signType = info.signType;
            this.name = info.name;
            this.unionJob = info.unionJob;
            this.battlePower = info.battlePower;
            this.enterCaptureTime = info.enterCaptureTime;
        }
        public CUnionDragonVeinPlayerInfo(DragonBattlePlayerInfo info)
        {
            SetUp(info);
        }
    }



    /// <summary>
    /// Holds one union's display data taken from a DragonUnionInfo. The badge icon and colour
    /// config rows are looked up again on every read of m_aIconData and m_aColorData.
    /// </summary>
    public class CUnionDragonVeinUnionInfo
    {
        public int unionId;
        public string unionName = "";
        public int unionLevel;
        public int unionPower;
        public int unionNum;
        public int iconId;
        public string iconMarkName = "";
        public int colorId;
        /// <summary>
        /// _data and _colorData serve only as out targets for those lookups and hold the result of
        /// the latest read.
        /// </summary>
        DataTemplate.UnionIconData _data;
        DataTemplate.UnionIconColorData _colorData;
        public string unionLeaderName = "";
        public void SetUp(DragonUnionInfo info)
        {
            this.unionId = info.unionId;
            this.unionName = info.unionName;
            this.unionLevel = info.unionLevel;
            this.unionPower = info.unionPower;
            this.unionNum = info.unionNum;
            this.iconId = info.iconId;
            this.iconMarkName = info.iconMarkName;
            this.colorId = info.colorId;
            this.unionLeaderName = info.unionLeaderName;
        }
        public CUnionDragonVeinUnionInfo(DragonUnionInfo info)
        {
            SetUp(info);
        }
        /// <summary>
        /// The parameterless constructor builds a union with id 0 and zero stats, takes its names
        /// from CTools.GetTextByStrID and sets fixed icon and colour ids, so no string field is
        /// left null.
        /// </summary>
        public CUnionDragonVeinUnionInfo()
        {
            unionId = 0;
            unionName = CTools.GetTextByStrID(90090141);
            unionLevel = 0;
            unionPower = 0;
            unionNum = 0;
            iconId = 90097603;
            iconMarkName = "";
            colorId = 87;
            unionLeaderName = CTools.GetTextByStrID(90162454);
        }
        //军团徽章数据
        public UnionIconData m_aIconData
        {
            get
            {
                // TryGetValue runs on every read and overwrites _data. When iconId has no row,
                // _data becomes null and null is returned. An iconId changed by SetUp is therefore
                // seen on the next read.
                AData<UnionIconData>.Dict.TryGetValue(iconId, out _data);
                return _data;
            }
        }
        //军团徽章刑色数据
        public UnionIconColorData m_aColorData
        {
            get
            {
                // Same per-read lookup, keyed by colorId; a missing row yields null.
                AData<UnionIconColorData>.Dict.TryGetValue(colorId, out _colorData);
                return _colorData;
            }
        }
    }
    
    /// <summary>
    /// State of one territory, identified by captureId and built from UnionDragonCaptureInfo. It
    /// caches the territory config row and the vein config reached through that row's BattleID. It
    /// also answers ownership and sign-up questions against the player's union.
    /// </summary>
    public class CUnionTerritoyInfo
    {
        public int captureId;
        public E_DragonVeinTerritoryCaptureStatus state;
        public int currMoney;
        public int currBoom;
        public CUnionDragonVeinUnionInfo captureUnionInfo;
        public CUnionDragonVeinUnionInfo attackUnionInfo;
        public int signMoney;
        public int signAllMoney;
        public int currBattleNum;
        public int currEnterCaptureNum;
        public bool CanGetReward;
        public bool BeDeclareWar;
        DragonWarTerritoryData m_aDragonWarTerritoryData;
        public DragonWarTerritoryData TerritoryData
        {
            get
            {
                // The lookup runs only while the cache is null. A failed lookup is therefore
                // retried on every read, and a found row is reused until SetUp drops it.
                if (m_aDragonWarTerritoryData == null)
                    AData<DragonWarTerritoryData>.Dict.TryGetValue(captureId, out m_aDragonWarTerritoryData);
                return m_aDragonWarTerritoryData;
            }
        }
        DragonVeinConfigData m_aDragonVeinData;
        public DragonVeinConfigData GetDragonVeinConfigData
        {
            get
            {
                // TerritoryData can be null when captureId has no row, and then reading BattleID
                // throws. Once found, the config row stays cached until SetUp changes captureId.
                if (m_aDragonVeinData == null)
                    AData<DragonVeinConfigData>.Dict.TryGetValue(TerritoryData.BattleID, out m_aDragonVeinData);
                return m_aDragonVeinData;
            }
        }

        public CUnionTerritoyInfo(UnionDragonCaptureInfo info)
        {
            SetUp(info);
        }

        public void SetUp(UnionDragonCaptureInfo info)
        {
            // A null message only logs an error and leaves every field as it was, which for a new
            // instance means all defaults.
            if (info == null)
            {
                BLog.E(this, "Try to SetUp CUnionTerritoyInfo with Null!");
                return;
            }
            // The cached territory row belongs to the old captureId, so it is dropped when the id
            // changes. The next TerritoryData read then looks it up again. The vein config cache
            // built from that row is dropped with it.
            if (m_aDragonWarTerritoryData != null)
            {
                if (captureId != info.captureId)
                {
                    m_aDragonWarTerritoryData = null;
                    m_aDragonVeinData = null;
                }
            }
            this.captureId = info.captureId;
            this.state = (E_DragonVeinTerritoryCaptureStatus)info.state;
            this.currMoney = info.currMoney;
            this.currBoom = info.currBoom;
            // The capture and attack unions are rebuilt as new objects on each SetUp, or set to
            // null when absent. That null state is what IsOwnTerritory, BeAttacked,
            // HaveBattleNotices and CanSignUp test.
            if (info.captureUnionInfo != null)
                this.captureUnionInfo = new CUnionDragonVeinUnionInfo(info.captureUnionInfo);
            else
                this.captureUnionInfo = null;
            if (info.attackUnionInfo != null)
                this.attackUnionInfo = new CUnionDragonVeinUnionInfo(info.attackUnionInfo);
            else
                this.attackUnionInfo = null;
            this.signMoney = info.signMoney;
            this.signAllMoney = info.signAllMoney;
            // Each flag is true only for the value 1; any other integer gives false.
            this.CanGetReward = info.selectEnterCanReward == 1;
            this.currBattleNum = info.currBattleNum;
            this.currEnterCaptureNum = info.currEnterCaptureNum;
            this.BeDeclareWar = info.isSignMoney == 1;
        }
		/// <summary>
		/// 是否是自己的
		/// </summary>
		/// <returns><c>true</c> if this instance is own territory; otherwise, <c>false</c>.</returns>
        public bool IsOwnTerritory()
        {
            // With no capturing union, or no union data for the player, the territory never counts
            // as the player's own. Otherwise the two union ids are compared.
            if(captureUnionInfo==null)
            {
				return false;
            }
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo == null)
            {
				return false;
            }
			if(captureUnionInfo.unionId == CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId)
			{
				return true;
			}
			return false;
        }
		/// <summary>
		/// 是否被进攻
		/// </summary>
		/// <returns><c>true</c> if this instance be attacked; otherwise, <c>false</c>.</returns>
        public bool BeAttacked()
        {
            // True whenever an attacking union is present, whatever the state field holds.
            return attackUnionInfo != null;
        }
		/// <summary>
		/// 检查占领方ID
		/// </summary>
		/// <param name="unionId">Union identifier.</param>
        public bool CheckCaptureUnionId(int unionId)
        {
            // An unheld territory never matches, so no unionId, 0 included, matches an empty
            // territory.
            if(captureUnionInfo==null)
            {
				return false;
            }
			if(captureUnionInfo.unionId == unionId)
			{
				return true;
			}
			return false;
        }
		/// <summary>
		/// 检查挑战方ID
		/// </summary>
		/// <returns><c>true</c>, if attack union identifier was checked, <c>false</c> otherwise.</returns>
		/// <param name="unionId">Union identifier.</param>
        public bool CheckAttackUnionId(int unionId)
        {
            if (attackUnionInfo == null)
            {
                return false;
            }
            if (attackUnionInfo.unionId == unionId)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 是否有战斗通知
        /// </summary>
        /// <returns><c>true</c>, if battle notices was haved, <c>false</c> otherwise.</returns>
        public bool HaveBattleNotices()
        {
            // Uses the same test as BeAttacked: true exactly when an attacking union is present.
            return attackUnionInfo != null;
        }
        /// <summary>
        /// 是否可以报名
        /// </summary>
        public bool CanSignUp()
        {
            // A territory with neither a holder nor an attacker cannot be signed up for.
            if (attackUnionInfo == null && captureUnionInfo == null)
            {
                return false;
            }
            // As in IsOwnTerritory, a player without union data cannot sign up.
            if (CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo == null)
            {
                return false;
            }
            int unionId = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionId;
            // A holder may sign up only while there is an attacker, and an attacker always may.
            // Example: if union 7 holds the territory and attackUnionInfo is null, the result is
            // false. Once union 9 attacks, unions 7 and 9 both get true and union 5 gets false.
            if (CheckCaptureUnionId(unionId)&& attackUnionInfo!=null)
            {
                return true;
            }
            if (CheckAttackUnionId(unionId))
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// The player's own dragon vein progress: the current stage and its end time, the territory
    /// signed for and how, and the territory chosen to enter with the time of entry.
    /// </summary>
    public class COwnDragonVeinInfo
    {
        public E_DragonVeinActivityStage eActivityStage;
        public int nCurrentStageEndTime;
        public int nSignCaptureId;
        public int nSelectEnterCaptureId;
        public E_DragonVeinSignUpType eSignCaptureType;
        public int nEnterCaptureTime;
        /// <summary>
        /// Both Setup overloads copy the same six fields from two different response messages,
        /// casting the stage and sign-up codes to enums unchecked.
        /// </summary>
        public void Setup(SResponseUnionDragonInfoMsg1281 info)
        {
            this.eActivityStage = (E_DragonVeinActivityStage)info.currState;
            this.nCurrentStageEndTime = info.currStateEndTime;
            this.nSignCaptureId = info.signCaptureId;
            this.eSignCaptureType = (E_DragonVeinSignUpType)info.signCaptureType;
            this.nSelectEnterCaptureId = info.selectEnterCaptureId;
            this.nEnterCaptureTime = info.enterCaptureTime;
        }
        public void Setup(SResponseDragonAllInfoMsg1295 info)
        {
            this.eActivityStage = (E_DragonVeinActivityStage)info.currState;
            this.nCurrentStageEndTime = info.currStateEndTime;
            this.nSignCaptureId = info.signCaptureId;
            this.eSignCaptureType = (E_DragonVeinSignUpType)info.signCaptureType;
            this.nSelectEnterCaptureId = info.selectEnterCaptureId;
            this.nEnterCaptureTime = info.enterCaptureTime;
        }
		/// <summary>
		/// 刷新玩家报名占让信息
		/// </summary>
        public void RefreshOwnInfo(SSignDragonBattleResultMsg1288 msg)
        {
            // A sign result replaces the signed territory and the sign type and leaves the enter
            // selection untouched.
            this.nSignCaptureId = msg.captureId;
            this.eSignCaptureType = (E_DragonVeinSignUpType)msg.signType;
        }
        public void RefreshOwnInfo(SSelectEnterDragonCaptureResultMsg1727 msg)
        {
            // type 1 selects msg.captureId and stamps the entry time with the current server time
            // truncated to int; any other type clears both fields to 0.
            if(msg.type == 1)
            {
                this.nSelectEnterCaptureId = msg.captureId;
                this.nEnterCaptureTime = (int)(CGameMaster.Instance.CurServerTime);
            }
            else
            {
                this.nSelectEnterCaptureId = 0;
                this.nEnterCaptureTime = 0;
            }
        }
        public void RefreshOwnInfo(SRewardEnterDragonCaptureResultMsg1729 msg)
        {
            // Only the entry time is restamped to now; the selected territory stays as it was.
            this.nEnterCaptureTime = (int)(CGameMaster.Instance.CurServerTime);
        }
        public void RefreshOwnInfo(SLeaderSetEnterDragonCaptureListResultMsg1733 msg)
        {
            // setType 1 clears the selection, 2 sets it to msg.captureId with the current time,
            // and any other value leaves both fields unchanged.
            if(msg.setType == 1)
            {
                this.nSelectEnterCaptureId = 0;
                this.nEnterCaptureTime = 0;
            }
            else if (msg.setType == 2)
            {
                this.nSelectEnterCaptureId = msg.captureId;
                this.nEnterCaptureTime = (int)(CGameMaster.Instance.CurServerTime);
            }
        }
        public void RefreshOwnInfo(SLeaderSetSignDragonCaptureListResultMsg1735 msg)
        {
            // setType 1 removes the sign-up (id 0, type None), 2 signs for msg.captureId with type
            // Auto, and other values change nothing.
            if (msg.setType == 1)
            {
                this.nSignCaptureId = 0;
                this.eSignCaptureType = E_DragonVeinSignUpType.None;
            }
            else if (msg.setType == 2)
            {
                this.nSignCaptureId = msg.captureId;
                this.eSignCaptureType = E_DragonVeinSignUpType.Auto;
            }
        }
    }
    /// <summary>
    /// One territory's entry in a battle report: the result flag, the capture state and an optional
    /// reward item.
    /// </summary>
    public class CDragonVeinSingleTerritoryReport
    {
        public int captureId;
        public bool battleResult;
        public E_DragonVeinTerritoryCaptureStatus state;
        public ItemNeed item;
        DragonWarTerritoryData m_aDragonWarTerritoryData;
        public DragonWarTerritoryData TerritoryData
        {
            get
            {
                // The row is looked up from the captureId present at the first successful read and
                // then reused, because SetUp does not reset this cache.
                if (m_aDragonWarTerritoryData == null)
                {
                    AData<DragonWarTerritoryData>.Dict.TryGetValue(captureId, out m_aDragonWarTerritoryData);
                }
                return m_aDragonWarTerritoryData;
            }
        }
        public void SetUp(DragonWarRewardInfo info)
        {
            if(info == null)
            {
                BLog.E(this, "Try to SetUp CDragonVeinSingleTerritoryReport with Null!");
                return;
            }
            captureId = info.captureId;
            // battleResult is true only for the value 1.
            battleResult = info.battleResult == 1;
            state = (E_DragonVeinTerritoryCaptureStatus)info.captureState;
            // item is replaced only when the message carries items. Otherwise the earlier value
            // stays, which is null for a new instance.
            if (info.items != null)
                item = new ItemNeed(info.items.itemId, info.items.itemNum);
        }
        public CDragonVeinSingleTerritoryReport(DragonWarRewardInfo info)
        {
            SetUp(info);
        }
    }
    public class CDragonWarAuctionListInfo
    {
        public int recordTime;
        public int txtId;
        public List<string> txtParamId;

        public CDragonWarAuctionListInfo()
        {
            // txtParamId starts as an empty list, so callers can add parameters without a null
            // check.
            txtParamId = new List<string>();
        }
    }
    public class CDragonMapInfo
    {
        /// <summary>
        /// Null until the first refresh; GetTerritoyInfo handles that case.
        /// </summary>
        public Dictionary<int, CUnionTerritoyInfo> m_DictAllTerritoryInfos;
        public int m_nOwnTerritoryCount;
        CUnionTerritoyInfo m_aSelfUnionTerritoyInfo;

        public List<CUnionTerritoyInfo> m_ltDeclareWarTerritoryList;

        /// <summary>
        /// Filled only by RefreshSelfRelateInfos; RefreshMapInfo leaves it untouched.
        /// </summary>
        public List<CUnionTerritoyInfo> ltUnionTerritoyInfos;

        public CUnionTerritoyInfo SelfUnionTerritoyInfo
        {
            get { return m_aSelfUnionTerritoyInfo; }
        }
		/// <summary>
		/// 占领信息
		/// </summary>
        public void RefreshMapInfo(SResponseDragonAllInfoMsg1295 msg)
        {
            // Full refresh. The dictionary and the declare-war list are emptied and rebuilt, and
            // m_nOwnTerritoryCount is recounted, all from this message alone.
            if (m_DictAllTerritoryInfos == null)
            {
                m_DictAllTerritoryInfos = new Dictionary<int, CUnionTerritoyInfo>();
            }
            m_DictAllTerritoryInfos.Clear();
            if(m_ltDeclareWarTerritoryList==null)
            {
                m_ltDeclareWarTerritoryList = new List<CUnionTerritoyInfo>();
            }
            m_ltDeclareWarTerritoryList.Clear();
            int nCount = msg.captureInfos.Count;
            m_nOwnTerritoryCount = 0;
            for (int i = 0; i < nCount; ++i)
            {
                var info = new CUnionTerritoyInfo(msg.captureInfos[i]);
                // Dictionary.Add throws ArgumentException if two entries share a captureId, unlike
                // the indexer assignment used in RefreshSelfRelateInfos.
                m_DictAllTerritoryInfos.Add(msg.captureInfos[i].captureId, info);
                // IsOwnTerritory reads the player's current union data, so the count depends on
                // that data at the time of this call. Territories in state ToAttack also go to the
                // declare-war list.
                if (info.IsOwnTerritory())
                {
                    ++m_nOwnTerritoryCount;
                }
                if (info.state == E_DragonVeinTerritoryCaptureStatus.ToAttack)
                {
                    m_ltDeclareWarTerritoryList.Add(info);
                }
            }
            // The self territory object is created once and then updated in place, so references
            // held elsewhere see the new values. It is not added to the dictionary here.
            if (m_aSelfUnionTerritoyInfo == null)
            {
                m_aSelfUnionTerritoyInfo = new CUnionTerritoyInfo(msg.myCapture);
            }
            else
            {
                m_aSelfUnionTerritoyInfo.SetUp(msg.myCapture);
            }

        }
        public CUnionTerritoyInfo GetTerritoyInfo(int nTerritoryId)
        {
            // An id of 0 returns null at once. The self territory is checked before the
            // dictionary, so for an id present in both, the self instance wins.
            if (nTerritoryId == 0)
            {
                return null;
            }
            if (m_aSelfUnionTerritoyInfo != null)
            {
                if (m_aSelfUnionTerritoyInfo.captureId == nTerritoryId)
                {
                    return m_aSelfUnionTerritoyInfo;
                }
            }
            if(m_DictAllTerritoryInfos != null)
            {
                CUnionTerritoyInfo info = null;
                m_DictAllTerritoryInfos.TryGetValue(nTerritoryId, out info);
                return info;
            }
            return null;
        }
		/// <summary>
		/// 更新玩家相关的占领信息
		/// </summary>
		/// <param name="msg">Message.</param>
        public void RefreshSelfRelateInfos(SResponseUnionDragonInfoMsg1281 msg)
        {
            // Partial refresh. Entries in the message are merged into the dictionary: existing
            // objects are updated in place and new ones are added. Entries missing from the
            // message are kept, and neither m_nOwnTerritoryCount nor the declare-war list is
            // recomputed.
            if (m_DictAllTerritoryInfos == null)
            {
                m_DictAllTerritoryInfos = new Dictionary<int, CUnionTerritoyInfo>();
            }
            if (msg.captureInfos != null)
            {
                for (int i = 0, imax = msg.captureInfos.Count; i < imax; ++i)
                {
                    int nId = msg.captureInfos[i].captureId;
                    CUnionTerritoyInfo infoTemp = null;
                    m_DictAllTerritoryInfos.TryGetValue(nId, out infoTemp);
                    if (infoTemp == null)
                    {
                        infoTemp = new CUnionTerritoyInfo(msg.captureInfos[i]);
                        m_DictAllTerritoryInfos[nId] = infoTemp;
                    }
                    else
                    {
                        infoTemp.SetUp(msg.captureInfos[i]);
                    }
                }
            }
            if (m_aSelfUnionTerritoyInfo == null)
            {
                m_aSelfUnionTerritoyInfo = new CUnionTerritoyInfo(msg.myCapture);
            }
            else
            {
                m_aSelfUnionTerritoyInfo.SetUp(msg.myCapture);
            }

            // ltUnionTerritoyInfos is rebuilt on each call: the message's territories in message
            // order, taken from the dictionary so they are the merged instances, then the self
            // territory last. Example: captureIds 5 and 9 give [entry 5, entry 9, self]. A
            // captureId repeated in the message appears twice, both times as the same object.
            if (ltUnionTerritoyInfos == null)
            {
                ltUnionTerritoyInfos = new List<CUnionTerritoyInfo>();
            }
            if (ltUnionTerritoyInfos.Count > 0)
            {
                ltUnionTerritoyInfos.Clear();
            }
            if (msg.captureInfos != null)
            {
                for (int i = 0, imax = msg.captureInfos.Count; i < imax; ++i)
                {
                    // The indexer cannot miss, because the first loop inserted every captureId
                    // from this same list.
                    ltUnionTerritoyInfos.Add(m_DictAllTerritoryInfos[msg.captureInfos[i].captureId]);
                }
            }
            // Self is appended even when msg.myCapture was null, in which case it keeps its
            // earlier values or its defaults.
            ltUnionTerritoyInfos.Add(m_aSelfUnionTerritoyInfo);
        }

    }
    /// <summary>
    /// 战天龙龙脉开服信息
    /// </summary>
    public class CDragonServerOpenInfo
    {
        public int m_nServerId;
        public string m_strServerName;
        int m_nIsOpen;
        public bool IsOpen
        {
            get { return m_nIsOpen == 1; }
        }

        /// <summary>
        /// Copies the server id and name; IsOpen is true only when the raw value is exactly 1.
        /// </summary>
        public CDragonServerOpenInfo(ServerDragonOpenInfo info)
        {
            this.m_nServerId = info.serverId;
            this.m_strServerName = info.serverName;
            this.m_nIsOpen = info.isOpen;
        }

    }

    /// <summary>
    /// Read-only view of one player's union war ranking, filled by SetUp; MarkIndex is the only
    /// property that can be changed afterwards.
    /// </summary>
    public class CUnionWarPlayerRankInfo
    {
        int m_nRoleId;//{class=int; type=int64; desc="玩家ID";}
        int m_nPoint;//{class=int; desc="军团积分";}
        int m_nKillNum;//{class=int; desc="杀人数";}
        int m_nRank;//{class=int; desc="排名";}
        string m_strName;//{class=string; desc="玩家名";}
        int m_nLevel;//{class=int; desc="当前等级";}
        int m_nPeakLevel;//{class=int; desc="巅峰等级";}
        int m_nSex;//{class=int; desc="性别:1男，2女";}
        int m_nCareer;//{class=int; desc="职业1,2,3,";}
        int m_nUnionId;
		int m_nHelpKillNum;//{class=int; desc="助攻";}
		int m_nMarkIndex;
        CAvatar avatar;
        string m_strUnionName;//{class=string; desc="军团名";}
        int m_nCurrMountId;//{class=Int; desc="召唤的坐骑ID";}
        int m_nGhostPetModelId;//{class=Byte; desc="幽灵宠物ModelId";}    
        int m_nMvpCount;//{class=int; desc="mvp数量";}
        int m_nBattlePower;//{class=int; desc="战力";}
        List<int> m_ltCommendIds;//{class=int; desc="推荐Id";}
        int m_nBattleScore;//{class=int; desc="个人战斗积分";}
        bool m_bOnLine;//{class=boolean; desc="是否在线";}
        int m_nHonorLevel;//{class=int; desc="荣誉战心等级";}


        public int RoleId
        {
            get { return m_nRoleId; }
        }

        public int Point
        {
            get { return m_nPoint; }
        }

        public int KillNum
        {
            get { return m_nKillNum; }
        }

        public int Rank
        {
            get { return m_nRank; }
        }

        public string Name
        {
            get { return m_strName; }
        }

        public int Level
        {
            get { return m_nLevel; }
        }

        public int PeakLevel
        {
            get { return m_nPeakLevel; }
        }

        public int UnionId
        {
            get { return m_nUnionId; }
        }

        public int HelpKillNum
        {
            get { return m_nHelpKillNum; }
        }

        public int MarkIndex
        {
            get { return m_nMarkIndex; }
            set { m_nMarkIndex = value; }
        }

        public List<int> LtCommendIds
        {
            get { return m_ltCommendIds; }
        }

        public int Sex
        {
            get { return m_nSex; }
        }

        public int Career
        {
            get { return m_nCareer; }
        }

        public CAvatar Avatar
        {
            get { return avatar; }
        }
        
        public string StrUnionName
        {
            get { return m_strUnionName; }
        }

        public int CurrMountId
        {
            get { return m_nCurrMountId; }
        }

        public int GhostPetModelId
        {
            get { return m_nGhostPetModelId; }
        }

        public int MvpCount
        {
            get { return m_nMvpCount; }
        }

        public int NBattlePower
        {
            get { return m_nBattlePower; }
        }
        
        public int BattleScore
        {
            get { return m_nBattleScore; }
        }

        public bool IsOnLine
        {
            get { return m_bOnLine; }
        }

        public int HonorLevel
        {
            get { return m_nHonorLevel; }
        }

        public CUnionWarPlayerRankInfo(UnionBattleRankInfo info)
        {
            SetUp(info);
        }

        public void SetUp(UnionBattleRankInfo info)
        {
            // A null record leaves every field as it was, which for a new instance means all
            // defaults.
            if (info == null)
            {
                return;
            }

            m_nRoleId = info.roleId;
            m_nPoint = info.point;
            this.m_nKillNum = info.killNum;
            this.m_nRank = info.rank;
            this.m_strName = info.name;
            this.m_nLevel = info.level;
            this.m_nPeakLevel = info.peakLevel;
            this.m_nSex = info.sex;
            this.m_nCareer = info.career;
            this.m_nUnionId = info.unionId;
            this.m_nHelpKillNum = info.helpKillNum;
            this.m_nMarkIndex = info.markIndex;
            // A new avatar is built only when the record has one; otherwise any earlier avatar is
            // kept.
            if (info.avatar != null)
            {
                this.avatar = new CAvatar();
                this.avatar.GetAvatarListByMessage(info.avatar);
            }

            this.m_strUnionName = info.unionName;
            this.m_nCurrMountId = info.currMountId;
            this.m_nGhostPetModelId = info.ghostPetModelId;
            this.m_nMvpCount = info.mvpCount;
            this.m_nBattlePower = info.battlePower;

            // The commend list is created once and cleared on later calls, so the list returned by
            // LtCommendIds stays the same object across SetUp calls.
            if (m_ltCommendIds == null)
            {
                m_ltCommendIds = new List<int>();
            }
            else
            {
                m_ltCommendIds.Clear();
            }
            // info.commendIds must be non-null here, since it is read without a check.
            for (int i = 0; i < info.commendIds.Count; i++)
            {
                m_ltCommendIds.Add(info.commendIds[i]);
            }
            // BattleScore comes from battlePoint and HonorLevel from powerRankLevel, so the
            // property names differ from the message fields.
            m_nBattleScore = info.battlePoint;
            this.m_bOnLine = info.isOnline;
            this.m_nHonorLevel = info.powerRankLevel;
        }
    }

    /// <summary>
    /// Pairs a leader skill index with its cooldown value; SetUp always sets both together.
    /// </summary>
    public class CUnionWarLeaderSkillItemInfo
    {
        int m_nUseIndex;//使用的技能标志
        int m_nUseCd;//技能使用cd

        public int UseIndex
        {
            get { return m_nUseIndex; }
        }

        public int UseCd
        {
            get { return m_nUseCd; }
        }

        public void SetUp(int skillIndex, int useCd)
        {
            m_nUseIndex = skillIndex;
            m_nUseCd = useCd;
        }
    }

    /// <summary>
    /// 军团战个人信息类
    /// </summary>
    public class CUnionWarBattleInfo
    {
        /// <summary>
        /// Plain holder for the player's union war state. Nothing here computes or validates
        /// values, and the skill list stays null until it is assigned.
        /// </summary>
        E_UnionWarBattleStage m_eStage;//{class=int; desc="阶段";}
        List<CUnionWarLeaderSkillItemInfo> m_ltUnionWarLeaderSkillsInfo;
        public E_UnionWarBattleStage Stage
        {
            get { return m_eStage; }
            set { m_eStage = value; }
        }

        /// <summary>
        /// 自己的军团Id
        /// </summary>
        public int SelfUnionId { get; set; }
        /// <summary>
        /// 军团战结束时间
        /// </summary>
        public int BattleEndTime { get; set; }
        /// <summary>
        /// 阶段结束时间
        /// </summary>
        public int StageEndTime { get; set; }
        /// <summary>
        /// 所属军团名
        /// </summary>
        public string OwnerUnionName { get; set; }
        /// <summary>
        /// 敌对军团名
        /// </summary>
        public string EnemyUnionName { get; set; }
        /// <summary>
        /// 我方总战斗积分
        /// </summary>
        public int OwnerBattlePoint { get; set; }
        /// <summary>
        /// 敌方总战斗积分
        /// </summary>
        public int EnemyBattlePoint { get; set; }
        /// <summary>
        /// 我方战斗人数
        /// </summary>
        public int OwnerBattleEnterNum { get; set; }
        /// <summary>
        /// 敌方战斗人数
        /// </summary>
        public int EnemyBattleEnterNum { get; set; }
        /// <summary>
        /// 军团战结果
        /// </summary>
        public E_Result IsUnionWarWin { get; set; }
        /// <summary>
        /// 统帅技能信息列表
        /// </summary>
        public List<CUnionWarLeaderSkillItemInfo> UnionWarLeaderSkillsInfo
        {
            get { return m_ltUnionWarLeaderSkillsInfo; }
            set { m_ltUnionWarLeaderSkillsInfo = value; }
        }
    }

    /// <summary>
    /// 军团战排行榜信息类
    /// </summary>
    public class CUnionWarRankInfo
    {
        /// <summary>
        /// 自己在自己军团战的排名
        /// </summary>
        public int SelfRankInSelfUnion { get; set; }
        /// <summary>
        /// 自己在两个军团战的信息
        /// </summary>
        private CUnionWarPlayerRankInfo m_aSelfRankInfoInBothUnion;
        public CUnionWarPlayerRankInfo SelfRankInfoInBothUnion
        {
            get { return m_aSelfRankInfoInBothUnion; }
            set { m_aSelfRankInfoInBothUnion = value; }
        }
        /// <summary>
        /// 在军团战前50的列表
        /// </summary>
        private List<CUnionWarPlayerRankInfo> m_ltUnionWarAllPlayerRankInfos;
        public List<CUnionWarPlayerRankInfo> UnionWarAllPlayerRankInfos
        {
            get 
            {
                    // Each list is created on first read, so this getter never returns null, even
                    // after Release or after null is assigned through the setter.
                    if (m_ltUnionWarAllPlayerRankInfos == null)
                    {
                        m_ltUnionWarAllPlayerRankInfos = new List<CUnionWarPlayerRankInfo>();
                    }
                    return m_ltUnionWarAllPlayerRankInfos; 
            }
            set { m_ltUnionWarAllPlayerRankInfos = value; }
        }
        /// <summary>
        /// 自己军团战前50的列表
        /// </summary>
        private List<CUnionWarPlayerRankInfo> m_ltUnionWarSelfUnionPlayerRankInfos;
        public List<CUnionWarPlayerRankInfo> UnionWarSelfUnionPlayerRankInfos
        {
            get 
            {
                    // Same lazy creation as the all-player list, so this getter never returns null
                    // either.
                    if (m_ltUnionWarSelfUnionPlayerRankInfos == null)
                    {
                        m_ltUnionWarSelfUnionPlayerRankInfos = new List<CUnionWarPlayerRankInfo>();
                    }
                    return m_ltUnionWarSelfUnionPlayerRankInfos; 
            }
            set { m_ltUnionWarSelfUnionPlayerRankInfos = value; }
        }

        /// <summary>
        /// Drops the self entry and both lists, so the next list read returns a fresh empty list.
        /// SelfRankInSelfUnion keeps its value.
        /// </summary>
        public void Release()
        {
            m_aSelfRankInfoInBothUnion = null;
            m_ltUnionWarAllPlayerRankInfos = null;
            m_ltUnionWarSelfUnionPlayerRankInfos = null;
        }
    }

    /// <summary>
    /// 军团战奖励信息
    /// </summary>
    public class CUnionWarRewardInfo
    {
        int m_nRewardType;//{class=int; desc="1,2,3 普通   4.5.6 高级";}
        int m_nRewardIndex;//{class=int; desc="奖励不同阶段星数";}
        int m_nRewardState;//{class=int; desc="3成功，0未达成4未领取";}
        public int RewardType
        {
            get { return m_nRewardType; }
        }
        public int RewardIndex
        {
            get { return m_nRewardIndex; }
        }
        public int RewardState
        {
            get { return m_nRewardState; }
        }
        public CUnionWarRewardInfo(UnionSeasonRewardInfo info)
        {
            SetUp(info);
        }

        public void SetUp(UnionSeasonRewardInfo info)
        {
            // Values are stored as received; the type, index and state codes are not interpreted
            // here.
            m_nRewardType = info.rewardType;
            m_nRewardIndex = info.rewardIndex;
            m_nRewardState = info.rewardState;
        }
    }

    public class CUnionWarSeasonRewardInfos
    {
        /// <summary>
        /// The season starts at 1 until SeasonId is set.
        /// </summary>
        private int m_nSeasonId = 1;
        public int SeasonId
        {
            get { return m_nSeasonId; }
            set
            {
                // Changing the season drops the cached config, so the next SeasonConfigData read
                // looks up the new season; setting the same value keeps the cache.
                if (value != m_nSeasonId)
                {
                    m_aSeasonConfigData = null;
                }
                m_nSeasonId = value;
            }
        }
        public CUnionWarRewardInfo aWeekRewardInfo;
        UnionWarSeasonConfigData m_aSeasonConfigData;
        public UnionWarSeasonConfigData SeasonConfigData
        {
            get
            {
                // The lookup runs only while the cache is null, so a season with no row is retried
                // on each read.
                if (m_aSeasonConfigData == null)
                    AData<UnionWarSeasonConfigData>.Dict.TryGetValue(m_nSeasonId, out m_aSeasonConfigData);
                return m_aSeasonConfigData;
            }
        }
    }
    /// <summary>
    /// 军团boss战boss血量信息
    /// </summary>
    public class CUnionWarBattleBossBloodInfo
    {
        int m_nType;//{class=int; desc="阶段";}
        int m_nLastBossTime;//{class=int; desc="boss最后受伤时间";}
        int m_nLastBossHeath;//{class=int; desc="boss最后血量";}
        string m_strName = "";
        int m_nMaxBossHeath;

        public int Type
        {
            get { return m_nType; }
        }
        public int LastBossTime
        {
            get { return m_nLastBossTime; }
        }
        public int LastBossHeath
        {
            get { return m_nLastBossHeath; }
        }
        public string Name
        {
            get { return m_strName; }
        }
        public int MaxBossHeath
        {
            get { return m_nMaxBossHeath; }
        }
        public CUnionWarBattleBossBloodInfo(BChangeToMonsterUpdateInfoMsg1382 info)
        {
            SetUp(info);
        }
        public void SetUp(BChangeToMonsterUpdateInfoMsg1382 info)
        {
            this.m_nType = info.type;
            // Converts lastBossTime to the scale of CTools.TickCount(). The gap to the current
            // server time is multiplied by 1000 and added to the current tick. Example:
            // lastBossTime 1005, server time 1000 and tick 200000 give 5 * 1000 + 200000 = 205000.
            // A time in the past gives a value below the current tick.
            this.m_nLastBossTime = (info.lastBossTime - (int)CGameMaster.Instance.CurServerTime) * 1000 + CTools.TickCount();
            this.m_nLastBossHeath = info.lastBossHeath;
            this.m_strName = info.name;
            this.m_nMaxBossHeath = info.maxBossHeath;
        }

        /// <summary>
        /// Updates the health only; the converted time and the max health stay as they were.
        /// </summary>
        public void SetLastBossHeath(int _nLastBossHeath)
        {
            m_nLastBossHeath = _nLastBossHeath;
        }
    }
}

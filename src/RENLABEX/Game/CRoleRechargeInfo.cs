/*
 * Tracks the role's first-recharge and second-recharge reward tiers as two lists of
 * CFirstRechargeInfo. Each read derives display state from those lists: whether every reachable
 * tier is claimed, whether any tier waits to be claimed, which tier to show, and lookup by day
 * number. Each CFirstRechargeInfo holds one tier's settings and state, parses its separated
 * settings strings on demand, and keeps a per-role flag in local settings for its red point. Reads
 * that use the role's level, career, sex or id go through CGameMaster.Instance, so they need a
 * loaded role.
 */
using message;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Game
{
    public class CRoleRechargeInfo
    {
        private bool _bAllRecharged;
        private bool _bAllSecondCharged;

        /// <summary>
        /// Both lists are public and assigned from outside. When a list is null, the aggregate
        /// properties and the lookup return their empty-case results. bHaveFirstRecharge and
        /// bHaveSecondRecharge instead need a non-null list.
        /// </summary>
        public List<CFirstRechargeInfo> m_ltFirstRechargeInfo;
        public List<CFirstRechargeInfo> m_ltSecondRechargeInfo;
        
        /// <summary>
        /// Recomputed on every read: true only when every tier whose nLimitLevel is at or below the
        /// role level is in GotReward. Tiers above the role level are ignored. Example: a role at
        /// level 20 with unclaimed tiers at levels 10 and 30 gets false, but gets true if only the
        /// level-30 tier is unclaimed. A null or empty list gives true.
        /// </summary>
        public bool bAllRecharged
        {
            get
            {
                if (m_ltFirstRechargeInfo != null)
                {
                    for (int i = 0; i < m_ltFirstRechargeInfo.Count; i++)
                    {
                        if (m_ltFirstRechargeInfo[i].state != EFirstRechargeState.GotReward &&
                            m_ltFirstRechargeInfo[i].nLimitLevel <= CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            set
            {
                _bAllRecharged = value;
            }
        }

        /// <summary>
        /// Same rule as bAllRecharged applied to the second-recharge list, with the level check
        /// made before the state check.
        /// </summary>
        public bool bAllSecondRecharged
        {
            get
            {
                if (m_ltSecondRechargeInfo != null)
                {
                    for (int i = 0; i < m_ltSecondRechargeInfo.Count; i++)
                    {
                        if (m_ltSecondRechargeInfo[i].nLimitLevel <= CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                        {
                            if (m_ltSecondRechargeInfo[i].state != EFirstRechargeState.GotReward)
                            {
                                return false;
                            }
                        }
                    }
                }
                return true;
            }
            set
            {
                _bAllSecondCharged = value;
            }
        }

        /// <summary>
        /// True as soon as any first-recharge tier is paid but unclaimed, whatever the role level;
        /// a null or empty list gives false.
        /// </summary>
        public bool bHaveRedPoint
        {
            get
            {
                if (m_ltFirstRechargeInfo != null)
                {
                    for (int i = 0; i < m_ltFirstRechargeInfo.Count; i++)
                    {
                        if (m_ltFirstRechargeInfo[i].state == EFirstRechargeState.RechargedNoReward)
                        {
                            return true;
                        }
                    }

                }

                return false;
            }
        }

        /// <summary>
        /// Second-recharge counterpart of bHaveRedPoint, with the same null and empty results.
        /// </summary>
        public bool bSecondRechargeHaveRedPoint
        {
            get
            {
                if (m_ltSecondRechargeInfo != null)
                {
                    for (int i = 0; i < m_ltSecondRechargeInfo.Count; i++)
                    {
                        if (m_ltSecondRechargeInfo[i].state == EFirstRechargeState.RechargedNoReward)
                        {
                            return true;
                        }
                    }

                }

                return false;
            }
        }

        /// <summary>
        /// Returns the first tier in the list chosen by chargeType whose conditionsDays equals
        /// serialNum. It returns null when that list is null or empty, when no tier matches, or
        /// when chargeType is neither FirstRecharge nor SecondRecharge. Because conditionsDays
        /// defaults to 4, a tier whose days were never set matches serialNum 4.
        /// </summary>
        public CFirstRechargeInfo GetRechargeInfoByTypeDaySerialNum(ERechargeState chargeType,int serialNum)
        {
            if (chargeType == ERechargeState.FirstRecharge)
            {
                if (m_ltFirstRechargeInfo != null && m_ltFirstRechargeInfo.Count > 0)
                {
                    for (int i = 0; i < m_ltFirstRechargeInfo.Count; i++)
                    {
                        if (m_ltFirstRechargeInfo[i].conditionsDays == serialNum)
                        {
                            return m_ltFirstRechargeInfo[i];
                        }
                    }
                }
                return null;
            }
            else if (chargeType == ERechargeState.SecondRecharge)
            {
                if (m_ltSecondRechargeInfo != null && m_ltSecondRechargeInfo.Count > 0)
                {
                    for (int i = 0; i < m_ltSecondRechargeInfo.Count; i++)
                    {
                        if (m_ltSecondRechargeInfo[i].conditionsDays == serialNum)
                        {
                            return m_ltSecondRechargeInfo[i];
                        }
                    }
                }
                return null;
            }

            return null;
        }

        /// <summary>
        /// Picks the first tier that is either paid but unclaimed or untouched (None); when no tier
        /// is in either state, it falls back to the last tier. Example: states GotReward, None,
        /// None select the second tier. A null or empty list gives null.
        /// </summary>
        public CFirstRechargeInfo mCurShowInfo
        {
            get
            {
                if (m_ltFirstRechargeInfo != null && m_ltFirstRechargeInfo.Count > 0)
                {
                    for (int i = 0; i < m_ltFirstRechargeInfo.Count; i++)
                    {
                        if (m_ltFirstRechargeInfo[i].state == EFirstRechargeState.RechargedNoReward || m_ltFirstRechargeInfo[i].state == EFirstRechargeState.None)
                        {
                            return m_ltFirstRechargeInfo[i];
                        }
                    }
                    return m_ltFirstRechargeInfo[m_ltFirstRechargeInfo.Count - 1];
                }
                return null;

            }
        }

        /// <summary>
        /// Finds the first tier in state None and returns the tier just before it, or the first
        /// tier when that None is at index 0; with no None tier, the last tier is returned.
        /// Example: states GotReward, RechargedNoReward, None return index 1. Unlike mCurShowInfo,
        /// a RechargedNoReward tier is not a stopping point by itself.
        /// </summary>
        public CFirstRechargeInfo mCurSecondShowInfo
        {
            get
            {
                if (m_ltSecondRechargeInfo != null && m_ltSecondRechargeInfo.Count > 0)
                {
                    for (int i = 0; i < m_ltSecondRechargeInfo.Count; i++)
                    {
                        if (m_ltSecondRechargeInfo[i].state == EFirstRechargeState.None && i > 0)
                        {
                            return m_ltSecondRechargeInfo[i-1];
                        }
                        if (m_ltSecondRechargeInfo[i].state == EFirstRechargeState.None && i == 0)
                        {
                            return m_ltSecondRechargeInfo[i];
                        }
                    }
                    return m_ltSecondRechargeInfo[m_ltSecondRechargeInfo.Count - 1];
                }
                return null;

            }
        }

        /// <summary>
        /// True if any first-recharge tier has been paid, whether or not its reward was taken; the
        /// list must not be null.
        /// </summary>
        public bool bHaveFirstRecharge()
        {
            for (int i = 0; i < m_ltFirstRechargeInfo.Count; i++)
            {
                if (m_ltFirstRechargeInfo[i].state == EFirstRechargeState.GotReward || m_ltFirstRechargeInfo[i].state == EFirstRechargeState.RechargedNoReward)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same test on the second-recharge list, which must also be non-null.
        /// </summary>
        public bool bHaveSecondRecharge()
        {
            for (int i = 0; i < m_ltSecondRechargeInfo.Count; i++)
            {
                if (m_ltSecondRechargeInfo[i].state == EFirstRechargeState.GotReward || m_ltSecondRechargeInfo[i].state == EFirstRechargeState.RechargedNoReward)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// One recharge tier: settings fields filled from outside plus the tier's current state. The
    /// string fields start empty, so the parsing methods return empty or default results until they
    /// are set.
    /// </summary>
    public class CFirstRechargeInfo
    {
        public int nId;
        public int nNeedRechargeNum;
        public int conditionsDays = 4;
        public string headline = "";
        public string advertising = "";
        public string advertising2 = "";
        public List<IdAndIntValue> reward = new List<IdAndIntValue>();
        public List<int> labelIconId = new List<int>();
        public string rewardFigure = "";
        public string rewardFigure2 = "";
        public string rewardDescription = ""; 
        public List<CEquipItemInfo> rewardEquipItem = new List<CEquipItemInfo>();
        public string rewardSealIconId = "";
        public int nLimitLevel;
        public ERechargeState rechargeType;
        public string modelId;
        public string modelId2;
        public int titleIconId;
        public EFirstRechargeState state = EFirstRechargeState.None;

        /// <summary>
        /// Gives a red point only for an unclaimed tier the role has reached by level, and only
        /// until SetLocalRedPoint stores false for this role and tier. The setting key joins role
        /// id and tier id, so role 1001 and tier 5 use "1001_recharge_5". The read passes true as
        /// the default for a key never written.
        /// </summary>
        public bool GetLocalRedPoint()
        {
            if (state == EFirstRechargeState.GotReward)
            {
                return false;
            }
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel >= nLimitLevel)
            {
                return RENLABEX.Engine.LocalSettingHelper.GetBool(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId + "_recharge_" + nId, true);
            }
            return false;
        }
        /// <summary>
        /// 获取奖励描述
        /// </summary>
        /// <returns></returns>
        public List<int[]> GetAwardDesc()
        {
            // Splits rewardDescription on commas into groups and each group on colons into
            // integers, so "10:2,20:3" yields [10, 2] and [20, 3]. Empty entries are dropped, and
            // a null or empty string gives an empty list.
            List<int[]> listReward = new List<int[]>();
            if (!string.IsNullOrEmpty(rewardDescription))
            {
                string[] twoAward = rewardDescription.Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int twoAwardIndex = 0; twoAwardIndex < twoAward.Length; twoAwardIndex++)
                {
                    if (twoAward[twoAwardIndex] != null)
                    {
                        List<int> lt1 = new List<int>();
                        int[] lt2 = null;

                        foreach (string k in twoAward[twoAwardIndex].Split(new char[1] { ':' }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            // long.Parse throws FormatException on a non-numeric part; the cast
                            // then narrows the parsed value to int.
                            int modelId = (int)long.Parse(k);
                            lt1.Add(modelId);
                        }
                        lt2 = lt1.ToArray();
                        listReward.Add(lt2);
                    }

                }
            }
            return listReward;
        }
        /// <summary>
        /// 获取奖励模型
        /// </summary>
        /// <returns></returns>
        public IdAndIntValue GetAwardModelId()
        {
            // Parses modelId as semicolon-separated groups of comma-separated integers, and
            // TryParse silently skips tokens that are not integers. The first group's first number
            // becomes nID and decides how nValue is read from the second group.
            IdAndIntValue idAndIntValue = new IdAndIntValue();

            if (!string.IsNullOrEmpty(modelId))
            {
                List<int[]> listReward = new List<int[]>();
                string[] one = modelId.Split(new char[1] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int oneIndex = 0; oneIndex < one.Length; oneIndex++)
                {
                    List<int> lt1 = new List<int>();
                    string[] two = one[oneIndex].Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int twoIndex = 0; twoIndex < two.Length; twoIndex++)
                    {
                        int index = 0;
                        if (int.TryParse(two[twoIndex], out index))
                        {
                            lt1.Add(index);
                        }
                    }
                    listReward.Add(lt1.ToArray());
                }

                // For ids 1 to 5 the second group must exist. Id 1 picks by career (careers 1 to 3
                // take positions 0 to 2) and needs at least three numbers; id 3 picks by sex, boy
                // then girl, and needs at least two. Ids 2, 4 and 5 take the first number.
                // Example: "1;101,102,103" for career 2 gives nID 1 and nValue 102. Any other id,
                // career or sex leaves nValue as the new IdAndIntValue had it.
                if (listReward[0].Length > 0)
                {
                    int id = 0;
                    id = listReward[0][0];
                    idAndIntValue.nID = id;
                    switch (id)
                    {
                        case 1:
                            if (listReward[1].Length > 2)
                            {
                                if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 1)
                                {
                                    idAndIntValue.nValue = listReward[1][0];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 2)
                                {
                                    idAndIntValue.nValue = listReward[1][1];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 3)
                                {
                                    idAndIntValue.nValue = listReward[1][2];
                                    return idAndIntValue;
                                }
                            }
                            else
                            {
                                return idAndIntValue;
                            }
                            break;
                        case 2:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                        case 3:
                            if (listReward[1].Length > 1)
                            {
                                if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy)
                                {
                                    idAndIntValue.nValue = listReward[1][0];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Girl)
                                {
                                    idAndIntValue.nValue = listReward[1][1];
                                    return idAndIntValue;
                                }
                            }
                            else
                            {
                                return idAndIntValue;
                            }
                            break;
                        case 4:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                        case 5:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                    }

                }
            }
            return idAndIntValue;
        }

        /// <summary>
        /// Same parsing and selection as GetAwardModelId, applied to modelId2.
        /// </summary>
        public IdAndIntValue GetAwardModelId2()
        {
            IdAndIntValue idAndIntValue = new IdAndIntValue();

            if (!string.IsNullOrEmpty(modelId2))
            {
                List<int[]> listReward = new List<int[]>();
                string[] one = modelId2.Split(new char[1] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int oneIndex = 0; oneIndex < one.Length; oneIndex++)
                {
                    List<int> lt1 = new List<int>();
                    string[] two = one[oneIndex].Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                    for (int twoIndex = 0; twoIndex < two.Length; twoIndex++)
                    {
                        int index = 0;
                        if (int.TryParse(two[twoIndex], out index))
                        {
                            lt1.Add(index);
                        }
                    }
                    listReward.Add(lt1.ToArray());
                }

                if (listReward[0].Length > 0)
                {
                    int id = 0;
                    id = listReward[0][0];
                    idAndIntValue.nID = id;
                    switch (id)
                    {
                        case 1:
                            if (listReward[1].Length > 2)
                            {
                                if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 1)
                                {
                                    idAndIntValue.nValue = listReward[1][0];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 2)
                                {
                                    idAndIntValue.nValue = listReward[1][1];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType == 3)
                                {
                                    idAndIntValue.nValue = listReward[1][2];
                                    return idAndIntValue;
                                }
                            }
                            else
                            {
                                return idAndIntValue;
                            }
                            break;
                        case 2:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                        case 3:
                            if (listReward[1].Length > 1)
                            {
                                if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Boy)
                                {
                                    idAndIntValue.nValue = listReward[1][0];
                                    return idAndIntValue;
                                }
                                else if (CGameMaster.Instance.MoudlePlay.RoleInfo.Sex == E_Sex.E_Sex_Girl)
                                {
                                    idAndIntValue.nValue = listReward[1][1];
                                    return idAndIntValue;
                                }
                            }
                            else
                            {
                                return idAndIntValue;
                            }
                            break;
                        case 4:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                        case 5:
                            idAndIntValue.nValue = listReward[1][0];
                            return idAndIntValue;
                    }

                }
            }
            return idAndIntValue;
        }

        /// <summary>
        /// Turns off the red point that GetLocalRedPoint reads, but only once the role has reached
        /// nLimitLevel, so a call for a tier the role has not reached leaves its flag untouched.
        /// </summary>
        public void SetLocalRedPoint()
        {
            if (CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel >= nLimitLevel)
            {
                RENLABEX.Engine.LocalSettingHelper.SetBool(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleId + "_recharge_" + nId, false);
            }
        }

        /// <summary>
        /// Reads rewardSealIconId as comma-separated integers, skipping empty entries and parsing
        /// as GetAwardDesc does; a null or empty string gives an empty list.
        /// </summary>
        public List<int> GetRewardSealIconId()
        {
            List<int> list = new List<int>();
            if (!string.IsNullOrEmpty(rewardSealIconId))
            {
                string[] iconIds = rewardSealIconId.Split(new char[1] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int iconIdIndex = 0; iconIdIndex < iconIds.Length; iconIdIndex++)
                {
                    if (iconIds[iconIdIndex] != null)
                    {
                        int id = (int)long.Parse(iconIds[iconIdIndex]);
                        list.Add(id);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Linear search of rewardEquipItem for an item whose nModelId equals itemId.
        /// </summary>
        public bool IsHasSelectEquip(int itemId)
        {
            for (int _index = 0; _index < rewardEquipItem.Count; _index++)
            {
                if (rewardEquipItem[_index].nModelId == itemId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

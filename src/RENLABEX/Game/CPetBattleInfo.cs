/*
 * Keeps one pet lineup: a leader in aPetLeader and side slots in arrPetBattleParam, where server
 * position 1 is the leader and position p is slot index p - 2. SetUpFetters stores the active
 * fetter IDs. RefreshPetCanActive rebuilds ltCanActiveFetters from the lineup's fetter data and
 * the pets CLogicPet can find. GetLeaderFetterIDByCanActivate only reads that list, so it is stale
 * until RefreshPetCanActive runs after a lineup change. Places unlock from PetConfigData by player
 * level or VIP level, and the red-point queries combine per-pet checks over the leader and the
 * occupied slots.
 */
namespace RENLABEX.Game {
    using System;
    using System.Collections.Generic;
    using RENLABEX.Data;
    using LiteExtra;

    public class CPetBattleInfo {
        public CPetModel aPetLeader;
        public List<int> ltCanActiveFetters;
        public CPetModel[] arrPetBattleParam;
        public List<int> arrActiveFetters;
        public CPetBattleInfo() {
            // One slot fewer than the configured places, since bOpenPos looks up place nIndexPos +
            // 2 for slot nIndexPos; 5 configured places give slots 0 to 3 for places 2 to 5.
            // arrActiveFetters stays null until SetUpFetters runs.
            arrPetBattleParam = new CPetModel[RENLABEX.Data.PetConfigData.Get().arrOpenPetPlaceLevel.Length - 1];
            ltCanActiveFetters = new List<int>();
        }

        /// <summary>
        /// Returns the active fetter IDs in stored order, then each non-zero fetter ID from the
        /// leader and slots that is not active, listed once in leader-then-slot order. Example:
        /// active [9], leader [5, 0, 7], one slot [7, 9] gives candidates [5, 7, 9], 9 is dropped,
        /// and the result is [9, 5, 7].
        /// </summary>
        public List<int> GetUpBattlePetFettle() {
            List<int> nRealData = new List<int>();
            List<int> nActiveFetters = new List<int>();
            // arrActiveFetters must be set by SetUpFetters first, as AddRange throws on null; the
            // returned list is new, so callers changing it leave arrActiveFetters alone.
            nActiveFetters.AddRange(arrActiveFetters);
            List<int> nCanActiveFetters = new List<int>();
            // The leader's fetter IDs get the same zero and duplicate filtering applied
            // to the other slots below.
            if (aPetLeader != null && aPetLeader.PetTempLate != null && aPetLeader.PetTempLate.BHasPetFetter) {
                int[] arrLeaderID = aPetLeader.PetTempLate.arrPetFetter;
                for (int k = 0; k < arrLeaderID.Length; k++) {
                    if (arrLeaderID[k] != 0 && nCanActiveFetters.IndexOf(arrLeaderID[k]) == -1) {
                        nCanActiveFetters.Add(arrLeaderID[k]);
                    }
                }
            }

            int[] arrID = null;
            if (arrPetBattleParam != null) {
                for (int i = 0; i < arrPetBattleParam.Length; i++) {
                    if (arrPetBattleParam[i] != null && arrPetBattleParam[i].PetTempLate != null) {
                        arrID = arrPetBattleParam[i].PetTempLate.arrPetFetter;
                        if (arrID != null) {
                            for (int k = 0; k < arrID.Length; k++) {
                                if (arrID[k] != 0 && nCanActiveFetters.IndexOf(arrID[k]) == -1) {
                                    nCanActiveFetters.Add(arrID[k]);
                                }
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < nCanActiveFetters.Count; i++) {
                if (nActiveFetters.IndexOf(nCanActiveFetters[i]) != -1) {
                    // Stepping i back makes the next pass check the item that slid into index i,
                    // so two active IDs in a row are both removed.
                    nCanActiveFetters.RemoveAt(i--);
                    continue;
                }
            }

            nRealData.AddRange(nActiveFetters);
            nRealData.AddRange(nCanActiveFetters);

            return nRealData;
        }

        /// <summary>
        /// A null aModel clears the place in aBattlePos: position 2 and up clears slot position -
        /// 2, and position 1 gives index -1, fails the range check and clears the leader. A
        /// non-null model goes by PetBattleType: None is ignored, BattleLeader replaces the leader
        /// whatever aBattlePos says, and other types fill slot position - 2. Out-of-range positions
        /// change nothing; position 3 fills index 1.
        /// </summary>
        public void AddPetBattle(CPetModel aModel, message.GhostPetBattlePositionInfo aBattlePos)
        {
            if(aModel == null)
            {
                if (aBattlePos != null && aBattlePos.position - 2 < arrPetBattleParam.Length && aBattlePos.position - 2 >= 0)
                {
                    arrPetBattleParam[aBattlePos.position - 2] = aModel;
                }
                else
                {
                    if (aBattlePos != null && aBattlePos.position - 1 == 0)
                    {
                        aPetLeader = aModel;
                    }
                }
                return;
            }

            if (aModel.PetBattleType == E_PetBattleType.None)
                return;

            if (aModel.PetBattleType == E_PetBattleType.BattleLeader)
            {
                aPetLeader = aModel;
            }
            else
            {
                if (aBattlePos != null && aBattlePos.position - 2 < arrPetBattleParam.Length && aBattlePos.position - 2 >= 0)
                {
                    arrPetBattleParam[aBattlePos.position - 2] = aModel;
                }
            }
        }

        /// <summary>
        /// Matches by SpriteID. A leader-type model clears the leader only if it is the current
        /// one; other types clear the first slot with the same SpriteID. With no match, control
        /// falls through to the error log.
        /// </summary>
        public void RemovePetBattle(CPetModel aModel) {
            if (aModel.PetBattleType == E_PetBattleType.None)
                return;

            if (aModel.PetBattleType == E_PetBattleType.BattleLeader)
            {
                if (aModel.SpriteID == aPetLeader.SpriteID)
                {
                    aPetLeader = null;
                    return;
                }
            }
            else
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    if (arrPetBattleParam[i] != null && arrPetBattleParam[i].SpriteID == aModel.SpriteID)
                    {
                        arrPetBattleParam[i] = null;
                        return;
                    }
                }
            }

            LiteCommon.BLog.E("宠物下阵失败");
        }

        /// <summary>
        /// aModel becomes leader, and if it sat in a slot (matched by SpriteID) the old leader
        /// takes that slot, so the two swap. If aModel was in no slot, the old leader leaves the
        /// lineup.
        /// </summary>
        public void SetUpLeader(CPetModel aModel)
        {
            CPetModel aModelTemp = aPetLeader;
            aPetLeader = aModel;

            for (int i = 0; i < arrPetBattleParam.Length; i++)
            {
                if (arrPetBattleParam[i] != null && arrPetBattleParam[i].SpriteID == aModel.SpriteID)
                {
                    arrPetBattleParam[i] = aModelTemp;
                    return;
                }
            }
        }

        /// <summary>
        /// Later calls clear and refill the same list instance rather than replace it, so other
        /// references to arrActiveFetters see the new contents.
        /// </summary>
        public void SetUpFetters(List<int> activeFetters)
        {
            if (arrActiveFetters == null)
            {
                arrActiveFetters = new List<int>(activeFetters);
                return;
            }

            arrActiveFetters.Clear();
            arrActiveFetters.AddRange(activeFetters);
        }

        public bool IsFetterActivate(int nFetterID)
        {
            if (arrActiveFetters == null || arrActiveFetters.Count == 0)
                return false;

            if (arrActiveFetters.IndexOf(nFetterID) == -1)
                return false;

            return true;
        }

        /// <summary>
        /// 检测队长是否有可羁绊
        /// </summary>
        public int GetLeaderFetterID(CPetModel aModel, ref int nIndex, bool bShowFetter = false)
        {
            // Scans the leader's fetter data in order and returns the iId of the first fetter
            // whose combination holds aModel's model id, with nIndex set to its position. It
            // returns -1, nIndex -1, with no leader or fetter data, when aModel has the leader's
            // own model id, or with no match. Unless bShowFetter, a match whose model id is
            // already in a slot returns -1 at once. Example: fetters [A {201, 202}, B {203}] and
            // aModel 203 in no slot give B's iId, nIndex 1.
            nIndex = -1;
            if (aPetLeader != null && aPetLeader.PetTempLate != null && aPetLeader.PetTempLate.arrPetFetterData != null &&
                aModel.PetModelId != aPetLeader.PetModelId)
            {
                List<PetFetterData> petModelID = aPetLeader.PetTempLate.arrPetFetterData;

                for (int i = 0; i < petModelID.Count; i++)
                {
                    if (petModelID[i] != null && petModelID[i].arrFetterCombination != null)
                    {
                        for (int j = 0; j < petModelID[i].arrFetterCombination.Length; j++)
                        {
                            if (aModel.PetModelId == petModelID[i].arrFetterCombination[j])
                            {
                                if (!bShowFetter)
                                {
                                    for (int k = 0; k < arrPetBattleParam.Length; k++)
                                    {
                                        //如果是上阵宠物所拥有的羁绊
                                        if (arrPetBattleParam[k] != null && arrPetBattleParam[k].PetModelId == aModel.PetModelId)
                                        {
                                            return -1;
                                        }
                                    }
                                }

                                nIndex = i;
                                return petModelID[i].iId;
                            }
                        }
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Unless bShowFetter, a model id already leader or in a slot gives false before any
        /// lookup. IDs in ltCanActiveFetters with no AData&lt;PetFetterData&gt;.Dict entry are
        /// skipped.
        /// </summary>
        public bool GetLeaderFetterIDByCanActivate(CPetModel aModel, bool bShowFetter = false, bool bActivate = false)
        {
            if (aModel == null)
                return false;
            if (!bShowFetter)
            {
                if (aPetLeader != null && aPetLeader.PetModelId == aModel.PetModelId)
                {
                    return false;
                }
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    //如果是上阵宠物所拥有的羁绊
                    if (arrPetBattleParam[i] != null && arrPetBattleParam[i].PetModelId == aModel.PetModelId)
                    {
                        return false;
                    }
                }
            }

            bool bResult = false;

            // True when any looked-up combination includes aModel's model id; with bActivate only
            // fetters IsFetterActivate reports count. The break leaves only the inner loop, but
            // bResult is never reset to false.
            if (ltCanActiveFetters != null && ltCanActiveFetters.Count != 0)
            {
                PetFetterData aData = null;
                for(int i = 0; i < ltCanActiveFetters.Count; ++i)
                {
                    if (AData<PetFetterData>.Dict.TryGetValue(ltCanActiveFetters[i], out aData) && aData != null)
                    {
                        for (int j = 0; j < aData.arrFetterCombination.Length; j++)
                        {
                            if (aModel.PetModelId == aData.arrFetterCombination[j])
                            {
                                if (bActivate)
                                {
                                    if (IsFetterActivate(ltCanActiveFetters[i]))
                                    {
                                        bResult = true;
                                        break;
                                    }
                                    else
                                        continue;
                                }
                                else
                                {
                                    bResult = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// Matches by PetModelId, not SpriteID; the leader is checked first, then slots in index
        /// order, and the first hit or null is returned.
        /// </summary>
        public CPetModel GetBattleModelByModelId(int nModelId)
        {
            if (aPetLeader != null && aPetLeader.PetModelId == nModelId)
                return aPetLeader;

            for (int i = 0; i < arrPetBattleParam.Length; i++)
            {
                if (arrPetBattleParam[i] != null && arrPetBattleParam[i].PetModelId == nModelId)
                    return arrPetBattleParam[i];
            }

            return null;
        }

        public bool IsModelInTacticalFormation(int nModelId)
        {
            // True when nModelId appears as a value in the formation position info of the leader
            // or any occupied slot; pets without that info are skipped.
            if(aPetLeader != null && aPetLeader.PetFormationInfo != null && aPetLeader.PetFormationInfo.positionInfo != null)
            {
                for (int i = 0; i < aPetLeader.PetFormationInfo.positionInfo.Count; i++)
                {
                    if (nModelId == aPetLeader.PetFormationInfo.positionInfo[i].value)
                        return true;
                }
            }

            for(int i = 0; i < arrPetBattleParam.Length; ++i)
            {
                if(arrPetBattleParam[i] != null && arrPetBattleParam[i].PetFormationInfo != null && arrPetBattleParam[i].PetFormationInfo.positionInfo != null)
                {
                    for (int j = 0; j < arrPetBattleParam[i].PetFormationInfo.positionInfo.Count; j++)
                    {
                        if (nModelId == arrPetBattleParam[i].PetFormationInfo.positionInfo[j].value)
                            return true;
                    }
                }
            }

            return false;
        }

        public bool IsFull()
        {
            // Without a leader the lineup is never full.
            if (aPetLeader == null)
                return false;

            // The leader counts 1 and each occupied slot adds 1; e.g. leader plus 2 slots is 3,
            // full when GetUnLockBattleNum is 3 or less.
            int nCount = 1;
            for (int i = 0; i < arrPetBattleParam.Length; i++)
            {
                if (arrPetBattleParam[i] != null)
                {
                    nCount++;
                }
            }

            return nCount >= GetUnLockBattleNum();
        }

        public bool bOpenPos(int nIndexPos, ref string strShowTips)
        {
            // An index outside the slots returns false with strShowTips unchanged; so does a place
            // with no config entry.
            if (nIndexPos < 0 || nIndexPos >= arrPetBattleParam.Length)
                return false;
            PetParamModel[] arrOpen = PetConfigData.Get().arrOpenPetPlaceLevel;
            CRoleInfo aRole = CGameMaster.Instance.MoudlePlay.RoleInfo;
            if (arrOpen != null)
            {
                for (int i = 0; i < arrOpen.Length; i++)
                {
                    if (arrOpen[i] != null && arrOpen[i].nId == nIndexPos + 2)
                    {
                        //vip解锁
                        int nOpenVipLevel = GetPetPlaceVIPLevelByPlace(arrOpen[i].nId);
                        // -1 from GetPetPlaceVIPLevelByPlace means no VIP unlock; the level check
                        // below is a separate way in.
                        if (nOpenVipLevel != -1 && aRole.VipLevel >= nOpenVipLevel )
                        {
                            return true;
                        }
                        //能解锁
                        if (aRole.ComparisonLevel(arrOpen[i].nValue))
                            return true;

                        // Locked place: the tip depends on whether CTools.GetPlayerLevel succeeds,
                        // and the VIP requirement is appended only on success when a threshold
                        // exists; either way it is then wrapped in one more text before false is
                        // returned.
                        int nLimitLevel = 0;
                        if (CTools.GetPlayerLevel(arrOpen[i].nValue, ref nLimitLevel))
                        {
                            strShowTips = CTools.GetTextByStrID(90094665, nLimitLevel);
                            if (nOpenVipLevel != -1)
                            {
                                strShowTips += CTools.GetTextByStrID(90175470, nOpenVipLevel);
                            }
                        }
                        else
                        {
                            strShowTips = CTools.GetTextByStrID(90094664, nLimitLevel);
                            
                        }

                        strShowTips = CTools.GetTextByStrID(90098246, strShowTips);

                        return false;
                    }
                }
            }

            return false;
        }

        private int GetPetPlaceVIPLevelByPlace(int place)
        {
            // The first entry whose nId equals place wins, with fValue truncated to int; -1 means
            // no VIP unlock.
            PetParamModel[] arrOpenVIP = PetConfigData.Get().arrOpenPetPlaceVIPLevel;
            CRoleInfo aRole = CGameMaster.Instance.MoudlePlay.RoleInfo;
            for (int i = 0; i < arrOpenVIP.Length; i++)
            {
                if (place == arrOpenVIP[i].nId)
                {
                    return (int)arrOpenVIP[i].fValue;
                }
            }
            return -1;
        }

        /// <summary>
        /// 获取开启了的出战位总数
        /// </summary>
        public int GetUnLockBattleNum()
        {
            // Counts each configured place the role reaches by level or VIP threshold, the same
            // two tests bOpenPos uses.
            int num = 0;
            PetParamModel[] arrOpen = PetConfigData.Get().arrOpenPetPlaceLevel;
            CRoleInfo aRole = CGameMaster.Instance.MoudlePlay.RoleInfo;
            if (arrOpen != null)
            {
                for (int i = 0; i < arrOpen.Length; i++)
                {
                    int nOpenVipLevel = GetPetPlaceVIPLevelByPlace(arrOpen[i].nId);
                    if (aRole.ComparisonLevel(arrOpen[i].nValue) || (nOpenVipLevel != -1 && aRole.VipLevel >= nOpenVipLevel))
                    {
                        num++;
                    }

                }
            }
            return num;
        }

        /// <summary>
        /// 是否加经验可使某个宠物升级
        /// </summary>
        public bool IsAddExpUpLevel(int nExp)
        {
            bool bResult = false;
            if (aPetLeader != null)
            {
                bResult = aPetLeader.IsAddExpUpLevelRedPoint(nExp);
            }

            if (arrPetBattleParam != null)
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    if (arrPetBattleParam[i] != null)
                    {
                        // The pet's check is left of || so it runs for every pet even after
                        // bResult is true.
                        bResult = arrPetBattleParam[i].IsAddExpUpLevelRedPoint(nExp) || bResult;
                    }
                }
            }

            return bResult;
        }

        public bool IsPetBattleRedPoint()
        {
            // Stops at the first pet, leader first, whose bRedPoint is true.
            if (aPetLeader != null && aPetLeader.bRedPoint())
            {
                return true;
            }

            if (arrPetBattleParam != null)
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    if (arrPetBattleParam[i] != null && arrPetBattleParam[i].bRedPoint())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 上阵的阵型是否满足
        /// </summary>
        public bool IsCanUpFormation()
        {
            bool bResult = false;
            if (arrPetBattleParam != null)
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    // Only slot pets are checked, in index order. The first whose rebirth count is
                    // below nPetOpenFormation makes the result false, and the first that passes
                    // with a red point on formation index 0 to 4 makes it true, so [qualifying pet
                    // with red point, low-rebirth pet] gives true and the reverse gives false.
                    CPetModel aPetModel = arrPetBattleParam[i];
                    if (aPetModel != null)
                    {
                        //转生次数还没开启出战栏的小红点
                        if (aPetModel.PetRebirthCount < PetConfigData.Get().nPetOpenFormation)
                        {
                            return false;
                        }

                        for (int j = 0; j < 5; j++)
                        {
                            if (aPetModel.IsFormationOutSideShowRedPoint(j))
                            {
                                bResult = true;
                                return bResult;
                            }
                        }
                    }
                }
            }

            return bResult;
        }

        public bool IsAddFuseExpUpLevel(int nFuseExp)
        {
            bool bResult = false;
            if (aPetLeader != null)
            {
                bResult = aPetLeader.IsAddFuseExpUpLevelRedPoint(nFuseExp);
            }

            if (arrPetBattleParam != null)
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    if (arrPetBattleParam[i] != null)
                    {
                        // As in IsAddExpUpLevel, each pet's fuse check runs even after one
                        // returned true.
                        bResult = arrPetBattleParam[i].IsAddFuseExpUpLevelRedPoint(nFuseExp) || bResult;
                    }
                }
            }

            return bResult;
        }

        /// <summary>
        /// 每次阵容改变都要刷新
        /// </summary>
        /// <param name="aPetLogic"></param>
        public void RefreshPetCanActive(CLogicPet aPetLogic)
        {
            // A null argument falls back to the pet logic on CGameMaster.
            if (aPetLogic == null)
                aPetLogic = CGameMaster.Instance.MoudlePlay.PetLogic;

            if (ltCanActiveFetters == null)
                ltCanActiveFetters = new List<int>();

            ltCanActiveFetters.Clear();
            // Fetter data is gathered without removing repeats, so a fetter two lineup pets share
            // is tested twice and its iId can be added twice.
            List<PetFetterData> ltPetFetterData = new List<PetFetterData>();
            if (aPetLeader != null && aPetLeader.PetTempLate != null && aPetLeader.PetTempLate.arrPetFetterData != null)
            {
                ltPetFetterData.AddRange(aPetLeader.PetTempLate.arrPetFetterData);
            }

            if (arrPetBattleParam != null)
            {
                for (int i = 0; i < arrPetBattleParam.Length; i++)
                {
                    if (arrPetBattleParam[i] != null && arrPetBattleParam[i].PetTempLate != null && arrPetBattleParam[i].PetTempLate.arrPetFetterData != null)
                    {
                        ltPetFetterData.AddRange(arrPetBattleParam[i].PetTempLate.arrPetFetterData);
                    }
                }
            }

            int bMatchNum = 0;
            // A fetter qualifies when aPetLogic.FindByPetModelID finds every model id in its
            // combination, whether or not those pets are in this lineup. Counting stops at the
            // first miss: [101, 102, 103] with 102 missing gives bMatchNum 1, below 3, so it is
            // not added.
            for (int i = 0; i < ltPetFetterData.Count; i++)
            {
                bMatchNum = 0;
                if (ltPetFetterData[i] != null && ltPetFetterData[i].arrFetterCombination != null)
                {
                    for (int j = 0; j < ltPetFetterData[i].arrFetterCombination.Length; j++)
                    {
                        if (aPetLogic.FindByPetModelID(ltPetFetterData[i].arrFetterCombination[j]) == null)
                            break;
                        else
                            bMatchNum++;
                    }
                }

                // An empty combination counts as fully matched. A null combination or null entry
                // is skipped.
                if (ltPetFetterData[i] != null && ltPetFetterData[i].arrFetterCombination != null &&
                    bMatchNum >= ltPetFetterData[i].arrFetterCombination.Length)
                {
                    ltCanActiveFetters.Add(ltPetFetterData[i].iId);
                }
            }
        }

        public void Release() {
        }
    }
}

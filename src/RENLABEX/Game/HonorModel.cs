/*
 * Holds the player's honor rank and the rank of each article type as table row IDs, and resolves
 * them to rows from AData dictionaries. Each ID is its table's base ID plus the rank minus one.
 * Current and next rows are looked up lazily and cached, and ClearData drops the cache so the next
 * read looks them up again. Server state arrives through SetUp for a full refresh and
 * UpdateHonorLevel for one upgrade, and red-point state in the play module is then recomputed from
 * IsCanUpgrade. The other methods check upgrade requirements against role info, items, mount,
 * antiques and instance records, optionally show notices, and build condition text for the UI.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System.Collections.Generic;
using System.Linq;

namespace RENLABEX.Game
{
    public class HonorModel
    {
        /// <summary>
        /// Row ID of the current honor rank in HonorData; only SetUp and UpdateHonorLevel set it.
        /// </summary>
        public int nHonorId { get; private set; }


        /// <summary>
        /// These initial values hold only until SetUp runs; the constructor calls SetUp, which
        /// overwrites all three.
        /// </summary>
        private int nHonorAmuletID = 45030001;
        private int nHonorCompassID = 45020001;
        private int nHonorGeomanticID = 45020001;

        private HonorData aHonorData;
        /// <summary>
        /// Looked up on the first read after a cache clear. When the ID has no row, TryGetValue
        /// leaves the field null, so the lookup repeats on every read, the same as for the other
        /// row properties.
        /// </summary>
        public HonorData HonorTempLate
        {
            get
            {
                if (aHonorData == null)
                    AData<HonorData>.Dict.TryGetValue(nHonorId, out aHonorData);
                return aHonorData;
            }
        }

        private HonorAmuletData aHonorAmuletData;
        public HonorAmuletData HonorAmuletTempLate
        {
            get
            {
                if (aHonorAmuletData == null)
                    AData<HonorAmuletData>.Dict.TryGetValue(nHonorAmuletID, out aHonorAmuletData);
                return aHonorAmuletData;
            }
        }

        private HonorAmuletData aHonorAmuletNextData;
        /// <summary>
        /// The next row is the current ID plus one. Amulet rank 2 gives 2 + 45030001 - 1 =
        /// 45030002, so the next row is 45030003. This is null past the last row.
        /// </summary>
        public HonorAmuletData HonorAmuletNextTempLate
        {
            get
            {
                if (aHonorAmuletNextData == null)
                    AData<HonorAmuletData>.Dict.TryGetValue(nHonorAmuletID + 1, out aHonorAmuletNextData);
                return aHonorAmuletNextData;
            }
        }

        private HonorCompassData aHonorCompassData;
        public HonorCompassData HonorCompassTempLate
        {
            get
            {
                if (aHonorCompassData == null)
                    AData<HonorCompassData>.Dict.TryGetValue(nHonorCompassID, out aHonorCompassData);
                return aHonorCompassData;
            }
        }

        private HonorCompassData aHonorCompassNextData;
        public HonorCompassData HonorCompassNextTempLate
        {
            get
            {
                if (aHonorCompassNextData == null)
                    AData<HonorCompassData>.Dict.TryGetValue(nHonorCompassID + 1, out aHonorCompassNextData);
                return aHonorCompassNextData;
            }
        }

        private HonorGeomanticData aHonorGeomanticData;
        public HonorGeomanticData HonorGeomanticTempLate
        {
            get
            {
                if (aHonorGeomanticData == null)
                    AData<HonorGeomanticData>.Dict.TryGetValue(nHonorGeomanticID, out aHonorGeomanticData);
                return aHonorGeomanticData;
            }
        }
        private HonorGeomanticData aHonorGeomanticNextData;
        public HonorGeomanticData HonorGeomanticNextTempLate
        {
            get
            {
                if (aHonorGeomanticNextData == null)
                    AData<HonorGeomanticData>.Dict.TryGetValue(nHonorGeomanticID + 1, out aHonorGeomanticNextData);
                return aHonorGeomanticNextData;
            }
        }
        private HonorData aNextData;
        /// <summary>
        /// Null when no row follows the current rank; BHonorRedPoint and GetNextOpenConditionByType
        /// treat that as no further upgrade.
        /// </summary>
        public HonorData HonorNextTemplate
        {
            get
            {
                if (aNextData == null)
                    AData<HonorData>.Dict.TryGetValue(nHonorId + 1, out aNextData);
                return aNextData;
            }
        }


        /// <summary>
        /// The plain rank number from the messages, while nHonorId holds the row ID derived from
        /// it.
        /// </summary>
        public int HonorLevel { get; private set; }

        /// <summary>
        /// Raised by UpdateOpenArticle with the article types that an honor rank-up opened; the
        /// list can be empty.
        /// </summary>
        public delegate void DelegateUpdateOpenArticle(List<EHonorArticleType> arrOpenArticle);
        public DelegateUpdateOpenArticle EventUpdateOpenArticle;

        /// <summary>
        /// SetUp runs first, so the red-point pass below reads the rows for the message's ranks.
        /// </summary>
        public HonorModel(message.SHeadRankInfoMsg1041 msg)
        {
            SetUp(msg);

            UpdateRedPoint(false, EHonorArticleType.Amulet, EHonorArticleType.Compass, EHonorArticleType.Geomantic, EHonorArticleType.Honor);
        }

        /// <summary>
        /// The caches are cleared before the IDs change, so no row from the old ranks survives. For
        /// example, powerRank 3 gives nHonorId 45000003 and HonorLevel 3.
        /// </summary>
        public void SetUp(message.SHeadRankInfoMsg1041 msg)
        {
            ClearData();

            nHonorId = msg.powerRank + 45000001 - 1;
            nHonorAmuletID = msg.amuletRank + 45030001 - 1;
            nHonorCompassID = msg.compassRank + 45020001 - 1;
            nHonorGeomanticID = msg.geomanticRank + 45040001 - 1;

            HonorLevel = msg.powerRank;
        }

        /// <summary>
        /// Drops every cached current and next row, so the next property read looks up a fresh row
        /// by the current IDs.
        /// </summary>
        private void ClearData()
        {
            aHonorGeomanticData = null;
            aHonorAmuletData = null;
            aHonorCompassData = null;

            aHonorGeomanticNextData = null;
            aHonorAmuletNextData = null;
            aHonorCompassNextData = null;

            aHonorData = null;
            aNextData = null;
        }

        public void UpdateHonorLevel(message.SHeadRankUpLevelMsg1052 msg)
        {
            // A Honor reply moves the rank and may open items. For other types the matching item ID
            // is moved on and the marker is refreshed.
            EHonorArticleType eType = (EHonorArticleType)msg.type;
            if (eType == EHonorArticleType.Honor)
            {
                aHonorData = null;
                aNextData = null;
                nHonorId = msg.level + 45000001 - 1;
                HonorLevel = msg.level;
                ClearData();

                // Runs after the caches are cleared, so the open check compares against the row
                // for the new honor rank.
                UpdateOpenArticle();
            }
            else if (eType == EHonorArticleType.Compass)
            {
                nHonorCompassID = msg.level + 45020001 - 1;
                ClearData();
            }
            else if (eType == EHonorArticleType.Amulet)
            {
                nHonorAmuletID = msg.level + 45030001 - 1;
                ClearData();
            }
            else if (eType == EHonorArticleType.Geomantic)
            {
                nHonorGeomanticID = msg.level + 45040001 - 1;
                ClearData();
            }

            // Called without bCheck, so it recomputes for every branch, including a type that
            // matched none of them.
            UpdateRedPoint(eType);
        }

        /// <summary>
        /// Returns at once when all three article types already have a current row. For each type
        /// without one, it reads that table's first row. When that row's required honor level
        /// equals the current honor row's level exactly, the type's ID moves to the first row and
        /// the type is added to the list. The event is raised even when nothing opened.
        /// </summary>
        private void UpdateOpenArticle()
        {
            if (HonorCompassTempLate != null && HonorAmuletTempLate != null && HonorGeomanticTempLate != null)
                return;

            List<EHonorArticleType> arrList = new List<EHonorArticleType>();

            if (HonorCompassTempLate == null)
            {
                // This local hides the property of the same name, so the comparison below uses the
                // table's first row, not the cached one.
                HonorCompassData HonorCompassTempLate = null;
                AData<HonorCompassData>.Dict.TryGetValue(45020001, out HonorCompassTempLate);
                if (HonorTempLate.nLevel == HonorCompassTempLate.nNeedHonorLevel)
                {
                    nHonorCompassID = 45020001;
                    arrList.Add(EHonorArticleType.Compass);
                }
            }

            if (HonorAmuletTempLate == null)
            {
                HonorAmuletData HonorAmuletTempLate = null;
                AData<HonorAmuletData>.Dict.TryGetValue(45030001, out HonorAmuletTempLate);
                if (HonorTempLate.nLevel == HonorAmuletTempLate.nNeedHonorLevel)
                {
                    nHonorAmuletID = 45030001;
                    arrList.Add(EHonorArticleType.Amulet);
                }
            }

            if (HonorGeomanticTempLate == null)
            {
                HonorGeomanticData HonorGeomanticTempLate = null;
                AData<HonorGeomanticData>.Dict.TryGetValue(45040001, out HonorGeomanticTempLate);
                if (HonorTempLate.nLevel == HonorGeomanticTempLate.nNeedHonorLevel)
                {
                    nHonorGeomanticID = 45040001;
                    arrList.Add(EHonorArticleType.Geomantic);
                }
            }
            if (EventUpdateOpenArticle != null)
                EventUpdateOpenArticle(arrList);
        }

        /// <summary>
        /// Returns false when there is no next rank, or when the chosen requirement is 0 or less.
        /// For a value matching neither case it returns true, with the name from GetConditionName
        /// and strValue unchanged. For example, GS 1200 against a need of 1500 picks the second
        /// colour tag and gives the value part "1200[-]/1500".
        /// </summary>
        public bool GetNextOpenConditionByType(EHonorUpgradeCondition eType, ref string name, ref string strValue)
        {
            if (HonorNextTemplate == null)
                return false;
            name = GetConditionName(eType);
            bool value = false;
            switch (eType)
            {
                case EHonorUpgradeCondition.Gs:
                    {
                        if (HonorNextTemplate == null || HonorNextTemplate.nNeedFight <= 0)
                            return false;
                        value = CGameMaster.Instance.MoudlePlay.RoleInfo.GsValue >= HonorNextTemplate.nNeedFight;
                        strValue = $"{(value ? "[00ff00]" : "[ff0000]")}{CGameMaster.Instance.MoudlePlay.RoleInfo.GsValue}[-]/{HonorNextTemplate.nNeedFight}";
                        break;
                    }
                case EHonorUpgradeCondition.Fengshui:
                    {
                        if (HonorNextTemplate == null || HonorNextTemplate.nNeedGeomancy <= 0)
                            return false;
                        int fengshuilv = CGameMaster.Instance.MoudlePlay.RoleInfo.FengShuiLevel;
                        value = fengshuilv >= HonorNextTemplate.nNeedGeomancy;
                        strValue = $"{(value ? "[00ff00]" : "[ff0000]")}{fengshuilv}[-]/{HonorNextTemplate.nNeedGeomancy}";
                        break;
                    }
            }
            // When the condition is met, the shared StringBuilderEx instance is reset with Clean,
            // then the value, a colour tag and a localized text are appended.
            if (value)
                strValue = StringBuilderEx.Instance.Clean().Append(strValue).Append($"[00ff00]   ").Append(CTools.GetTextByStrID(90060888)).Get();
            return true;
        }

        /// <summary>
        /// Returns an empty string for any other value; GetHonorUpgradeConditionDetails relies on
        /// that to return false.
        /// </summary>
        public string GetConditionName(EHonorUpgradeCondition eType)
        {
            switch (eType)
            {
                case EHonorUpgradeCondition.Gs:
                    return CTools.GetTextByStrID(90060884);
                case EHonorUpgradeCondition.Fengshui:
                    return CTools.GetTextByStrID(90099261);
            }
            return "";
        }


        /// <summary>
        /// The name of an upgrade condition and the player's current value for it as text; false
        /// when the condition has no name, so the caller skips it.
        /// </summary>
        public bool GetHonorUpgradeConditionDetails(EHonorUpgradeCondition eType, out string strDetails, out string strNowJobContent)
        {
            strDetails = GetConditionName(eType);
            strNowJobContent = string.Empty;
            switch (eType)
            {
                case EHonorUpgradeCondition.Gs:
                    strNowJobContent = aMoudlePlay.RoleInfo.GsValue.ToString();
                    break;
                case EHonorUpgradeCondition.Fengshui:
                    strNowJobContent = aMoudlePlay.RoleInfo.FengShuiLevel.ToString();
                    break;
            }
            return !string.IsNullOrEmpty(strDetails);
        }


        public string GetHonorArticeleTypeName(EHonorArticleType eType)
        {
            switch (eType)
            {
                case EHonorArticleType.Honor:
                    return CTools.GetTextByStrID(90060884);
                case EHonorArticleType.Compass:
                    return CTools.GetTextByStrID(90060885);
                case EHonorArticleType.Amulet:
                    return CTools.GetTextByStrID(90060886);
                case EHonorArticleType.Geomantic:
                    return CTools.GetTextByStrID(90060887);
            }
            return "";
        }

        /// <summary>
        /// Reads the stored red-point state through the red-point logic without recomputing it.
        /// </summary>
        public bool BRedPoint(EHonorArticleType eType)
        {
            switch (eType)
            {
                case EHonorArticleType.Honor:
                    return aMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.HonorMain);
                case EHonorArticleType.Compass:
                    return aMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.HonorCompass);
                case EHonorArticleType.Amulet:
                    return aMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.HonorAmulet);
                case EHonorArticleType.Geomantic:
                    return aMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.HonorGeomantic);
            }
            return false;
        }

        /// <summary>
        /// Every listed type is evaluated, so each one's state is written even after an earlier
        /// type returns true. The result is true if any type came out on, and it is false for an
        /// empty list.
        /// </summary>
        public bool UpdateRedPoint(bool bCheck, params EHonorArticleType[] arrType)
        {
            bool bRedPoint = false;
            for (int i = 0; i < arrType.Length; i++)
            {
                if (UpdateRedPoint(arrType[i], bCheck) && !bRedPoint)
                    bRedPoint = true;
            }
            return bRedPoint;
        }

        /// <summary>
        /// Only Honor maps to a red-point key; any other type keeps None, and its value comes from
        /// IsCanUpgrade, which returns false for it. With bCheck true, a key that already reads on
        /// is left as it is and false is returned without recomputing.
        /// </summary>
        public bool UpdateRedPoint(EHonorArticleType eType, bool bCheck = false)
        {
            RedPointFunctionType eRed = RedPointFunctionType.None;
            switch (eType)
            {
                case EHonorArticleType.Honor:
                    eRed = RedPointFunctionType.HonorMain;
                    break;
            }

            if (bCheck && aMoudlePlay.LogicRedPoint.CheckRedPointState(eRed))
                return false;

            bool bRed = IsCanUpgrade(eType);
            aMoudlePlay.LogicRedPoint.ChangeRedPointState(eRed, bRed);
            return bRed;
        }

        /// <summary>
        /// Taken from the game master on first use and cached for later reads.
        /// </summary>
        private CMoudlePlay aMoudlePlay
        {
            get
            {
                if (_aMoudlePlay == null)
                    _aMoudlePlay = CGameMaster.Instance.MoudlePlay;
                return _aMoudlePlay;
            }
        }
        private CMoudlePlay _aMoudlePlay;



        /// <summary>
        /// Items are checked first, then each condition in order. The first failing condition stops
        /// the loop and, with tips, shows a notice naming the article type. A null condition list
        /// counts as met.
        /// </summary>
        private bool BArticleRedPoint(List<HonorOpenConditionInfoModel> arrConditionInfoModel, ItemNeed[] arrNeedItem, EHonorArticleType eType, bool bTips = false)
        {
            if (!BNeedItemSatisfy(arrNeedItem, bTips, eType))
                return false;
            if (arrConditionInfoModel != null)
            {
                for (int i = 0; i < arrConditionInfoModel.Count; i++)
                {
                    if (!BArticleRedPoint(arrConditionInfoModel[i]))
                    {
                        if (bTips)
                            aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90060927, GetHonorArticeleTypeName(eType)));
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A null array or a null entry counts as met, and counts ignore binding. The first item
        /// held in short supply returns false. With tips, the notice depends on the type: Honor
        /// gets one text, any other type except None gets a text that also names the type, and None
        /// shows nothing.
        /// </summary>
        private bool BNeedItemSatisfy(ItemNeed[] arrNeedItem, bool bTips = false, EHonorArticleType eType = EHonorArticleType.None)
        {
            if (arrNeedItem != null)
            {
                CLogicItem aItmeLogic = CGameMaster.Instance.MoudlePlay.ItemLogic;
                for (int i = 0; i < arrNeedItem.Length; i++)
                {
                    if (arrNeedItem[i] != null && aItmeLogic.GetItemCountIgnoreBind(arrNeedItem[i].nItemDataID) < arrNeedItem[i].nNumber)
                    {
                        if (bTips)
                        {
                            if (eType == EHonorArticleType.Honor)
                                aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90060926, arrNeedItem[i].aItemData != null ? arrNeedItem[i].aItemData.name : ""));
                            else if (eType != EHonorArticleType.None)
                            {
                                aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90060928, arrNeedItem[i].aItemData != null ? arrNeedItem[i].aItemData.name : "", GetHonorArticeleTypeName(eType)));
                            }
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Each condition type reads one game system. A missing system, a missing instance record
        /// or an unhandled type gives false. For the instance condition BestPassTime is multiplied
        /// by 1000 before the compare: a best of 90 gives 90000, which meets an nPara2 of 120000
        /// but not 60000.
        /// </summary>
        public bool BArticleRedPoint(HonorOpenConditionInfoModel bConditionInfoModel)
        {
            if (bConditionInfoModel == null)
                return false;
            switch (bConditionInfoModel.eToUiType)
            {
                case EHonorArticleConditionType.EquipLevel:
                    {
                        if (aMoudlePlay.ItemLogic != null)
                        {
                            return aMoudlePlay.ItemLogic.IsHaveStrengthenStarsNum(bConditionInfoModel.nPara1, bConditionInfoModel.nPara2);
                        }
                    }
                    break;
                case EHonorArticleConditionType.MountLevel:
                    {
                        if (aMoudlePlay.LogicMount != null)
                            return aMoudlePlay.LogicMount.GradeLevel >= bConditionInfoModel.nPara1;
                    }
                    break;
                case EHonorArticleConditionType.AntiqueCollect:
                    {
                        if (aMoudlePlay.LogicAntique != null)
                        {
                            return aMoudlePlay.LogicAntique.nCollectPoint >= bConditionInfoModel.nPara1;
                        }
                    }
                    break;
                case EHonorArticleConditionType.InstanceFinshTime:
                    {
                        if (aMoudlePlay.InstanceLogic != null)
                        {
                            CInstanceHistoryRecord aRecord = aMoudlePlay.InstanceLogic.GetInstanceHistoryRecord(bConditionInfoModel.nPara1);
                            if (aRecord != null)
                            {
                                return aRecord.BestPassTime * 1000 <= bConditionInfoModel.nPara2;
                            }
                        }
                    }
                    break;
                case EHonorArticleConditionType.RoleLevel:
                    {
                        return aMoudlePlay.RoleInfo.ComparisonLevel(bConditionInfoModel.nPara1);
                    }
            }
            return false;
        }

        /// <summary>
        /// Only Honor is evaluated; every other type returns false.
        /// </summary>
        public bool IsCanUpgrade(EHonorArticleType eType, bool bTips = false)
        {
            switch (eType)
            {
                case EHonorArticleType.Honor:
                    return BHonorRedPoint(bTips);
            }
            return false;
        }


        /// <summary>
        /// Requires both a current and a next row. It checks GS, then feng shui level, then Energy,
        /// then items, and stops at the first failure. With tips, GS, feng shui and item failures
        /// show a notice, while an Energy shortfall fails without one. For example, GS 900 against
        /// a need of 1000 fails at the first step.
        /// </summary>
        public bool BHonorRedPoint(bool bTips = false)
        {
            if (HonorNextTemplate == null || HonorTempLate == null)
                return false;
            CRoleInfo aRoldInfo = aMoudlePlay.RoleInfo;
            if (aRoldInfo.GsValue < HonorNextTemplate.nNeedFight)
            {
                if (bTips)
                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90060924, HonorNextTemplate.nNeedFight));
                return false;
            }
            else if (aMoudlePlay.RoleInfo.FengShuiLevel < HonorNextTemplate.nNeedGeomancy)
            {
                if (bTips)
                    aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90099262));
                return false;
            }
            else if (aRoldInfo.GetCurrencyNum(E_CoinType.Energy) < HonorNextTemplate.nNeedEnergy)
            {
                return false;
            }
            else if (!BNeedItemSatisfy(HonorNextTemplate.arrUpLevelNeedItem, bTips, EHonorArticleType.Honor))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// The index is the enum value minus one into arrArtcleMaxNum. An entry of -1 allows any
        /// level, and otherwise the level must not exceed it: a limit of 5 allows levels up to 5.
        /// An out-of-range index or a null entry returns false.
        /// </summary>
        private bool BArticleRedPointByLevel(EHonorArticleType eType, int nLevel)
        {
            int nIndex = (int)eType - 1;
            if (HonorTempLate == null || HonorTempLate.arrArtcleMaxNum.Length <= nIndex || HonorTempLate.arrArtcleMaxNum[nIndex] == null)
                return false;
            if (HonorTempLate.arrArtcleMaxNum[nIndex].nNumber == -1 || nLevel <= HonorTempLate.arrArtcleMaxNum[nIndex].nNumber)
                return true;
            return false;
        }

        /// <summary>
        /// An article type counts as open once its current ID resolves to a row; Honor and any
        /// other value return false.
        /// </summary>
        public bool BOpenHonorArticle(EHonorArticleType eType)
        {
            switch (eType)
            {
                case EHonorArticleType.Compass:
                    if (HonorCompassTempLate != null)
                        return true;
                    break;
                case EHonorArticleType.Amulet:
                    if (HonorAmuletTempLate != null)
                        return true;
                    break;
                case EHonorArticleType.Geomantic:
                    if (HonorGeomanticTempLate != null)
                        return true;
                    break;
            }
            return false;
        }
    }
}

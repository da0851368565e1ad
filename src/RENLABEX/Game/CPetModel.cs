/*
 * Holds the client-side state of one pet and derives from it what the pet screens need: names,
 * level caps, growth, costs, red-point flags and formation-slot candidates. A constructor or one
 * of the SetUp overloads copies fields from a network message. Most other members then combine
 * those fields with static tables read through AData<T>.Dict and PetConfigData.Get(), and with
 * live game state reached through CGameMaster.Instance.MoudlePlay. Several lookups are cached
 * lazily in private fields, but only two of those caches are ever cleared: the reincarnation entry
 * by SetUp(GhostPetSpecificInfo) and the breakthrough bonus by CleanPetFusionExpModel. The level
 * and fusion red-point flags are written by IsAddExpUpLevelRedPoint and
 * IsAddFuseExpUpLevelRedPoint and only read later by IsRedPoint, so those setters must run before
 * IsRedPoint can report them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LiteExtra;
using message;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    /// <summary>
    /// One pet as the client sees it. Instances come either from a bare table id (no level, no
    /// managers) or from one of three message types, and each of these fills a different subset of
    /// the fields below.
    /// </summary>
    public class CPetModel
    {
        /// <summary>
        /// Per-instance id exposed as SpriteID. It is compared with the ids of the entries in
        /// PetLogic.ArrPetList to find this pet, or to leave it out of its own formation
        /// candidates.
        /// </summary>
        private string nSpriteId;
        /// <summary>
        /// Filled lazily by PetTempLate from nPetId and null while no table entry matches.
        /// </summary>
        private PetInfoData aPetData;
        /// <summary>
        /// Table key exposed as PetModelId. It indexes PetInfoData, is matched against
        /// PetCompoundData.petId and is the id searched for in fetter combinations.
        /// </summary>
        private int nPetId;
        private string strPetName;
        private int nPetFight;
        private int nPetLevel;
        private int nPetExp;
        /// <summary>
        /// Written only by SetUp(GhostPetSpecificInfo). GetFromationEmptyEyes reads the
        /// PetFormationInfo of the matching ArrPetList entry rather than this instance's own value.
        /// </summary>
        private GPPositionData nPetPosition;
        /// <summary>
        /// Starts at 1 and is overwritten by the simple message or by the position in the specific
        /// message. IsOpenPetFunction treats -1 as having no formation, and GetPetFormationEyesList
        /// rejects any negative id.
        /// </summary>
        private int nPetFormaitonId = 1;
        /// <summary>
        /// The rebirth count feeds most caps: max level, fuse max level, breakthrough max and
        /// feature unlocks. It is also used as a key into PetReincarnData, at count - 1 for the
        /// title and at count for the next cost.
        /// </summary>
        private int nPetRebirthCount;
        private int nPetBreakThrough;//突破次数
        private int nFuseLevel;//融合星级
        private int nFuseExp;//融合经验
        /// <summary>
        /// Returned by GetPetGrowUp when no fuse level is given; set only from the specific
        /// message.
        /// </summary>
        private int nPetNowGrowUpValue;//当前成长值
        /// <summary>
        /// Created either lazily by the PetSkillManage property or inside
        /// SetUp(GhostPetSpecificInfo). GetSkillNum tolerates null here, but the concise and lock
        /// cost methods read this field directly, so it must exist before they are called.
        /// </summary>
        private CPetSkillManage aPetSkillManage;
        /// <summary>
        /// Created only by SetUp(GhostPetSpecificInfo), so it is null for pets built from the other
        /// messages. The red-point checks test it for null before use.
        /// </summary>
        private CPetPropertyManage aPetPropertyManage;
        /// <summary>
        /// SetJewelSkillData writes skillLevel on this object in place instead of replacing it.
        /// </summary>
        public GhostPetSkill nPetJewelSkillLevel;
        /// <summary>
        /// Used as the out target of the lookup in PetFormationLevel. It therefore holds whichever
        /// entry was read last, or null after a miss.
        /// </summary>
        private PetFormationData aFormationData;

        private List<PropPairMsg> aFormationPropData;
        /// <summary>
        /// None means the pet is not deployed. IsRedPoint returns false straight away for it, and
        /// formation candidates must have this value.
        /// </summary>
        private E_PetBattleType ePetBattleType = E_PetBattleType.None;//战斗类型;

        public bool bHasCultivateDetailsProperty;
        public CPetCultivateDetailsProperty aPetCultivateDetailsProperty;
        /// <summary>
        /// Created by the first SetUpPetSkillConciseResult call and updated in place by later
        /// calls.
        /// </summary>
        public CPetSkillConciseResult aPetSkillConciseResult;

        public PetCompoundStruct petSynthesisCondition { get; set; }

        /// <summary>
        /// Set from the simple message or by SetUpPetCultivateDetailsProperty. Any true value makes
        /// IsCultivate and IsCultivateNotContainLevel report progress.
        /// </summary>
        public bool bIsCultivate { get; set; }
        /// <summary>
        /// Level of the formation the pet currently uses. It falls back to 1 when nPetFormaitonId
        /// has no PetFormationData entry, including the -1 case.
        /// </summary>
        public int PetFormationLevel
        {
            get
            {
                // On a miss, TryGetValue also sets the aFormationData field to null, not just the
                // local result.
                if (AData<PetFormationData>.Dict.TryGetValue(nPetFormaitonId, out aFormationData))
                {
                    return aFormationData.level;
                }
                return 1;
            }
        }
        /// <summary>
        /// Each row of nPetFormationIcon is read as [minLevel, maxLevel, icon], with both bounds
        /// inclusive, and the first row whose range contains PetFormationLevel wins. For example,
        /// with rows [1,5,a] and [6,10,b], a level of 7 returns b. When no row matches, the result
        /// is 0.
        /// </summary>
        public int PetFormationIcon
        {
            get
            {
                int[][] arrFomationIcon = PetConfigData.Get().nPetFormationIcon;
                int i = 0;
                for (i = 0; i < arrFomationIcon.Length; i++)
                {
                    var level = arrFomationIcon[i];
                    // PetFormationLevel is re-evaluated twice per row, and each evaluation repeats
                    // the dictionary lookup.
                    if (PetFormationLevel >= level[0] && PetFormationLevel <= level[1])
                    {
                        return level[2];
                    }
                }
                return 0;
            }
        }
        
        /// <summary>
        /// The result holds only the empty slots 0..4, each mapped to true.
        /// Occupied slots are left out rather than stored as false.
        /// </summary>
        public Dictionary<int,bool> GetFromationEmptyEyes()
        {
            // Only the keys of this dictionary matter; the stored false values are never read.
            Dictionary<int,bool> hasPetFormationDcit = new Dictionary<int, bool>();
            Dictionary<int,bool> emptyPetFormationDcit = new Dictionary<int, bool>();

            var petList = CGameMaster.Instance.MoudlePlay.PetLogic.ArrPetList;
            if (petList != null && petList.Count > 0)
            {
                for (int i = 0; i < petList.Count; i++)
                {
                    // The pet is matched by SpriteID, so the slots seen are those stored on this
                    // pet's ArrPetList entry. If no entry matches, or its formation is null, every
                    // slot from 0 to 4 is reported empty.
                    if (SpriteID == petList[i].SpriteID && petList[i].PetFormationInfo != null)
                    {
                        List<message.KeyValuePair> infoDict = petList[i].PetFormationInfo.positionInfo;
                        if (infoDict != null && infoDict.Count > 0)
                        {
                            for (int j = 0; j < infoDict.Count; j++)
                            {
                                int formationEyesPosition = infoDict[j].key;
                                // Dictionary.Add throws if positionInfo repeats a key.
                                hasPetFormationDcit.Add(formationEyesPosition,false);
                            }
                        }
                    }
                }
            }

            // Only slot indices 0 to 4 are produced; occupied keys outside that range are
            // collected but change nothing. For example, occupied keys {0, 2} give {1: true, 3:
            // true, 4: true}.
            for (int i = 0; i < 5; i++)
            {
                if (!hasPetFormationDcit.ContainsKey(i))
                {
                    emptyPetFormationDcit.Add(i, true);//True表示位置为空
                }
            }
            
            return emptyPetFormationDcit;
        }
        
        /// <summary>
        /// Lists the pets that could fill slot formationPos of this pet's formation. It returns
        /// null, rather than an empty list, when there is no formation info or the id is negative,
        /// so callers must test for both cases.
        /// </summary>
        public List<CPetModel> GetPetFormationEyesList(int formationPos)
        {
            List<CPetModel> cPetModelList = new List<CPetModel>();
            if (PetFormationInfo == null || PetFormationId < 0)
            {
                return null;
            }
            try
            {
                CPetTacticalFormationModule petTacticalFormationModule = new CPetTacticalFormationModule();
                var petLogic = CGameMaster.Instance.MoudlePlay.PetLogic;
                // The requirement array is read as [quality, model id or -1 for any model, minimum
                // rebirth count]. It must have at least three entries.
                var petFormationEyesReqArr = petTacticalFormationModule.GetNeedPetByFormationID(PetFormationId, formationPos);
                var petList = petLogic.ArrPetList;
                if (petList != null &&petList.Count > 0)
                {
                    for (int i = 0; i < petList.Count; i++)
                    {
                        // Every check below must pass. For example, requirements [3, -1, 2] accept
                        // any pet of quality 3 that has at least two rebirths.
                        if (petList[i].PetTempLate.nPetQuality == petFormationEyesReqArr[0])
                        {
                            if (petFormationEyesReqArr[1] == -1 || petList[i].PetModelId == petFormationEyesReqArr[1])
                            {
                                if (petList[i].PetRebirthCount >= petFormationEyesReqArr[2])
                                {
                                    // Candidates must also be undeployed, must not be this pet
                                    // itself and must not be experience pets.
                                    if (petList[i].PetBattleType == E_PetBattleType.None && petList[i].SpriteID != nSpriteId
                                        && (!petList[i].PetTempLate.BIsExpPet))
                                    {
                                        cPetModelList.Add(petList[i]);
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (Exception)
            {
                // The exception is logged with the slot and then rethrown, so the sort below is
                // skipped and the caller receives the exception.
                Debug.Log(" PetFormationInfo == null  formationPos  " + formationPos);
                throw;
            }

            // The list is sorted in place; the return value is the same list and is ignored here.
            CanUpFormationSort(cPetModelList);
            return cPetModelList;
        }

        /// <summary>
        /// Selection sort by ascending rebirth count. For example,
        /// counts [3,1,2] become [1,2,3]. It is not stable, so pets with equal counts may change
        /// order.
        /// </summary>
        private List<CPetModel> CanUpFormationSort(List<CPetModel> cPetModelList)
        {
            int cnt = cPetModelList.Count;
            int minIndex = 0;
            CPetModel temp = null;
            // Each pass moves the smallest remaining rebirth count into position i. The swap
            // happens even when minIndex is still i, which then leaves the list unchanged.
            for (int i = 0; i < cnt - 1; i++)
            {
                minIndex = i;
                for (int j = i + 1; j < cnt; j++)
                {
                    if (cPetModelList[j].PetRebirthCount < cPetModelList[minIndex].PetRebirthCount )
                    {
                        minIndex = j;
                    }
                }

                temp = cPetModelList[i];
                cPetModelList[i] = cPetModelList[minIndex];
                cPetModelList[minIndex] = temp;
            }


            return cPetModelList;
        }

        /// <summary>
        /// Both the candidate list and the empty-slot map are built before the slot test. The
        /// result is true only when the slot is empty and at least one candidate exists. An
        /// occupied slot, or a null or empty candidate list, gives false.
        /// </summary>
        public bool IsShowRedPoint(int formationPos)
        {
            var needpetList = GetPetFormationEyesList(formationPos);
            var petEmptyEyesList = GetFromationEmptyEyes();
            bool isShowRedPoint = false;
            if (petEmptyEyesList.ContainsKey(formationPos))
            {
                if (needpetList != null && needpetList.Count > 0)
                {
                    isShowRedPoint = true;
                }
                else
                {
                    isShowRedPoint = false;
                }
            }
            return isShowRedPoint;
        }

        /// <summary>
        /// This method returns the same value as IsShowRedPoint for every input, through an early
        /// return instead of the else branch.
        /// </summary>
        public bool IsFormationOutSideShowRedPoint(int formationPos)
        {
            var needpetList = GetPetFormationEyesList(formationPos);
            var petEmptyEyesList = GetFromationEmptyEyes();
            bool isShowRedPoint = false;
            if (petEmptyEyesList.ContainsKey(formationPos))
            {
                if (needpetList != null && needpetList.Count > 0)
                {
                    return true;
                }
                isShowRedPoint = false;
            }
            return isShowRedPoint;
        }
        
        /// <summary>
        /// Probes slots 0 to 4 in order and stops at the first slot that shows a red point. Every
        /// probe rebuilds both lists, so a false result costs ten scans of ArrPetList.
        /// </summary>
        public bool IsPetFormationRedPoint
        {
            get
            {
                bool tempRedPoint = false;
                for (int i = 0; i < 5; i++)
                {
                    if (IsFormationOutSideShowRedPoint(i))
                    {
                        tempRedPoint = true;
                        break;
                    }
                }
                return tempRedPoint;
            }
        }
        
        public int PetNowGrowUpValue
        {
            get { return nPetNowGrowUpValue; }
        }
        public int PetModelId
        {
            get { return nPetId; }
        }
        /// <summary>
        /// The lookup runs on first access and is retried on every access until it succeeds. Once
        /// found, the template is kept for the object's lifetime, because the SetUp overloads do
        /// not clear it.
        /// </summary>
        public PetInfoData PetTempLate
        {
            get
            {
                if (aPetData == null)
                {
                    AData<PetInfoData>.Dict.TryGetValue(nPetId, out aPetData);
                }
                return aPetData;
            }
        }
        private PetCompoundData petCompoundTempLate;
        /// <summary>
        /// Scans every PetCompoundData entry in dictionary order and caches the first one whose
        /// petId equals nPetId. When nothing matches, the field stays null and the full scan
        /// repeats on each access.
        /// </summary>
        public PetCompoundData PetCompoundTempLate
        {
            get 
            {
                if (petCompoundTempLate == null)
                {
                    IEnumerator<KeyValuePair<int, PetCompoundData>> petCompoundDataEnumerator = AData<PetCompoundData>.Dict.GetEnumerator();
                    while (petCompoundDataEnumerator.MoveNext())
                    {
                        if (petCompoundDataEnumerator.Current.Value.petId == nPetId)
                        {
                            petCompoundTempLate = petCompoundDataEnumerator.Current.Value;
                            break;
                        }
                    }
                }
                return petCompoundTempLate; 
            }
        }


        private PetReincarnData aPetReincarnData;
        /// <summary>
        /// The title entry is keyed by rebirth count minus one: two rebirths read entry 1, and zero
        /// rebirths read key -1. The cache is cleared at the end of SetUp(GhostPetSpecificInfo) so
        /// that the next read follows the new count.
        /// </summary>
        public PetReincarnData PetReincarnTempLate
        {
            get
            {
                if (aPetReincarnData == null)
                {
                    AData<PetReincarnData>.Dict.TryGetValue(nPetRebirthCount - 1, out aPetReincarnData);
                }
                return aPetReincarnData;
            }
        }
        //宠物转生称号
        public string PetReincarnName
        {
            get
            {
                if (PetReincarnTempLate != null)
                {
                    // This returns an empty string when the pet has no reincarnation entry, such
                    // as when the key is -1.
                    return CTools.GetTextByStrID(PetReincarnTempLate.nName);
                }
                return "";
            }
        }
        public int FuseLevel
        {
            get { return nFuseLevel; }
        }
        public int FuseExp
        {
            get { return nFuseExp; }
            set { nFuseExp = value; }
        }
        public E_PetBattleType PetBattleType
        {
            get { return ePetBattleType; }
            set { ePetBattleType = value; }
        }
        public int PetBreakThrough
        {
            get { return nPetBreakThrough; }
        }
        /// <summary>
        /// Created once from the template's leader skill id. While the template is missing, this
        /// stays null and creation is retried on each access.
        /// </summary>
        public CPetSkillManage PetSkillManage
        {
            get
            {
                if (aPetSkillManage == null && PetTempLate != null)
                {
                    aPetSkillManage = new CPetSkillManage(PetTempLate.nPetLeaderSkillID);
                }
                return aPetSkillManage;
            }
        }
        public CPetPropertyManage PetPropertyManage
        {
            get { return aPetPropertyManage; }
        }
        public int PetRebirthCount
        {
            get { return nPetRebirthCount; }
        }
        public int PetExp
        {
            get { return nPetExp; }
        }
        public int PetLevel
        {
            get { return nPetLevel; }
        }
        /// <summary>
        /// Starts from the cap configured for the current rebirth count. While the role has a peak
        /// level above 0, that cap applies unchanged; otherwise it is lowered to the role level.
        /// For example, a cap of 60 and a role level of 45 give 45, and a role level of 70 gives
        /// 60. A missing role info also gives the configured cap.
        /// </summary>
        public int PetMaxLevel
        {
            get
            {
                int nPetMaxLevel = PetConfigData.Get().GetPetMaxLevel(PetRebirthCount);
                CRoleInfo info = CGameMaster.Instance.MoudlePlay.RoleInfo;
                if (info == null)
                {
                    return nPetMaxLevel;
                }
                if (info.RolePeakLevel > 0)
                {
                    return nPetMaxLevel;
                }
                if (info.RoleLevel <= nPetMaxLevel)
                {
                    return info.RoleLevel;
                }
                return nPetMaxLevel;
            }
        }
        public int PetFight
        {
            get { return nPetFight; }
            set { nPetFight = value; }
        }
        /// <summary>
        /// A name sent in a message, or set by SetName, takes priority over the template's
        /// localized name. When there is neither, the result is an empty string.
        /// </summary>
        public string PetName
        {
            get
            {
                if (!string.IsNullOrEmpty(strPetName))
                {
                    return strPetName;
                }
                if (PetTempLate != null)
                {
                    return CTools.GetTextByStrID(PetTempLate.nPetName);
                }
                return "";
            }
        }
        //宠物唯一ID
        public string SpriteID
        {
            get { return nSpriteId; }
        }
        public GPPositionData PetFormationInfo
        {
            get { return nPetPosition; }
            set { nPetPosition = value; }
        }
        public int PetFormationId
        {
            get { return nPetFormaitonId; }
            set { nPetFormaitonId = value; }
        }

        public List<PropPairMsg> PetFormationProp
        {
            get { return aFormationPropData; }
            set { aFormationPropData = value; }
        }
        /// <summary>
        /// 宠物图标ID 
        /// </summary>
        public int PetQualityIcon
        {
            get
            {
                if (PetTempLate != null)
                {
                    return PetTempLate.GetQualityIcon();
                }
                return 0;
            }
        }
        //宠物星级
        private float fPetStar = -1.0f;
        /// <summary>
        /// -1 marks the star as not yet computed. The value is cached only once a template exists,
        /// so a 0 returned while the template is missing is recomputed later.
        /// </summary>
        public float PetStar
        {
            get
            {
                if (fPetStar == -1.0f)
                {
                    if (PetTempLate == null)
                    {
                        return 0;
                    }
                    fPetStar = PetTempLate.GetPetStar();
                }
                return fPetStar;
            }
        }
        /// <summary>
        /// 合成需要的材料宠物
        /// </summary>
        public int[] SynthesisMaterialPet
        {
            get 
            {
                if(PetCompoundTempLate != null)
                {
                    return PetCompoundTempLate.GetMaterialPet();
                }
                return null;
            }
        }

        /// <summary>
        /// 激活的羁绊集合
        /// </summary>
        public List<int> ltActivateFetter { get; set; } 

        /// <summary>
        /// True only when a concise result exists and that result reports that it has data.
        /// </summary>
        public bool bHasPetSkillConciseResult
        {
            get { return aPetSkillConciseResult != null && aPetSkillConciseResult.BHasConcoseResult(); }
        }

        /// <summary>
        /// Only SetUp(GhostPetSpecificInfo) makes this true. The constructors and the other SetUp
        /// overloads leave it false.
        /// </summary>
        public bool IsCompleteInfo()
        {
            return bHasCompleteInfo;
        }

        /// <summary>
        /// Sets only the table id, so level and every other counter stay 0 and no managers exist.
        /// </summary>
        public CPetModel(PetInfoData info)
        {
            nPetId = info.iId;
        }
        public CPetModel(GhostPetSimpleInfo info)
        {
            SetUp(info);
        }

        public CPetModel(GhostPetSpecificInfo info)
        {
            SetUp(info);
        }
        /// <summary>
        /// Like the table-data constructor, but it also starts the level at 1.
        /// </summary>
        public CPetModel(int nPetModelID)
        {
            nPetId = nPetModelID;
            nPetLevel = 1;
        }
        public CPetModel(GhostPetVisitCardInfo info)
        {
            SetUp(info);
        }

        /// <summary>
        /// Visit-card pets are always marked Lead or Upbattle, never None, so IsRedPoint does not
        /// stop early for them.
        /// </summary>
        public void SetUp(GhostPetVisitCardInfo info)
        {
            nSpriteId = info.petId;
            nPetId = info.modelId;
            nPetLevel = info.level;
            nFuseLevel = info.fuseLevel;
            nPetRebirthCount = info.reBornNum;
            ePetBattleType = (info.isLeader ? E_PetBattleType.Lead : E_PetBattleType.Upbattle);
        }
        //设置宠物简单信息
        public void SetUp(GhostPetSimpleInfo info)
        {
            // The simple message leaves the position, property manager, skills and growth
            // untouched and does not set bHasCompleteInfo. UpdatePetCompleteParam will therefore
            // still request the full data afterwards.
            nSpriteId = info.id;
            nPetId = info.modelId;
            strPetName = info.name;
            nPetRebirthCount = info.rebornNum;
            nPetFight = info.battlePower;
            nPetLevel = info.level;
            nPetExp = info.levelExp;
            bIsCultivate = info.isHadPy;
            nFuseLevel = info.fuseLevel;
            nFuseExp = info.fuseLevelExp;
            nPetFormaitonId = info.currPositionId;
            nPetBreakThrough = info.breakCount;
            nPetJewelSkillLevel = info.diamondSkillLeve;
        }

        //设置宠物专用信息
        public void SetUp(GhostPetSpecificInfo info)
        {
            // The specific message fills every field that the other overloads fill and builds the
            // managers as well. The steps at the end depend on the template and on
            // nPetRebirthCount, which are set here first.
            nSpriteId = info.id;
            nPetId = info.modelId;
            strPetName = info.name;
            nPetRebirthCount = info.rebornNum;
            nPetLevel = info.level;
            nPetExp = info.exp;
            nFuseExp = info.fuseExp;
            nFuseLevel = info.fuseLevel;
            nPetBreakThrough = info.breakLimitNum;
            nPetFight = info.battlePower;
            nPetPosition = info.position;
            nPetJewelSkillLevel = info.diamondSkillLeve;
            // Without a position, the previous formation id is kept.
            if (info.position != null)
                nPetFormaitonId = info.position.currPositionId;
            aFormationPropData = info.positionPropList;
            // battleState is cast straight to E_PetBattleType, so its numeric values must line up
            // with the enum's.
            PetBattleType = (E_PetBattleType)info.battleState;
            // Reached only when the PetSkillManage property could not create the manager itself,
            // which happens only while the template is missing.
            if (PetSkillManage == null)
            {
                aPetSkillManage = new CPetSkillManage(PetTempLate.nPetLeaderSkillID);
            }
            PetSkillManage.SetUp(info.leaderSkill, info.randomSkill);
            // The first call builds the manager from allProperty; later calls refresh the existing
            // instance with the same data.
            if (PetPropertyManage == null)
            {
                aPetPropertyManage = new CPetPropertyManage(info.allProperty);
            }
            else
                PetPropertyManage.SetUp(info.allProperty);

            // Skill-derived properties are applied after the base properties, onto whichever
            // manager instance results from the branch above.
            PetPropertyManage.SetUpSkillProperty(info.randomSkillProperty);
            //更新宠物洗练结果
            SetUpPetSkillConciseResult(info.randomSkill, info.skillPowerDifference);
            nPetNowGrowUpValue = info.growthRate;
            // From this point UpdatePetCompleteParam raises its event instead of sending a
            // request.
            bHasCompleteInfo = true;

            // Clearing this cache here makes PetReincarnTempLate re-read its entry with the
            // rebirth count set above.
            aPetReincarnData = null;
        }

        //更新钻石技能等级
        public void SetJewelSkillData(int level)
        {
            // When no jewel skill was received, this call changes nothing.
            if (nPetJewelSkillLevel != null)
            {
                nPetJewelSkillLevel.skillLevel = level;
            }
        }
        // 是否可以开启某项功能
        public bool IsOpenPetFunction(E_PetFunction eType, bool bTips = false)
        {
            // Function types that this switch does not handle are always allowed. A blocked
            // function returns false, and when bTips is set it also shows a notice; that notice
            // naming the required title appears only if the matching PetReincarnData entry exists.
            switch (eType)
            {
                case E_PetFunction.PetStudySkill:
                    if (PetRebirthCount < PetConfigData.Get().nPetOpenSkillCondition)
                    {
                        if (bTips)
                        {
                            PetReincarnData data = null;
                            // The required title is read at the unlock count minus one, the same
                            // indexing PetReincarnTempLate uses.
                            if (AData<PetReincarnData>.Dict.TryGetValue(PetConfigData.Get().nPetOpenSkillCondition - 1, out data))
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098482, CTools.GetTextByStrID(data.nName)));
                            }
                        }
                        return false;
                    }
                    break;
                case E_PetFunction.PetSkillConcise:
                    if (PetRebirthCount < PetConfigData.Get().nPetOpenSkillCondition)
                    {
                        if (bTips)
                        {
                            PetReincarnData data = null;
                            if (AData<PetReincarnData>.Dict.TryGetValue(PetConfigData.Get().nPetOpenSkillCondition - 1, out data))
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098481, CTools.GetTextByStrID(data.nName)));
                            }
                        }
                        return false;
                    }
                    else if (PetSkillManage == null || !IsSkillFull())
                    {
                        // This branch is reached only after the rebirth requirement passes; skill
                        // concise also needs a skill manager and a full set of skills, as
                        // IsSkillFull checks.
                        if (bTips)
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098510));
                        }
                        return false;
                    }
                    break;
                case E_PetFunction.PetFuse:
                    // The unlock count is read once here for the title lookup and again in the
                    // comparison; both reads come from the same config object.
                    int nOpenFuse = PetConfigData.Get().nPetOpenFusion;
                    if (PetRebirthCount < PetConfigData.Get().nPetOpenFusion)
                    {
                        if (bTips)
                        {
                            PetReincarnData data = null;
                            if (AData<PetReincarnData>.Dict.TryGetValue(nOpenFuse - 1, out data))
                            {
                                if (data != null)
                                {
                                    CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098070, CTools.GetTextByStrID(data.nName)));
                                }
                            }
                        }
                        return false;
                    }
                    break;
                case E_PetFunction.PetFormation:
                    // The missing-formation check comes before the rebirth check, so a pet with no
                    // formation gets that notice even when its rebirth count is too low.
                    if (PetFormationId == -1)
                    {
                        if (bTips)
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90162683);
                        }
                        return false;
                    }
                    
                    if (PetRebirthCount < PetConfigData.Get().nPetOpenFormation)
                    {
                        if (bTips)
                        {
                            PetReincarnData data = null;
                            if (AData<PetReincarnData>.Dict.TryGetValue(PetConfigData.Get().nPetOpenFormation - 1, out data))
                            {
                                // The notice text is formatted with the required rebirth count.
                                // The reincarnation entry only decides whether a notice is shown;
                                // its title is not used.
                                string str = string.Format(CTools.GetTextByStrID(90162676), PetConfigData.Get().nPetOpenFormation);
                                CGameMaster.Instance.MoudlePlay.ShowNotice(str);
                            }
                        }
                        return false;
                    }
                    break;
            }
            return true;
        }
        /// <summary>
        /// 宠物完全信息
        /// </summary>
        private bool bHasCompleteInfo = false;
        /// <summary>
        /// With complete data already held, this raises EventUpdatePetCompleteParam if anyone
        /// listens; otherwise it asks PetLogic.SendPetCompleteInfo for this pet. It does nothing at
        /// all when PetLogic is null.
        /// </summary>
        public void UpdatePetCompleteParam()
        {
            var logic = CGameMaster.Instance.MoudlePlay.PetLogic;
            if (logic == null)
            {
                return;
            }
            if (bHasCompleteInfo)
            {
                if (logic.EventUpdatePetCompleteParam != null)
                {
                    logic.EventUpdatePetCompleteParam(SpriteID, E_PetUpdateParamType.Complete);
                }
                return;
            }
            logic.SendPetCompleteInfo(SpriteID);
        }
        //刷新经验
        public int GetPetLevelExp(int nLevel = -1)
        {
            // -1 stands for the current level. The experience needed also depends on the
            // template's quality and the rebirth count, so the template must exist.
            if (nLevel == -1)
            {
                nLevel = nPetLevel;
            }
            return PetConfigData.Get().GetPetUpLevelExp(nLevel, (E_Quality)PetTempLate.nPetQuality, PetRebirthCount);
        }
        /// <summary>
        /// Creates the concise result on the first call and afterwards updates that same instance,
        /// so references to it stay valid.
        /// </summary>
        public void SetUpPetSkillConciseResult(List<GhostPetRandomSkill> arrPetSkillConcise, int nSkillPowerDifference = 0)
        {
            if (aPetSkillConciseResult == null)
            {
                aPetSkillConciseResult = new CPetSkillConciseResult(arrPetSkillConcise, nSkillPowerDifference);
            }
            else
            {
                aPetSkillConciseResult.SetUp(arrPetSkillConcise, nSkillPowerDifference);
            }
        }
        public void SetUpPetCultivateDetailsProperty(bool bHasCultivateDetails, CPetPropertyManage aProperty = null, int _nFight = 0)
        {
            bIsCultivate = true;
        }
        /// <summary>
        /// Combines every red-point kind. Because IsRedPoint stops at the first hit, the order of
        /// the arguments only decides which checks actually run.
        /// </summary>
        public bool bRedPoint()
        {
            return IsRedPoint(
                E_PetRedPointType.PetBreakThrough,
                E_PetRedPointType.PetCultivate,
                E_PetRedPointType.PetFush,
                E_PetRedPointType.PetRebirth,
                E_PetRedPointType.PetUpLevel,
                E_PetRedPointType.PetFormation);
        }
        /// <summary>
        /// Set only by IsAddExpUpLevelRedPoint and IsAddFuseExpUpLevelRedPoint. They keep their
        /// last value until those methods run again.
        /// </summary>
        private bool bAddRedPoint = false;
        private bool bAddFuseRedPoint = false;
        /// <summary>
        /// Undeployed pets never show a red point. Otherwise the listed kinds are checked in order,
        /// and true is returned as soon as one of them holds. An empty argument list gives false.
        /// </summary>
        public bool IsRedPoint(params E_PetRedPointType[] ltEType)
        {
            if (PetBattleType == E_PetBattleType.None)
            {
                return false;
            }
            bool bRet = false;
            for (int i = 0; i < ltEType.Length; i++)
            {
                switch (ltEType[i])
                {
                    case E_PetRedPointType.PetUpLevel:
                        bRet = bAddRedPoint;
                        break;
                    case E_PetRedPointType.PetRebirth:
                        bRet = IsReincarnRedPoint();
                        break;
                    case E_PetRedPointType.PetFush:
                        // The fusion flag counts only while fusion is unlocked by rebirth and the
                        // fuse level is below its cap.
                        bRet = (bAddFuseRedPoint && IsOpenFuse() && !IsPetFuseMaxLevel());
                        break;
                    case E_PetRedPointType.PetBreakThrough:
                        // The breakthrough point needs breakthroughs left for this rebirth count,
                        // a property manager that allows a breakthrough, and enough materials,
                        // which are checked without tips or a callback.
                        bRet = IsCanBreakThrough() && PetPropertyManage != null && PetPropertyManage.IsCanBreakThrough() && IsPetBreakThrough(null, false);
                        break;
                    case E_PetRedPointType.PetCultivate:
                        // The cultivate point requires that the property manager does not allow a
                        // breakthrough, so for a given manager state it never coincides with the
                        // breakthrough point. It also dereferences the template without a null
                        // check.
                        bRet = (!PetTempLate.BIsExpPet) && PetPropertyManage != null && !PetPropertyManage.IsCanBreakThrough() && IsPetCultivate(false);
                        break;
                    case E_PetRedPointType.PetFormation:
                        // The formation point is shown only once formation is unlocked by rebirth,
                        // even when a slot has candidates.
                        bRet = IsPetFormationRedPoint && !(PetRebirthCount < PetConfigData.Get().nPetOpenFormation);
                        break;
                }
                if (bRet)
                {
                    return true;
                }
            }
            return false;
        }
        //当前宠物是否是队长并且触发羁绊
        public bool IsLeaderFetter(ref int nFetterIconId, bool bShowFetter = false, bool bActivate = false, bool bCanActivate = false)
        {
            // Leader fetter activation is decided entirely by PetBattleTeam. nFetterIconId is
            // written only when the result is true, and is otherwise left as the caller passed it.
            if (CGameMaster.Instance.MoudlePlay.PetLogic.PetBattleTeam.GetLeaderFetterIDByCanActivate(this, bShowFetter, bActivate))
            {
                nFetterIconId = 91203428;
                return true;
            }
            return false;
        }
        //当前宠物是否是羁绊
        public bool IsFormationFetter(ref int nFetterIconId)
        {
            // Walks the fetters of the deployed pets. It returns false as soon as this pet's model
            // id is found on the team leader or among the battle pets. Otherwise it returns true,
            // with the fetter icon id, when this model id appears in a fetter's combination.
            CPetBattleInfo aFormation = CGameMaster.Instance.MoudlePlay.PetLogic.PetBattleTeam;
            CPetModel[] arr = aFormation != null ? aFormation.arrPetBattleParam : null;
            if (aFormation == null)
            {
                return false;
            }
            // A null team returns false before this point, so arr is read only when the team
            // exists.
            var all = aFormation.GetUpBattlePetFettle();
            bool bFetter = false;
            bool bSameFetter = false;
            foreach (int nFetterId in all)
            {
                PetFetterData fetter = null;
                if (AData<PetFetterData>.Dict.TryGetValue(nFetterId, out fetter))
                {
                    PetInfoData petInfo = null;
                    if (AData<PetInfoData>.Dict.TryGetValue(PetModelId, out petInfo))
                    {
                        // bSameFetter is only ever set to true and is never reset inside the loop.
                        // It is set only when this pet's model id has a PetInfoData entry.
                        if (aFormation.aPetLeader != null && aFormation.aPetLeader.PetModelId == PetModelId)
                        {
                            bSameFetter = true;
                        }
                        if (arr != null && arr.Length > 0)
                        {
                            foreach (CPetModel model in arr)
                            {
                                if (model != null && model.PetModelId == PetModelId)
                                {
                                    bSameFetter = true;
                                    break;;
                                }
                            }
                        }
                    }
                    if (bSameFetter)
                    {
                        return false;
                    }
                    // Combination membership is checked only for fetters whose id is found in
                    // PetFetterData.
                    foreach (int nId in fetter.arrFetterCombination)
                    {
                        if (nId == PetModelId)
                        {
                            bFetter = true;
                            break;
                        }
                    }
                    if (bFetter)
                    {
                        break;
                    }
                }
            }
            if (bFetter)
            {
                nFetterIconId = 91203428;
                return true;
            }
            return false;
        }
        // 获取成长
        public int GetPetGrowUp(int nFuseLevel = -1)
        {
            // -1, or a missing template, returns the stored growth value. Any other fuse level
            // computes growth from that level's table, weighting each property value for the
            // player's career.
            if (nFuseLevel != -1 && PetTempLate != null)
            {
                PetFusionExpModel fusionExpModel = PetTempLate.arrGrowUp.GetFusionExps(nFuseLevel);

                if (fusionExpModel != null && fusionExpModel.arrExpModel != null)
                {
                    float fResult = 0;
                    PropertyData aPropData = null;
                    int nJob = CGameMaster.Instance.MoudlePlay.RoleInfo.JobID;

                    // 伪职业转真实职业
                    RoleBase aRole = null;
                    // The role's job id is mapped to its RoleBase career when an entry exists, and
                    // kept as it is otherwise.
                    if (AData<RoleBase>.Dict.TryGetValue(nJob, out aRole) && aRole != null)
                    {
                        nJob = aRole.career;
                    }

                    for (int i = 0; i < fusionExpModel.arrExpModel.Count; ++i)
                    {
                        if (AData<PropertyData>.Dict.TryGetValue(fusionExpModel.arrExpModel[i].nId, out aPropData) && aPropData != null)
                        {
                            // Properties missing from PropertyData add nothing to the sum.
                            fResult += aPropData.GetValueByCareer(nJob) * fusionExpModel.arrExpModel[i].fValue;
                        }
                    }

                    // The weighted sum is scaled by 100 and offset by 350, then truncated. For
                    // example, a sum of 1.5 gives 500, and a sum of 0 gives 350.
                    return (int)(fResult * 100 + 350);
                }
            }
            return PetNowGrowUpValue;
        }
        /// <summary>
        /// 获取宠物属性增幅百分比，取代GetPetGrowUp（int nFuseLevel = -1）函数
        /// </summary>
        /// <returns></returns>
        public float GetPetPropPercent()
        {
            // The current breakthrough bonus from GetPetBreakProperty is passed to the manager.
            // Without a manager the result is 0.
            if (aPetPropertyManage != null)
            {
                return aPetPropertyManage.GetPetPropertyIncreasePercent(GetPetBreakProperty());
            }
            return 0.0f;
        }
        /// <summary>
        /// True when any kind of progress exists: fusion, rebirth, level above 1, experience, the
        /// cultivate flag or a formation level above 1.
        /// </summary>
        public bool IsCultivate()
        {
            return nFuseExp > 0 || nFuseLevel > 0 || PetRebirthCount > 0 || nPetLevel > 1 || nPetExp > 0 || bIsCultivate || PetFormationLevel > 1;
        }
        /// <summary>
        /// This is the same test as IsCultivate minus the level and experience terms.
        /// </summary>
        public bool IsCultivateNotContainLevel()
        {
            return nFuseExp > 0 || nFuseLevel > 0 || PetRebirthCount > 0 || bIsCultivate || PetFormationLevel > 1;
        }
        /// <summary>
        /// Rebirth is possible while the count is below the template's maximum; a missing template
        /// always gives false.
        /// </summary>
        public bool IsCanRebirth()
        {
            if (PetTempLate == null)
            {
                return false;
            }
            return nPetRebirthCount < PetTempLate.nPetReincarnMaxNum;
        }
        /// <summary>
        /// The breakthrough cap depends on the rebirth count, through nPetBreakThroughMaxNum.
        /// </summary>
        public bool IsCanBreakThrough()
        {
            if (PetTempLate == null)
            {
                return false;
            }
            return nPetBreakThrough < nPetBreakThroughMaxNum;
        }
        /// <summary>
        /// Both caps below dereference the template without a null check, so they need it to exist.
        /// </summary>
        public int nPetFuseMaxLevel
        {
            get
            {
                return PetTempLate.GetPetFuseMaxLevel(nPetRebirthCount);
            }
        }
        public int nPetBreakThroughMaxNum
        {
            get
            {
                return PetTempLate.GetPetBreakThroughMaxNum(nPetRebirthCount);
            }
        }
        /// <summary>
        /// Builds a clone of the property manager from the breakthrough tables at the current count
        /// and at the next one. This needs both the template and a property manager.
        /// </summary>
        public CPetPropertyManage GetBreakThroughProperty()
        {
            PetMultipleParamModel petMulti = PetTempLate.arrPetBreakThroughProperty;
            return PetPropertyManage.Clone(petMulti.GetFusionExps(nPetBreakThrough), petMulti.GetFusionExps(nPetBreakThrough + 1));
        }
        public ItemNeed[] GetReincarnNeedItem()
        {
            PetReincarnData arrPetReincarnData = null;
            // The cost of the next rebirth is keyed by the current count, unlike the title lookup,
            // which uses count minus one. When no entry exists, the method returns null.
            AData<PetReincarnData>.Dict.TryGetValue(nPetRebirthCount, out arrPetReincarnData);
            if (arrPetReincarnData == null)
            {
                return null;
            }
            return arrPetReincarnData.GetReincarnNeedItem((E_Quality)PetTempLate.nPetQuality);
        }
        /// <summary>
        /// This compares against the configured cap for the rebirth count, not against PetMaxLevel
        /// with its role-level limit.
        /// </summary>
        public bool IsCanReincarn()
        {
            return PetConfigData.Get().GetPetMaxLevel(PetRebirthCount) <= PetLevel;
        }
        /// <summary>
        /// Also requires PetLogic to report the next reincarnation as open for the current rebirth
        /// count.
        /// </summary>
        public bool IsCanReincarnForRoleLevel()
        {
            return IsCanReincarn() && CGameMaster.Instance.MoudlePlay.PetLogic.IsOpenPetReincarn(PetRebirthCount);
        }
        /// <summary>
        /// True once the skill count reaches the maximum configured for the template's quality.
        /// </summary>
        public bool IsSkillFull()
        {
            return GetSkillNum() >= PetConfigData.Get().GetPetSkillMaxNum((E_Quality)PetTempLate.nPetQuality);
        }
        public List<PetParamModel> GetPetCultivateNeedItem()
        {
            if (PetTempLate == null || PetTempLate.ArrCultivateNeedItem == null)
            {
                return null;
            }
            // Cultivate and breakthrough materials are both indexed by the current breakthrough
            // count. A null list from either method means that nothing is required.
            PetFusionExpModel fusionExpModel = PetTempLate.ArrCultivateNeedItem.GetFusionExps(nPetBreakThrough);
            if (fusionExpModel != null)
            {
                return fusionExpModel.arrExpModel;
            }
            return null;
        }
        public List<PetParamModel> GetPetBreakThroughNeedItem()
        {
            if (PetTempLate == null || PetTempLate.ArrBreakThroughNeedItem == null)
            {
                return null;
            }
            PetFusionExpModel fusionExpModel = PetTempLate.ArrBreakThroughNeedItem.GetFusionExps(nPetBreakThrough);
            if (fusionExpModel != null)
            {
                return fusionExpModel.arrExpModel;
            }
            return null;
        }
        /// <summary>
        /// Unbound items are included in the counts. With tips on, IsConsumeItemEnough is called
        /// only for the first short item before returning false. A null list counts as affordable.
        /// </summary>
        public bool IsPetCultivate(bool bTips = true)
        {
            List<PetParamModel> arr = GetPetCultivateNeedItem();
            if (arr != null)
            {
                for (int i = 0; i < arr.Count; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arr[i].nId, true) < arr[i].nValue)
                    {
                        if (bTips)
                        {
                            CGameMaster.Instance.MoudlePlay.ItemLogic.IsConsumeItemEnough(arr[i].nId, arr[i].nValue);
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Only the first required item is checked. A null or empty list gives true without
        /// invoking the callback. When the item is short, universal fragments of the pet's quality
        /// may cover the shortfall.
        /// </summary>
        public bool IsPetBreakThrough(Action callBack, bool bTips = true)
        {
            List<PetParamModel> arr = GetPetBreakThroughNeedItem();

            if (arr != null && arr.Count > 0)
            {
                // If the item alone is enough, the callback runs at once and no dialog is shown.
                int nValue = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arr[0].nId, true);
                // 所需数量
                if (nValue >= arr[0].nValue)
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                    return true;
                }
                // -1 means no universal fragment is configured for this quality, and the check
                // fails.
                int nOmnipotentId = PetConfigData.Get().GetOmnipotentPetDebrisByQuality(PetTempLate.nPetQuality);
                // 品质代表碎片id
                if (nOmnipotentId == -1)
                {
                    if (bTips)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090148));
                    }
                    return false;
                }
                // For example, a need of 10 with 7 owned and 5 universal fragments gives 12, which
                // passes; the shortfall of 3 is then passed on to the dialog.
                if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(nOmnipotentId, true) + nValue < arr[0].nValue)
                {
                    if (bTips)
                    {
                        CGameMaster.Instance.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90090148));
                    }
                    return false;
                }
                // 用材料和万能碎片，弹出消耗提示
                if (callBack != null)
                {
                    // When fragments are needed, the callback is deferred to the dialog. Without a
                    // callback, the method still returns true and no dialog opens.
                    BreakThroughUseOmnipotentNum(nOmnipotentId, arr[0].nValue - nValue, callBack);
                }
            }
            return true;
        }

        // 万能碎片消耗提示
        void BreakThroughUseOmnipotentNum(int nId, int nNum, Action callBack)
        {
            // Shows a dialog listing the fragment count to be used next to the count owned. The
            // button built as btnDescCancel, labelled with string 90090046, runs the callback and
            // then closes the dialog. btnDescConfirm only closes it.
            var theModule = CGameMaster.Instance.MoudlePlay;
            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> infoList = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>()
            {
                new UiMessageBoxWithItemLogic.ItemDisplayInfo(nId,nNum,
                    theModule.ItemLogic.GetItemCountIgnoreBind(nId, true), 
                    UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn)
            };

            UiMessageBoxWithItemLogic.BtnDesc btnDescCancel = new UiMessageBoxWithItemLogic.BtnDesc()
            {
                strBtnText = CTools.GetTextByStrID(90090046)
            };
            btnDescCancel.EventCallback +=
                delegate()
                {
                    if (callBack != null)
                    {
                        callBack();
                    }
                    theModule.MessageBoxWithItemLogic.Close();
                };

            UiMessageBoxWithItemLogic.BtnDesc btnDescConfirm = new UiMessageBoxWithItemLogic.BtnDesc()
            {
                strBtnText = CTools.GetTextByStrID(90090047)
            };
            btnDescConfirm.EventCallback +=
                delegate()
                {
                    theModule.MessageBoxWithItemLogic.Close();
                };

            // Any dialog already open is closed first, so only this one is shown.
            if(theModule.MessageBoxWithItemLogic.IsShowing)
                theModule.MessageBoxWithItemLogic.Close();

            // btnDescConfirm is passed before btnDescCancel; the dialog decides where each one
            // appears.
            theModule.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn(
                90098077, 90098045, 90098046, infoList.ToArray(), btnDescConfirm, btnDescCancel, BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI);

        }
        /// <summary>
        /// Same pattern as IsPetCultivate, applied to the next rebirth's cost items. When no cost
        /// entry exists, the method returns true.
        /// </summary>
        public bool IsPetReincarn(bool bTips = true)
        {
            ItemNeed[] arr = GetReincarnNeedItem();
            if (arr != null)
            {
                for (int i = 0; i < arr.Length; i++)
                {
                    if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(arr[i].nItemDataID, true) < arr[i].nNumber)
                    {
                        if (bTips)
                        {
                            CGameMaster.Instance.MoudlePlay.ItemLogic.IsConsumeItemEnough(arr[i].nItemDataID, arr[i].nNumber);
                        }
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Fusion unlocks once the rebirth count reaches the configured value.
        /// </summary>
        public bool IsOpenFuse()
        {
            return PetRebirthCount >= PetConfigData.Get().nPetOpenFusion;
        }
        public void SetName(string _strPetName)
        {
            strPetName = _strPetName;
        }
        /// <summary>
        /// A level of 0 leaves the current level unchanged; the experience is always replaced.
        /// </summary>
        public void SetPetExp(int nExp, int nLevel = 0)
        {
            if (nLevel != 0)
            {
                nPetLevel = nLevel;
            }
            nPetExp = nExp;
        }
        public int GetPetSkillMaxNum()
        {
            return PetConfigData.Get().GetPetSkillMaxNum((E_Quality)PetTempLate.nPetQuality);
        }
        /// <summary>
        /// All skill slots unlock together once the rebirth requirement is met. Before that, the
        /// result is 0.
        /// </summary>
        public int GetPetUnlockSkillNum()
        {
            if (nPetRebirthCount >= PetConfigData.Get().nPetOpenSkillCondition)
            {
                return GetPetSkillMaxNum();
            }
            return 0;
        }
        /// <summary>
        /// Reads the field directly, so a manager that was never created counts as zero skills.
        /// </summary>
        public int GetSkillNum()
        {
            if (aPetSkillManage != null)
            {
                return aPetSkillManage.GetSkillNum();
            }
            return 0;
        }
        //洗炼消耗
        public int GetPetSkillConciseConsume()
        {
            // Both cost methods read aPetSkillManage directly and need the template and the skill
            // manager to exist.
            return PetConfigData.Get().GetConciseNeedMoney(PetTempLate.nPetQuality, aPetSkillManage.GetSkillNum());
        }
        //锁定消耗
        public int GetPetSkillLockConsume()
        {
            return PetConfigData.Get().GetLockNeedMoney(PetTempLate.nPetQuality, aPetSkillManage.GetSkillNum());
        }

        /// <summary>
        /// -1 stands for the current rebirth count. The template must exist, and a missing table
        /// row gives null.
        /// </summary>
        public List<PetParamModel> GetPetBasicsProperty(int nReincarnCount = -1)
        {
            if (nReincarnCount == -1)
            {
                nReincarnCount = nPetRebirthCount;
            }
            PetFusionExpModel fusionExpModel = PetTempLate.arrPetProperty.GetFusionExps(nReincarnCount);
            if (fusionExpModel != null)
            {
                return fusionExpModel.arrExpModel;
            }
            return null;
        }
        //刷新宠物熟练度
        public bool RefreshPetExp(GhostPetExpChange info)
        {
            // The level and experience are replaced, and the method always returns false.
            nPetLevel = info.newLevel;
            nPetExp = info.nowLevelExp;
            return false;
        }

        /// <summary>
        /// An amount of 0 or less clears the flag. Otherwise the flag is set when the pet is not an
        /// experience pet, is below PetMaxLevel, and current experience plus nExp reaches the
        /// experience for its level. For example, 80 current plus 30 added against 100 needed gives
        /// true.
        /// </summary>
        public bool IsAddExpUpLevelRedPoint(int nExp)
        {
            if (nExp <= 0)//传入0表示清空红点条件
            {
                bAddRedPoint = false;
            }
            else
            {
                bAddRedPoint = !PetTempLate.BIsExpPet && PetLevel < PetMaxLevel && (nPetExp + nExp) >= GetPetLevelExp() ? true : false;
            }

            return bAddRedPoint;
        }
        public bool IsAddFuseExpUpLevelRedPoint(int nExp)
        {
            if (nExp > 0)
            {
                // The threshold comes from the next fuse level's entry for the template's quality.
                PetParamModel petParamModel = PetConfigData.Get().arrFusionExps.GetPetParamModel(PetTempLate.nPetQuality, FuseLevel + 1);
                if (petParamModel != null)
                {
                    // When no entry exists for that level, the flag keeps its previous value
                    // instead of being cleared.
                    bAddFuseRedPoint = (nFuseExp + nExp >= petParamModel.nValue) && !IsPetFuseMaxLevel();
                }
            }
            else
            {
                bAddFuseRedPoint = false;
            }
            return bAddFuseRedPoint;
        }
        /// <summary>
        /// True once the fuse level reaches the cap for the current rebirth count.
        /// </summary>
        public bool IsPetFuseMaxLevel()
        {
            return nPetFuseMaxLevel <= FuseLevel;
        }

        /// <summary>
        /// The rebirth red point needs rebirths left, the level cap reached with reincarnation
        /// open, and the cost items held, which are checked without tips.
        /// </summary>
        public bool IsReincarnRedPoint()
        {
            return IsCanRebirth() && IsCanReincarnForRoleLevel() && IsPetReincarn(false);
        }

        /// <summary>
        /// This asks UIPetTacticalFormationLogic about slots 0 to 4, not this model's own
        /// IsShowRedPoint, and stops at the first true.
        /// </summary>
        public bool IsCanUpFormation()
        {
            bool isShowRedPoint = false;
            for (int i = 0; i < 5; i++)
            {
                if (CGameMaster.Instance.MoudlePlay.PetLogic.UIPetTacticalFormationLogic.IsShowRedPoint(i))
                {
                    isShowRedPoint = true;
                    return isShowRedPoint;
                }
            }

            return isShowRedPoint;
        }
        //获取特效ID
        public int GetPetSubdueEffectIDByQuality(E_Quality eQuality = E_Quality.E_Quality_None)
        {
            // E_Quality_None means the template's quality is used. Qualities without a case return
            // 0.
            if (eQuality == E_Quality.E_Quality_None)
            {
                eQuality = (E_Quality)PetTempLate.nPetQuality;
            }
            int nEffectId = 0;
            switch (eQuality)
            {
                case E_Quality.E_Quality_Green:
                    nEffectId = 91101221;
                    break;
                case E_Quality.E_Quality_Blue:
                    nEffectId = 91101222;
                    break;
                case E_Quality.E_Quality_Purple:
                    nEffectId = 91101223;
                    break;
                case E_Quality.E_Quality_Orange:
                    nEffectId = 91101224;
                    break;
            }
            return nEffectId;
        }
        /// <summary>
        /// 播放宠物语音（宠物id，-1为随机）
        /// </summary>
        /// <param name="nAudioId"></param>
        public void PlayPetAudio(int nAudioId = -1)
        {
            // An id of 0 or less asks the template for a random one. Nothing plays unless the
            // resulting id is positive.
            if (nAudioId <= 0)
            {
                nAudioId = PetTempLate.GetRandomAudio(nAudioId);
            }            
            if (nAudioId > 0)
            {
                CGameMaster.Instance.MoudlePlay.PetLogic.PlayAudio(nAudioId);
            }
        }
        /// <summary>
        /// 停止宠物播放的语音
        /// </summary>
        public void StopPetAudio()
        {
            CGameMaster.Instance.MoudlePlay.PetLogic.StopAudio();
        }

        /// <summary>
        /// Adds the configured cap of every earlier rebirth to the current level. For example,
        /// level 20 with two rebirths gives 20 plus the caps for counts 1 and 0.
        /// </summary>
        public int GetSumLevel()
        {
            int nTotalLevel = PetLevel;
            int nRebirthCount = PetRebirthCount;
            while (nRebirthCount > 0)
            {
                nTotalLevel += PetConfigData.Get().GetPetMaxLevel(--nRebirthCount);
            }
            return nTotalLevel;
        }


        /// <summary>
        /// Cache for GetPetBreakProperty. It is filled on first use and emptied only by
        /// CleanPetFusionExpModel.
        /// </summary>
        private PetFusionExpModel m_iPetFusionExpModel = null;

        /// <summary>
        /// Call this after the breakthrough count changes; otherwise GetPetBreakProperty keeps
        /// returning the old bonus.
        /// </summary>
        public void CleanPetFusionExpModel()
        {
            m_iPetFusionExpModel = null;
        }
        /// <summary>
        /// 获取宠物突破等级加成
        /// </summary>
        /// <returns></returns>
        public PetFusionExpModel GetPetBreakProperty()
        {
            // The bonus is the difference between the table row for the current breakthrough count
            // and the row one below it, matched by property id. For example, values of 0.3 at the
            // current row and 0.1 at the row below give 0.2. A property missing from the lower row
            // keeps its full value.
            if (m_iPetFusionExpModel == null)
            {
                PetFusionExpModel petCurrent = PetTempLate.arrPetBreakThroughProperty.GetFusionExps(PetBreakThrough - 1);
                PetFusionExpModel petNext = PetTempLate.arrPetBreakThroughProperty.GetFusionExps(PetBreakThrough);
                m_iPetFusionExpModel = new PetFusionExpModel();
                // If the current row is missing, an empty model with no list created here is
                // cached and returned until the cache is cleaned.
                if (petNext != null && petNext.arrExpModel != null)
                {
                    m_iPetFusionExpModel.arrExpModel = new List<PetParamModel>();
                    PetParamModel petModel = null;
                    PetParamModel petParamModelCurrent = null;

                    bool bHasCurr = (petCurrent != null && petCurrent.arrExpModel != null);

                    for (int i = 0; i < petNext.arrExpModel.Count; ++i)
                    {
                        petModel = new PetParamModel();
                        petModel.nId = petNext.arrExpModel[i].nId;
                        if (bHasCurr)
                        {
                            petParamModelCurrent = petCurrent.GetPetParamModel(petModel.nId);
                            if (petParamModelCurrent != null)
                            {
                                petModel.fValue = petNext.arrExpModel[i].fValue - petParamModelCurrent.fValue;
                                petModel.nValue = petNext.arrExpModel[i].nValue - petParamModelCurrent.nValue;
                            }
                            else
                            {
                                petModel.fValue = petNext.arrExpModel[i].fValue;
                                petModel.nValue = petNext.arrExpModel[i].nValue;
                            }
                        }
                        else
                        {
                            petModel.fValue = petNext.arrExpModel[i].fValue;
                            petModel.nValue = petNext.arrExpModel[i].nValue;
                        }

                        m_iPetFusionExpModel.arrExpModel.Add(petModel);
                    }
                }
            }
            return m_iPetFusionExpModel;
        }
    }
}

/*
 * Models a pet's data on the client: its skills, talent and skill properties, fetters, soul slots,
 * soul collection and bag entries, formations and skill-refining results. Most types are filled
 * from server message objects (GhostPetSkill, GhostPetProperty, PetWarSpriteInfo,
 * AllHistoryPetInfo, WarSpriteBagInfo and others) and read static records from the AData<T>.Dict
 * tables by id. Some getters keep the first record they find in a private field; others look it up
 * on every read. Text is built through CTools, either from string ids with arguments or by
 * evaluating a description expression. CPetPropertyManage keeps a merged talent-plus-skill list
 * that is rebuilt only when skill properties are set or talents are updated in place.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using message;
using UnityEngine;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Ui;

namespace RENLABEX.Game
{
    /// <summary>
    /// Holds one leader skill model and the list of random skill models, and records which
    /// random-skill position is locked.
    /// </summary>
    public class CPetSkillManage
    {
        /// <summary>
        /// Stays null when the constructor got an id of 0 or less and SetUp was never given a
        /// leader skill.
        /// </summary>
        public CPetLeaderSkillModel aPetLeaderSkill;
        public List<CPetSkillModel> aPetSkill;
        /// <summary>
        /// Reads 0 straight after construction but -1 after SetUpSkill(list) finds no locked entry,
        /// so the two states use different "none" values; otherwise it holds the position field of
        /// the locked message entry.
        /// </summary>
        public int nPetSkillConciseLockPos
        {
            get;
            set;
        }
        public CPetSkillManage(int nLeaderSkill)
        {
            // A leader skill model is created only for a positive id; zero or negative leaves the
            // field null.
            if (nLeaderSkill > 0)
            {
                aPetLeaderSkill = new CPetLeaderSkillModel(nLeaderSkill);
            }
            nPetSkillConciseLockPos = 0;
        }

        public void SetUp(GhostPetSkill leaderSkill, List<GhostPetRandomSkill> randomSkill)
        {
            // A null leader skill leaves any existing leader model as it is, so only the random
            // skills are refreshed.
            if (leaderSkill != null)
            {
                // The leader model is created here from the message's skillId only when none
                // exists yet; an existing model is kept and refreshed in place.
                if (aPetLeaderSkill == null)
                {
                    aPetLeaderSkill = new CPetLeaderSkillModel(leaderSkill.skillId);
                }
                aPetLeaderSkill.SetUp(leaderSkill);
            }
            // randomSkill is passed on unchecked and SetUpSkill reads its Count, so a null list
            // throws NullReferenceException.
            SetUpSkill(randomSkill);
        }

        public void SetUpSkill(List<GhostPetRandomSkill> randomSkill)
        {
            // Rebuilds the whole random-skill list from the message. Null entries are skipped, so
            // an index into aPetSkill need not match the index into randomSkill.
            if (aPetSkill == null)
            {
                aPetSkill = new List<CPetSkillModel>();
            }
            aPetSkill.Clear();
            // Reset before the scan so a lock from an earlier call does not carry over.
            nPetSkillConciseLockPos = -1;
            for (int i = 0; i < randomSkill.Count; i++ )
            {
                if (randomSkill[i] != null)
                {
                    aPetSkill.Add(new CPetSkillModel(randomSkill[i]));
                }
                if (randomSkill[i] != null && randomSkill[i].isLock)
                {    
					// Only the first locked entry is kept. Example: positions 1, 2 and 3 with 2
					// and 3 locked gives a lock position of 2, and one error is logged for
					// position 3.
					if (nPetSkillConciseLockPos == -1)
					{
						nPetSkillConciseLockPos = randomSkill[i].position;
					}
					else
					{
						BLog.E("技能锁定数量不对  请联系服务器");
					}
                }
            }
        }

        public void SetUpSkill(GhostPetRandomSkill randomSkill)
        {
            // Merges one message entry by position: the first model with the same nSkillPos gets
            // the new skill id, otherwise a new model is appended. Only randomSkillId is applied
            // to an existing model, and the lock position is not touched.
            if (aPetSkill == null)
            {
                aPetSkill = new List<CPetSkillModel>();
            }
            for (int i = 0;i< aPetSkill.Count;i++)
            {
                
                if (aPetSkill[i].nSkillPos == randomSkill.position)
                {
                    aPetSkill[i].SetUp(randomSkill.randomSkillId);
                    return;
                }
            }
            // Appended entries go to the end, so the list is not kept in position order.
            aPetSkill.Add(new CPetSkillModel(randomSkill));
        }

        public bool IsHasSkillGTQuality(int nQuality, List<int> nLockPos, int nType = -1)
        {
            // True when some skill whose template loaded has a quality strictly above nQuality and
            // its position is not in nLockPos. A null nLockPos excludes no position. Example:
            // nQuality 3, qualities 2 and 4 with the 4 at position 1, and nLockPos {1}, gives
            // false.
            bool bIsHas = false;
            if (aPetSkill != null)
            {
                for (int i = 0; i < aPetSkill.Count; i++)
                {
                    // Entries whose TempLate lookup fails are ignored rather than counted as low
                    // quality.
                    if (aPetSkill[i] != null && aPetSkill[i].TempLate != null && aPetSkill[i].TempLate.nSkillQuality > nQuality)
                    {
                        if (nLockPos == null 
                            || nLockPos.Contains(aPetSkill[i].nSkillPos) == false)
                        {
                            bIsHas = true;
                            break;
                        }
                    }
                }
            }
            return bIsHas;
        }

        public int GetSkillNum()
        {
            // Counts entries with a non-zero skill id, so entries carrying id 0 are not included.
            // A null list gives 0.
            int nSkillNum = 0;
            if (aPetSkill != null)
            {
                for (int i = 0; i < aPetSkill.Count; i++)
                {
                    if (aPetSkill[i].nSkillId!=0)
                    {
                        ++ nSkillNum;
                    }
                }
            }
            return nSkillNum;
        }
    }


    /// <summary>
    /// One property entry: its id, current value, current potency and potency cap. The config
    /// record is fetched on first access.
    /// </summary>
    public class CPetPropertyModel : ICloneable
    {
        public int nPropertyId;
        private PropertyData aData;
        private int nPropertyValue;
        public int PropertyValue //属性值
        {
            get { return nPropertyValue; }
            set { nPropertyValue=value; }
        }

        private int nPropertyNowPotency;
        public int PropertyNowPotency //属性潜能值
        {
            get { return nPropertyNowPotency; }
        }

        private int nPropertyMaxPotency;
        public int PropertyMaxPotency // 属性潜能上限
        {
            get { return nPropertyMaxPotency; }
            set { nPropertyMaxPotency = value; }
        }

        public PropertyData TempLate
        {
            get
            {
                // The lookup is retried on each read while the id is missing, because a failed
                // TryGetValue leaves aData null.
                if (aData == null)
                {
                    AData<PropertyData>.Dict.TryGetValue(nPropertyId, out aData);
                }
                return aData;
            }
        }

        public CPetPropertyModel(GhostPetProperty ghostPetProperty)
        {
            SetUp(ghostPetProperty);
        }

        public void SetUp(GhostPetProperty ghostPetProperty)
        {
            // Can be called again on an existing entry to refresh it. UpdatePropert does this, and
            // the cached template remains for the same id.
            nPropertyId = ghostPetProperty.proId;
            nPropertyValue = ghostPetProperty.value;
            nPropertyNowPotency = ghostPetProperty.value; //当前潜能和等级高低，由UI自己算
            nPropertyMaxPotency = ghostPetProperty.maxValue;
        }

        /// <summary>
        /// Copy constructor. Current potency is taken from the source's PropertyValue, not its
        /// current potency, so a copy made after PropertyValue changed carries that changed value
        /// in both fields. The cached template is not copied; the copy looks it up again.
        /// </summary>
        public CPetPropertyModel(CPetPropertyModel ghostPetProperty)
        {
            nPropertyId = ghostPetProperty.nPropertyId;
            nPropertyValue = ghostPetProperty.nPropertyValue;
            nPropertyNowPotency = ghostPetProperty.nPropertyValue; //当前潜能和等级高低，由UI自己算
            nPropertyMaxPotency = ghostPetProperty.nPropertyMaxPotency;
        }

        public object Clone()
        {
            return new CPetPropertyModel(this);
        }
    }

    /// <summary>
    /// Keeps three lists of property entries: talents, skill-granted properties, and a merged list
    /// where skill values are added onto talents with the same id.
    /// </summary>
    public class CPetPropertyManage : ICloneable
    {
        //天赋
        private List<CPetPropertyModel> arrPetProperty = new List<CPetPropertyModel>();
        /// <summary>
        /// Returns the internal list itself, so a caller that changes it changes this object.
        /// </summary>
        public List<CPetPropertyModel> PetProperty
        {
            get { return arrPetProperty; }
        }
		//技能
        private List<CPetPropertyModel> arrSkillPetProperty = new List<CPetPropertyModel>();
		//天赋+技能
        private List<CPetPropertyModel> arrPetAllProperty = new List<CPetPropertyModel>();
        
		public List<CPetPropertyModel> PetAllProperty
        {
            get { return arrPetAllProperty; }
        }
		public List<CPetPropertyModel> SkillPetProperty
        {
            get { return arrSkillPetProperty; }
        }
        /// <summary>
        /// The merged list stays empty after construction until SetUpSkillProperty or UpdatePropert
        /// rebuilds it.
        /// </summary>
        public CPetPropertyManage(List<GhostPetProperty> propertyList)
        {
            SetUp(propertyList);
        }

        public CPetPropertyManage(CPetPropertyManage aModel)
        {
            // Copies only the talent entries, each cloned. The skill and merged lists of the copy
            // start empty.
            arrPetProperty.Clear();
            for (int i = 0; i < aModel.PetProperty.Count; i++)
            {
                arrPetProperty.Add(aModel.PetProperty[i].Clone() as CPetPropertyModel);
            }
        }

        public void SetUp(List<GhostPetProperty> propertyList)
        {
            // Replaces the talent list and sorts it by id. It does not rebuild the merged list,
            // which keeps its earlier contents.
            arrPetProperty.Clear();
            for (int i = 0; i < propertyList.Count; i++)
            {
                arrPetProperty.Add(new CPetPropertyModel(propertyList[i]));
            }
            arrPetProperty.Sort(SortProperty);
        }

        public void SetUpSkillProperty(List<GhostPetProperty> arrProperty)
        {
            // Replaces the skill-granted list, then rebuilds the merged list so the two stay
            // consistent.
            arrSkillPetProperty.Clear();
            for (int i = 0; i < arrProperty.Count; i++)
            {
                arrSkillPetProperty.Add(new CPetPropertyModel(arrProperty[i]));
            }
            arrSkillPetProperty.Sort(SortProperty);
            RefreshPetAllProperty();
        }

        public float GetPetPropertyIncreasePercent(PetFusionExpModel iPetFusionExpModel)
        {
            // Averages, over all talents, the ratio (now - sub) / (max - sub). sub is max minus
            // the fusion parameter's nValue when the model has one for that id, otherwise 0.
            // Example: max 100, now 80, nValue 60 gives sub 40 and (80 - 40) / 60 ≈ 0.667; with no
            // model it is 80 / 100 = 0.8. An empty list returns 0.
            float fIncreasePercent = 0;
            if(arrPetProperty.Count > 0)
            {
                PetParamModel petParamModel = null;
                foreach(CPetPropertyModel item in arrPetProperty)
                {
                    int needSubValue = 0;
                    if(iPetFusionExpModel != null)
                    {
                        petParamModel = iPetFusionExpModel.GetPetParamModel(item.nPropertyId);
                        if (petParamModel != null)
                        {
                            needSubValue = item.PropertyMaxPotency - petParamModel.nValue;
                        }
                    }
                    // The numerator is cast to float, so the division is floating point. A zero
                    // denominator (nValue 0, or max 0 with no parameter) yields infinity or NaN
                    // instead of throwing.
                    fIncreasePercent = fIncreasePercent + (float)(item.PropertyNowPotency - needSubValue) / (item.PropertyMaxPotency - needSubValue);
                }
                fIncreasePercent = fIncreasePercent / arrPetProperty.Count;
            }
            return fIncreasePercent;
        }

        /// <summary>
        /// Rebuilds the merged list. It holds copies of the talent entries, so adding skill values
        /// below leaves the talent list as it is.
        /// </summary>
        private void RefreshPetAllProperty()
        {
            // The talent clones are made first, so the sums below change only the copies.
            if (arrPetAllProperty == null)
            {
                arrPetAllProperty = new List<CPetPropertyModel>();
            }
            arrPetAllProperty.Clear();
            arrPetAllProperty.AddRange(arrPetProperty.ConvertAll(item => item.Clone() as CPetPropertyModel));

            int i = 0;
            for (int j = 0; j < arrSkillPetProperty.Count; j++)
            {
                // Each skill entry's value is reset to its current potency before it is added,
                // which SetUp made equal to the message value.
                arrSkillPetProperty[j].PropertyValue = arrSkillPetProperty[j].PropertyNowPotency;

                // i counts talents passed without a match, so it reaches Count only when no break
                // happened. Example: merged ids [1, 2, 5]. Skill id 3 leaves i at 3 and is
                // appended; skill id 2 breaks at k = 1 and is added into the id-2 entry.
                i = 0;
                for (int k = 0; k < arrPetAllProperty.Count; k++)
                {
                    if (arrPetAllProperty[k].nPropertyId == arrSkillPetProperty[j].nPropertyId)
                    {
                        arrPetAllProperty[k].PropertyValue += arrSkillPetProperty[j].PropertyValue;
                        break;
                    }
                    i++;
                }
                if (i >= arrPetAllProperty.Count)
                {
                    // An unmatched skill entry is appended as the same object held in the skill
                    // list, not a copy, so both lists share it. A later skill with the same id
                    // then adds its value into that shared object. Appended entries follow the
                    // talents in skill-list order and are not re-sorted.
                    arrPetAllProperty.Add(arrSkillPetProperty[j]);
                }
            }

        }

        private int SortProperty(CPetPropertyModel x, CPetPropertyModel y)
        {
            // Orders ascending by property id. Equal ids return 0, and List.Sort is not stable, so
            // entries with the same id may come out in any order.
            if (x.nPropertyId > y.nPropertyId)
            {
                return 1;
            }
            else if (x.nPropertyId < y.nPropertyId)
            {
                return -1;
            }
            return 0;
        }

        public bool IsCanBreakThrough()
        {
            // True only when every non-null talent's current potency has reached its cap. An empty
            // list also returns true. Example: potencies 50/50 and 30/40 give false.
            if(arrPetProperty != null && arrPetProperty.Count!=0)
            {
                for(int i=0;i< arrPetProperty.Count;i++)
                {
                    if (arrPetProperty[i] != null && arrPetProperty[i].PropertyNowPotency < arrPetProperty[i].PropertyMaxPotency)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #region **Clone
        /// <summary>
        /// 普通的Close
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Returns a talent-only copy made through the copy constructor; skill and merged lists
            // are not carried over.
            return new CPetPropertyManage(this);
        }

        public CPetPropertyManage Clone(PetFusionExpModel ageInfo, PetFusionExpModel laterInfo)
        {
            // Works on a copy, so this object's caps stay unchanged. When either fusion model is
            // null, the plain copy is returned.
            CPetPropertyManage newClone = new CPetPropertyManage(this);
            if(ageInfo != null && laterInfo != null)
            {
                float fLv = 0f;                                                 //等级差值
                CPetPropertyModel item = null;                                  //宠物属性项
                PetParamModel subItem = null;                                   //当前等级值
                PetParamModel cloneSubItem = null;                              //融合升等级后的宠物属性项
                
                int length1=newClone.arrPetProperty.Count;
				for (int i = 0; i < length1; i++)
				{
					item = newClone.arrPetProperty [i];
                    if (item != null)
                    {
                        fLv = 0;                                                 //等级差值
                        // A property id missing from one model counts as 0 on that side, so a
                        // missing later value lowers the cap by the current fValue.
                        subItem = ageInfo.GetPetParamModel(item.nPropertyId);    
                        cloneSubItem = laterInfo.GetPetParamModel(item.nPropertyId);
                        if (cloneSubItem != null)
                        {
                            fLv = cloneSubItem.fValue;                          //升级后的宠物属性值
                        }
                        if (subItem != null)
                        {
                            fLv -= subItem.fValue;                              //用升级后的宠物属性减去当前宠物的属性
                        }
                        // The float difference is truncated toward zero. Example: later 12.7 minus
                        // current 10.2 is 2.5, which adds 2; a difference of -2.5 subtracts 2.
                        item.PropertyMaxPotency += (int)fLv;                    //更新当前宠物属性
                    }
				}
            }
            return newClone;
        }
        #endregion

        public void UpdatePropert(List<GhostPetProperty> newProperties)
        {
            // Refreshes existing talents in place from the first message entry with the same id.
            // New ids in the message are ignored, and talents absent from it keep their old
            // values. The id order is unchanged, so no re-sort is needed before the merged list is
            // rebuilt.
            for (int i = 0; i < arrPetProperty.Count; i++)
            {
                for (int j = 0; j < newProperties.Count; j++)
                {
                    if (arrPetProperty[i].nPropertyId == newProperties[j].proId)
                    {
                        arrPetProperty[i].SetUp(newProperties[j]);
                        break;
                    }
                }
            }
            RefreshPetAllProperty();
        }
    }

    public class CPetFetterModel
    {
        public int nFetterID;                   //羁绊Id
        public bool bFetterActivate;            //羁绊是否可激活

        public CPetFetterModel(int nID,bool _bFetterActiveate=false)
        {
            nFetterID = nID;
            bFetterActivate = _bFetterActiveate;
        }

        /// <summary>
        /// Recomputes the flag on each call: true only when this fetter id is in the list,
        /// otherwise false.
        /// </summary>
        public void UpdatePetFetterActivateState(List<int> arrActivateFetter)
        {
            for(int i=0;i< arrActivateFetter.Count;i++)
            {
                if(nFetterID == arrActivateFetter[i])
                {
                    bFetterActivate = true;
                    return;
                }
            }
            bFetterActivate = false;
        }
    }

    public class CPetFetterManage
    {
        /// <summary>
        /// Stays null when the pet record is null or has no fetters, and SetUp then does nothing.
        /// </summary>
        public List<CPetFetterModel> arrFetterModel;

        private PetInfoData aPetData;
        public CPetFetterManage(PetInfoData aData, List<int>arrActivateFetter)
        {
            // InItFetter must run before SetUp, because SetUp skips the update while the model
            // list is null.
            aPetData = aData;
            InItFetter();
            SetUp(arrActivateFetter);
        }
        public void InItFetter()
        {
            if(aPetData==null|| aPetData.BHasPetFetter==false)
            {
                return;
            }
            // Each call builds a new list with every fetter inactive, which drops earlier
            // activation flags.
            arrFetterModel = new List<CPetFetterModel>();
            for(int i=0;i< aPetData.arrPetFetter.Length; i++)
            {
                arrFetterModel.Add(new CPetFetterModel(aPetData.arrPetFetter[i]));
            }
        }

        public void SetUp(List<int> arrActivateFetter)
        {
            // An empty activation list leaves the current flags unchanged instead of clearing
            // them. A null list is read only when models exist, and reading its Count then throws.
            if(arrFetterModel!=null&& arrActivateFetter.Count>0)
            {
                for (int i = 0; i < arrFetterModel.Count; i++)
                {
                    arrFetterModel[i].UpdatePetFetterActivateState(arrActivateFetter);
                }
            }
        }
    }
    /// <summary>
    /// One pet's soul-slot state, built from a PetWarSpriteInfo message with one hole entry per
    /// message hole.
    /// </summary>
    public class CPetWarSoulSpriteInfo 
    {
        public int petId;                                  //宠物Id
        public int petSoulPower;                            //注灵能量
        public bool isInBattle;                             //是否在战斗
        public List<CPetWarSoulHoleInfo> petSoulHoleInfo;   //战灵孔信息
        private PetInfoData aPetData;                       //宠物Data
        private string strPetName;                          //宠物名字

        public int sortBattleType
        {
            get
            {
                // Maps isInBattle to 1 or 0 so it can serve as an integer key.
                if (this.isInBattle)
                {
                    return 1;
                }
                return 0;
            }
        }
        public PetInfoData PetTempLate
        {
            get
            {
                // Keeps the first record found for petId; while none is found, the lookup runs
                // again on each read.
                if(aPetData==null)
                {
                    AData<PetInfoData>.Dict.TryGetValue(petId, out aPetData);
                }
                return aPetData;
            }
        }

        public string PetName
        {
            get
            {
                // Returns strPetName when it is non-empty, otherwise the localized name from the
                // pet record, and "" when neither exists.
                if(!string.IsNullOrEmpty(strPetName))
                {
                    return strPetName;
                }
                if(PetTempLate!=null)
                {
                    return CTools.GetTextByStrID(PetTempLate.nPetName);
                }
                return "";
            }
        }

        /// <summary>
        /// Leaves petSoulHoleInfo null; only the message constructor creates the list.
        /// </summary>
        public CPetWarSoulSpriteInfo()
        {

        }

        public CPetWarSoulSpriteInfo(PetWarSpriteInfo info)
        {
            this.petId = info.petId;
            this.petSoulPower = info.power;
            this.isInBattle = info.isInBattle;
            this.petSoulHoleInfo = new List<CPetWarSoulHoleInfo>();
            // info.holeInfo must be non-null. Each hole also receives the owning petId, which its
            // OpenLockNeedProp uses to find the unlock cost.
            for (int i = 0; i < info.holeInfo.Count; i++)
			{
                CPetWarSoulHoleInfo holeInfo = new CPetWarSoulHoleInfo();
                holeInfo.soulPos = info.holeInfo[i].posId;
                holeInfo.soulSpriteId = info.holeInfo[i].warSpriteId;
                holeInfo.soulLevel = info.holeInfo[i].soulLevel;
                holeInfo.petId = info.petId;
                petSoulHoleInfo.Add(holeInfo);
			}

        }
        public void StopPetAudio()
        {
            // Passes through to the shared pet logic on the game master instance.
            CGameMaster.Instance.MoudlePlay.PetLogic.StopAudio();
        }
    }

    public class CPetWarSoulHoleInfo
    {
        public int soulPos;                                 //战灵孔位置
        public int soulSpriteId;                            //战灵Id
        public int soulLevel;                               //战灵等级
        public int petId;                                   //宠物Id
        private E_PetSoulHoleOpenType soulHoleType = E_PetSoulHoleOpenType.None;
        private PetInfoData aPetData;                       //宠物Data
        private PetSoulData aPetSoulData;                   //战灵Data
        private IdAndIntValue aOpenLockNeedProp;            //宠物开启战灵孔位需要的道具 
        public E_PetSoulHoleOpenType PetSoulHoleOpenType
        {
            get
            {
                // Derived from soulSpriteId on every read: -1 gives None, 0 gives Unassembled, and
                // any other id gives AlreadyAssembled. The stored field is overwritten each time,
                // so its initial value is never returned.
                if (this.soulSpriteId == -1)
                {
                    this.soulHoleType = E_PetSoulHoleOpenType.None;
                }
                else if(this.soulSpriteId ==0)
                {
                    this.soulHoleType = E_PetSoulHoleOpenType.Unassembled;
                }
                else
                {
                    this.soulHoleType = E_PetSoulHoleOpenType.AlreadyAssembled;
                }
                return this.soulHoleType;
            }
        }
        public PetInfoData PetTempLate
        {
            get
            {
                // Not cached. Both the soul record and the pet record are looked up on every read,
                // and null is returned when either is missing.
                if(PetSoulTempLate!=null)
                {
                    if (AData<PetInfoData>.Dict.TryGetValue(PetSoulTempLate.nSoulPetId, out aPetData))
                    {
                        return aPetData;
                    }
                }
                return null;

            }
        }
        public PetSoulData PetSoulTempLate
        {
            get
            {

                // Looks up the record on every read, so a change to soulSpriteId takes effect at
                // once, unlike the cached getters of the other soul classes.
                if (AData<PetSoulData>.Dict.TryGetValue(soulSpriteId, out aPetSoulData))
                {
                    return aPetSoulData;
                }
                return null;
            }
        }

        public IdAndIntValue OpenLockNeedProp
        {
            get
            {
                // Kept after the first non-null result. It is computed from the pet record for
                // petId and this hole's soulPos, so a later change to soulPos does not refresh it.
                // A null result is looked up again on the next read.
                if(aOpenLockNeedProp==null)
                {
                    PetInfoData petInfoData =null;
                    if(AData<PetInfoData>.Dict.TryGetValue(petId,out petInfoData))
                    {
                        aOpenLockNeedProp = petInfoData.OpenLockNeedProp(soulPos);
                    }
                }
                return aOpenLockNeedProp;
            }
        }

        /// <summary>
        /// 得到战灵描述
        /// </summary>
        /// <returns></returns>
        public string GetSoulDesc()
        {
            // Level 0 uses the base soul record: its fortified-attribute values become the text
            // arguments, or, when it has none, the description is evaluated as an expression with
            // caster.petsoullevel set to soulLevel. Higher levels use the upgrade record for that
            // soul id and level in the same way, and fall back to the expression when it is
            // missing or empty. The text id always comes from the base record.
            if (PetSoulTempLate == null)
            {
                return "";
            }
            if (soulLevel == 0)
            {
                if (PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    // Example: attribute values 30 and 15 become the arguments {30, 15} for the
                    // description text id.
                    int[] arrValues = new int[PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < PetSoulTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        arrValues[i] = PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    return CTools.GetTextByIdAndArrParam(PetSoulTempLate.nSoulDesc, arrValues);
                }
                else
                {
                    ExpressionEnv iHolder = new ExpressionEnv();
                    iHolder.SetupVarible("caster.petsoullevel", soulLevel);
                    return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(PetSoulTempLate.nSoulDesc), 1, iHolder);
                }
            }
            else
            {
                PetSoulUpgradeData petSoulUpgradeData = PetSoulUpgradeData.GetPetSoulCurLevelData(soulSpriteId, soulLevel);
                if (petSoulUpgradeData != null && petSoulUpgradeData.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrValues = new int[petSoulUpgradeData.arrFortifiedAttribute.Count];
                    for (int i = 0; i < petSoulUpgradeData.arrFortifiedAttribute.Count; i++)
                    {
                        int nValue = petSoulUpgradeData.arrFortifiedAttribute[i].nValue;
                        arrValues[i] = nValue;
                    }
                    return CTools.GetTextByIdAndArrParam(PetSoulTempLate.nSoulDesc, arrValues);
                }
                else
                {
                    ExpressionEnv iHolder = new ExpressionEnv();
                    iHolder.SetupVarible("caster.petsoullevel", soulLevel);
                    return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(PetSoulTempLate.nSoulDesc), 1, iHolder);
                }
            }
        }
    };

    /// <summary>
    /// Entry for a soul in the collection history, built from an AllHistoryPetInfo message: the
    /// soul id, the pet it can produce, its level, and ownership and compound flags.
    /// </summary>
    public class CPetSoulSpriteInfo
    {
        public int targetPetId;                              //能合成宠物Id
        public int soulSpriteId;                            //作用于战灵Id
        public bool isCompound;
        public bool isCompoundBack;
        public bool isGetPet;                               //拥有宠物
        public int soulLevel;                               //战灵等级
        private PetSoulData aPetSoulData;                   //战灵Data
        private PetInfoData aPetData;                       //宠物Data
        private string strPetName;                          //宠物名字
        private string strContactPetName;                   //关联宠物Id
        private IdAndIntValue aCompoundNeedGoods;           //合成道具

        public PetSoulData PetSoulTempLate
        {
            get
            {
                // Keeps the first record found for soulSpriteId; while none is found, the lookup
                // runs again on each read.
                if (aPetSoulData == null)
                {
                    AData<PetSoulData>.Dict.TryGetValue(soulSpriteId, out aPetSoulData);
                }
                return aPetSoulData;
            }
        }
        public PetInfoData PetTempLate
        {
            get
            {
                // Keeps the first pet record found for the soul's linked pet id (nSoulPetId).
                if (aPetData == null)
                {
                    AData<PetInfoData>.Dict.TryGetValue(PetSoulTempLate.nSoulPetId, out aPetData);
                }
                return aPetData;

            }
        }
        public string TargetPetName
        {
            get
            {
                if (!string.IsNullOrEmpty(strPetName))
                {
                    return strPetName;
                }
                // Uses the pet this soul can produce; a targetPetId of 0 gives "".
                if (targetPetId != 0)
                {
                    PetInfoData aPetInfo = null;
                    if (AData<PetInfoData>.Dict.TryGetValue(targetPetId, out aPetInfo))
                    {
                        return CTools.GetTextByStrID(aPetInfo.nPetName);
                    }
                }
                return "";

            }
        }

        public string ContactPetName
        {
            get
            {
                if (!string.IsNullOrEmpty(strContactPetName))
                {
                    return strContactPetName;
                }
                else if (soulSpriteId != 0 && PetSoulTempLate != null)
                {
                    PetInfoData aPetInfo = null;
                    if (AData<PetInfoData>.Dict.TryGetValue(PetSoulTempLate.nSoulPetId, out aPetInfo))
                    {
                        return CTools.GetTextByStrID(aPetInfo.nPetName);
                    }
                }
                return "";
            }
        }

        public IdAndIntValue CompoundNeedGoods
        {
            get
            {
                if(aCompoundNeedGoods==null)
                {
                    PetSoulData Data=null;
                    // Only the first entry of the soul's compound cost is used, and it is kept
                    // once found.
                    if (AData<PetSoulData>.Dict.TryGetValue(soulSpriteId, out Data) && Data.arrSoulCompoundExpend[0] != null)
                    {
                        aCompoundNeedGoods = Data.arrSoulCompoundExpend[0];
                    }
                }
                return aCompoundNeedGoods;
            }
        }

        /// <summary>
        ///得到战灵提升的属性描述
        /// </summary>
        /// <returns></returns>
        public string GetSoulDesc()
        {
            // Follows the same steps as the hole class's GetSoulDesc, but reads soulLevel from the
            // history message.
            if (PetSoulTempLate == null)
            {
                return "";
            }
            if (soulLevel == 0)
            {
                if (PetSoulTempLate.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrValues = new int[PetSoulTempLate.arrFortifiedAttribute.Count];
                    for (int i = 0; i < PetSoulTempLate.arrFortifiedAttribute.Count; i++)
                    {
                        arrValues[i] = PetSoulTempLate.arrFortifiedAttribute[i].nValue;
                    }
                    return CTools.GetTextByIdAndArrParam(PetSoulTempLate.nSoulDesc, arrValues);
                }
                else
                {
                    ExpressionEnv iHolder = new ExpressionEnv();
                    iHolder.SetupVarible("caster.petsoullevel", soulLevel);
                    return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(PetSoulTempLate.nSoulDesc), 1, iHolder);

                }
            }
            else
            {
                PetSoulUpgradeData petSoulUpgradeData = PetSoulUpgradeData.GetPetSoulCurLevelData(soulSpriteId, soulLevel);
                if (petSoulUpgradeData != null && petSoulUpgradeData.arrFortifiedAttribute.Count > 0)
                {
                    int[] arrValues = new int[petSoulUpgradeData.arrFortifiedAttribute.Count];
                    for (int i = 0; i < petSoulUpgradeData.arrFortifiedAttribute.Count; i++)
                    {
                        int nValue = petSoulUpgradeData.arrFortifiedAttribute[i].nValue;
                        arrValues[i] = nValue;
                    }
                    return CTools.GetTextByIdAndArrParam(PetSoulTempLate.nSoulDesc, arrValues);
                }
                else
                {
                    ExpressionEnv iHolder = new ExpressionEnv();
                    iHolder.SetupVarible("caster.petsoullevel", soulLevel);
                    return CTools.GetTxtPerfomExpressionWithRound(CTools.GetTextByStrID(PetSoulTempLate.nSoulDesc), 1, iHolder);
                }
            }
        }

        public int IsCanCompound
        {
            get
            {

                // Returns 1 when compounding is available and -1 otherwise. It needs a cost entry,
                // enough items counted ignoring bind, and isCompoundBack false. With a linked pet
                // record, it also needs isGetPet true and isCompound false; if isGetPet is false,
                // control falls to the final -1. Without a linked record, isCompound false is
                // enough. Example: enough items, a linked pet that is not owned, gives -1.
                if (CompoundNeedGoods != null)
                {
                    //道具足够
                    if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(CompoundNeedGoods.nID, true) >= CompoundNeedGoods.nValue)
                    {
                        if (isCompoundBack)
                        {
                            return -1;
                        }
                        else if(PetTempLate!=null)
                        {
                            if(isGetPet)
                            {
                                if (isCompound)
                                {
                                    return -1;
                                }
                                else
                                {
                                    //也有合成宠物 可合成
                                    return 1;
                                }
                            }
                        }
                        else
                        {
                            if (isCompound)
                            {
                                return -1;
                            }
                            else
                            {
                                //不能合成宠物 可合成
                                return 1;
                            }                       
                        }
                    }
                    else
                    {
                        //不足够  去获取
                        return -1;
                    }
                }
                return -1;
            }
        }
        public void StopPetAudio()
        {
            CGameMaster.Instance.MoudlePlay.PetLogic.StopAudio();
        }
        public CPetSoulSpriteInfo(AllHistoryPetInfo info)
        {
            // Only the message fields are copied; the name caches stay null, so the name getters
            // always look the names up.
            this.soulSpriteId = info.warSpriteId;
            this.isCompound = info.isCombine;
            this.isGetPet = info.isGetPet;
            this.soulLevel = info.level;
            this.isCompoundBack = info.isCombineBack;

            this.targetPetId = info.petId;
 
        }
    }

    /// <summary>
    /// Soul entry in the bag, built from a WarSpriteBagInfo message with its id, level and the pet
    /// it can produce.
    /// </summary>
    public class CPetSoulSpriteBagInfo
    {
        public int soulSpriteId;                                    //战灵Id
        public int soulLevel;                                       //战灵等级
        public int targetPetId;                                     //targetPetId不为0  说明该 战灵有合成的Pet

        private PetSoulData aPetSoulData;                           //战灵Data
        private PetInfoData aPetData;                               //宠物Data
        private string strPetName;                                  //宠物名字
        private string strContactPetName;                           //关联宠物Id

        //用于排序
        public int isTargetPet
        {
            // 1 when the soul has a target pet, otherwise 0.
            get
            {
                if(targetPetId!=0)
                {
                    return 1;
                }
                return 0;
            }
        }
        public PetSoulData PetSoulTempLate
        {
            get
            {
                if (aPetSoulData == null)
                {
                    AData<PetSoulData>.Dict.TryGetValue(soulSpriteId, out aPetSoulData);
                }
                return aPetSoulData;
            }
        }
        public PetInfoData PetTempLate
        {
            get
            {
                if (aPetData == null)
                {
                    // Keeps the first pet record found for the soul's linked pet id.
                    AData<PetInfoData>.Dict.TryGetValue(PetSoulTempLate.nSoulPetId, out aPetData);
                }
                return aPetData;

            }
        }
        public string TargetPetName
        {
            get
            {
                if (!string.IsNullOrEmpty(strPetName))
                {
                    return strPetName;
                }
                else if (targetPetId != 0)
                {
                   PetInfoData aPetInfo=null;
                   if (AData<PetInfoData>.Dict.TryGetValue(targetPetId, out aPetInfo))
                   {
                        return CTools.GetTextByStrID(aPetInfo.nPetName);
                   }
                }
                return "";

            }
        }

        public string ContactPetName
        {
            get
            {
                if(!string.IsNullOrEmpty(strContactPetName))
                {
                    return strContactPetName;
                }
                else if( soulSpriteId != 0 && PetSoulTempLate != null)
                {
                    PetInfoData aPetInfo = null;
                    if (AData<PetInfoData>.Dict.TryGetValue(PetSoulTempLate.nSoulPetId, out aPetInfo))
                    {
                        return CTools.GetTextByStrID(aPetInfo.nPetName);
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// 可升级
        /// </summary>
        /// <returns></returns>
        public bool CheckLevelUpNeedGood()
        {
            // False at or above the soul's max level. Otherwise it sums the owned counts of each
            // item needed for the next level and returns true once the running total reaches the
            // first entry's amount; later entries' amounts are not read. Example: needs A 10 and B
            // 10, owning A 4 and B 7, gives 4, then 11 ≥ 10, so true.
            if (soulLevel < PetSoulTempLate.nSoulMaxLevel)
            {
                List<IdAndIntValue> needList = PetSoulUpgradeData.GetNextLevelAllPowerfulNeed(soulSpriteId, soulLevel + 1);
                int totalCount = 0;
                if (needList != null)
                {
                    for (int i = 0; i < needList.Count; i++)
                    {
                        totalCount += CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needList[i].nID, true);
                        if (totalCount >= needList[0].nValue)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public CPetSoulSpriteBagInfo(WarSpriteBagInfo info)
        {
            this.soulSpriteId = info.warSpriteId;
            this.targetPetId = info.petId;
            this.soulLevel = info.level;
        }
    }

    /// <summary>
    /// Plain data holder with no behaviour; callers set all fields directly.
    /// </summary>
    public class CPetSoulXQXXInfo
    {
        public int targetPetId;                              //能合成宠物Id
        public int soulSpriteId;                            //作用于战灵Id
        public int soulPosIndex;                            //战灵孔位置
        public int soulLevel;                               //战灵等级
    }

    /// <summary>
    /// 宠物阵法
    /// </summary>
    public class CPetTacticalFormationModule
    {
        /// <summary>
        /// 通过阵法ID获得阵法信息
        /// </summary>
        /// <param name="id">阵法ID</param>
        /// <returns></returns>
        public PetFormationData GetFormationInfoById(int id)
        {
            PetFormationData petFormationInfo = null;
            if (AData<PetFormationData>.Dict.TryGetValue(id, out petFormationInfo))
            {
                return petFormationInfo;
            }
            // A missing id is logged as an error and null is returned.
            BLog.E(" GetFormationInfoById id + " + id);
            return petFormationInfo;
        }
        /// <summary>
        /// 根据阵法，位置 获得宠物阵法的属性
        /// </summary>
        /// <param name="fromationId"></param>
        /// <param name="formationPos"></param>
        public List<IdAndIntValue> GetPropertyByFormationID(int fromationId, int formationPos)
        {
            // A negative id returns null without a lookup or log entry. The result is the block at
            // index formationPos, and only when that block is non-null and non-empty. Example:
            // blocks [[a], [], [b]] return null for position 1 and [b] for 2; an out-of-range
            // position returns null. The table's own list is returned, so changes to it alter the
            // config record.
            PetFormationData formationInfo=null;
            if (fromationId < 0)
            {
                return null;
            }
            formationInfo = GetFormationInfoById(fromationId);
            if (formationInfo == null)
            {
                return null;
            }
            if (formationInfo != null && formationInfo.propertyBlock != null && formationInfo.propertyBlock.Count > 0)
            {
                for (int i = 0; i < formationInfo.propertyBlock.Count; i++)
                {
                    List<IdAndIntValue> XmlPropertys = null;
                    XmlPropertys = formationInfo.propertyBlock[i];
                    if (XmlPropertys != null && XmlPropertys.Count > 0)
                    {

                        if (i == formationPos)
                        {
                            return XmlPropertys;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 根据阵法，位置 获得需要的宠物
        /// </summary>
        /// <param name="fromationId"></param>
        /// <param name="formationPos"></param>
        public int[] GetNeedPetByFormationID(int fromationId, int formationPos)
        {
            // Follows the same rules as GetPropertyByFormationID but reads propertyMaterial. The
            // returned array is the config's own, and an empty array at the position gives null.
            PetFormationData formationInfo=null;
            if (fromationId < 0)
            {
                return null;
            }

            formationInfo = GetFormationInfoById(fromationId);
            if (formationInfo == null)
            {
                return null;
            }
            for (int i = 0; i < formationInfo.propertyMaterial.Length; i++)
            {

                int[] iProperty = formationInfo.propertyMaterial[i];
                if (iProperty != null && iProperty.Length > 0)
                {

                    if (i == formationPos)
                    {
                        return iProperty;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 阵法升级需要的属性
        /// </summary>
        /// <param name="formationID"></param>
        public List<IdAndIntValue> GetUpLevelProp(int formationID)
        {
            // Negative ids return null. Otherwise the formation record's level-up property list is
            // returned directly.
            PetFormationData formationInfo = null;
            if (formationID < 0)
            {
                return null;
            }
            formationInfo = GetFormationInfoById(formationID);
            if (formationInfo != null)
            {
                return formationInfo.levelUpProperty;
            }
            return null;
        }
        /// <summary>
        /// 阵法升级消耗
        /// </summary>
        /// <param name="formationID"></param>
        /// <returns></returns>
        public List<IdAndIntValue> GetUpLevelConsume(int formationID)
        {
            // Negative ids return null. Otherwise the formation record's level-up cost list is
            // returned directly.
            PetFormationData formationInfo = null;
            if (formationID < 0)
            {
                return null;
            }
            formationInfo = GetFormationInfoById(formationID);
            if (formationInfo != null)
            {
                return formationInfo.levelUpConsume;
            }
            return null;
        }
    }


    /// <summary>
    /// 培养删减详情
    /// </summary>
    public class CPetCultivateDetailsProperty
    {
        public CPetPropertyManage aCultivateDetailsProperty;           //培养属性列表
        public int nFight;              //战力
        public void SetUp(CPetPropertyManage aProperty,int _nFight)
        {
            // Stores the given manager by reference, so later changes to it show through here.
            aCultivateDetailsProperty = aProperty;
            nFight = _nFight;
        }

    }

    /// <summary>
    /// Result of a skill-refine roll: the newly rolled skills with their positions, and the power
    /// difference the server reported.
    /// </summary>
    public class CPetSkillConciseResult
    {
        public List<CPetSkillModel> aPetSkill;
        public int nPetSkillOffset;
        public CPetSkillConciseResult(List<GhostPetRandomSkill> arrSkill,int nSkillPowerDifference)
        {
            SetUp(arrSkill,nSkillPowerDifference);
        }
        public void SetUp(List<GhostPetRandomSkill> randomSkill, int nSkillPowerDifference)
        {
            if (aPetSkill == null)
            {
                aPetSkill = new List<CPetSkillModel>();
            }
            // Each SetUp replaces the earlier result. The offset is stored even when the list is
            // null, which leaves no skills.
            aPetSkill.Clear();
            nPetSkillOffset = nSkillPowerDifference;
            if (randomSkill != null)
            {
                for (int i = 0; i < randomSkill.Count; i++)
                {
                    // Only entries with a non-zero new skill id produce a model, so positions that
                    // rolled nothing are absent.
                    if (randomSkill[i] != null && randomSkill[i].newRanDomSkillId != 0)
                    {
                        aPetSkill.Add(new CPetSkillModel(randomSkill[i].newRanDomSkillId, randomSkill[i].position));
                    }
                }
            }
        }

        public bool BHasConcoseResult()
        {
            // True when at least one new skill was rolled.
            if (aPetSkill != null && aPetSkill.Count > 0)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    ///  宠物合成结构体
    /// </summary>
    public struct PetCompoundStruct
    {
        /// <summary>
        ///  宠物Id
        /// </summary>
        public int petId;
        /// <summary>
        /// 合成需要条件
        /// </summary>
        public PetCompoundData.Condition condition;
        /// <summary>
        /// 宠物是否能超越
        /// </summary>
        public bool isTranscend;

        /// <summary>
        /// isTranscend defaults to false when the caller omits it.
        /// </summary>
        public PetCompoundStruct(int _petId, PetCompoundData.Condition _condition, bool _isTranscend = false)
        {
            this.petId = _petId;
            this.condition = _condition;
            this.isTranscend = _isTranscend;
        }
    }
}

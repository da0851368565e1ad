/*
 * Holds a role's client-side skill state: normal and professional skills seeded from its RoleBase
 * record, skills added from server messages, external and function skills, four equipped slots, a
 * hexagram lookup and arm slot data. Server replies such as UpdateSkillInfo, UpdateOneSkillInfo,
 * ChangeSkillPositionResult and the plan messages rewrite these lists and slots, then raise the
 * delegate events so listeners can refresh. GetSkill is the shared lookup most handlers go
 * through, and it searches the lists in a fixed order. Slot positions in messages are offset by
 * 10001, so position 10001 fills slot 0 and 10004 fills slot 3. Outgoing requests are sent through
 * ATPackage on the game network connection.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CSkillInfo
    {
        #region property access
        /// <summary>
        /// Set only when the constructor finds the role id in AData&lt;RoleBase&gt;.Dict.
        /// InitNormalSkill and InitProfessionalSkill read it without a null check, so they need
        /// that lookup to have succeeded.
        /// </summary>
        RoleBase m_aRoleBaseData;
        /// <summary>
        /// Each handler null-checks an event before raising it, so having no subscriber is allowed.
        /// Events fire only after the lists or slots they concern have been rewritten.
        /// </summary>
        public delegate void DelegateRoleSkillUpdate();
        public DelegateRoleSkillUpdate EventRoleSkillUpdate;
        public DelegateRoleSkillUpdate EventUseSkillUpdate;
        public DelegateRoleSkillUpdate EventUseSkillSetSkillUiUpdate;
        public DelegateRoleSkillUpdate EventSkillPositionUpdate;
        public DelegateRoleSkillUpdate EventSkillHexagramsUpdate;
        public Action EventRefreshCurPlan;
        public Action EventSkillChangeSucess;
        public Action EventActiveJewelSucess;
        private CArmInfo m_allArmInfo;
        /// <summary>
        /// Keyed by each hexagram's m_nID and filled from skills' LtHexagram lists. UpdateSkillInfo
        /// clears it first, while UpdateOneSkillInfo only adds or overwrites entries, so a repeated
        /// id keeps the last skill's hexagram.
        /// </summary>
        private Dictionary<int,CHexagramsInfo> m_dictHexarams = new Dictionary<int, CHexagramsInfo>();

        /// <summary>
        /// Returns null for an id that no skill has registered.
        /// </summary>
        public CHexagramsInfo GetHexaram(int nId)
        {
            if (m_dictHexarams.ContainsKey(nId))
            {
                return m_dictHexarams[nId];
            }

            return null;
        }
        public CArmInfo AllArmInfo
        {
            get
            {
                return m_allArmInfo;
            }
            set { m_allArmInfo = value; }
        }

        private Dictionary<int, bool> m_dictArmItems = new Dictionary<int, bool>();

        /// <summary>
        /// Returns true only when the id is present and mapped to true; a missing id and a false
        /// value both give false. UpdateSkillInfo clears the map.
        /// </summary>
        public bool IsArmItemSetup(int nId)
        {
            if (m_dictArmItems.ContainsKey(nId) && m_dictArmItems[nId])
            {
                return true;
            }
            return false;
        }
        #endregion

        #region member data
        /// <summary>
        /// Skills flagged BeNormalSkill, seeded from arrSkillNormalID and extended by server skills
        /// whose template has bNormalSkill set.
        /// </summary>
        List<CSkillBase> m_ltNormalSkill = new List<CSkillBase>();
        /// <summary>
        /// Professional skills. This is the only list that ChangeSkillPositionResult,
        /// UpdateUseSkill and UpdateUseSkillInfo search when they fill the equipped slots.
        /// </summary>
        List<CSkillBase> m_ltSkill = new List<CSkillBase>();
        List<CSkillBase> m_ltFunctionSkill = new List<CSkillBase>();
        /// <summary>
        /// Four equipped slots indexed by position minus 10001; a null entry is an empty slot. A
        /// position outside 10001–10004 throws IndexOutOfRangeException wherever it is applied.
        /// </summary>
        CSkillBase[] m_useSkill = new CSkillBase[4];
        /// <summary>
        /// Each entry pairs a skill with the position it came with; filled and removed only by the
        /// server-result handlers below.
        /// </summary>
        List<ExternalSkillInfo> m_ltExternalSkill = new List<ExternalSkillInfo>();
        List<CSkillBase> m_ltExternalNormalSkill = new List<CSkillBase>();
        /// <summary>
        /// Scratch lists reused on every GetCanInlayArmsByPositionInfo call; the second one is also
        /// its return value.
        /// </summary>
        List<int> currentHadArmType = new List<int>();
        List<CArmItemInfo> currentList=new List<CArmItemInfo>();
        RoleMoreSkillPlanMainInfo _mRoleMoreSkillPlanMainInfos = new RoleMoreSkillPlanMainInfo();

        /// <summary>
        /// Builds the normal and professional lists only when the role template is found. Otherwise
        /// every list stays empty.
        /// </summary>
        public CSkillInfo(int nRoleId)
        {
            if (AData<RoleBase>.Dict.TryGetValue(nRoleId, out m_aRoleBaseData))
            {
                InitNormalSkill();
                InitProfessionalSkill();
                m_ltFunctionSkill.Clear();
            }
        }
        
        public List<ExternalSkillInfo> ExternalSkill
        {
            get
            {
                return m_ltExternalSkill;
            }
        }

        public List<CSkillBase> ExternalNormalSkill
        {
            get
            {
                return m_ltExternalNormalSkill;
            }
        }

        public List<CSkillBase> NormalSkillList
        {
            get
            {
                return m_ltNormalSkill;
            }
        }

        public List<CSkillBase> JobSkillList
        {
            get
            {
                return m_ltSkill;
            }
        }

        /// <summary>
        /// Returns the live array, not a copy. HandleCleanGuidMapSkill swaps in a new array, so a
        /// reference taken before that call keeps pointing at the old slots.
        /// </summary>
        public CSkillBase[] useSkill
        {
            get
            {
                return m_useSkill;
            }
        }

        #endregion

        #region methods
        /// <summary>
        /// Lists the arm items that can go into one slot position of a skill. It first gathers the
        /// typeClassify of gads already inlaid in the skill's other positions, then keeps items
        /// whose type matches the slot type, whose gadId is in insertGad, and whose classify is not
        /// taken. For example, if another position already holds a classify-3 gad, every classify-3
        /// item is left out here. AllArmInfo must be set before calling.
        /// </summary>
        public List<CArmItemInfo> GetCanInlayArmsByPositionInfo(int skillId,CSkillArmSlotPositionInfo aPositionInfo)
        {
            if (currentHadArmType.Count > 0)
            {
                currentHadArmType.Clear();
            }
            for (int i = 0; i < AllArmInfo.ltArmSlotInfo.Count; i++)
            {
                if (AllArmInfo.ltArmSlotInfo[i].skillId==skillId)
                {
                    for (int j = 0; j < AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo.Count; j++)
                    {
                        // The target position is excluded by reference, so its own current gad
                        // does not block replacements of the same classify.
                        if (AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j] != aPositionInfo)
                        {
                            // Positions with itemConfigId 0, or with no armItemInfo, hold nothing
                            // and add no classify.
                            if (AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].itemConfigId != 0)
                            {
                                if (AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].armItemInfo!=null)
                                {
                                    currentHadArmType.Add(AllArmInfo.ltArmSlotInfo[i].ltSlotPositionInfo[j].armItemInfo.ArmGadData.typeClassify);
                                }
                                
                            }
                        }
                    }
                }
            }
            if (currentList.Count>0)
            {
                currentList.Clear();
            }
            for (int i = 0; i < AllArmInfo.ltArmItemInfo.Count; i++)
            {
                if (AllArmInfo.ltArmItemInfo[i].ArmGadData.type==aPositionInfo.ArmGadSlot.slotType)
                {
                    for (int j = 0; j < aPositionInfo.ArmGadSlot.insertGad.Length; j++)
                    {
                        if (AllArmInfo.ltArmItemInfo[i].ArmGadData.gadId == aPositionInfo.ArmGadSlot.insertGad[j])
                        {
                            if (!currentHadArmType.Contains(AllArmInfo.ltArmItemInfo[i].ArmGadData.typeClassify))
                            {
                                currentList.Add(AllArmInfo.ltArmItemInfo[i]);
                            }                            
                        }
                    }
                }
            }

            // Orders by addPower descending, then nQuality descending, then gad iId ascending. For
            // example, two items with addPower 50 and qualities 2 and 4 put quality 4 first; if
            // both are 50 and 4, the lower iId comes first.
            if (currentList.Count>1)
            {
                currentList.Sort((CArmItemInfo a, CArmItemInfo b) =>
               {
                   if (a.ArmGadData.addPower >= b.ArmGadData.addPower)
                   {
                       if (a.ArmGadData.addPower <= b.ArmGadData.addPower)
                       {
                           if (a.nQuality >= b.nQuality)
                           {
                               if (a.nQuality <= b.nQuality)
                               {
                                   return a.ArmGadData.iId.CompareTo(b.ArmGadData.iId);
                               }
                               else
                               {
                                   return -1;
                               }
                           }
                           else
                           {
                               return 1;
                           }
                       }
                       else
                       {
                           return -1;
                       }
                   }
                   else
                   {
                       return 1;
                   }

               });
            }
            // The returned list is the shared field, so the next call clears and refills the list
            // a caller may still hold.
            return currentList;
        }


        /// <summary>
        /// Attaches server arm slot data to professional skills, then adds a closed or open
        /// position entry for each configured arm slot (DatSkill.arrSkillArms) the server did not
        /// report. For example, with configured ids {a,b,c} and a server record holding only a,
        /// nCount is 3−1=2, and b and c are created and appended after a. A null argument leaves
        /// everything unchanged.
        /// </summary>
        public void SetUpAllArmInfo(List<CArmSlotInfo> ltArmSlotInfo)
        {
            if (ltArmSlotInfo==null)
            {
                return;
            }
            // When several server entries share a skill id, the last one assigned wins.
            for (int i = 0; i < m_ltSkill.Count; i++)
            {
                for (int j = 0; j < ltArmSlotInfo.Count; j++)
                {
                    
                    if (m_ltSkill[i].nID==ltArmSlotInfo[j].skillId)
                    {                        
                        m_ltSkill[i].RamSlotInfo = ltArmSlotInfo[j];
                    }
                }
            }
            List<CSkillArmSlotPositionInfo> newArmLotInfo = new List<CSkillArmSlotPositionInfo>();
            int nCount = 0;
            for (int i = 0; i < m_ltSkill.Count; i++)
            {
                if (m_ltSkill[i].DatSkill.arrSkillArms!=null)
                {
                    if (m_ltSkill[i].RamSlotInfo==null)
                    {
                        nCount = m_ltSkill[i].DatSkill.arrSkillArms.Length;
                    }
                    else
                    {
                        // This is only a count gate: if the server already holds as many positions
                        // as are configured, nothing is added, even when the ids differ.
                        nCount = m_ltSkill[i].DatSkill.arrSkillArms.Length - m_ltSkill[i].RamSlotInfo.ltSlotPositionInfo.Count;
                    }

                    
                    if (nCount>0)
                    {                   
                        for (int j = 0; j < m_ltSkill[i].DatSkill.arrSkillArms.Length; j++)
                        {
                            bool Isexit = false;
                            if (m_ltSkill[i].RamSlotInfo!=null)
                            {
                                for (int k = 0; k < m_ltSkill[i].RamSlotInfo.ltSlotPositionInfo.Count; k++)
                                {
                                    // Positions are matched by slotPositionId; only configured ids
                                    // with no match get a new entry.
                                    if (m_ltSkill[i].DatSkill.arrSkillArms[j]== m_ltSkill[i].RamSlotInfo.ltSlotPositionInfo[k].slotPositionId)
                                    {
                                        Isexit = true;
                                    }
                                }
                            }                            
                            if (!Isexit)
                            {
                                CSkillArmSlotPositionInfo aSkillArmSlotPositionInfo = new CSkillArmSlotPositionInfo();
                                aSkillArmSlotPositionInfo.slotPositionId = m_ltSkill[i].DatSkill.arrSkillArms[j];
                                // The open state is computed once, when the entry is created.
                                aSkillArmSlotPositionInfo.m_bOpen = aSkillArmSlotPositionInfo.CheckOpenState();
                                newArmLotInfo.Add(aSkillArmSlotPositionInfo);
                            }

                        }

                    }
                    for (int j = 0; j < newArmLotInfo.Count; j++)
                    {
                        // Skills the server sent no slot data for get a new container carrying
                        // their skill id before the missing positions are appended.
                        if (m_ltSkill[i].RamSlotInfo==null)
                        {
                            m_ltSkill[i].RamSlotInfo = new CArmSlotInfo();
                            m_ltSkill[i].RamSlotInfo.skillId = m_ltSkill[i].nID;
                        }                        
                        m_ltSkill[i].RamSlotInfo.ltSlotPositionInfo.Add(newArmLotInfo[j]);
                    }
                    // The buffer is shared across skills, so it must be emptied before the next
                    // skill is handled.
                    newArmLotInfo.Clear();
                    nCount = 0;
                }                
            }

        }
        /// <summary>
        /// 判断某技能当前是否处于上阵状态
        /// </summary>
        /// <param name="nSkillId"></param>
        /// <returns></returns>
        public bool SkillIsUse(int nSkillId)
        {
            if (useSkill == null)
            {
                return false;
            }
            for (int i = 0; i < useSkill.Length; ++i)
            {
                if (useSkill[i] != null && useSkill[i].nID == nSkillId)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Ids of zero or less yield null, and callers skip those.
        /// </summary>
        CSkillBase InitSkill(int nSkillID)
        {
            if (nSkillID <= 0)
            {
                return null;
            }
            return new CSkillBase(nSkillID);
        }


        /// <summary>
        /// Same search as the two-argument overload, with the found list type discarded.
        /// </summary>
        public CSkillBase GetSkill(int nSkillId)
        {
            ESkillType aInfoType = ESkillType.None;
            return GetSkill(nSkillId,ref aInfoType);
        }
        public enum ESkillType
        {
            None,
            NormalSkill,
            Skill,
            ExternalNormalSkill,
            ExternalSkill,
            FunctionSkill

        }
        /// <summary>
        /// 搜索技能
        /// </summary>
        /// <param name="nSkillId"></param>
        /// <returns></returns>
        public CSkillBase GetSkill(int nSkillId, ref ESkillType eType)
        {
            for (int i = 0; i < m_ltNormalSkill.Count; ++i)
            {
                if (m_ltNormalSkill[i].nID == nSkillId)
                {
                    eType = ESkillType.NormalSkill;
                    return m_ltNormalSkill[i];
                }
            }
            for (int i = 0; i < m_ltSkill.Count; ++i)
            {
                if (m_ltSkill[i].nID == nSkillId)
                {
                    eType = ESkillType.Skill;
                    return m_ltSkill[i];
                }
            }
            for (int i = 0; i < m_ltExternalSkill.Count; ++i)
            {
                if (m_ltExternalSkill[i].m_aCSkillBase.nID == nSkillId)
                {
                    eType = ESkillType.ExternalSkill;
                    return m_ltExternalSkill[i].m_aCSkillBase;
                }
            }
            for (int i = 0; i < m_ltExternalNormalSkill.Count; ++i)
            {
                if (m_ltExternalNormalSkill[i].nID == nSkillId)
                {
                    eType = ESkillType.ExternalNormalSkill;
                    return m_ltExternalNormalSkill[i];
                }
            }
            for (int i = 0; i < m_ltFunctionSkill.Count; i++)
            {
                if (m_ltFunctionSkill[i].nID == nSkillId)
                {
                    eType = ESkillType.FunctionSkill;
                    return m_ltFunctionSkill[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the wrapper, with its position, rather than the bare skill; null when the id is
        /// not present.
        /// </summary>
        public ExternalSkillInfo GetExternalSkill(int nSkillId)
        {
            for (int i = 0; i < m_ltExternalSkill.Count; ++i)
            {
                if (m_ltExternalSkill[i].m_aCSkillBase.nID == nSkillId)
                {
                    return m_ltExternalSkill[i];
                }
            }
            return null;
        }


        /// <summary>
        /// Adds to the professional list only. A null template, an id already present in any list
        /// GetSkill searches, or an id of zero or less is ignored.
        /// </summary>
        public void AddSkill(SkillTemplate datSkill, bool bOpen = false)
        {
            if (datSkill == null)
            {
                return;
            }
            if (GetSkill(datSkill.id) != null)
            {
                //不允许同一技能重复
                return;
            }
            CSkillBase aCSkillBase = InitSkill(datSkill.id);
            if (aCSkillBase == null)
            {
                return;
            }
            aCSkillBase.BeOpen = bOpen;
            m_ltSkill.Add(aCSkillBase);

        }



        /// <summary>
        /// Removes only the first match, and only from the professional list.
        /// </summary>
        public void RemoveSkill(int nSkillId)
        {
            for (int i = 0; i < m_ltSkill.Count; ++i)
            {
                if (nSkillId == m_ltSkill[i].nID)
                {
                    m_ltSkill.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Same rules as AddSkill, but the skill goes into the function list.
        /// </summary>
        public void AddFunctionSkill(SkillTemplate datSkill, bool bOpen = false)
        {
            if (datSkill == null)
            {
                return;
            }
            if (GetSkill(datSkill.id) != null)
            {
                //不允许同一技能重复
                return;
            }
            CSkillBase aCSkillBase = InitSkill(datSkill.id);
            if (aCSkillBase == null)
            {
                return;
            }
            aCSkillBase.BeOpen = bOpen;
            m_ltFunctionSkill.Add(aCSkillBase);

        }
        public void RemoveFunctionSkill(int nSkillId)
        {
            for (int i = 0; i < m_ltFunctionSkill.Count; ++i)
            {
                if (nSkillId == m_ltFunctionSkill[i].nID)
                {
                    m_ltFunctionSkill.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Returns a copy, or null rather than an empty array when there are no skills.
        /// GetJobSkills works the same way.
        /// </summary>
        public CSkillBase[] GetNormalSkills()
        {
            if (m_ltNormalSkill == null || m_ltNormalSkill.Count == 0)
            {
                return null;
            }
            else
            {
                return m_ltNormalSkill.ToArray();
            }
        }

        public CSkillBase[] GetJobSkills()
        {
            if (m_ltSkill == null || m_ltSkill.Count == 0)
            {
                return null;
            }
            else
            {
                return m_ltSkill.ToArray();
            }
        }
        /// <summary>
        /// When the role has no normal skill ids it returns before clearing, so any skills already
        /// in the list stay. Ids of zero or less are skipped.
        /// </summary>
        public void InitNormalSkill()
        {
            if (m_aRoleBaseData.arrSkillNormalID == null || m_aRoleBaseData.arrSkillNormalID.Length == 0)
            {
                return;
            }
            if (m_ltNormalSkill == null)
            {
                m_ltNormalSkill = new List<CSkillBase>();
            }
            else
            {
                m_ltNormalSkill.Clear();
            }
            for (int i = 0; i < m_aRoleBaseData.arrSkillNormalID.Length; ++i)
            {
                CSkillBase aCSkillBase = InitSkill(m_aRoleBaseData.arrSkillNormalID[i]);
                if (aCSkillBase != null)
                {
                    aCSkillBase.BeNormalSkill = true;
                    m_ltNormalSkill.Add(aCSkillBase);
                }
            }
        }
        /// <summary>
        /// Empties all four slots by swapping in a new array, then raises the two slot events.
        /// </summary>
        public void HandleCleanGuidMapSkill()
        {
            m_useSkill = new CSkillBase[4];
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
            if (EventUseSkillSetSkillUiUpdate != null)
            {
                EventUseSkillSetSkillUiUpdate();
            }
        }

        /// <summary>
        /// A null id array returns without clearing the list.
        /// </summary>
        void InitProfessionalSkill()
        {
            if (m_aRoleBaseData.arrProfessionalSkillID == null)
            {
                return;
            }
            if (m_ltSkill == null)
            {
                m_ltSkill = new List<CSkillBase>();
            }
            else
            {
                m_ltSkill.Clear();
            }
            for (int i = 0; i < m_aRoleBaseData.arrProfessionalSkillID.Length; ++i)
            {
                // Only the first six configured ids are used; the rest are ignored.
                if (i < 6)
                {
                    CSkillBase aCSkillBase = InitSkill(m_aRoleBaseData.arrProfessionalSkillID[i]);
                    if (aCSkillBase != null)
                    {
                        aCSkillBase.BeNormalSkill = false;
                        m_ltSkill.Add(aCSkillBase);
                    }
                }
            }
        }

        /// <summary>
        /// Updates one skill from a server message, creating it when it is unknown. A new skill
        /// joins the normal or professional list according to its template's bNormalSkill flag.
        /// Without a template it is updated but kept in no list, though its hexagrams are still
        /// registered and it can still take a slot.
        /// </summary>
        public void UpdateOneSkillInfo(int nSkillId, SkillUpdateInfo aSkillUpdateInfo, SkillPositionInfo aSkillPositionInfo, float SkillEffectDelayPlayTime)
        {
            CSkillBase aSkill = this.GetSkill(nSkillId);
            if (aSkill != null)
            {
                aSkill.m_SkillEffectDelayPlayTime = SkillEffectDelayPlayTime;
                aSkill.UpdataByMsg(aSkillUpdateInfo);
            }
            else
            {
                aSkill = new CSkillBase(nSkillId);
                SkillTemplate aSkillTemp;
                AData<SkillTemplate>.Dict.TryGetValue(aSkill.nID, out aSkillTemp);
                if (aSkillTemp != null)
                {
                    aSkill.DatSkill = aSkillTemp;
                    if (aSkillTemp.bNormalSkill)
                    {
                        aSkill.BeNormalSkill = true;
                        m_ltNormalSkill.Add(aSkill);
                    }
                    else
                    {
                        aSkill.BeNormalSkill = false;
                        m_ltSkill.Add(aSkill);
                    }
                }
                aSkill.m_SkillEffectDelayPlayTime = SkillEffectDelayPlayTime;
                aSkill.UpdataByMsg(aSkillUpdateInfo);
            }
            if (aSkill.LtHexagram!=null)
            {
                for (int i = 0; i < aSkill.LtHexagram.Count; i++)
                {
                    m_dictHexarams[aSkill.LtHexagram[i].m_nID] = aSkill.LtHexagram[i];
                }
            }

     
            try
            {
                if (aSkillPositionInfo != null)
                {
                    // The skill takes the slot only when the position entry names it. The slot
                    // events still fire for any non-null position info.
                    if (aSkillPositionInfo.skillId == aSkill.nID)
                    {
                        // For example, position 10002 fills slot 1.
                        m_useSkill[aSkillPositionInfo.position - 10001] = aSkill;
                    }
                    if (EventUseSkillUpdate != null)
                    {
                        EventUseSkillUpdate();
                    }

                    if (EventUseSkillSetSkillUiUpdate != null)
                    {
                        EventUseSkillSetSkillUiUpdate();
                    }
                }
            }
            catch (Exception e)
            {
                // A bad position is logged through BLog and not rethrown, so the skill and
                // hexagram updates above still stand.
                BLog.E(e.Message);
                BLog.E(e.StackTrace);
            }

        }

        #region 技能生效位置相关

        /// <summary>
        ///  进入副本时的自动技能生效位置同步 ，不需要等Server返回！！
        /// </summary>
        /// <param name="arrPos"></param>
        public void SyncSkillPosInfo(CSkillPosInfo[] arrPos)
        {
            // Null entries are skipped. The local slots are not changed here; they change when
            // ChangeSkillPositionResult receives the server's reply.
            if (arrPos == null || arrPos.Length == 0)
            {
                return;
            }
            CChangeSkillPositionMsg509 msg = new CChangeSkillPositionMsg509();
            for (int i = 0; i < arrPos.Length; ++i)
            {
                if (arrPos[i] != null)
                {
                    SkillPositionInfo aItem = new SkillPositionInfo();
                    aItem.skillId = arrPos[i].SkillId;
                    aItem.position = arrPos[i].SkillPos;
                    msg.skillPositionInfos.Add(aItem);
                }
            }
            SyncToServer(msg);
        }

        private void SyncToServer(CChangeSkillPositionMsg509 msg)
        {
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// 接受服务器改变技能位置的返还
        /// </summary>
        /// <param name="SkillPositionInfos"></param>
        public void ChangeSkillPositionResult(SkillPositionInfo[] SkillPositionInfos)
        {
            for (int i = 0; i < m_useSkill.Length; i++)
            {
                m_useSkill[i] = null;
            }

            for (int j = 0; j < SkillPositionInfos.Length; j++)
            {
                for (int i = 0; i < m_ltSkill.Count; i++)
                {
                    if (m_ltSkill[i].nID == SkillPositionInfos[j].skillId)
                    {
                        m_useSkill[SkillPositionInfos[j].position - 10001] = m_ltSkill[i];
                    }
                }
            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
            if (EventUseSkillSetSkillUiUpdate != null)
            {
                EventUseSkillSetSkillUiUpdate();
            }
            if (EventSkillPositionUpdate != null)
            {
                EventSkillPositionUpdate();
            }

        }
        #endregion
        /// <summary>
        /// Full refresh from the server. It clears the arm map, the hexagram map and the slots,
        /// rebuilds the normal and professional lists from the role template, then merges every
        /// skill in the message and re-places each one in its slot. The plan info is refreshed
        /// before the five events fire.
        /// </summary>
        public void UpdateSkillInfo(SRoleSkillUpdateMsg310 msg)
        {
            m_dictArmItems.Clear();
            m_dictHexarams.Clear();
            for (int i = 0; i < m_useSkill.Length; i++)
            {
                m_useSkill[i] = null;
            }
            InitNormalSkill();
            InitProfessionalSkill();
            // The external lists are rebuilt from these buffers afterwards, so an external skill
            // survives only if this message reports it again.
            List<ExternalSkillInfo> _ltExternalSkill = new List<ExternalSkillInfo>();
            List<CSkillBase> _ltExternalNormalSkill = new List<CSkillBase>();
            ExternalSkillInfo aExternalSkillInfo = null;
            ESkillType aInfoType = ESkillType.None;
            for (int i = 0; i < msg.skills.Count; ++i)
            {
                CSkillBase aSkill = this.GetSkill(msg.skills[i].id, ref aInfoType);
                if (aSkill == null)//当前玩家没有的技能
                {
                    aSkill = new CSkillBase(msg.skills[i].id);
                    SkillTemplate aSkillTemp;
                    AData<SkillTemplate>.Dict.TryGetValue(msg.skills[i].id, out aSkillTemp);
                    if (aSkillTemp != null)
                    {
                        aSkill.DatSkill = aSkillTemp;
                        if (aSkillTemp.bNormalSkill)
                        {
                            aSkill.BeNormalSkill = true;
                            m_ltNormalSkill.Add(aSkill);
                        }
                        else
                        {
                            aSkill.BeNormalSkill = false;
                            m_ltSkill.Add(aSkill);
                        }
                    }
                    aSkill.UpdataByMsg(msg.skills[i]);
                    // 增加上阵位置信息
                    AddUseSkill(msg.skillPositionInfos.ToArray(), aSkill);
                }
                else //当前玩家有的技能
                {
                    // Of existing skills, only those in the external lists need recording; the
                    // others are already in the rebuilt lists.
                    switch (aInfoType)
                    {
                        case ESkillType.ExternalNormalSkill:
                            _ltExternalNormalSkill.Add(aSkill);
                            break;
                        case ESkillType.ExternalSkill:
                            //如果此技能来自外部技能，则将技能放入临时列表进行限定数量的管理
                            aExternalSkillInfo = GetExternalSkill(msg.skills[i].id);
                            if (aExternalSkillInfo != null)
                            {
                                _ltExternalSkill.Add(aExternalSkillInfo);
                            }
                            break;
                    }
                    aSkill.UpdataByMsg(msg.skills[i]);        // 增加上阵位置信息
                    AddUseSkill(msg.skillPositionInfos.ToArray(), aSkill);                    
                }
                if (aSkill.LtHexagram!=null)
                {
                    for (int j = 0; j < aSkill.LtHexagram.Count; j++)
                    {
                        m_dictHexarams[aSkill.LtHexagram[j].m_nID] = aSkill.LtHexagram[j];
                    }
                }
            }
            // Stores the reported slot layout against the normal skill list, and the skills' jewel
            // data, in the plan info.
            _mRoleMoreSkillPlanMainInfos.SetTempSkillInfo(msg.skillPositionInfos.ToArray(), m_ltNormalSkill);
            _mRoleMoreSkillPlanMainInfos.SetTempSkillJewelInfo(msg.skills);
            if (m_ltExternalNormalSkill != null)
            {
                m_ltExternalNormalSkill.Clear();
                m_ltExternalNormalSkill.AddRange(_ltExternalNormalSkill);
            }
            if (m_ltExternalSkill != null)
            {
                m_ltExternalSkill.Clear();
                m_ltExternalSkill.AddRange(_ltExternalSkill);
            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
            if (EventUseSkillSetSkillUiUpdate != null)
            {
                EventUseSkillSetSkillUiUpdate();
            }
            if (EventRoleSkillUpdate != null)
            {
                EventRoleSkillUpdate();
            }
            if (EventSkillPositionUpdate != null)
            {
                EventSkillPositionUpdate();
            }
            if (EventSkillHexagramsUpdate != null)
            {
                EventSkillHexagramsUpdate();
            }
        }

        /// <summary>
        /// Places the skill at the first position entry naming its id; later entries for the same
        /// id are ignored.
        /// </summary>
        public void AddUseSkill(SkillPositionInfo[] SkillPositionInfos, CSkillBase skillBase)
        {
            for (int j = 0; j < SkillPositionInfos.Length; j++)
            {
                if (SkillPositionInfos[j].skillId == skillBase.nID)
                {
                    m_useSkill[SkillPositionInfos[j].position - 10001] = skillBase;
                    return;
                }
            }
        }
        /// <summary>
        /// 雲擬形 267
        /// </summary>
        /// <param name="Msg"></param>
        public void HandleAddNormalSkillResult(SChangeToMonsterResultMsg1320 Msg)
        {
            if (Msg.changeType)
            {
                // Iterates up to the longer list, so an index present in only one list still
                // yields an entry.
                int _nLength = Msg.skillPositionInfos.Count > Msg.skills.Count ? Msg.skillPositionInfos.Count : Msg.skills.Count;
                for (int i = 0; i < _nLength; i++)
                {
                    ExternalSkillInfo _externalSkillInfo = new ExternalSkillInfo();
                    if (i < Msg.skillPositionInfos.Count)
                    {
                        _externalSkillInfo.m_aIndex = Msg.skillPositionInfos[i].position;
                        _externalSkillInfo.m_aCSkillBase = this.InitSkill(Msg.skillPositionInfos[i].skillId);
                    }
                    if (i < Msg.skills.Count)
                    {
                        // When both lists have index i, the skills entry replaces the skill built
                        // from the position entry; the position index is kept.
                        _externalSkillInfo.m_aCSkillBase = this.InitSkill(Msg.skills[i].id);
                        _externalSkillInfo.m_aCSkillBase.UpdataByMsg(Msg.skills[i]);
                    }
                    m_ltExternalSkill.Add(_externalSkillInfo);
                }
                if (Msg.normalSkills!=null)
                {
                    int _normalSkillCount = Msg.normalSkills.Count;
                    for (int i = 0; i < _normalSkillCount; i++)
                    {
                        CSkillBase _externalNormalSkill = new CSkillBase(Msg.normalSkills[i].id);
                        _externalNormalSkill.UpdataByMsg(Msg.normalSkills[i]);
                        m_ltExternalNormalSkill.Add(_externalNormalSkill);
                    }
                }
               
            }
            else
            {
                m_ltExternalSkill.Clear();
                m_ltExternalNormalSkill.Clear();
            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
        }



        public void AddHandleSAddSkillResult(SAddSkillResultMsg514 _GameData)
        {
            // Entries are appended without checking for an id already in the external list.
            int _nLength = _GameData.skillPositionInfos.Count > _GameData.skills.Count ? _GameData.skillPositionInfos.Count : _GameData.skills.Count;
            for (int i = 0; i < _nLength; i++)
            {
                ExternalSkillInfo _externalSkillInfo = new ExternalSkillInfo();
                if (i < _GameData.skillPositionInfos.Count)
                {
                    _externalSkillInfo.m_aIndex = _GameData.skillPositionInfos[i].position;
                    _externalSkillInfo.m_aCSkillBase = this.InitSkill(_GameData.skillPositionInfos[i].skillId);
                }
                if (i < _GameData.skills.Count)
                {
                    // The skill comes from the position entry. Without one, it is built from the
                    // skills list; a skill id of zero or less leaves it null and throws here.
                    if (_externalSkillInfo.m_aCSkillBase == null)
                    {
                        _externalSkillInfo.m_aCSkillBase = this.InitSkill(_GameData.skills[i].id);
                    }
                    _externalSkillInfo.m_aCSkillBase.UpdataByMsg(_GameData.skills[i]);
                }
                m_ltExternalSkill.Add(_externalSkillInfo);
            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
        }

        /// <summary>
        /// For each id in the message, removes the first external skill with that id and leaves any
        /// later duplicate in place.
        /// </summary>
        public void AddSRemoveSkillResultMsg(SRemoveSkillResultMsg512 _GameData)
        {
            int CCount = _GameData.skillIds.Count;
            for (int i = 0; i < CCount; i++)
            {
                int SCount = m_ltExternalSkill.Count;
                for (int j = 0; j < SCount; j++)
                {
                    if (m_ltExternalSkill[j].m_aCSkillBase.nID == _GameData.skillIds[i])
                    {
                        m_ltExternalSkill.RemoveAt(j);
                        // Stopping at the first removal also keeps j inside the bound SCount,
                        // which was taken before the removal shrank the list.
                        break;
                    }

                }

            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
        }

        public void UpdateSkillArm (SSkillArmsOpenMsg377 msg)
        {
            CSkillBase aSkill = this.GetSkill(msg.skillId);
          
        }

        /// <summary>
        /// Marks the first hexagram whose template iId matches as open. Null entries are skipped,
        /// and an unknown skill is ignored.
        /// </summary>
        public void OpenSkillHexa(SSkillHexagramOpenMsg382 msg)
        {
            CSkillBase aSkill = this.GetSkill(msg.skillId);
            if (aSkill == null)
            {
                return;
            }
            for (int i = 0; i < aSkill.LtHexagram.Count; ++i)
            {
                if (aSkill.LtHexagram[i] != null
                    && aSkill.LtHexagram[i].DatHexagrams.iId == msg.hexagramId)
                {
                    aSkill.LtHexagram[i].Open = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Records the active hexagram id on the skill; an unknown skill is ignored.
        /// </summary>
        public void ActiveSkillHexa (SSkillHexagramsUseResultMsg387 msg)
        {
            CSkillBase aSkill = this.GetSkill(msg.skillId);
            if (aSkill == null)
            {
                return;
            }
            aSkill.ActiveHexagrams = msg.hexagramId;
        }

        public void SetupArm(SSkillUseArmResultMsg379 msg)
        {

        }


        public RoleMoreSkillPlanMainInfo RoleMoreSkillPlanMainInfos
        {
            get { return _mRoleMoreSkillPlanMainInfos; }
        }

        /// <summary>
        /// Applies a plan change to the plan info. Only type 1 also rebuilds the slots from the
        /// plan's skills, searching only professional skills. It then calls _Aciton once for each
        /// non-null plan entry, after every slot is set, and raises EventUseSkillUpdate.
        /// </summary>
        public void UpdateUseSkill(SUpdateSkillPlanMsg2729 msg,Action<int> _Aciton)
        {
            _mRoleMoreSkillPlanMainInfos.ChangeUseSkillPlan(msg);
            if (msg.type == 1)
            {
                MoreSkillInfo[] allSkillInfos = _mRoleMoreSkillPlanMainInfos.GetSkillInfo((Ui.E_CheckSkillPlan)msg.planId);
                if (allSkillInfos != null)
                {  //清空旧技能数据
                    // Only as many slots as the plan has entries are cleared.
                    for (int i = 0; i < allSkillInfos.Length; i++)
                    {
                        m_useSkill[i] = null;
                    }

                    //将对应方案的技能放到可用技能列表
                    for (int j = 0; j < allSkillInfos.Length; j++)
                    {
                        if (allSkillInfos[j] != null)
                        {
                            for (int i = 0; i < m_ltSkill.Count; i++)
                            {
                                if (m_ltSkill[i].nID == allSkillInfos[j].skillId)
                                {
                                    m_useSkill[allSkillInfos[j].position - 10001] = m_ltSkill[i];
                                }
                            }
                        }
                    }

                    //用新技能激活相应的符纹
                    for (int i = 0; i < allSkillInfos.Length; i++)
                    {
                        if (allSkillInfos[i] != null)
                        {
                            _Aciton(allSkillInfos[i].skillId);
                        }
                    }
                    if (EventUseSkillUpdate != null)
                    {
                        EventUseSkillUpdate();
                    }
                }
            }

        }

        /// <summary>
        /// Stores the reply in the plan info and raises EventSkillChangeSucess only for type 0. For
        /// every type, the slots are then rebuilt from the reply's positions, followed by
        /// EventUseSkillUpdate and EventRefreshCurPlan.
        /// </summary>
        public void UpdateUseSkillInfo(SChangeSkillPlanPositionResultMsg2731 msg)
        {
            _mRoleMoreSkillPlanMainInfos.ChangeSkillAndUse(msg);
            if (msg.type == 0)
            {
                if (EventSkillChangeSucess != null)
                {
                    EventSkillChangeSucess();
                }
            }

            // Clears every slot before the reply's entries are applied.
            for (int i = 0; i < m_useSkill.Length; i++)
            {
                m_useSkill[i] = null;
            }

            for (int j = 0; j < msg.skillPositionInfos.Count; j++)
            {
                for (int i = 0; i < m_ltSkill.Count; i++)
                {
                    if (m_ltSkill[i].nID == msg.skillPositionInfos[j].skillId)
                    {
                        m_useSkill[msg.skillPositionInfos[j].position - 10001] = m_ltSkill[i];
                    }
                }
            }
            if (EventUseSkillUpdate != null)
            {
                EventUseSkillUpdate();
            }
            if (EventRefreshCurPlan!=null)
            {
                EventRefreshCurPlan();
            }
        }

        /// <summary>
        /// Stores the jewel plan reply in the plan info and raises EventActiveJewelSucess.
        /// </summary>
        public void UpdateUseSkillJewelInfo(SSkillHexagramsPlanUseResultMsg2733 msg)
        {
            _mRoleMoreSkillPlanMainInfos.ChangeSkillJewelAndUse(msg);
            if (EventActiveJewelSucess!=null)
            {
                EventActiveJewelSucess();
            }
        }


        /// <summary>
        /// Replaces all plan data from the full plan message and raises no event.
        /// </summary>
        public void UpdateUseSkillJewelInfo(SRoleSkillPlanMsg2734 msg)
        {
            _mRoleMoreSkillPlanMainInfos.SetAllSkillInfo(msg);
        }

        /// <summary>
        /// Sends the plan id and type as given; the local state changes when the reply arrives
        /// through UpdateUseSkill.
        /// </summary>
        public void SendChangeSkillAndJewelPlanMsg(int planID,int _type)
        {
            CUpdateSkillPlanMsg2728 msg = new CUpdateSkillPlanMsg2728();
            msg.planId = planID;
            msg.type = _type;
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }

        public void SendChangeSkillPlanMsg(int planID, SkillPositionInfo[] arrPos)
        {
            CChangeSkillPlanPositionMsg2730 msg = new CChangeSkillPlanPositionMsg2730();
            // A plan id of 0 is sent as plan 1.
            if (planID==0)
            {
                planID = 1;
            }
            msg.planId = planID;
        
            for (int i = 0; i < arrPos.Length; ++i)
            {
                // Null entries are skipped, and the rest are copied into new objects, so the
                // caller's array is not placed in the message.
                if (arrPos[i] != null)
                {
                    SkillPositionInfo aItem = new SkillPositionInfo();
                    aItem.skillId = arrPos[i].skillId;
                    aItem.position = arrPos[i].position;
                    msg.skillPositionInfos.Add(aItem);
                }
            }
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }

        public void SendChangeSkillJewelPlanMsg(int planID, SkillPositionInfo[] arrPos)
        {
            CSkillHexagramsPlanUseMsg2732 msg = new CSkillHexagramsPlanUseMsg2732();
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.MoudlePlay.Master.NetGame, null);
        }
        #endregion
    }
}

/*
 * Keeps client-side state built from server messages: a role's skill plans and skill jewel plans,
 * plus title, chat bubble and head frame entries. Plans live in two dictionaries keyed by
 * E_CheckSkillPlan. SetTempSkillInfo and SetTempSkillJewelInfo stash the selected plan's data.
 * SetAllSkillInfo then rebuilds both dictionaries from that stash and from its own message, which
 * fills the unselected plan. ChangeSkillAndUse and ChangeSkillJewelAndUse replace one plan's
 * entry, ChangeUseSkillPlan only moves the selection, and the item classes copy message fields and
 * look up static data by id.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
namespace RENLABEX.Game
{
    /// <summary>
    /// One slot of a plan: skill-plan code fills position and jewel-plan code fills hexagramsId, so
    /// the unused field keeps its default (-1 for position, 0 for hexagramsId).
    /// </summary>
    public class MoreSkillInfo
    {
        public int position = -1;
        public CSkillBase skillBase;
        public int skillId;
        public int hexagramsId;
    }
    public class RoleMoreSkillPlanMainInfo
    {
        /// <summary>
        /// Each skill plan is a fixed four-slot array filled by arrival order, not by position
        /// value; slots past the message count stay null, so readers must null-check each element.
        /// </summary>
        public Dictionary<E_CheckSkillPlan, MoreSkillInfo[]> dic_SkillPlans = new Dictionary<E_CheckSkillPlan, MoreSkillInfo[]>();
        /// <summary>
        /// Jewel plans are lists sized to whatever the message carried, with no fixed slot count.
        /// </summary>
        public Dictionary<E_CheckSkillPlan, List<MoreSkillInfo>> dic_SkillJewelPlans = new Dictionary<E_CheckSkillPlan, List<MoreSkillInfo>>();
        public E_CheckSkillPlan CurSelectSkill;
        public E_CheckSkillPlan CurSelectSkillJewel;

        /// <summary>
        /// Stash read by SetAllSkillInfo for the selected plan, and its non-null state gates
        /// whether ChangeSkillAndUse stores anything.
        /// </summary>
        private message.SkillPositionInfo[] TempSkillPositionInfos;
        private List<message.SkillUpdateInfo> lt_TempSkillJewels;

        private List<CSkillBase> ltSkillBase;

        /// <summary>
        /// Linear search by nID over the list stored by SetTempSkillInfo; the first match wins and
        /// null means no match.
        /// </summary>
        private CSkillBase GetSkillBase(int nSkillId)
        {
            for (int a = 0; a < ltSkillBase.Count; a++)
            {
                if (ltSkillBase[a].nID == nSkillId)
                {
                    return ltSkillBase[a];
                }
            }
            return null;
        }

        /// <summary>
        /// Keeps a reference to the caller's array, so later changes to that array show up in
        /// SetAllSkillInfo. Without it, SetAllSkillInfo adds no entry for the selected skill plan.
        /// </summary>
        public void SetTempSkillInfo(message.SkillPositionInfo[] msgInfo, List<CSkillBase> lt_base)
        {
            if (TempSkillPositionInfos == null)
            {
                TempSkillPositionInfos = new message.SkillPositionInfo[4];
            }
            TempSkillPositionInfos = msgInfo;
            ltSkillBase = lt_base;
        }

        /// <summary>
        /// Returns the stored array itself, so edits by the caller change this object's state; null
        /// when the plan has no entry.
        /// </summary>
        public MoreSkillInfo[] GetSkillInfo(E_CheckSkillPlan plan)
        {
            if (dic_SkillPlans.ContainsKey(plan))
            {
                return dic_SkillPlans[plan];
            }
            else
            {
                return null;
            }
        }

        public List<MoreSkillInfo> GetSkillJewelInfo(E_CheckSkillPlan plan)
        {
            if (dic_SkillJewelPlans.ContainsKey(plan))
            {
                return dic_SkillJewelPlans[plan];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Like SetTempSkillInfo, stores the caller's list by reference for SetAllSkillInfo to read
        /// later.
        /// </summary>
        public void SetTempSkillJewelInfo(List<message.SkillUpdateInfo> msgInfo)
        {
            if (lt_TempSkillJewels == null)
            {
                lt_TempSkillJewels = new List<message.SkillUpdateInfo>();
            }
            lt_TempSkillJewels = msgInfo;
        }

        /// <summary>
        /// Only the selection moves and the dictionaries stay as they are; a failed message or a
        /// type other than 1 or 2 changes nothing.
        /// </summary>
        public void ChangeUseSkillPlan(message.SUpdateSkillPlanMsg2729 msg)
        {
            if (msg.isSuccess)
            {
                if (msg.type == 1)
                {
                    CurSelectSkill = (E_CheckSkillPlan)msg.planId;
                }
                else if (msg.type == 2)
                {
                    CurSelectSkillJewel = (E_CheckSkillPlan)msg.planId;
                }
            }
        }

        /// <summary>
        /// No success flag is checked, so CurSelectSkill changes even when the plan entry below is
        /// not stored.
        /// </summary>
        public void ChangeSkillAndUse(message.SChangeSkillPlanPositionResultMsg2731 msg)
        {
            CurSelectSkill = (E_CheckSkillPlan)msg.planId;
            MoreSkillInfo[] tempList = new MoreSkillInfo[4];
            for (int a = 0; a < msg.skillPositionInfos.Count; a++)
            {
                MoreSkillInfo info = new MoreSkillInfo();
                info.position = msg.skillPositionInfos[a].position;
                info.skillId = msg.skillPositionInfos[a].skillId;
                info.skillBase = new CSkillBase(msg.skillPositionInfos[a].skillId);
                tempList[a] = info;
            }
            // The entry is stored only after SetTempSkillInfo has stashed a non-null array.
            if (TempSkillPositionInfos != null)
            {

                // Replaces the whole array rather than merging, so slots missing from this message
                // become null.
                if (dic_SkillPlans.ContainsKey(CurSelectSkill))
                {
                    dic_SkillPlans[CurSelectSkill] = tempList;
                }
                else
                {
                    dic_SkillPlans.Add(CurSelectSkill, tempList);
                }
            }
            tempList = null;
        }
        /// <summary>
        /// Nothing changes, not even the selection, unless the result flag is true; on success the
        /// plan's list is replaced whole.
        /// </summary>
        public void ChangeSkillJewelAndUse(message.SSkillHexagramsPlanUseResultMsg2733 msg)
        {
            if (msg.result)
            {
                CurSelectSkillJewel = (E_CheckSkillPlan)msg.planId;
                List<MoreSkillInfo> tempList = new List<MoreSkillInfo>();
                for (int a = 0; a < msg.plans.Count; a++)
                {
                    MoreSkillInfo info = new MoreSkillInfo();
                    info.hexagramsId = msg.plans[a].hexagramsId;
                    info.skillId = msg.plans[a].skillId;
                    info.skillBase = new CSkillBase(msg.plans[a].skillId);
                    tempList.Add(info);
                }
                if (dic_SkillJewelPlans.ContainsKey(CurSelectSkillJewel))
                {
                    dic_SkillJewelPlans[CurSelectSkillJewel] = tempList;
                }
                else
                {
                    dic_SkillJewelPlans.Add(CurSelectSkillJewel, tempList);
                }
                tempList = null;
            }
        }

        public void SetAllSkillInfo(message.SRoleSkillPlanMsg2734 msg)
        {
            // The selections are set first because both the stash keys and the "other plan"
            // choices below depend on them.
            CurSelectSkill = (E_CheckSkillPlan)msg.skillPlanId;
            CurSelectSkillJewel = (E_CheckSkillPlan)msg.hexagramsPlanId;
            // Clearing drops entries left by earlier ChangeSkillAndUse calls, so only the two
            // plans rebuilt here remain.
            dic_SkillPlans.Clear();
            MoreSkillInfo[] tempList = new MoreSkillInfo[4];

            // Without temp position data, the selected plan gets no entry, and GetSkillInfo
            // returns null for it. More than four entries overflows the four-slot array.
            if (TempSkillPositionInfos != null)
            {
                for (int a = 0; a < TempSkillPositionInfos.Length; a++)
                {
                    MoreSkillInfo info = new MoreSkillInfo();
                    info.position = TempSkillPositionInfos[a].position;
                    info.skillId = TempSkillPositionInfos[a].skillId;
                    info.skillBase = new CSkillBase(TempSkillPositionInfos[a].skillId);
                    tempList[a] = info;
                }
                dic_SkillPlans.Add(CurSelectSkill, tempList);
            }
            // A fresh array, because the first one is now owned by the dictionary entry.
            tempList = new MoreSkillInfo[4];
            for (int a = 0; a < msg.skillIds.Count; a++)
            {
                MoreSkillInfo info = new MoreSkillInfo();
                // Positions come from the index, not from the message: ids at index 0, 1, 2 get
                // positions 10001, 10002, 10003.
                info.position = a + 10001;
                info.skillId = msg.skillIds[a];
                info.skillBase = new CSkillBase(msg.skillIds[a]);
                tempList[a] = info;
            }
            // Message skill ids belong to the plan not selected: with E_CheckPlan_One selected
            // they go under E_CheckPlan_Two, and with any other selection under E_CheckPlan_One.
            // The key therefore always differs from CurSelectSkill, so the two Add calls never
            // collide after the Clear.
            var tempPlan = CurSelectSkill == E_CheckSkillPlan.E_CheckPlan_One ? E_CheckSkillPlan.E_CheckPlan_Two : E_CheckSkillPlan.E_CheckPlan_One;
            dic_SkillPlans.Add(tempPlan, tempList);
            tempList = null;
            // Jewel plans are rebuilt the same way: the stash fills the selected jewel plan and
            // the message fills the other one.
            dic_SkillJewelPlans.Clear();
            List<MoreSkillInfo> tempJewelList = new List<MoreSkillInfo>();
            // Without a stash from SetTempSkillJewelInfo, the selected jewel plan gets no entry
            // and GetSkillJewelInfo returns null for it.
            if (lt_TempSkillJewels != null)
            {
                for (int a = 0; a < lt_TempSkillJewels.Count; a++)
                {
                    MoreSkillInfo info = new MoreSkillInfo();
                    info.skillId = lt_TempSkillJewels[a].id;
                    info.hexagramsId = lt_TempSkillJewels[a].CurrUseHexagramId;
                    info.skillBase = new CSkillBase(lt_TempSkillJewels[a].id);
                    tempJewelList.Add(info);
                }
                dic_SkillJewelPlans.Add(CurSelectSkillJewel, tempJewelList);
            }
            tempJewelList = new List<MoreSkillInfo>();
            for (int a = 0; a < msg.skillHexagramsInfo.Count; a++)
            {
                MoreSkillInfo info = new MoreSkillInfo();
                info.skillId = msg.skillHexagramsInfo[a].skillId;
                info.hexagramsId = msg.skillHexagramsInfo[a].hexagramsId;
                info.skillBase = new CSkillBase(msg.skillHexagramsInfo[a].skillId);
                tempJewelList.Add(info);
            }
            // Same rule as for skill plans: E_CheckPlan_One selected means E_CheckPlan_Two here,
            // otherwise E_CheckPlan_One.
            var tempJewelPlan = CurSelectSkillJewel == E_CheckSkillPlan.E_CheckPlan_One ? E_CheckSkillPlan.E_CheckPlan_Two : E_CheckSkillPlan.E_CheckPlan_One;
            dic_SkillJewelPlans.Add(tempJewelPlan, tempJewelList);
            tempJewelList = null;
        }
    }


    public class RoleTitleUpdateModel
    {
        public int titleId;
        public E_TitleType type;
        public bool result;
        public int userId;
        public List<string> titleName;

        /// <summary>
        /// The title name list is stored by reference, so it is the message's own list.
        /// </summary>
        public RoleTitleUpdateModel(message.STitleEquipMsgResult724 info)
        {
            this.titleId = info.titleId;
            this.type = (E_TitleType)info.type;
            this.result = info.result;
            this.userId = info.userId;
            this.titleName = info.titleNmae;
        }

        public RoleTitleUpdateModel()
        {

        }
        public RoleTitleUpdateModel(int nSpriteId, E_TitleType _type)
        {

            type = _type;
        }
    }
    public class CRoleTitleInfo
    {
        /// <summary>
        /// Small and LABEL share TitleScene's value, so GetRoleTitleName treats all three the same
        /// way.
        /// </summary>
        public enum RoleTitleShowType
        {
            Vertex,
            TitleScene,
            Small = TitleScene,
            LABEL = TitleScene,
        }
        private int m_nTitleId;
        public int nTitleId { get { return m_nTitleId; } }

        private int m_nLastTime;
        public int nLastTime { get { return m_nLastTime; } }
        /// <summary>
        /// The starting value of 1 is replaced by the message status in the constructor.
        /// </summary>
        private int m_bRedPoint=1;
        public int IsShowPoint { get { return m_bRedPoint; } set { m_bRedPoint = value; } }
        private List<string> m_strTitleName;
        public List<string> TitleName { get { return m_strTitleName; } }
        private int m_nTittleLv;
        public int TittleLv { get { return m_nTittleLv; } }
        /// <summary>
        /// Every read looks the id up again in the static table, giving null when the id is absent;
        /// callers that read it often may want to hold the result.
        /// </summary>
        public RENLABEX.Data.TitleData aTitleData
        {
            get {
                RENLABEX.Data.TitleData aData = null;
                LiteExtra.AData<RENLABEX.Data.TitleData>.Dict.TryGetValue(m_nTitleId, out aData);
                return aData;
            }
        }
        public CRoleTitleInfo(message.TitleInfo aTitleInfo)
        {
            m_nTitleId = aTitleInfo.titleId;
            m_nLastTime = aTitleInfo.overTime;
            m_bRedPoint = aTitleInfo.status;
            m_strTitleName = aTitleInfo.titleNmae;
            m_nTittleLv = aTitleInfo.lv;
        }

        public void UpdateTitleInfo(message.TitleInfo aTitleInfo)
        {
            m_nTitleId = aTitleInfo.titleId;
            m_nLastTime = aTitleInfo.overTime;
            m_bRedPoint = aTitleInfo.status;
            m_strTitleName = aTitleInfo.titleNmae;
            m_nTittleLv = aTitleInfo.lv;
        }

        public void UpdateTittleLv(int lv)
        {
            m_nTittleLv = lv;
        }

        /// <summary>
        /// Returns an empty string when no table row exists, and for any value that is neither
        /// Vertex nor TitleScene. For example, Small equals TitleScene, so it yields the
        /// performance name built from TitleName.
        /// </summary>
        public string GetRoleTitleName(RoleTitleShowType eType)
        {
            if (aTitleData == null)
            {
                return "";
            }
            if(eType==RoleTitleShowType.Vertex)
            {
               return aTitleData.GetTitleHeadName(TitleName);
            }
            else if (eType == RoleTitleShowType.TitleScene)
            {
                return aTitleData.GetTitlePerformanceName(TitleName);
            }
            return "";
        }
    }
}

namespace RENLABEX.Game
{
    /// <summary>
    /// 聊天气泡信息
    /// </summary>
    public class CChatPopItemInfo
    {
        /// <summary>
        /// 系统Id
        /// </summary>
        public int nDataId;
        /// <summary>
        ///剩余时间
        /// </summary>
        public int nLastTime;
        /// <summary>
        /// 是否新获取
        /// </summary>
        public bool bIsShowNew;
        public RENLABEX.Data.ChatPopData TempData
        {
            get
            {
                RENLABEX.Data.ChatPopData aTempData = null;
                LiteExtra.AData<RENLABEX.Data.ChatPopData>.Dict.TryGetValue(nDataId,out aTempData);
                return aTempData;
            }
        }
        /// <summary>
        /// Fills all three fields from one message, so calling it again overwrites the earlier
        /// state.
        /// </summary>
        public void SetUp(message.ChatPopInfo info)
        {
            nDataId = info.popId;
            nLastTime = info.overTime;
            // A new mark needs both a nonzero overTime and status 0. For example, overTime 0 with
            // status 0 gives false, and overTime 3600 with status 0 gives true.
            bIsShowNew = nLastTime != 0 && info.status == 0;
        }
    }
    /// <summary>
    /// 头像挂件信息
    /// </summary>
    public class CHeadFrameItemInfo
    {
        /// <summary>
        /// 系统Id
        /// </summary>
        public int nDataId;
        /// <summary>
        ///剩余时间
        /// </summary>
        public int nLastTime;
        /// <summary>
        /// 是否新获取
        /// </summary>
        public bool bIsShowNew;
        /// <summary>
        /// Looked up on every read, like the chat bubble data, and null when nDataId has no table
        /// row.
        /// </summary>
        public RENLABEX.Data.HeadFrameData TempData
        {
            get
            {
                RENLABEX.Data.HeadFrameData aTempData = null;
                LiteExtra.AData<RENLABEX.Data.HeadFrameData>.Dict.TryGetValue(nDataId,out aTempData);
                return aTempData;
            }
        }
        public void SetUp(message.HeadFrameInfo info)
        {
            nDataId = info.hfId;
            nLastTime = info.overTime;
            // Same rule as for chat bubbles: both a nonzero overTime and status 0 are needed to
            // show the new mark.
            bIsShowNew = nLastTime != 0 && info.status == 0;
        }
    }
}

/*
 * Keeps the state of the marriage skill window: the skill positions, the skill each one holds, and
 * whether each skill is used, locked or usable. Open requests the full skill info from the server,
 * and SetUseMarrySkillAllInfo rebuilds both lists from a full info message, sorts them by id,
 * picks a default position and raises refresh events. Unlock and use replies then patch single
 * entries in place, and SetCurPosition changes the selected position; the view listens through the
 * Action fields. Close drops both lists and the used-id list.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using System;
using System.Collections.Generic;
using message;
namespace RENLABEX.Ui
{
    public class UiMarriageSkillMainLogic : BomberUiLogicBase
    {
        const string str_DesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MarrySkillWindow.prefab";
        public const string str_SkillItemPositionPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarrySkillWindow_Model.prefab";
        public const string str_SkillItemListPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/MarrySkillWindow_ListModel.prefab";
        public CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Close sets both lists to null, and their properties recreate them empty on the next
        /// read.
        /// </summary>
        private List<MarriageSkillPositionInfo> lt_SkillPositionInfos;
        private List<MarriageSkillStateInfo> lt_SkillStateInfo;
        /// <summary>
        /// Scratch value for the skill state being classified in SetUseMarrySkillAllInfo; it has no
        /// meaning between calls.
        /// </summary>
        private MarriageSkillState Tempstate;
        /// <summary>
        /// Skill ids currently placed in any position, taken from the positive position states of
        /// the last full info message.
        /// </summary>
        private List<int> lt_UseSkillIds = new List<int>();

        public Action<MarriageSkillPositionInfo> EventRefreshPositionSkillUse;
        public Action<MarriageSkillPositionInfo> EventRefreshPositionSkillUnLock;
        public Action EventRefreshSkill;
        public Action<bool> EventRefreshPositionSkill;
        public Action EventRefreshChcekPosition;
        public Action EventRefreshSkillState;
        public Action EventRefreshUseSkillPosition;

        public UiMarriageSkillMainLogic(CMoudlePlay _moudle)
        {
            m_iMoudlePlay = _moudle;
        }

        public List<MarriageSkillPositionInfo> SkillPositionInfos
        {
            get
            {
                if (lt_SkillPositionInfos == null)
                    lt_SkillPositionInfos = new List<MarriageSkillPositionInfo>();
                return lt_SkillPositionInfos;
            }
        }
        public List<MarriageSkillStateInfo> SkillStateInfo
        {
            get
            {
                if (lt_SkillStateInfo == null)
                    lt_SkillStateInfo = new List<MarriageSkillStateInfo>();
                return lt_SkillStateInfo;
            }
        }
        public MarriageSkillPositionInfo CurSkillInfo { get; private set; }

        /// <summary>
        /// 获取当前配置等级
        /// </summary>
        public int CurMarriageGoodLevel
        {
            // The level used for unlock checks is the total level of all marriage equipment, read
            // again on each access.
            get
            {
                return m_iMoudlePlay.SocialLogic.MarryLogic.MarriageEquipLogic.GetEquipAllTotalLv();
            }
        }

        public override void Open()
        {
            if (IsShowing)
                Close();
            AddNeedResources(str_DesignerPath, TUiResourceType.EUi);
            AddNeedResources(str_SkillItemPositionPath, TUiResourceType.EPanel);
            AddNeedResources(str_SkillItemListPath, TUiResourceType.EPanel);
            // The skill info request goes out as the window opens, so the lists stay empty until a
            // full info message is applied.
            SendUpdateMsg();
            base.Open();
        }

        public override void Close()
        {
            lt_SkillStateInfo = null;
            lt_SkillPositionInfos = null;
            Tempstate = MarriageSkillState.None;
            lt_UseSkillIds.Clear();
            base.Close();
        }

        public void SetUseMarrySkillAllInfo(SMarrySkillInfoMsg2605 msg)
        {
            SkillPositionInfos.Clear();
            lt_UseSkillIds.Clear();
            SkillStateInfo.Clear();
            // Positions are read first because the used-skill ids they collect are what
            // CheckUseSkill consults in the skill loop below.
            for (int i = 0; i < msg.positions.Count; i++)
            {
                MarriageSkillPositionInfo _info = new MarriageSkillPositionInfo(msg.positions[i]);
                SkillPositionInfos.Add(_info);
                // A positive position state is the id of the skill placed there.
                if (msg.positions[i].state > 0)
                    lt_UseSkillIds.Add(msg.positions[i].state);
            }
            MarrySkillData _data = null;
            for (int i = 0; i < msg.skillList.Count; i++)
            {
                int _skillId = msg.skillList[i];
                // Skills missing from the skill table are left out of the state list.
                if (MarrySkillData.Dict.TryGetValue(_skillId, out _data))
                {
                    // A skill placed anywhere is Used. Otherwise it is Locking while the equipment
                    // total is below its unlock_level, and CanUse after that. Example: a total of
                    // 10 with unlock_level 15 gives Locking, and with unlock_level 8 gives CanUse.
                    if (CheckUseSkill(msg.skillList[i]))
                    {
                        Tempstate = MarriageSkillState.Used;
                    }
                    else if (CurMarriageGoodLevel < _data.unlock_level)
                    {
                        Tempstate = MarriageSkillState.Locking;
                    }
                    else
                    {
                        Tempstate = MarriageSkillState.CanUse;
                    }
                    MarriageSkillStateInfo _skillStateInfo = new MarriageSkillStateInfo(_skillId, Tempstate, _data);
                    SkillStateInfo.Add(_skillStateInfo);
                }
            }
            // Both lists end up in ascending id order, and SelectTranIndex indexes into the sorted
            // skill list.
            SkillPositionInfos.Sort(PositonSkillSort);
            SkillStateInfo.Sort(StateSkillSort);
            SelectDefaultSkillInfo();
            if (EventRefreshSkill != null)
                EventRefreshSkill();
            // The full rebuild passes false to the position refresh, while SetCurPosition passes
            // true.
            if (EventRefreshPositionSkill != null)
                EventRefreshPositionSkill(false);
        }

        public void SetUnLockSkillPositionInfo(message.SUnlockMarrySkillPositionMsg2607 msg)
        {
            // A failed unlock changes nothing. A success marks the first position with the
            // matching id as CanUse and then recomputes the red point, even if no position
            // matched.
            if (msg.result)
            {
                for (int i = 0; i < SkillPositionInfos.Count; i++)
                {
                    if (SkillPositionInfos[i].Skillid == msg.id)
                    {
                        SkillPositionInfos[i].state = MarriageSkillPoistionState.CanUse;
                        if (EventRefreshPositionSkillUnLock != null)
                            EventRefreshPositionSkillUnLock(SkillPositionInfos[i]);
                        break;
                    }
                }
                ReSetMarriageSkillRedPoint();
            }
        }
        public void SetUseSkillPositionInfo(message.SUseMarrySkillMsg2609 msg)
        {
            if (msg.result)
            {
                for (int i = 0; i < SkillPositionInfos.Count; i++)
                {
                    if (SkillPositionInfos[i].Skillid == msg.info.id)
                    {
                        SkillPositionInfos[i].state = MarriageSkillPoistionState.Used;
                        // The position's previous skill is kept so that its state can be released
                        // after the swap.
                        int _removeSkillId = SkillPositionInfos[i].UseSkillId;
                        SkillPositionInfos[i].UseSkillId = msg.info.state;
                        // The new skill becomes Used and the replaced one returns to CanUse,
                        // unless both have the same id. Example: a position holding skill 3 that
                        // now gets 7 leaves 7 Used and 3 CanUse.
                        for (int j = 0; j < SkillStateInfo.Count; j++)
                        {
                            if (SkillStateInfo[j].m_SkillID == msg.info.state)
                                SkillStateInfo[j].skillState = MarriageSkillState.Used;
                            if (SkillStateInfo[j].m_SkillID == _removeSkillId && _removeSkillId != msg.info.state)
                                SkillStateInfo[j].skillState = MarriageSkillState.CanUse;
                        }
                        if (EventRefreshPositionSkillUse != null)
                            EventRefreshPositionSkillUse(SkillPositionInfos[i]);
                        if (EventRefreshSkillState != null)
                            EventRefreshSkillState();
                        break;
                    }
                }
            }
        }

        private bool CheckUseSkill(int _skillId)
        {
            return lt_UseSkillIds.Contains(_skillId);
        }
        /// <summary>
        /// Orders positions by ascending id; StateSkillSort does the same for skills by skill id.
        /// </summary>
        private int PositonSkillSort(MarriageSkillPositionInfo skillA, MarriageSkillPositionInfo skillB)
        {
            if (skillA.Skillid < skillB.Skillid)
                return -1;
            if (skillA.Skillid > skillB.Skillid)
                return 1;
            return 0;
        }

        private int StateSkillSort(MarriageSkillStateInfo skillA, MarriageSkillStateInfo skillB)
        {
            if (skillA.m_SkillID < skillB.m_SkillID)
                return -1;
            if (skillA.m_SkillID > skillB.m_SkillID)
                return 1;
            return 0;
        }


        /// <summary>
        /// Returns the index, in the sorted skill list, of the skill placed at the selected
        /// position. It returns 0 when nothing is selected or no entry matches.
        /// </summary>
        public int SelectTranIndex()
        {
            if (CurSkillInfo != null)
            {
                for (int i = 0; i < SkillStateInfo.Count; i++)
                {
                    if (SkillStateInfo[i].m_SkillID == CurSkillInfo.UseSkillId)
                        return i;
                }
            }
            return 0;
        }

        public void ReSetMarriageSkillRedPoint()
        {
            // While the marriage function is not open, the red point is left as it was.
            if (!CGameMaster.Instance.MoudlePlay.IsOpenFunction(E_UIForType.UI_MarriageMainUI))
                return;
            bool _isSkillCanActive = false;
            for (int i = 0; i < SkillPositionInfos.Count; i++)
            {
                // The red point turns on when the current equipment total reaches the unlock_level
                // of any position that is still locked.
                if (SkillPositionInfos[i].state == MarriageSkillPoistionState.Locking
                    && CurMarriageGoodLevel >= SkillPositionInfos[i].skillData.unlock_level)
                {
                    _isSkillCanActive = true;
                    break;
                }
            }
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.MarriageSkill, _isSkillCanActive);
        }

        /// <summary>
        /// Selecting a position fires the position, skill-state and used-position refreshes in that
        /// order.
        /// </summary>
        public void SetCurPosition(MarriageSkillPositionInfo _info)
        {
            CurSkillInfo = _info;
            if (EventRefreshPositionSkill != null)
                EventRefreshPositionSkill(true);
            if (EventRefreshSkillState != null)
                EventRefreshSkillState();
            if (EventRefreshUseSkillPosition != null)
                EventRefreshUseSkillPosition();
        }
        private void SelectDefaultSkillInfo()
        {
            // The default is the first CanUse position in id order, falling back to the first
            // position.
            for (int i = 0; i < SkillPositionInfos.Count; i++)
            {
                if (SkillPositionInfos[i].state == MarriageSkillPoistionState.CanUse)
                {
                    CurSkillInfo = SkillPositionInfos[i];
                    return;
                }
            }
            CurSkillInfo = SkillPositionInfos[0];
        }

        /// <summary>
        /// These requests only send; the lists change only when a reply is applied through the Set
        /// methods.
        /// </summary>
        public void SendUnLockMsg(int positionID)
        {
            message.CUnlockMarrySkillPositionMsg2606 _msg = new message.CUnlockMarrySkillPositionMsg2606();
            _msg.id = positionID;
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
        public void SendUseSkillMsg(int positionID, int skillID)
        {
            message.CUseMarrySkillMsg2608 _msg = new message.CUseMarrySkillMsg2608();
            _msg.id = positionID;
            _msg.skillId = skillID;
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
        public void SendUpdateMsg()
        {
            message.CMarrySkillInfoMsg2604 _msg = new message.CMarrySkillInfoMsg2604();
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
    }

    /// <summary>
    /// Holds one skill's id, its state in the window and its skill table row.
    /// </summary>
    public class MarriageSkillStateInfo
    {
        public int m_SkillID;
        public MarriageSkillState skillState;
        public MarrySkillData skillStateData;
        public MarriageSkillStateInfo(int id, MarriageSkillState state, MarrySkillData data)
        {
            m_SkillID = id;
            skillState = state;
            skillStateData = data;
        }
    }

    public class MarriageSkillPositionInfo
    {
        public int Skillid;
        public int m_position;
        public MarriageSkillPoistionState state = MarriageSkillPoistionState.None;
        public int UseSkillId;
        public MarrySkillPositonData skillData;
        public MarriageSkillPositionInfo(MarrySkillPosition msgSkill)
        {
            Skillid = msgSkill.id;
            skillData = null;
            // The position number comes from the position table when the id is found there, and
            // stays 0 otherwise.
            MarrySkillPositonData.Dict.TryGetValue(Skillid, out skillData);
            if (skillData != null)
                m_position = skillData.Position;
            // A positive state is the id of the placed skill and marks the position Used; zero or
            // below is cast directly to the position state enum.
            if (msgSkill.state > 0)
            {
                UseSkillId = msgSkill.state;
                state = MarriageSkillPoistionState.Used;
            }
            else
            {
                UseSkillId = 0;
                state = (MarriageSkillPoistionState)msgSkill.state;
            }
        }
    }
}

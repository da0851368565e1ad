/*
 * Logic for the advertisement task window, fed by the same preheat info as the advertisement main
 * window. Open closes any showing instance, registers the prefab, takes the current info,
 * subscribes to the reward event and parses Item_award into a map from position to award id. Close
 * undoes each of these steps. The view reads the task list from Explain_txt3 and award ids by
 * position. GetReward checks the reward state on the info before asking the advertisement logic to
 * send the claim request.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAdvertisementTaskLogic : BomberUiLogicBase
    {
        private const string const_strTaskDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_AdvertisementWindow/ui_Task_AdvertisementWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        private FuncPreheatInfo m_curFuncPreheatInfo = null;
        public DelegateUpdateCurFuncPreheatInfo EventUpdateCurFuncPreheatInfo;
        /// <summary>
        /// 位置和奖励的配置
        /// </summary>
        private Dictionary<int, int> DicAward;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiAdvertisementTaskLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }
        public FuncPreheatInfo CurFuncPreheatInfo
        {
            get
            {
                if (m_curFuncPreheatInfo == null)
                {
                    m_curFuncPreheatInfo = new FuncPreheatInfo();
                }
                return m_curFuncPreheatInfo;
            }
        }
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strTaskDesigner, TUiResourceType.EUi, false);
            m_curFuncPreheatInfo = MoudlePlay.LogicAdverisement.CurFuncPreheatInfo;
            MoudlePlay.LogicAdverisement.EventGetPreheatReward2672 += UpdateFuncPreheatInfo;
            // The map is parsed here once per Open. It is not rebuilt when the reward event later
            // replaces the info.
            GetAwardDic();
            base.Open();
        }
        public override void Close()
        {
            MoudlePlay.LogicAdverisement.EventGetPreheatReward2672 -= UpdateFuncPreheatInfo;
            DicAward = null;
            m_curFuncPreheatInfo = null;
            base.Close();
        }
        private void UpdateFuncPreheatInfo(int positionId)
        {
            m_curFuncPreheatInfo = MoudlePlay.LogicAdverisement.CurFuncPreheatInfo;
            if (EventUpdateCurFuncPreheatInfo != null)
            {
                // Unlike the main advertisement window's event, this one passes the position
                // through to its listeners.
                EventUpdateCurFuncPreheatInfo(positionId);
            }
        }
        /// <summary>
        /// The map is reused and cleared if it already exists. Item_award holds "position:awardId"
        /// pairs separated by commas; for example "1:501,2:502" gives {1→501, 2→502}. Entries with
        /// fewer than two parts are skipped, and parts after the second are ignored.
        /// </summary>
        private void GetAwardDic()
        {
            if (DicAward == null)
            {
                DicAward = new Dictionary<int, int>();
            }
            else
            {
                DicAward.Clear();
            }
            string[] item_award = CurFuncPreheatInfo.Item_award.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (item_award.Length == 0)
            {
                return;
            }
            for (int i = 0; i < item_award.Length; i++)
            {
                string[] tempReward = item_award[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (tempReward.Length >= 2)
                {
                    // Dictionary.Add throws on a repeated position, and int.Parse throws on text
                    // that is not a number.
                    DicAward.Add(int.Parse(tempReward[0]), int.Parse(tempReward[1]));
                }
            }
        }
        public List<IdAndIntValue> GetAdvertisementTaskList()
        {
            // Explain_txt3 holds "id:value" pairs separated by commas. For example "3:10,1:5"
            // becomes [(1,5),(3,10)] once sorted by id.
            string[] lst = CurFuncPreheatInfo.Explain_txt3.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (lst.Length == 0)
            {
                return null;
            }
            List<IdAndIntValue> temptask = new List<IdAndIntValue>();
            for (int i = 0; i < lst.Length; i++)
            {
                string[] singleTask = lst[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (singleTask.Length < 2)
                {
                    // A single malformed entry discards the whole list, while GetAwardDic just
                    // skips such entries.
                    return null;
                }
                
                IdAndIntValue tempReward = new IdAndIntValue()
                {
                    nID = int.Parse(singleTask[0]),
                    nValue = int.Parse(singleTask[1]),
                };
                temptask.Add(tempReward);
            }
            temptask.Sort(delegate (IdAndIntValue a, IdAndIntValue b)
            {
                return a.nID.CompareTo(b.nID);
            });
            return temptask;
        }
        public int GetLtAwardIdByPosition(int position)
        {
            // Returns 0 for an unknown position. Expects Open to have built DicAward; it is null
            // after Close.
            if (DicAward.ContainsKey(position))
            {
                return DicAward[position];
            }
            else
            {
                return 0;
            }
        }
        public void GetReward(int positionId)
        {
            // NoGet and HasGot only show a notice. CanGet must still pass CheckCanReward before
            // the request is sent, and if it fails a different notice text is shown. Any other
            // status does nothing.
            switch (CurFuncPreheatInfo.GetRewardStausByKey(positionId))
            {
                case RewardStaus.NoGet:
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90177007));//未达成
                    break;
                case RewardStaus.CanGet:
                    if (CurFuncPreheatInfo.CheckCanReward(positionId))
                    {
                        // Only the request is sent here; nothing in this method handles the
                        // result.
                        MoudlePlay.LogicAdverisement.SendReqGetPreheatReward2671(positionId);
                    }
                    else
                    {
                        MoudlePlay.ShowNotice(CTools.GetTextByStrID(90177009));//未达成
                    }
                    break;
                case RewardStaus.HasGot:
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90177008));//已领取
                    break;
            }
        }
        public IdAndIntValue GetCurParametersByPositionId(int positionId)
        {
            return CurFuncPreheatInfo.GetCurParametersByPositionId(positionId);
        }
        public delegate void DelegateUpdateCurFuncPreheatInfo(int positionId);
    }
}

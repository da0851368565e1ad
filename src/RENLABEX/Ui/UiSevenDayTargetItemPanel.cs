/*
 * Fills one row of a seven-day target list, showing a target's title, progress text, reward slots
 * and action button. SetData takes a day, a target info and a library type. Type 0 reads the
 * definition from the static DailyTargetBankData table, and type 1 reads it from the activity's
 * dic_PeriodicityLibs. SetData stores the day, type and id so the click handlers can use them
 * later, then sets the button state from the info. OnClickGet sends a claim message to the server.
 * OnClickGoto opens the window configured for the target in whichever library the stored type
 * selects.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using System;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiSevenDayTargetItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("标题")]
        UILabel TitleLabel;
        [SerializeField, Header("描述")]
        UILabel DesLabel;
        [SerializeField, Header("奖励物品")]
        UiCommonSmallItemPanel[] UiItem;
        [SerializeField, Header("领取")]
        GameObject GetBtn;
        [SerializeField, Header("前往")]
        GameObject GoToBtn;
        [SerializeField, Header("已领取")]
        GameObject DoneBtn;
        [SerializeField, Header("未开启")]
        GameObject UnOpen;

        /// <summary>
        /// Kept from the last SetData call so the click handlers can rebuild the claim message and
        /// find the jump settings without the info object.
        /// </summary>
        private int nDay;
        private int type;

        /// <summary>
        /// Looked up on every access, so it always reflects the activity logic the game master
        /// currently holds.
        /// </summary>
        CLogicOperateActivity LogicOperate
        {
            get { return CGameMaster.Instance.MoudlePlay.LogicOperateActivity; }
        }
        /// <summary>
        /// Public so the list panel can find a row by target id when one target's state changes.
        /// </summary>
        public int nId { get; private set; }
        /// <summary>
        /// If _info is null nothing is updated, not even the buttons. If the id is missing from the
        /// chosen library, the labels and rewards keep their old contents, but the button state is
        /// still applied from _info.nState.
        /// </summary>
        public void SetData(int _day,CLogicOperateActivity.CSingleTargerInfo _info, int m_type)
        {
            if (_info != null)
            {
                this.nId = _info.nID;
                this.nDay = _day;
                this.type = m_type;
                if (type == 0)
                {
                    if (AData<DailyTargetBankData>.Dict.ContainsKey(_info.nID))
                    {
                        var data = AData<DailyTargetBankData>.Dict[_info.nID];

                        // Stays 0 unless the content array has at least two entries: entry 0 is
                        // the title text id and entry 1 is the description format id.
                        int nTitleId = 0;
                        int nDesId = 0;
                        if (data.arrTargetContentId != null && data.arrTargetContentId.Length >= 2)
                        {
                            nTitleId = data.arrTargetContentId[0];
                            nDesId = data.arrTargetContentId[1];
                        }

                        if (TitleLabel != null)
                        {
                            TitleLabel.text = CTools.GetTextByStrID(nTitleId);
                        }
                        // With one condition the format receives the target and the progress. With
                        // two conditions it receives both conditions and the progress. Any other
                        // length leaves DesLabel unchanged.
                        if (data.arrTargetCondition.Length == 1)
                        {
                            if (DesLabel != null)
                            {
                                int _target = data.arrTargetCondition[0];
                                if (data.nTargetType == 1)
                                {
                                    // For target type 1, values of 10000 or more have 10000
                                    // removed before display. For example, a target of 10005 and a
                                    // progress of 10003 become 5 and 3.
                                    if (_target >= 10000)
                                    {
                                        _target -= 10000;                                                                                                              
                                    }
                                    // This changes _info.nProgress itself, so the caller's info
                                    // object keeps the reduced value after the call.
                                    if (_info.nProgress >= 10000)
                                    {
                                        _info.nProgress -= 10000;
                                    }
                                }
                                // Progress is capped at the target, so the text never shows more
                                // than required. For example, a progress of 7 against a target of
                                // 5 is shown as 5, and the info keeps 5.
                                if (_info.nProgress > _target)
                                {
                                    _info.nProgress = _target;
                                }
                                DesLabel.text = CTools.GetTextByStrID(nDesId, _target,_info.nProgress);
                            }
                        }
                        else if (data.arrTargetCondition.Length == 2)
                        {
                            if (DesLabel != null)
                            {
                                // In the two-condition form only the first condition is the cap.
                                // The second is only passed to the format.
                                if (_info.nProgress > data.arrTargetCondition[0])
                                {
                                    _info.nProgress = data.arrTargetCondition[0];
                                }

                                DesLabel.text = CTools.GetTextByStrID(nDesId, data.arrTargetCondition[0], data.arrTargetCondition[1],_info.nProgress);
                            }
                        }

                        if (UiItem != null)
                        {
                            for (int i = 0; i < UiItem.Length; i++)
                            {
                                UiCommonSmallItemPanel item = UiItem[i];
                                if (item != null)
                                {
                                    // Reward slots beyond the number of rewards are hidden. Each
                                    // shown slot gets this panel's UiLogic and the item definition
                                    // looked up by the reward's nID, with its count.
                                    if (i < data.lt_Reward.Count)
                                    {
                                        ToolsForUI.FastSetActive(item.gameObject,true);
                                        item.UiLogic = UiLogic;
                                        item.SetData(AData<ItemBaseData>.Dict[data.lt_Reward[i].nID], data.lt_Reward[i].nValue);
                                    }
                                    else
                                    {
                                        ToolsForUI.FastSetActive(item.gameObject, false);
                                    }
                                }
                            }
                        }
                    }
                }
                else if (type == 1)
                {
                    // Periodic targets come from the activity logic at runtime rather than from
                    // the static table, and their title is already text, so it is assigned
                    // directly.
                    if (LogicOperate.dic_PeriodicityLibs.ContainsKey(_info.nID))
                    {
                        var data = LogicOperate.dic_PeriodicityLibs[_info.nID];

                        if (TitleLabel != null)
                        {
                            TitleLabel.text = data.arrTargetContentId;
                        }
                        if (data.arrTargetCondition.Length == 1)
                        {
                            if (DesLabel != null)
                            {
                                int _target = data.arrTargetCondition[0];
                                if (data.nTargetType == 1)
                                {
                                    if (_target >= 10000)
                                    {
                                        _target -= 10000;
                                    }
                                    if (_info.nProgress >= 10000)
                                    {
                                        _info.nProgress -= 10000;
                                    }
                                }
                                if (_info.nProgress > _target)
                                {
                                    _info.nProgress = _target;
                                }

                                // Uses the same offset and cap rules as the daily branch, but the
                                // description format id comes from nProcesId instead of the
                                // content array.
                                DesLabel.text = CTools.GetTextByStrID(data.nProcesId, _target, _info.nProgress);
                            }
                        }
                        else if (data.arrTargetCondition.Length == 2)
                        {
                            if (DesLabel != null)
                            {
                                if (_info.nProgress > data.arrTargetCondition[0])
                                {
                                    _info.nProgress = data.arrTargetCondition[0];
                                }
                                DesLabel.text = CTools.GetTextByStrID(data.nProcesId, data.arrTargetCondition[0], data.arrTargetCondition[1], _info.nProgress);
                            }
                        }

                        if (UiItem != null)
                        {
                            for (int i = 0; i < UiItem.Length; i++)
                            {
                                UiCommonSmallItemPanel item = UiItem[i];
                                if (item != null)
                                {
                                    if (i < data.lt_Reward.Count)
                                    {
                                        ToolsForUI.FastSetActive(item.gameObject, true);
                                        item.UiLogic = UiLogic;
                                        item.SetData(AData<ItemBaseData>.Dict[data.lt_Reward[i].nID], data.lt_Reward[i].nValue);
                                    }
                                    else
                                    {
                                        ToolsForUI.FastSetActive(item.gameObject, false);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Reached for any type other than 0 or 1, and the button state is still
                    // applied afterwards.
                    BLog.E(this, "KLP:目标库没有 id=" + _info.nID);
                }
                // Runs after the labels so the button always matches the info's state even when
                // the definition lookup failed.
                SetBtnState(_info.nState);
            }
        }

        //0目标未达成，1可以领取，2已经领取，-1未开启（目标不属于当前活动）
        public void SetBtnState(int _state)
        {
            // Exactly one of the four objects is shown for states -1, 0, 1 and 2. Any other value
            // hides all four.
            CTools.SetActive(GetBtn, _state == 1);
            // The click handler is added again every time the state is set.
            ToolsForUI.AddClickEvent(GetBtn, OnClickGet);

            CTools.SetActive(GoToBtn, _state == 0);
            ToolsForUI.AddClickEvent(GoToBtn, OnClickGoto);
            
            CTools.SetActive(DoneBtn, _state == 2);
            CTools.SetActive(UnOpen, _state == -1);
        }

        void OnClickGet(GameObject go)
        {
            // Sends the stored day, id and library type. The message type is always 1 here.
            message.CTakeSvenGoalAwardMsg1387 msg = new message.CTakeSvenGoalAwardMsg1387();
            msg.day = nDay;
            // This value is fixed for every claim sent from this row and does not depend on the
            // library type.
            msg.type = 1;
            msg.id = nId;
            msg.goalsType = type;
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        void OnClickGoto(GameObject go)
        {
            // Only type 1 uses the periodic library. Every other type, not just 0, looks the
            // target up in the daily table.
            if (type == 1)
            {
                if (LogicOperate.dic_PeriodicityLibs.ContainsKey(nId))
                {
                    CLogicOperateActivity.CPeriodicityTargetLibInfo data = LogicOperate.dic_PeriodicityLibs[nId];
                    // The jump needs exactly two entries. Entry 0 is cast to E_UIForType and entry
                    // 1 is passed through unchanged. Any other length only logs an error.
                    if (data.nJumpUIType != null && data.nJumpUIType.Length == 2)
                    {
                        CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)data.nJumpUIType[0], data.nJumpUIType[1], 0, string.Empty);
                    }
                    else
                    {
                        BLog.E(this, "KLP:目标跳转不正确");
                    }
                }
            }
            else
            {
                // If the id is in neither library, the click does nothing and logs nothing.
                if (AData<DailyTargetBankData>.Dict.ContainsKey(nId))
                {
                    var data = AData<DailyTargetBankData>.Dict[nId];
                    if (data.nJumpUIType != null && data.nJumpUIType.Length == 2)
                    {
                        // 1为页签id，2为界面id
                        CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)data.nJumpUIType[0], data.nJumpUIType[1], 0, string.Empty);
                    }
                    else
                    {
                        BLog.E(this, "KLP:目标跳转不正确");
                    }
                }
            }
        }
    }
}

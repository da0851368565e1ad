/*
 * Fills the instance result window from the logic's result model, showing either the win or the
 * lose sub-panel and wiring its buttons to handlers here. Init gives each sub-panel a reference to
 * this designer, which they need to load and remove their UI effects. ShowFinished runs InitUi,
 * and Release lets each sub-panel free its item panels and effects before stopping the countdown.
 * Both sub-panels hand their remaining-time label to UpdateBtnTime, which runs one repeating
 * countdown keyed on the shared aTime object and sends the quit-instance message when it expires.
 */
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 副本结算界面  UiInstanceResultFinish
	/// </summary>
	public class UiInstanceResultFinishDesigner : NGUIDesignerBase
	{
        /// <summary>
        /// Only one of these two sub-panels is shown at a time, chosen in InitUi from
        /// ResultModel.bWin.
        /// </summary>
        [SerializeField,Header("胜利相关Ui")]
        private InstAnceResultWin m_uiResultWin;
        [SerializeField, Header("失败相关Ui")]
        private InstAnceResultLose m_uiResultLose;

        /// <summary>
        /// Countdown length in seconds; UpdateBtnTime multiplies it by 1000 for the millisecond
        /// time formatter.
        /// </summary>
        const int nEndInstanceTime = 10;    //结束副本的倒计时时间

		private UiInstanceResultFinishLogic m_iUiLogic = null;
        /// <summary>
        /// UpdateBtnTime registers the countdown under this key, and both it and Release stop
        /// timers by the same key.
        /// </summary>
        object aTime = new object();
		public override void Init()
		{
			base.Init();
			m_iUiLogic = (UiInstanceResultFinishLogic)UiLogic;
            // This back-reference is what lets each sub-panel load and remove its effect; while it
            // is null, SetUp and Release skip the effect.
            if (m_uiResultWin!=null)
            {
                m_uiResultWin.m_aUiInstanceResultFinishDesigner = this;
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.m_aUiInstanceResultFinishDesigner = this;
            }
		}

		public override void Release()
        {
            // The sub-panels free their item panels and effects before the countdown is stopped
            // and base.Release runs.
            if (m_uiResultWin != null)
            {
                m_uiResultWin.Release(m_iUiLogic);
            }
            if (m_uiResultLose != null)
            {
                m_uiResultLose.Release(m_iUiLogic);
            }
            TimeCallBack.StopAllSelf(aTime);
			base.Release();
		}

		public override void ShowFinished()
		{
			base.ShowFinished();
			// Nothing is filled in when UiLogic was null at Init; InitUi also does nothing while
			// the logic has no ResultModel.
			if (m_iUiLogic != null)
			{
				InitUi();
			}
		}

		private void InitUi()
		{
			if(m_iUiLogic.ResultModel!=null)
			{
                // Each present sub-panel is shown or hidden from bWin, and only the visible one
                // gets SetUp and its button events; a missing sub-panel is simply skipped.
                bool bWin = m_iUiLogic.ResultModel.bWin;
                if (m_uiResultWin!=null)
                {
                    m_uiResultWin.SetActive(bWin);
                    if (bWin)
                    {
                        // UpdateBtnTime is passed as a callback, so the winning panel hands over
                        // its own remaining-time label after filling in its other fields.
                        m_uiResultWin.SetUp(m_iUiLogic.ResultModel, m_iUiLogic, UpdateBtnTime);
                        m_uiResultWin.AddEvent(OnClickLookAwardDetails, OnClickContinueInstanceBtn, OnClickQuitInstanceBtn);
                    }
                    
                }
                if (m_uiResultLose != null)
                {
                    m_uiResultLose.SetActive(!bWin);
                    if (!bWin)
                    {
                        m_uiResultLose.SetUp(m_iUiLogic.ResultModel, UpdateBtnTime);
                        m_uiResultLose.AddEvent(OnClickQuitInstanceBtn, OnClickUpPower);
                    }
                }
			}
		}
        /// <summary>
        /// 点击前往界面
        /// </summary>
        /// <param name="eType"></param>
        private void OnClickUpPower(E_UIForType eType)
        {
            // The lose panel's improvement buttons arrive here with the target window type, which
            // is passed straight on to the logic.
            m_iUiLogic.OnClickUpPower(eType);
        }
		/// <summary>
		/// 点击奖励详情事件
		/// </summary>
		private void OnClickLookAwardDetails(GameObject go)
		{
			m_iUiLogic.OnClickLookAwardDetails();
		}
        /// <summary>
        /// 刷新倒计时
        /// </summary>
        /// <param name="uiLabel"></param>
        private void UpdateBtnTime(UILabel uiLabel)
        {
            // Stops any earlier countdown, which is registered under aTime like the one below.
            TimeCallBack.StopAllSelf(aTime);
            // nTime is captured by the lambda and drops by one per call. With 10, the immediate
            // call shows 10 and leaves 9; the ticks then show 9 down to 0, leaving -1; the next
            // tick, about eleven seconds in, finds nTime below zero, clamps it to 0, stops the
            // timer and sends the quit message, and still writes 0 to the label.
            int nTime = nEndInstanceTime;
            TimeCallBack.DelegateNormalCallBack aBack = (obj) =>
            {
                if (nTime < 0)
                {
                    nTime = 0;
                    TimeCallBack.StopAllSelf(aTime);
                    OnClickQuitInstanceBtn(null);
                }
                if (uiLabel != null)
                {
                    uiLabel.text = CTools.GetTextByStrID(90096437, CTools.Get00_00TimeFormat(nTime * 1000));
                }
                nTime--;
            };
            // The immediate call puts the full time on the label at once instead of waiting for
            // the first one-second tick.
            aBack(null);
            TimeCallBack.BeginForNormalCallBack(aTime, 1, aBack, TimeCallBack.E_Style.E_Style_Repeat);
        }
        /// <summary>
        /// 点击继续冒险事件
        /// </summary>
        private void OnClickContinueInstanceBtn(GameObject go)
		{
			// Continuing only closes this window; no message is sent.
			if (m_iUiLogic != null)
			{
				m_iUiLogic.Close();
			}
		}

		/// <summary>
		/// 点击离开副本事件
		/// </summary>
		private void OnClickQuitInstanceBtn(GameObject go)
		{
            if (m_iUiLogic != null)
			{
                // The flag on InstanceLogic is set before the quit message goes out; the
                // countdown's expiry also comes through here, with a null GameObject that is not
                // read.
                m_iUiLogic.MoudlePlay.InstanceLogic.isAddFriend = true;
                m_iUiLogic.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
			}
		}

        /// <summary>
        /// 赢得副本的结算界面
        /// </summary>
        [Serializable]
        public class InstAnceResultWin
        {
            /// <summary>
            /// m_uiShowSwitch is the root object that SetActive shows or hides for the whole win
            /// panel.
            /// </summary>
            [SerializeField, Header("胜利的开关")]
            private GameObject m_uiShowSwitch;

            [Header("文本")]
            [SerializeField,Tooltip("通过提示")]
            private UILabel m_uiPassTips;
            [SerializeField, Tooltip("使用时间文字")]
            private UILabel m_uiNowUseTime;
            [SerializeField, Tooltip("历史最佳时间")]
            private UILabel m_uiHistoryUseTime;
            [SerializeField, Tooltip("超过多少玩家的文字")]
            private UILabel m_uiExceedPlayerNum;
            [SerializeField, Tooltip("剩余时间的文字")]
            private UILabel m_uiResidueTime;
            [SerializeField, Header("奖励物品的挂点")]
            private UITable m_uiAwardItem;

            [Header("按钮")]
            [SerializeField, Tooltip("查看详情的按钮")]
            private GameObject m_uiBtnExamineDetails;
            [SerializeField, Tooltip("继续冒险的按钮")]
            private GameObject m_uiBtnContinue;
            [SerializeField, Tooltip("离开的按钮")]
            private GameObject m_uiBtnLeave;

            [SerializeField, Header("胜利特效挂点")]
            private GameObject m_uiVictoryEffect;

            /// <summary>
            /// aUiLogic is stored by SetUp and later used to create and clear the reward item
            /// panels; Release clears them only after it has been set.
            /// </summary>
            UiInstanceResultFinishLogic aUiLogic;
            private List<UiCommonSmallItemPanel> m_arrItemPanel;

            public UiInstanceResultFinishDesigner m_aUiInstanceResultFinishDesigner;
            /// <summary>
            /// EffectKey is passed by ref to LoadUiEffect and RemoveUiEffect, which keep the
            /// effect's load state in it; effectID keeps the id chosen in SetUp, so Release removes
            /// the same effect it loaded.
            /// </summary>
            bool EffectKey = false;
            int effectID = 91100962;
            /// <summary>
            /// 设置活跃性
            /// </summary>
            /// <param name="bActive"></param>
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// 设置界面信息
            /// </summary>
            /// <param name="aModel"></param>
            /// <param name="UiLogic"></param>
            /// <param name="_callBackResidueTime"></param>
            public void SetUp(InstanceResultModel aModel, UiInstanceResultFinishLogic UiLogic, Action<UILabel> _callBackResidueTime)
            {
                aUiLogic = UiLogic;
                if (m_uiPassTips != null)
                {
                    // Without a next instance the plain pass text is used; otherwise a second text
                    // also names the next difficulty, itself looked up as a text id.
                    if (aModel.NextInstanceData == null)
                    {
                        m_uiPassTips.text = CTools.GetTextByStrID(90096435, aModel.InstanceName, aModel.InstanceDifficulty);
                    }
                    else
                    {
                        m_uiPassTips.text = CTools.GetTextByStrID(90096434, aModel.InstanceName, aModel.InstanceDifficulty, CTools.GetTextByStrID(aModel.NextInstanceData.difficulty_name));
                    }
                }
                if (m_uiNowUseTime != null)
                {
                    m_uiNowUseTime.text = CTools.Get00_00TimeFormat(aModel.nNowUseTime);
                }
                int nPasGrade = 0;
                // nNowUseTime is in milliseconds and is cut to whole seconds before the grade
                // lookup, e.g. 65432 becomes 65.
                nPasGrade = aUiLogic.MoudlePlay.InstanceLogic.GetPassGrade(aModel.nNowUseTime / 1000);
                if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                        // Grades 0 and 1 share one effect, grades 2 to 4 each pick their own, and
                        // any other grade keeps the current effectID, the field's initial value on
                        // first use.
                        switch (nPasGrade)
                        {
                            case 0:
                                effectID = 91100962;
                                break;
                            case 1:
                                effectID = 91100962;
                                break;
                            case 2:
                                effectID = 91100961;
                                break;
                            case 3:
                                effectID = 91100960;
                                break;
                            case 4:
                                effectID = 91100959;
                                break;
                            default:
                                break;
                        }
                }
                // Loaded only when the owner designer and the effect mount point are set.
                if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
                }
                if (m_uiHistoryUseTime != null)
                {
                    m_uiHistoryUseTime.text = CTools.Get00_00TimeFormat(aModel.nHistoryUseTime);
                }
                if (m_uiExceedPlayerNum != null)
                {
                    // The exceed-players label is hidden when fPassPlayerNum is 0, but its text is
                    // filled in either way.
                    CommonDesigner.SetObjectVisable(m_uiExceedPlayerNum.gameObject, aModel.fPassPlayerNum != 0);
                    m_uiExceedPlayerNum.text = CTools.GetTextByStrID(90096436, aModel.fPassPlayerNum);
                }
                InitAward(aModel);
                if (_callBackResidueTime != null)
                {
                    // Handing the remaining-time label to the callback starts the designer's
                    // countdown on it.
                    _callBackResidueTime(m_uiResidueTime);
                }
            }

            /// <summary>
            /// 初始化奖励物品信息
            /// </summary>
            /// <param name="aModel"></param>
            private void InitAward(InstanceResultModel aModel)
            {
                // Panels listed from an earlier SetUp are handed to ClearPanelList before the list
                // is rebuilt.
                ToolsForUI.ClearPanelList(ref m_arrItemPanel, aUiLogic);
                if (m_uiAwardItem == null || aModel.ArrAwardItems == null)
                {
                    return;
                }
                m_arrItemPanel = new List<UiCommonSmallItemPanel>();
                GameObject gojunk = null;
                UiCommonSmallItemPanel uijunk = null;
                int nCount = aModel.ArrAwardItems.Count;
                // With six or more rewards the details button is shown and only the first five are
                // built; e.g. 8 rewards give 5 item panels plus the button, while 4 rewards give 4
                // panels and no button.
                CommonDesigner.SetObjectVisable(m_uiBtnExamineDetails, nCount >= 6);
                if (m_uiBtnExamineDetails != null)
                {
                    // The button is moved out of the table while the items are created and back
                    // into it afterwards, so it is a table child again when Reposition lays out
                    // the table.
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform.parent;
                }
                if (nCount >= 6)
                {
                    nCount = 5;
                }
                for (int nIndex = 0; nIndex < nCount; nIndex++)
                {
                    gojunk = aUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwardItem.transform);
                    // A null panel ends the loop and keeps the items made so far; a panel without
                    // UiCommonSmallItemPanel is removed and the next reward is tried.
                    if (gojunk == null)
                    {
                        break;
                    }
                    uijunk = gojunk.GetComponent<UiCommonSmallItemPanel>();
                    if (uijunk == null)
                    {
                        aUiLogic.RemovePanel(gojunk);
                        continue;
                    }
                    uijunk.SetData(aModel.ArrAwardItems[nIndex].aItemData, aModel.ArrAwardItems[nIndex].nNumber, false, false);
                    m_arrItemPanel.Add(uijunk);
                }
                if (m_uiBtnExamineDetails != null)
                {
                    m_uiBtnExamineDetails.transform.parent = m_uiAwardItem.transform;
                }
                if (m_uiAwardItem != null)
                {
                    m_uiAwardItem.Reposition();
                }
            }
            /// <summary>
            /// 添加按钮事件
            /// </summary>
            /// <param name="_callExamine">查看详情事件</param>
            /// <param name="_callContinue">继续冒险事件</param>
            /// <param name="_callLeave">离开事件</param>
            public void AddEvent(UIEventListener.VoidDelegate _callExamine, UIEventListener.VoidDelegate _callContinue, UIEventListener.VoidDelegate _callLeave)
            {
                if (m_uiBtnExamineDetails != null)
                {
                    // Handlers are assigned with =, replacing any earlier ones, so repeated
                    // AddEvent calls do not stack clicks.
                    UIEventListener.Get(m_uiBtnExamineDetails).onClick = _callExamine;
                }
                if (m_uiBtnContinue != null)
                {
                    UIEventListener.Get(m_uiBtnContinue).onClick = _callContinue;
                }
                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }
            }
            /// <summary>
            /// 摧毁时候调用
            /// </summary>
            /// <param name="logic"></param>
            public void Release(UiInstanceResultFinishLogic logic)
            {
                if (aUiLogic != null)
                {
                    // Item panels are cleared only once SetUp has stored the logic that created
                    // them.
                    ToolsForUI.ClearPanelList(ref m_arrItemPanel, aUiLogic);
                }
                if (m_aUiInstanceResultFinishDesigner != null && m_uiVictoryEffect != null)
                {
                    // Removal runs under the same conditions as the load in SetUp.
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(effectID, m_uiVictoryEffect.transform, ref EffectKey);
                }
            }
        }

        /// <summary>
        /// Lose sub-panel: shows the failure texts and effect, and routes its level, skill, equip
        /// and mount buttons through EventClickToUi to the designer's OnClickUpPower.
        /// </summary>
        [Serializable]
        public class InstAnceResultLose
        {
            [SerializeField, Header("失败的开关")]
            private GameObject m_uiShowSwitch;

            [Header("文本")]
            [SerializeField, Tooltip("通过提示")]
            private UILabel m_uiPassTips;
            [SerializeField, Tooltip("剩余时间的文字")]
            private UILabel m_uiResidueTime;
            [SerializeField, Tooltip("提升战斗力...的文字")]
            private UILabel m_uiPromoteText;

            [Header("按钮")]
            [SerializeField, Tooltip("离开的按钮")]
            private GameObject m_uiBtnLeave;
            [SerializeField, Tooltip("等级的按钮")]
            private GameObject m_uiBtnLevel;
            [SerializeField, Tooltip("技能的按钮")]
            private GameObject m_uiBtnSkill;
            [SerializeField, Tooltip("装备的按钮")]
            private GameObject m_uiBtnEquip;
            [SerializeField, Tooltip("坐骑的按钮")]
            private GameObject m_uiBtnMount;

            [SerializeField, Header("失败特效挂点")]
            private GameObject m_uiLoseEffect;

            /// <summary>
            /// EventClickToUi is set in AddEvent; until then the four improvement buttons do
            /// nothing.
            /// </summary>
            Action<E_UIForType> EventClickToUi;

            public UiInstanceResultFinishDesigner m_aUiInstanceResultFinishDesigner;
            /// <summary>
            /// effectKey holds the load state of the fixed failure effect between SetUp and
            /// Release.
            /// </summary>
            bool effectKey = false;
            /// <summary>
            /// 设置活跃性
            /// </summary>
            /// <param name="bActive"></param>
            public void SetActive(bool bActive)
            {
                CommonDesigner.SetObjectVisable(m_uiShowSwitch, bActive);
            }

            /// <summary>
            /// 设置界面信息
            /// </summary>
            /// <param name="aModel"></param>
            public void SetUp(InstanceResultModel aModel, Action<UILabel> _callBackResidueTime)
            {
                if (m_uiPassTips != null)
                {
                    m_uiPassTips.text = CTools.GetTextByStrID(90096439, aModel.InstanceName, aModel.InstanceDifficulty);
                }
                if (m_uiPromoteText != null)
                {
                    m_uiPromoteText.text = CTools.GetTextByStrID(90096440);
                }
                if (m_aUiInstanceResultFinishDesigner != null && m_uiLoseEffect != null)
                {
                    m_aUiInstanceResultFinishDesigner.LoadUiEffect(91100963, m_uiLoseEffect.transform, ref effectKey);
                }
                if (_callBackResidueTime != null)
                {
                    _callBackResidueTime(m_uiResidueTime);
                }
            }
            /// <summary>
            /// 加载按钮事件
            /// </summary>
            /// <param name="_callLeave"></param>
            public void AddEvent(UIEventListener.VoidDelegate _callLeave, Action<E_UIForType> _callToUi)
            {
                // Each improvement button maps to one window type: level to UiPoint, skill to
                // UiSpell, equip to UI_Equip and mount to Ui_Mount.
                EventClickToUi = _callToUi;
                if (m_uiBtnLeave != null)
                {
                    UIEventListener.Get(m_uiBtnLeave).onClick = _callLeave;
                }
                if (m_uiBtnLevel != null)
                {
                    UIEventListener.Get(m_uiBtnLevel).onClick = OnClickLevel;
                }
                if (m_uiBtnSkill != null)
                {
                    UIEventListener.Get(m_uiBtnSkill).onClick = OnClickSkill;
                }
                if (m_uiBtnEquip != null)
                {
                    UIEventListener.Get(m_uiBtnEquip).onClick = OnClickEquip;
                }
                if (m_uiBtnMount != null)
                {
                    UIEventListener.Get(m_uiBtnMount).onClick = OnClickMount;
                }
            }
            /// <summary>
            /// 点击坐骑按钮
            /// </summary>
            /// <param name="go"></param>
            private void OnClickMount(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.Ui_Mount);
                }
            }
            /// <summary>
            /// 点击装备按钮
            /// </summary>
            /// <param name="go"></param>
            private void OnClickEquip(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.UI_Equip);
                }
            }
            /// <summary>
            /// 点击技能按钮
            /// </summary>
            /// <param name="go"></param>
            private void OnClickSkill(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.UiSpell);
                }
            }
            /// <summary>
            /// 点击等级按钮
            /// </summary>
            /// <param name="go"></param>
            private void OnClickLevel(GameObject go)
            {
                if (EventClickToUi != null)
                {
                    EventClickToUi(E_UIForType.UiPoint);
                }
            }
            /// <summary>
            /// 摧毁时候调用
            /// </summary>
            /// <param name="logic"></param>
            public void Release(UiInstanceResultFinishLogic logic)
            {
                if (m_aUiInstanceResultFinishDesigner != null && m_uiLoseEffect != null)
                {
                    // The failure effect id is fixed, so Release removes the same effect that
                    // SetUp loaded.
                    m_aUiInstanceResultFinishDesigner.RemoveUiEffect(91100963, m_uiLoseEffect.transform, ref effectKey);
                }
            }
        }
	}
}

/*
 * Runs the territory list window. Init casts the list logic and subscribes the click handlers and
 * two dragon vein logic events. ShowFinished fills the list, counters, stage label and countdown,
 * and Release stops the timer, unsubscribes the events and releases the list control. The list
 * control builds or reuses cells through SetUpObj, which sets each cell up with the territory info
 * at the same index in the logic's list. A war declaration event rebuilds the list and counters,
 * while an own dragon vein info change only refreshes the buttons of cells in use.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using System;
    using UnityEngine;
    [BomberUiPanelEditor]
    public class UiUnionDragonVeinTerritoryListDesigner : NGUIDesignerBase
    {
        #region 界面挂点

        [Header("界面挂点"), SerializeField, Tooltip("ListControl")]
        private RENLABEXListControl m_uiListControl;

        [SerializeField, Tooltip("进攻领地数")]
        private UILabel m_uiToAttackNum;

        [SerializeField, Tooltip("防守领地数")]
        private UILabel m_uiToDefendNum;

        [SerializeField, Tooltip("占领领地数")]
        private UILabel m_uiCapturedNum;

        [SerializeField, Tooltip("当前阶段")]
        private UILabel m_uiCurrentStage;

        [SerializeField, Tooltip("当前阶段倒计时")]
        private UILabel m_uiCurrentStageEndTime;
        #endregion

        #region 按钮

        [Header("按钮"), SerializeField, Tooltip("关闭按钮")]
        private GameObject m_objCloseBtn;

        [SerializeField, Tooltip("会长成员管理按钮")]
        private GameObject m_objLeaderControlBtn;

        [SerializeField, Tooltip("每日奖励按钮")]
        private GameObject m_objRewardBtn;

        #endregion

        /// <summary>
        /// Set in Init before InitTheEvent, which reads it to reach the dragon vein logic events.
        /// </summary>
        private UiUnionDragonVeinTerritoryListLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = (UiUnionDragonVeinTerritoryListLogic)UiLogic;

            // Subscribes before base.Init; Release undoes the event subscriptions with
            // InitTheEvent(false).
            InitTheEvent(true);

            base.Init();
        }

        public override void ShowFinished()
        {
            // Content is filled only once showing finishes, not in Init.
            RefreshTheDesigner();
            base.ShowFinished();
        }

        public override void Release()
        {
            // Timers are stopped first, so RefreshTime cannot fire on a released window.
            TimeCallBack.StopAllSelf(this);
            InitTheEvent(false);
            if (m_uiListControl != null)
            {
                m_uiListControl.Release(base.UiLogic);
            }
            base.Release();
        }
        /// <summary>
        /// With true it adds the click handlers and subscribes the two logic events; with false it
        /// only unsubscribes those events.
        /// </summary>
        private void InitTheEvent(bool isListening)
        {
            if (isListening)
            {
                ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickCloseBtn);
                ToolsForUI.AddClickEvent(m_objLeaderControlBtn, OnClickSignUpControl);
                ToolsForUI.AddClickEvent(m_objRewardBtn, OnClickRewardBtn);
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange += HandleRefreshStage;
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshUnionWarDeclare += RefreshListAndListNum;
            }
            else
            {
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventOwnDragonVeinInfoChange -= HandleRefreshStage;
                m_iUiLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshUnionWarDeclare -= RefreshListAndListNum;
            }
        }

        private void RefreshTheDesigner()
        {
            RefreshListAndListNum();
            // The sign-up management button is visible only to the president or vice president,
            // and only during the sign-up stage.
            CTools.SetActive(m_objLeaderControlBtn, (m_iUiLogic.MoudlePlay.LogicUnion.IsPresident() || m_iUiLogic.MoudlePlay.LogicUnion.IsSubpresident()) 
                && m_iUiLogic.OwnDragonVeinInfo.eActivityStage == E_DragonVeinActivityStage.E_STAGE_SIGN);
            // Stays 0 for a stage not listed, so the label then gets text id 0.
            int textId = 0;
            switch (m_iUiLogic.OwnDragonVeinInfo.eActivityStage)
            {
                case E_DragonVeinActivityStage.E_STAGE_SELECTION: //领地挑选阶段
                    {
                        textId = 90162227;
                    }
                    break;
                case E_DragonVeinActivityStage.E_STAGE_COUNTDOWN://倒计时阶段
                    {
                        textId = 90162228;
                    }
                    break;
                case E_DragonVeinActivityStage.E_STAGE_SIGN://报名阶段
                    {
                        textId = 90162229;
                    }
                    break;
                case E_DragonVeinActivityStage.E_STAGE_FIGHT://战斗阶段
                    {
                        textId = 90162230;
                    }
                    break;
                case E_DragonVeinActivityStage.E_STAGE_FINISH://战斗结束
                    {
                        textId = 90162231;
                    }
                    break;
                case E_DragonVeinActivityStage.E_STAGE_REST://休战阶段
                    {
                        textId = 90162226;
                    }
                    break;
            }
            SetLabelText(m_uiCurrentStage, textId);

            // No countdown in the rest stage; every other stage shows the time left until
            // nCurrentStageEndTime.
            bool isShowTime = m_iUiLogic.OwnDragonVeinInfo.eActivityStage != E_DragonVeinActivityStage.E_STAGE_REST;
            CommonDesigner.SetObjectVisable(m_uiCurrentStageEndTime, isShowTime);
            if (isShowTime)
            {
                // Draws the time at once, then replaces any running timer of this object with a
                // single one-second repeating refresh, so repeated refreshes do not stack timers.
                RefreshTime(this);
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, RefreshTime, TimeCallBack.E_Style.E_Style_Repeat);
            }
        }

        /// <summary>
        /// The info argument is unused; it gives the method the signature needed to subscribe to
        /// EventRefreshUnionWarDeclare.
        /// </summary>
        private void RefreshListAndListNum(CUnionTerritoyInfo info = null)
        {
            if (m_uiListControl != null && m_iUiLogic.LtUnionTerritoyInfos != null)
            {
                // The setup callback is reassigned on each call, then the cell count is reset to
                // the current list length.
                m_uiListControl.EventSetupObj = this.SetUpObj;
                m_uiListControl.RefreshCellCount(m_iUiLogic.LtUnionTerritoyInfos.Count, true, true);
            }
            SetTerritoryNum();
        }

        private void RefreshTime(object target)
        {
            // Seconds left in the stage, truncated to int; the formatter takes milliseconds, so 90
            // seconds left is passed as 90000.
            int leaveTime = (int)(m_iUiLogic.OwnDragonVeinInfo.nCurrentStageEndTime - CGameMaster.Instance.CurServerTime);
            if (leaveTime > 0)
            {
                SetLabelText(m_uiCurrentStageEndTime, CTools.GetTextByStrID(90162217, CTools.Get00_00_00TimeFormat(leaveTime * 1000)));
            }
            else
            {
                // At or past the end time the timer stops itself and the label is pinned at zero.
                TimeCallBack.StopAllSelf(this);
                SetLabelText(m_uiCurrentStageEndTime, CTools.GetTextByStrID(90162217, "00:00:00"));
            }
        }

        /// <summary>
        /// Counts territories by capture state: E_ENEMY as attack, E_ENEMY_die as defend, E_OURSELF
        /// as captured. Null entries and other states count nowhere, and a null list shows three
        /// zeros.
        /// </summary>
        private void SetTerritoryNum()
        {
            int attackNum = 0;
            int defendNum = 0;
            int capturedNum = 0;

            if (m_iUiLogic.LtUnionTerritoyInfos != null)
            {
                for (int i = 0, length = m_iUiLogic.LtUnionTerritoyInfos.Count; i < length; i++)
                {
                    var info = m_iUiLogic.LtUnionTerritoyInfos[i];
                    if (info == null)
                    {
                        continue;
                    }

                    if (info.state == E_DragonVeinTerritoryCaptureStatus.E_ENEMY)
                    {
                        attackNum ++;
                    }
                    else if (info.state == E_DragonVeinTerritoryCaptureStatus.E_ENEMY_die)
                    {
                        defendNum++;
                    }
                    else if (info.state == E_DragonVeinTerritoryCaptureStatus.E_OURSELF)
                    {
                        capturedNum++;
                    }
                }
            }

            SetLabelText(m_uiToAttackNum, attackNum.ToString());
            SetLabelText(m_uiToDefendNum, defendNum.ToString());
            SetLabelText(m_uiCapturedNum, capturedNum.ToString());
        }

        /// <summary>
        /// Called by the list control for cell nIndex: reuses a pooled cell from CellQueue if there
        /// is one, otherwise loads the item prefab under the list control.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj = null;
            if (m_uiListControl.CellQueue.Count > 0)
            {
                obj = m_uiListControl.CellQueue.Dequeue();
            }
            else
            {
                obj = base.UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryMainWindow_MontesModel.prefab", m_uiListControl.transform);
            }

            if (obj == null)
            {
                return null;
            }

            UiUnionDragonVeinTerritoryItemPanel TerritoryItemPanel = obj.GetComponent<UiUnionDragonVeinTerritoryItemPanel>();
            // An object without the item panel is removed rather than handed back, and null is
            // returned.
            if (TerritoryItemPanel == null)
            {
                base.UiLogic.RemovePanel(obj);
                return null;
            }
            // nIndex is used directly as the index into LtUnionTerritoyInfos.
            TerritoryItemPanel.SetUp(m_iUiLogic.LtUnionTerritoyInfos[nIndex]);
            return obj;
        }

        private void OnClickSignUpControl(GameObject go)
        {
            m_iUiLogic.OnClickSignUpControl();
        }

        private void OnClickCloseBtn(GameObject go)
        {
            m_iUiLogic.Close();
        }

        private void OnClickRewardBtn(GameObject go)
        {
            m_iUiLogic.OnClickGetRewardBtn();
        }

        /// <summary>
        /// Only the buttons of cells in LtUsed are refreshed; icons, tags, counters and the stage
        /// label stay as they were, and the passed info is not used.
        /// </summary>
        private void HandleRefreshStage(COwnDragonVeinInfo obj)
        {
            if (m_uiListControl != null)
            {
                for (int i = 0, length = m_uiListControl.LtUsed.Count; i < length; i++)
                {
                    if (m_uiListControl.LtUsed[i] != null)
                    {
                        UiUnionDragonVeinTerritoryItemPanel uiData = m_uiListControl.LtUsed[i].GetComponent<UiUnionDragonVeinTerritoryItemPanel>();
                        if (uiData != null)
                        {
                             uiData.RefreshClickState();
                        }
                    }
                }
            }
        }
    }
}

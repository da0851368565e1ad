/*
 * Runs the main level window. ShowFinished wires the buttons, registers InitUi as the logic's
 * level-data refresh callback and sends the data request. InitUi shows the rank-refresh countdown,
 * picks which list index to preselect and rebuilds the list through SetUpObj. Each cell reports
 * clicks to SelectTransmigrationLevel, which stores the chosen level and redraws the detail area
 * in SetLevelUI: name, required level, recommended power, level-type marker, first-clear rewards,
 * and the state tip or start button. The start button passes the selected level id to the logic.
 * Release tears down the reward panels and the list.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTransmigrationMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("轮回镜的名字")]
        private UILabel m_uiTransmigrationLevelName;

        [SerializeField]
        [Tooltip("挑战等级")]
        private UILabel m_uiChallengeLevel;

        [SerializeField]
        [Tooltip("推荐战力")]
        private UILabel m_uiFightNum;

        [SerializeField]
        [Tooltip("掉落物品的挂点")]
        private UITable m_uiDropTable;

        [SerializeField]
        [Tooltip("轮回镜关卡的滑动")]
        private UIScrollView m_uiSamsarLevelScrollView;

        [SerializeField]
        [Tooltip("轮回镜关卡用的ListControl")]
        private RENLABEXListControl m_uiListControl;

        #region 按钮
        [Header("按钮")]
        [SerializeField]
        [Tooltip("退出按钮")]
        private GameObject m_btnExit;

        [SerializeField]
        [Tooltip("帮助按钮")]
        private GameObject m_btnHelp;

        [SerializeField]
        [Tooltip("排行按钮")]
        private GameObject m_btnRank;

        [SerializeField]
        [Tooltip("开始挑战")]
        private GameObject m_btnStartChallenge;

        [SerializeField]
        [Tooltip("上一页")]
        private GameObject m_btnLeft;

        [SerializeField]
        [Tooltip("下一页")]
        private GameObject m_btnRight;
        #endregion

        [SerializeField]
        [Tooltip("状态")]
        private UILabel m_TipState;

        #region 关卡类型

        [SerializeField]
        [Tooltip("普通关卡标志")]
        private GameObject m_NormalLevel;

        [SerializeField]
        [Tooltip("精英关卡标志")]
        private GameObject m_MidLevel;

        [SerializeField]
        [Tooltip("Boss关卡标志")]
        private GameObject m_BossLevel;

        #endregion

        [SerializeField]
        [Tooltip("镇魔塔排行刷新时间提示")]
        private UILabel m_TipRefreshRank;

        #region 奖品(掉落)
        /// <summary>
        /// Reward item panels rebuilt for each selection; they are cleared before refilling and
        /// again in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_uiDragItem;
        #endregion


        #region 数据
        private UiTransmigrationMainLogic m_iUiLogic;
        private CLogicTransmigration.CTransmigrationInfo curSelectLevel;
        /// <summary>
        /// List index to auto-select when its cell is set up. It is updated on every click, so a
        /// rebuilt or recycled cell at that index selects itself again.
        /// </summary>
        private int LastSelectIndex;
        #endregion
        public override void Init()
        {
            // The cast yields null if UiLogic is of another type; later handlers check for that.
            m_iUiLogic = UiLogic as UiTransmigrationMainLogic;

            base.Init();
        }
        public override void ShowFinished()
        {
            InitBtn();
            // The refresh callback is registered before the request is sent, so InitUi is in place
            // if the logic raises the refresh in answer to it.
            m_iUiLogic.MoudlePlay.TransmigrationLogic.EventRefreshLevelData = InitUi;
            m_iUiLogic.MoudlePlay.TransmigrationLogic.SendRequestMirrorInstance();
            base.ShowFinished();	
        }
     
        private void InitUi()
        {
            long rankTime = m_iUiLogic.MoudlePlay.TransmigrationLogic.RankRefreshServerTime;
            // The countdown hint is shown only when a nonzero refresh time is known.
            CommonDesigner.SetObjectVisable(m_TipRefreshRank, rankTime != 0);
            if (rankTime != 0)
            {
                // The remaining milliseconds are clamped at zero, then whole days are computed
                // plus one. For example, 90,000,000 ms gives 1 + 1 = 2 days, and 0 ms gives 1 day.
                int surplusTime = Mathf.Max((int) (rankTime - CGameMaster.Instance.CurServerTimeMS), 0);
                int surDays = surplusTime / (1000 * 3600 * 24) + 1;
                SetLabelText(m_TipRefreshRank, CTools.GetTextByStrID(90174267, surDays));
            }

            if (m_uiListControl != null)
            {
                //如果大秘境里面最后一个闯关成功的关卡还没有闯完(即大秘境里面最后一个闯关成功的关卡不是本期最后一关) 则当前选中的关卡是第一个未完成的关卡
                int temp = m_iUiLogic.MoudlePlay.TransmigrationLogic.ltData.FindIndex(p => p.nId == m_iUiLogic.MoudlePlay.TransmigrationLogic.MaxFinishedLevelId);
                // If the max finished id is not in the list, selection starts at 0. If it is found
                // at index 3 of 10, the next level (index 4) is chosen. If it is found at the last
                // index 9, selection stays at 9 because there is no next level.
                LastSelectIndex = temp == -1 ? 0 : (temp + 1 >= m_iUiLogic.MoudlePlay.TransmigrationLogic.ltData.Count ? temp : temp + 1);

                // SetUpObj builds each cell by index. It is registered before the cell count is
                // refreshed and before the list jumps to LastSelectIndex.
                m_uiListControl.EventSetupObj = SetUpObj;
                m_uiListControl.RefreshCellCount(m_iUiLogic.MoudlePlay.TransmigrationLogic.ltData.Count, true, true);
                m_uiListControl.GotoIndex(LastSelectIndex);
                m_uiListControl.Refresh(false);
            }
        }
        private GameObject SetUpObj(int nIndex)
        {
            GameObject obj_Cell = null;
            // A queued cell is reused first; the prefab is loaded under the list only when the
            // queue is empty.
            if (m_uiListControl != null && m_uiListControl.CellQueue.Count > 0)
            {
                obj_Cell = m_uiListControl.CellQueue.Dequeue();
            }
            if (UiLogic == null)
            {
                m_iUiLogic = UiLogic as UiTransmigrationMainLogic;
            }
            if (obj_Cell == null)
            {
                obj_Cell = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/DevilTown_MainWindow_Model.prefab", m_uiListControl.transform);
            }
            if (obj_Cell != null)
            {
                UiTransmigrationLevelPanel RandSkill = obj_Cell.GetComponent<UiTransmigrationLevelPanel>();
                if (RandSkill != null)
                {
                    RandSkill.UiLogic = UiLogic;
                    // Init and SetUp run on every call because the object may be a reused cell
                    // that still holds another index's data.
                    RandSkill.Init();
                    RandSkill.SetUp(nIndex,m_iUiLogic.MoudlePlay.TransmigrationLogic.ltData[nIndex]);
                    RandSkill.OnClickEventNotify = SelectTransmigrationLevel;
                    if (nIndex == LastSelectIndex)
                    {
                        // Only the cell at LastSelectIndex self-selects. That calls back into
                        // SelectTransmigrationLevel and fills the detail area.
                        RandSkill.SetSelectState();
                    }
                }
            }
            return obj_Cell;
        }
        private void SelectTransmigrationLevel(int _index)
        {
            // _index is the list index reported by the cell, and it indexes ltData directly.
            curSelectLevel = m_iUiLogic.MoudlePlay.TransmigrationLogic.ltData[_index];
            LastSelectIndex = _index;
            SetLevelUI();
        }
        private void SetLevelUI()
        {
            //关卡名称
            if (curSelectLevel != null && curSelectLevel.Data != null)
            {
                SetLabelText(m_uiTransmigrationLevelName, CTools.GetTextByStrID(curSelectLevel.Data.nName));
                //挑战等级
                SetNeedLevel(m_uiChallengeLevel, curSelectLevel.Data.nNeedLevel, true, CTools.GetTextByStrID(90100354));

                //推荐战力
                if (m_uiFightNum != null)
                {
                    int Temp = curSelectLevel.Data.nNeedFight;
                    // The requirement is compared with the player's GsValue. When the player falls
                    // short, the number is prefixed with NGUI color markup so it shows in red.
                    if (Temp <= m_iUiLogic.MoudlePlay.RoleInfo.GsValue)
                    {
                        m_uiFightNum.text = Temp.ToString();
                    }
                    else
                    {
                        m_uiFightNum.text = "[ff0000]" + Temp.ToString() + CTools.GetTextByStrID(90100354);
                    }
                }
                //关卡类型
                ToolsForUI.FastSetActive(m_BossLevel, curSelectLevel.Data.nLevelType == 2);
                // nLevelType 0, 1 and 2 pick the normal, elite and boss markers; any other value
                // hides all three.
                ToolsForUI.FastSetActive(m_MidLevel, curSelectLevel.Data.nLevelType == 1);
                ToolsForUI.FastSetActive(m_NormalLevel, curSelectLevel.Data.nLevelType == 0);
                //首杀奖品
                ToolsForUI.ClearPanelList(ref m_uiDragItem, UiLogic);
                if (m_uiDropTable != null)
                {
                    ToolsForUI.AddPanelList(ref m_uiDragItem, UiLogic, curSelectLevel.Data.arrFirstAward == null ? 0 : curSelectLevel.Data.arrFirstAward.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiDropTable.transform, SetupAward);
                    m_uiDropTable.Reposition();
                }
                // The tip and start button are hidden first, and each state branch below turns on
                // what it needs. A state matched by no branch leaves both hidden.
                ToolsForUI.FastSetActive(m_TipState, false);
                ToolsForUI.FastSetActive(m_btnStartChallenge, false);
                //已通关关卡
                if (curSelectLevel.nState == ESamsaraLevelState.Finished)
                {
                    ToolsForUI.FastSetActive(m_TipState, true);
                    SetLabelText(m_TipState, CTools.GetTextByStrID(90171463));
                }
                //可挑战关卡
                if (curSelectLevel.nState == ESamsaraLevelState.CanChallenge || curSelectLevel.nState == ESamsaraLevelState.CurrentChallenge)
                {
                    // The next playable id is the start id when nothing is finished, otherwise max
                    // finished + 1. For example, with max finished 1005, level 1006 gets the start
                    // button, while a CanChallenge level 1007 shows the tip and no button.
                    int levelID = m_iUiLogic.MoudlePlay.TransmigrationLogic.MaxFinishedLevelId == 0 ? TransmigrationLevelData.nTransmigrationLevelStartID : m_iUiLogic.MoudlePlay.TransmigrationLogic.MaxFinishedLevelId + 1;
                    if (curSelectLevel.nId > levelID)
                    {
                        ToolsForUI.FastSetActive(m_TipState, true);
                        SetLabelText(m_TipState, CTools.GetTextByStrID(90171465));
                        ToolsForUI.FastSetActive(m_btnStartChallenge, false);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(m_TipState, false);
                        ToolsForUI.FastSetActive(m_btnStartChallenge, true);
                    }

                }
                //未激活关卡
                if (curSelectLevel.nState == ESamsaraLevelState.Locking)
                {
                    ToolsForUI.FastSetActive(m_TipState, true);
                    SetLabelText(m_TipState, CTools.GetTextByStrID(90171464));
                    // Locked levels also raise a notice with the same text as the tip. This
                    // happens on every selection, including the automatic one during list setup.
                    m_iUiLogic.MoudlePlay.ShowNotice(90171464, 0);
                }
                else if (curSelectLevel.nState == ESamsaraLevelState.CanChallenge)
                {
                    // Only CanChallenge levels that are not exactly the next playable id raise
                    // this notice; CurrentChallenge levels get none here.
                    int levelID = m_iUiLogic.MoudlePlay.TransmigrationLogic.MaxFinishedLevelId == 0 ? TransmigrationLevelData.nTransmigrationLevelStartID : m_iUiLogic.MoudlePlay.TransmigrationLogic.MaxFinishedLevelId + 1;
                    if (levelID != curSelectLevel.nId)
                    {
                        m_iUiLogic.MoudlePlay.ShowNotice(90171465, 0);
                    }
                }
            }
        }
        private void SetupAward(UiCommonSmallItemPanel _panel, int _index)
        {
            // _index is the panel's position in the list built by AddPanelList, which matches the
            // arrFirstAward entry it shows.
            if (_panel != null && curSelectLevel.Data.arrFirstAward != null)
            {
                _panel.SetData(curSelectLevel.Data.arrFirstAward[_index].aItemData, curSelectLevel.Data.arrFirstAward[_index].nNumber, false, false);
            }
        }
        private void OnClickStartChallenge(GameObject go)
        {
            if (m_iUiLogic != null && curSelectLevel != null)
            {
                // The level id is passed, not the list index.
                m_iUiLogic.OnClickChallenge(curSelectLevel.nId);
            }
        }
        private void InitBtn()
        {
            // The start button is wired through AddClickEvent; the other buttons get their onClick
            // assigned directly.
            ToolsForUI.AddClickEvent(m_btnStartChallenge, OnClickStartChallenge);
            if (m_btnExit != null)
            {
                UIEventListener.Get(m_btnExit).onClick = OnClickClose;
            }
            if (m_btnHelp != null)
            {
                UIEventListener.Get(m_btnHelp).onClick = OnClickHelp;
            }
            if (m_btnRank != null)
            {
                UIEventListener.Get(m_btnRank).onClick = OnClickRank;
            }
            if (m_btnLeft != null)
            {
                UIEventListener.Get(m_btnLeft).onClick = OnClickLeft;
            }
            if (m_btnRight != null)
            {
                UIEventListener.Get(m_btnRight).onClick = OnClickRight;
            }
        }
        public override void Release()
        {
            // Reward panels, the selection and the list cells are released before the base
            // teardown.
            ToolsForUI.ClearPanelList(ref m_uiDragItem, UiLogic);
            curSelectLevel = null;
            if (m_uiListControl != null)
            {
                m_uiListControl.Release(UiLogic);
            }
            base.Release();
        }
        private void OnClickRight(GameObject go)
        {
            if (m_uiSamsarLevelScrollView != null)
            {
                // Moves the scroll view one page forward from the current page; OnClickLeft passes
                // -1 to move back.
                m_uiSamsarLevelScrollView.ChangePageByNowPage(1, false);
            }
        }
        private void OnClickLeft(GameObject go)
        {
            if (m_uiSamsarLevelScrollView != null)
            {
                m_uiSamsarLevelScrollView.ChangePageByNowPage(-1, false);
            }
        }
        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
        private void OnClickRank(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickRanking();
            }
        }
        private void OnClickHelp(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OnClickHelp();
            }
        }
    }

}

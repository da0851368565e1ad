/*
 * Fills one reward row of a UI from a level data record and a reward-state value, with SetUp as
 * the entry point. SetUp toggles the row's objects, the gray state, the red point and the click
 * handler by state, fills the number label, then calls InitAward to rebuild one small item panel
 * per daily award entry. Clicking the button only sends a reward request through the owning logic
 * object. AcceptThePrize is a separate call that switches the row and every built item panel to
 * the obtained look, and does nothing before InitAward has run.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [System.Serializable]
    public class SamsaraAward
    {
        [SerializeField]
        [Tooltip("没有奖励的时候显示")]
        private GameObject m_objNoHasAward;

        [SerializeField]
        [Tooltip("有奖励的时候显示")]
        private GameObject m_objHasAward;

        [SerializeField]
        [Tooltip("挑战的数字")]
        private UILabel m_uiNum;

        [SerializeField]
        [Tooltip("奖励的挂点")]
        private UITable m_uiAwardTable;

        [SerializeField]
        [Tooltip("奖励领取的按钮")]
        private GameObject m_btnAward;

        [SerializeField]
        [Tooltip("领取按钮互斥的开关")]
        private GameObject m_UnAwardSwitch;

        [SerializeField]
        [Tooltip("领取按钮的背景板")]
        private RenlabexUISprite m_uiBtnGray;

		[SerializeField]
		[Tooltip ("红点的挂点")]
		private GameObject m_uiRedPoint;

        /// <summary>
        /// Owning UI logic, used to spawn and remove item panels and to reach the request sender;
        /// while it is null, InitAward returns early and clicks send nothing.
        /// </summary>
        private UiSamsaraMainLogic m_iUiLogic;
        /// <summary>
        /// Item panels built by the last InitAward; it stays null until then.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_uiDragItem; 

        private SamsaraLevelData m_aSamsaraLevelData; 

        //-------------------------------------------------------------
        public SamsaraAward()
        {

        }
        //-------------------------------------------------------------
        public void SetUp(UiSamsaraMainLogic _iUiLogic, SamsaraLevelData aTeampData,int nNum = -1,EDayRewardState eType = EDayRewardState.HasAward)
        {
            m_iUiLogic = _iUiLogic;

            m_aSamsaraLevelData = aTeampData;
            // With null data only the two top objects are toggled; the button, label and item
            // panels keep whatever a previous SetUp left.
            if (aTeampData != null)
            {
                CommonDesigner.SetObjectVisable(m_objNoHasAward, eType == EDayRewardState.ERewardState_AlreadyAward);
                CommonDesigner.SetObjectVisable(m_objHasAward, eType != EDayRewardState.ERewardState_AlreadyAward);
                // Worked case: ERewardState_UnCanAward hides this switch, leaves the background
                // not gray, shows the red point and wires OnClickObtain; any other state does the
                // reverse for all four.
                CommonDesigner.SetObjectVisable(m_UnAwardSwitch, eType != EDayRewardState.ERewardState_UnCanAward );
                if (m_uiBtnGray != null)
                {
                    m_uiBtnGray.gray = eType != EDayRewardState.ERewardState_UnCanAward;
                }

				CommonDesigner.SetObjectVisable (m_uiRedPoint, eType == EDayRewardState.ERewardState_UnCanAward);

                if (m_btnAward != null)
                {
                    CommonDesigner.SetObjectVisable(m_btnAward, true);
                    if (eType == EDayRewardState.ERewardState_UnCanAward)
                    {
                        // Assigning rather than adding keeps repeated SetUp calls from stacking
                        // handlers; other states clear a handler set earlier.
                        UIEventListener.Get(m_btnAward).onClick = OnClickObtain;
                    }
                    else
                    {
                        UIEventListener.Get(m_btnAward).onClick = null;
                    }
                }

                // The default of -1 means no number was passed, so the record's nRranking is shown
                // instead.
                if (nNum == -1)
                {
                    nNum = aTeampData.nRranking;
                }
				if(m_uiNum != null)
					m_uiNum.text = CTools.GetTextByStrID(90100537, nNum);

                InitAward(eType);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_objNoHasAward, eType == EDayRewardState.ERewardState_AlreadyAward);
                CommonDesigner.SetObjectVisable(m_objHasAward, eType != EDayRewardState.ERewardState_AlreadyAward);
            }
        }
        //-------------------------------------------------------------
        /// <summary>
        /// 点击领取
        /// </summary>
        public void AcceptThePrize()
        {
            // Before InitAward has built the list there are no item panels to update, so nothing
            // changes.
            if (m_uiDragItem == null)
            {
                return;
            }
            CommonDesigner.SetObjectVisable(m_UnAwardSwitch, true);
            CommonDesigner.SetObjectVisable(m_btnAward, true);
            for (int i = 0; i < m_uiDragItem.Count; i++)
            {
                m_uiDragItem[i].SetUpObtainSwitch(true);
            }
        }
        //----------------------------------------------------------
        /// <summary>
        /// 初始化奖励
        /// </summary>
        private void InitAward(EDayRewardState eType)
        {
            if (m_iUiLogic == null || m_uiAwardTable == null)
            {
                return;
            }

            // Clears the panels left by the previous build, so repeated SetUp calls don't pile up
            // items; if the list comes back null a fresh one is made.
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_uiDragItem, m_iUiLogic);
            if (m_uiDragItem == null)
            {
                m_uiDragItem = new List<UiCommonSmallItemPanel>();
            }

            // Relies on m_aSamsaraLevelData being non-null, which holds because SetUp only calls
            // this on its non-null branch.
            int nNum = m_aSamsaraLevelData.arrDailyAward.Length;
            UiCommonSmallItemPanel itemPanel = null;
            GameObject item = null;

            for (int i = 0; i < nNum; i++)
            {
                item = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_MainWindow_SmallItemModel.prefab", m_uiAwardTable.transform);
                if (item == null)
                {
                    // A failed load stops the loop, so the remaining award entries get no panel.
                    break;
                }

                itemPanel = item.GetComponent<UiCommonSmallItemPanel>();
                if (itemPanel == null)
                {
                    // The spawned object is removed before stopping, so no panel without this
                    // component is left under the table.
                    m_iUiLogic.RemovePanel(item);
                    break;
                }
                m_uiDragItem.Add(itemPanel);

                itemPanel.SetData(m_aSamsaraLevelData.arrDailyAward[i].aItemData, m_aSamsaraLevelData.arrDailyAward[i].nNumber, false, false);
                // Items are shown as obtained only when the row state is
                // ERewardState_AlreadyAward.
                itemPanel.SetUpObtainSwitch(eType == EDayRewardState.ERewardState_AlreadyAward);
            }
            // Runs once after all adds, so the table lays out whatever number of items was built,
            // including none.
            m_uiAwardTable.Reposition();
        }
        //------------------------------------------------------
        /// <summary>
        /// 点击领取
        /// </summary>
        private void OnClickObtain(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                // Only sends the request with the rank reward type and 0; the display changes only
                // when SetUp or AcceptThePrize is called.
                m_iUiLogic.MoudlePlay.SamsaraLogic.SendRewardMirrorInstance(ESamsaraRewardType.ESamsaraRewardType_RANK, 0);
            }
        }
    }
}

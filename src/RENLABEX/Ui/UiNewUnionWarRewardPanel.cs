/*
 * Tab panel that lists the rewards of its RewardType through a RENLABEXListControl. The list
 * control calls SetUpObj to get a cell for an index and OnSetUpObjCallBack once that cell is set
 * up. Init wires these callbacks, and Release unhooks them and releases the list control with
 * UiLogic. The first Show after Init or Release fills the title, description and cell count, while
 * later Shows only refresh the existing cells.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 公会战奖励面板-公用
    /// </summary>
    public class UiNewUnionWarRewardPanel : UiNewUnionWarAwardBasePanel
    {
        #region 显示控件
        [SerializeField]
        [Header("奖励名称")]
        UILabel m_uiTitleLabel;
        [SerializeField]
        [Header("奖励描述")]
        UILabel m_uiDesLabel;
        [SerializeField]
        [Header("ListControl挂点")]
        RENLABEXListControl m_aListControl;
        #endregion

        /// <summary>
        /// Cleared by Release, so the next Show rebuilds the header texts and cell count instead of
        /// only refreshing.
        /// </summary>
        private bool bIsInited = false;

        public override void Init()
        {
            base.Init();
            if (m_aListControl!=null)
            {
                m_aListControl.EventSetupObj = SetUpObj;
                m_aListControl.EventSetupObjCallback = OnSetUpObjCallBack;
            }
        }

        public override void Release()
        {
            bIsInited = false;
            if (m_aListControl!=null)
            {
                m_aListControl.EventSetupObj = null;
                m_aListControl.EventSetupObjCallback = null;
                m_aListControl.Release(UiLogic);
            }
            base.Release();
        }

        /// <summary>
        /// 显示面板
        /// </summary>
        public override void Show()
        {
            base.Show();
            SetUi();
        }

        /// <summary>
        /// 设置ui
        /// </summary>
        void SetUi()
        {
            // Without the window logic nothing is drawn and bIsInited stays false, so a later Show
            // retries the full setup.
            if (m_aUiLogic == null) return;
            if (!bIsInited)
            {
                bIsInited = true;
                int n_titleStrId = 0;
                int n_rewardStrId = 0;
                // Each of the three reward types has its own pair of title and description text
                // ids.
                if (RewardType == E_NewUnionWarRewardType.UnionUpgrade)
                {
                    n_titleStrId = 90173533;
                    n_rewardStrId = 90173534;
                }
                else if (RewardType == E_NewUnionWarRewardType.UnionWar)
                {
                    n_titleStrId = 90173535;
                    n_rewardStrId = 90173536;
                }
                else if(RewardType == E_NewUnionWarRewardType.UnionWeek)
                {
                    n_titleStrId = 90173531;
                    n_rewardStrId = 90173532;
                }
                if (m_uiTitleLabel != null)
                {
                    m_uiTitleLabel.text = CTools.GetTextByStrID(n_titleStrId);
                }
                if (m_uiDesLabel!=null)
                {
                    m_uiDesLabel.text=CTools.GetTextByStrID(n_rewardStrId);
                }
                List<UnionWardSeasonRewardModle> ltReward = GetRewardList();
                if (m_aListControl!=null)
                {
                    // A null reward list is treated as an empty one, giving a cell count of 0.
                    m_aListControl.RefreshCellCount(ltReward != null ? ltReward.Count : 0, true, true);
                }
            }
            else
            {
                if (m_aListControl!=null)
                {
                    m_aListControl.Refresh(true);
                }
            }
        }

        /// <summary>
        /// 设置物体到list上
        /// </summary>
        /// <param name="nIndex"></param>
        private GameObject SetUpObj(int nIndex)
        {
            GameObject aPrefab = null;
            // A queued cell from the list control is reused before a new one is loaded from the
            // prefab.
            if (m_aListControl.CellQueue.Count > 0)
            {
                aPrefab = m_aListControl.CellQueue.Dequeue();
            }
            else
            {
                aPrefab = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow2/UnionBattlefieldBattleAwardWindow_Model.prefab", m_aListControl.transform);
            }
            if (aPrefab == null)
            {
                return null;
            }

            UiNewUnionWarRewardItemPanel aCellPanel = aPrefab.GetComponent<UiNewUnionWarRewardItemPanel>();
            // A loaded object without the item panel component is removed again and null is
            // returned, so no unusable cell stays under the list.
            if (aCellPanel == null)
            {
                UiLogic.RemovePanel(aPrefab);
                return null;
            }
            // The cell gets this panel's UiLogic before Init. Its data is then looked up in
            // GetRewardList by nIndex, which must be below the count passed to RefreshCellCount.
            aCellPanel.UiLogic = UiLogic;
            aCellPanel.Init();
            // 填充数据
            aCellPanel.SetData(GetRewardList()[nIndex], RewardType);
            return aPrefab;
        }

        /// <summary>
        /// 设置完成
        /// </summary>
        /// <param name="go"></param>
        void OnSetUpObjCallBack(GameObject go)
        {
            // Reposition runs here, after setup, and shows the item table that SetData left
            // hidden.
            UiNewUnionWarRewardItemPanel aBoss = go.GetComponent<UiNewUnionWarRewardItemPanel>();
            if (aBoss != null)
            {
                //排列
                aBoss.Reposition();
            }
        }
    }
}

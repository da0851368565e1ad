/*
 * Backs one ranking tab, player or union, on the world boss result screen, fed from a
 * WorldBossFinishInfo. SetUp picks the list and self entry for its type, fills the self-rank panel
 * and sizes the recycled list at once, then wires the toggle; the list calls SetUpObj for each row
 * it needs. Toggle clicks and drags for more rows are reported to the owner with this tab's type.
 * RefreshListControl resizes the list to the current count, and Release returns the cells and
 * empties the rank list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [System.Serializable]
    /// <summary>
    /// 世界BOSS结算统计类
    /// </summary>
    public class WorldBossFinishTypeModel
    {
        [SerializeField]
        [Tooltip("排行榜的Toggle")]
        private UIToggle m_uiDamageRankToggle;

        /// <summary>
        /// 排行榜要显示的东西
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排行榜要显示的东西")]
        private GameObject m_objShowSwitch;

        /// <summary>
        /// 排行榜要显示的排名
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排行榜要显示的排名")]
        private RENLABEXListControl m_uiDamageListControl = null;

        /// <summary>
        /// 自己排名
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自己排名")]
        private UiWorldBossRankPanel m_uiSelfRankPanel = null;

        /// <summary>
        /// 没有排名显示的Ui
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("没有排名显示的Ui")]
        private GameObject m_uiUnHasRankSwitch = null;

        //是不是个人排名
        private E_WorldBossRankType m_eWorldBossRankType;
        /// <summary>
        /// Loads and removes row panels and is handed to every rank panel.
        /// </summary>
        private BomberUiLogicBase UiLogic = null;
        /// <summary>
        /// List taken from the finish info for this tab's type; its Count sizes the list control
        /// and SetUpObj indexes it directly.
        /// </summary>
        private List<WorldBossRankInfo> ltRankInfo;

        //委托
        private System.Action<E_WorldBossRankType> EventOnClickRankToggle = null;
        /// <summary>
        /// Called with this tab's type when the list is dragged to load more rows.
        /// </summary>
        private System.Action<E_WorldBossRankType> EventAddItem = null;

        public WorldBossFinishTypeModel()
        {

        }

        /// <summary>
        /// 设置
        /// </summary>
        public void SetUp(BomberUiLogicBase aUiLogic,E_WorldBossRankType eType, WorldBossFinishInfo aInfo,
            System.Action<E_WorldBossRankType> callbackShow, System.Action<E_WorldBossRankType> callbackAddItem)
        {
            // A null info leaves the model untouched, with no callbacks, no list and no toggle
            // handler.
            if(null == aInfo)
            {
                return;
            }

            this.UiLogic = aUiLogic;

            m_eWorldBossRankType = eType;

            EventOnClickRankToggle = callbackShow;
            EventAddItem = callbackAddItem;

            switch (m_eWorldBossRankType)
            {
                case E_WorldBossRankType.E_Player:

                    // ltRankInfo must be set before InitUi, because InitUi sizes the list control
                    // from it; the same order holds in the union case.
                    ltRankInfo = aInfo.ltPlayerWorldBossRank;
                    InitUi(aInfo.aSelfWorldBossRank);

                    break;
                case E_WorldBossRankType.E_Union:

                    ltRankInfo = aInfo.ltUnionWorldBossRank;
                    InitUi(aInfo.aSelfUnionWorldBossRank);

                    break;
                default:
                    break;
            }

            //绑定事件
            if(null != m_uiDamageRankToggle)
            {
                UIEventListener.Get(m_uiDamageRankToggle.gameObject).onClick = OnClickDamageRankToggle;
            }
        }

        /// <summary>
        /// 点击排行榜选择框
        /// </summary>
        /// <param name="go"></param>
        private void OnClickDamageRankToggle(GameObject go)
        {
            if(null != EventOnClickRankToggle)
            {
                EventOnClickRankToggle(m_eWorldBossRankType);
            }
        }

        /// <summary>
        /// 增加排名
        /// </summary>
        private void AddItem()
        {
            if(null != EventAddItem)
            {
                EventAddItem(m_eWorldBossRankType);
            }
        }

        /// <summary>
        /// 设置选择
        /// </summary>
        public void SetUpSelect()
        {
            // Reports this tab's type as if it were clicked, after setting the toggle from code.
            if (null != m_uiDamageRankToggle)
            {
                m_uiDamageRankToggle.Set(true);
            }

            OnClickDamageRankToggle(null);
        }

        /// <summary>
        /// 设置显示还是不显示
        /// </summary>
        /// <param name="bShow"></param>
        public void SetActive(bool bShow)
        {
            CommonDesigner.SetObjectVisable(m_objShowSwitch, bShow);
        }

        private void InitUi(WorldBossRankInfo aSelfInfo)
        {
            if(null != m_uiSelfRankPanel)
            {
                // The self panel is set up even when aSelfInfo is null, while its visibility
                // follows whether the entry exists; the "no rank" object below shows in the
                // opposite case.
                CommonDesigner.SetObjectVisable(m_uiSelfRankPanel.gameObject, (null != aSelfInfo));

                m_uiSelfRankPanel.UiLogic = UiLogic;
                m_uiSelfRankPanel.Init();
                m_uiSelfRankPanel.SetUp(aSelfInfo, 0);
            }

            CommonDesigner.SetObjectVisable(m_uiUnHasRankSwitch, (null == aSelfInfo));

            if(null != m_uiDamageListControl)
            {
                m_uiDamageListControl.CanDragToGetMore = true;

                m_uiDamageListControl.EventSetupObj = SetUpObj;
                m_uiDamageListControl.EventGetMoreAction = AddItem;

                if (null != ltRankInfo)
                {
                    // This first fill passes true for both flags, unlike RefreshListControl, which
                    // passes false; a null list leaves the list control unsized.
                    m_uiDamageListControl.RefreshCellCount(ltRankInfo.Count, true, true);
                }
            }
        }

        /// <summary>
        /// Same reuse-or-load path as the entrance tab, but with the settlement row prefab. Every
        /// row gets 0 as its second argument instead of its index, and nIndex is used on ltRankInfo
        /// without a range check.
        /// </summary>
        private GameObject SetUpObj(int nIndex)
        {
            //从队列中拿出来
            GameObject aWorldBossRankPanel = null;

            //优先使用roll出来的
            if(m_uiDamageListControl.CellQueue.Count > 0 )
            {
                aWorldBossRankPanel = m_uiDamageListControl.CellQueue.Dequeue();
            }
            else
            {
                aWorldBossRankPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossSettlement_listmodel.prefab", m_uiDamageListControl.transform);
            }

            if (null == aWorldBossRankPanel)
            {
                return null;
            }

            UiWorldBossRankPanel aWorldBossRankPanelLogic = aWorldBossRankPanel.GetComponent<UiWorldBossRankPanel>();

            if (null == aWorldBossRankPanelLogic)
            {
                UiLogic.RemovePanel(aWorldBossRankPanel);
                return null;
            }

            aWorldBossRankPanelLogic.UiLogic = UiLogic;
            aWorldBossRankPanelLogic.Init();
            aWorldBossRankPanelLogic.SetUp(ltRankInfo[nIndex], 0);

            aWorldBossRankPanelLogic.transform.localPosition = Vector3.zero;

            return aWorldBossRankPanel;
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void Release()
        {
            // Cells go back through UiLogic first; then the rank list is emptied with Clear and
            // the reference dropped, so RefreshListControl does nothing until SetUp runs again.
            if (null != m_uiDamageListControl)
            {
                m_uiDamageListControl.Release(UiLogic);
            }

            if (null != ltRankInfo)
            {
                ltRankInfo.Clear();
            }

            ltRankInfo = null;
        }

        /// <summary>
        /// 刷新排行榜
        /// </summary>
        public void RefreshListControl()
        {
            // Resizes the list to the current Count of ltRankInfo with both flags false; nothing
            // happens if SetUp never stored a list.
            if(null != m_uiDamageListControl)
            {
                if(null != ltRankInfo)
                {
                    m_uiDamageListControl.RefreshCellCount(ltRankInfo.Count, false ,false);
                }
            }
        }//刷新排行榜
    }
}

/*
 * Backs one ranking tab, player or union, on the world boss entrance screen, working from a
 * WorldBossHistoryInfo. SetUp stores the history, type, logic and callbacks, wires the toggle and
 * the drag-to-load list, and for the player type builds the rank reward icons. RefreshListControl
 * sizes the recycled list to the matching rank list and fills the self-rank area; the list then
 * calls SetUpObj for each row it needs. Toggle clicks are forwarded to the owner, which decides
 * visibility through SetActive. Release returns cells and icons and resets the type and history so
 * the model can be set up again.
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
    /// <summary>
    /// Serializable so Unity stores the inspector fields below inside the component that holds an
    /// instance.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// 世界BOSS入口显示模型
    /// </summary>
    public class WorldBossEntranceTypeModel  
    {
        /// <summary>
        /// 排行榜的Toggle
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排行榜的Toggle")]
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

        /// <summary>
        /// 自己没有排名显示的Ui
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("自己没有排名显示的Ui")]
        private GameObject m_uiSelfUnHasRankSwitch = null;

        /// <summary>
        /// 排名奖励的挂点（没有奖励的Ui不用挂）
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排名奖励的挂点（没有奖励的Ui不用挂）")]
        private UITable m_uiRankAwark = null;

        /// <summary>
        /// 排名奖励的描述
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("排名奖励的描述")]
        private UILabel m_uiRankAwarkDepict = null;

        /// <summary>
        /// Stays true until the first RefreshListControl that has history data, so only that call
        /// passes true for both RefreshCellCount flags; Release sets it back to true.
        /// </summary>
        private bool bFirstRefreshListControl = true;

        // ============================参数相关============================
        private E_WorldBossRankType e_WorldBossType;
        /// <summary>
        /// Comes from SetUp, or, if null there, from the first RefreshListControl that is given
        /// one; once set it is not replaced until Release.
        /// </summary>
        private WorldBossHistoryInfo aWorldBossHistoryInfo = null;
        /// <summary>
        /// Loads and removes every panel this model creates, and is handed on to each rank panel.
        /// </summary>
        private BomberUiLogicBase UiLogic = null;
        /// <summary>
        /// Receives the clicked toggle's GameObject, or null when SetUpSelect triggers it.
        /// </summary>
        private UIEventListener.VoidDelegate EventOnClickToggle = null;
        /// <summary>
        /// Optional in SetUp; called with this tab's type when the list is dragged to load more
        /// rows.
        /// </summary>
        private System.Action<E_WorldBossRankType> EventGetMoreItem = null;
        /// <summary>
        /// Reward icons built by InitItem; they are cleared through ToolsForUI.ClearPanelList
        /// before each rebuild and in Release.
        /// </summary>
        private List<UiCommonSmallItemPanel> ltItemCommonPanel = null;

        public WorldBossEntranceTypeModel()
        {
            
        }

        /// <summary>
        /// Assigning onClick replaces earlier handlers, so repeated SetUp calls do not stack them.
        /// The rank list itself is not filled here: rows appear only after RefreshListControl.
        /// </summary>
        public void SetUp(WorldBossHistoryInfo aInfo,E_WorldBossRankType eType, BomberUiLogicBase aUiLogic,
            UIEventListener.VoidDelegate _OnClickToggle,System.Action<E_WorldBossRankType> eventGetMoreItem = null)
        {
            aWorldBossHistoryInfo = aInfo;
            e_WorldBossType = eType;
            this.UiLogic = aUiLogic;
            EventOnClickToggle = _OnClickToggle;
            EventGetMoreItem = eventGetMoreItem;

            if(null != m_uiDamageRankToggle)
            {
                UIEventListener.Get(m_uiDamageRankToggle.gameObject).onClick = OnClickToggle;
            }

            if(null != m_uiDamageListControl)
            {
                //向下拉可以增加新的item
                m_uiDamageListControl.CanDragToGetMore = true;
                m_uiDamageListControl.EventGetMoreAction = AddMoreItem;
            }

            InitItem();
        }

        /// <summary>
        /// 初始化打包奖励
        /// </summary>
        private void InitItem()
        {
            // Only the player tab shows reward icons, and only when a table is assigned. One small
            // item panel is added for each id in arrWorldBossRankAwark and given that id, with 0
            // as the second argument. If a panel fails to load, or lacks its component (it is then
            // removed), the loop stops and keeps the icons already made.
            if(e_WorldBossType != E_WorldBossRankType.E_Player || m_uiRankAwark == null)
            {
                return;
            }

            // Removes icons from an earlier SetUp before a fresh list is made.
            ToolsForUI.ClearPanelList(ref ltItemCommonPanel, UiLogic);

            ltItemCommonPanel = new List<UiCommonSmallItemPanel>();

            int[] o_Reward = WorldBossConfigData.Get().arrWorldBossRankAwark;
            //用于填充道具数据的数据
            GameObject objItemPanel = null;
            UiCommonSmallItemPanel aItemPanel = null;
            for (int i = 0; i < o_Reward.Length; i++)
            {
                objItemPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiRankAwark.transform);

                if(null == objItemPanel)
                {
                    break;
                }

                aItemPanel = objItemPanel.GetComponent<UiCommonSmallItemPanel>();

                if(null == aItemPanel)
                {
                    UiLogic.RemovePanel(objItemPanel);
                    break;
                }

				aItemPanel.SetData(o_Reward[i], 0);
                ltItemCommonPanel.Add(aItemPanel);
            }

            m_uiRankAwark.Reposition();
        }


        private void AddMoreItem()
        {
            if(null != EventGetMoreItem)
            {
                EventGetMoreItem(e_WorldBossType);
            }
        }

        private void OnClickToggle(GameObject go)
        {
            if(null != EventOnClickToggle)
            {
                EventOnClickToggle(go);
            }
        }

        /// <summary>
        /// 设置选择
        /// </summary>
        public void SetUpSelect()
        {
            // Turning the toggle on from code is not a click on the listener, so OnClickToggle is
            // called directly with a null GameObject to let the owner react.
            if(null != m_uiDamageRankToggle)
            {
                m_uiDamageRankToggle.Set(true);
            }

            OnClickToggle(null);
        }

        /// <summary>
        /// 根据参数设置自己排名UI
        /// </summary>
        private void SetUpSelfInfoParam()
        {
            //是否有排名数据
            bool bHasRankInfo = false; 

            WorldBossRankInfo aSelfWorldBossRankInfo = null;

            // The tab counts as having rank data when the matching list exists at all, even if it
            // is empty, and the self entry is read only in that case. Example: a union list that
            // is present, with no self union rank, shows the "self has no rank" object and hides
            // the self panel.
            switch (e_WorldBossType)
            {
                case E_WorldBossRankType.E_Player:
                    bHasRankInfo = null != aWorldBossHistoryInfo && null != aWorldBossHistoryInfo.LtWorldBossPlayerRank;

                    if(bHasRankInfo)
                    {
                        aSelfWorldBossRankInfo = aWorldBossHistoryInfo.WorldBossSelfRank;
                    }

                    break;
                case E_WorldBossRankType.E_Union:

                    bHasRankInfo = null != aWorldBossHistoryInfo && null != aWorldBossHistoryInfo.LtWorldBossUnionRank;

                    if (bHasRankInfo)
                    {
                        aSelfWorldBossRankInfo = aWorldBossHistoryInfo.WorldBossSelfUnionRank;
                    }

                    break;
                default:
                    break;
            }

            //比方说： 根本就没有前X名的数据
            CommonDesigner.SetObjectVisable(m_uiUnHasRankSwitch, !bHasRankInfo);


            bool bHasSelfRank = bHasRankInfo && null != aSelfWorldBossRankInfo;

            //自己没有排名
            CommonDesigner.SetObjectVisable(m_uiSelfUnHasRankSwitch, !bHasSelfRank);

            //自己有排名
            if (null != m_uiSelfRankPanel)
            {
                CommonDesigner.SetObjectVisable(m_uiSelfRankPanel.gameObject, bHasSelfRank);

                // The self panel is set up whenever the list exists, even with a null self entry,
                // while its visibility follows bHasSelfRank.
                if(bHasRankInfo)
                {
                    m_uiSelfRankPanel.UiLogic = UiLogic;
                    m_uiSelfRankPanel.Init();
                    m_uiSelfRankPanel.SetUp(aSelfWorldBossRankInfo, 0);
                }
            }
        }

        /// <summary>
        /// SetUp的时候和显示完成之后调用
        /// </summary>
        public void RefreshListControl(bool bResetPosition = false, WorldBossHistoryInfo aInfo = null)
        {
            // Example: a model set up with null history stays empty until it is called with aInfo.
            // After that, later aInfo arguments are ignored until Release clears the history.
            if(null == aWorldBossHistoryInfo)
            {
                aWorldBossHistoryInfo = aInfo;
            }

            //如果还是NULL的话就不生成了
            if(null == aWorldBossHistoryInfo)
            {
                return;
            }

            if(null != m_uiDamageListControl)
            {
                m_uiDamageListControl.EventSetupObj = SetUpObj;
                int nShowCount = 0;

                switch (e_WorldBossType)
                {
                    case E_WorldBossRankType.E_Player:
                        if(null != aWorldBossHistoryInfo.LtWorldBossPlayerRank)
                        {
                            nShowCount = aWorldBossHistoryInfo.LtWorldBossPlayerRank.Count;
                        }
                        break;
                    case E_WorldBossRankType.E_Union:

                        if (null != aWorldBossHistoryInfo.LtWorldBossUnionRank)
                        {
                            nShowCount = aWorldBossHistoryInfo.LtWorldBossUnionRank.Count;
                        }

                        break;
                    default:
                        break;
                }

                // The row count is the Count of the list matching the tab's type, or 0 when that
                // list or the type is missing.
                m_uiDamageListControl.RefreshCellCount(nShowCount, bFirstRefreshListControl, bFirstRefreshListControl);

                bFirstRefreshListControl = false;
            }

            SetUpSelfInfoParam();
        }

        /// <summary>
        /// 获得WorldBossRankInfo 
        /// </summary>
        /// <returns></returns>
        private WorldBossRankInfo GetWorldBossRankInfo(int nIndex)
        {
            // Returns null for an index outside 0..Count-1, a missing list or history, or an
            // unknown type; such a row is then set up with null.
            if(null != aWorldBossHistoryInfo)
            {
                List<WorldBossRankInfo> ltRankInfo = null;

                switch (e_WorldBossType)
                {
                    case E_WorldBossRankType.E_Player:
                        ltRankInfo = aWorldBossHistoryInfo.LtWorldBossPlayerRank;
                        break;
                    case E_WorldBossRankType.E_Union:
                        ltRankInfo = aWorldBossHistoryInfo.LtWorldBossUnionRank;
                        break;
                    default:
                        break;
                }

                if(null != ltRankInfo && ltRankInfo.Count > nIndex && nIndex >= 0)
                {
                    return ltRankInfo[nIndex];
                }
            }

            return null;
        }

        /// <summary>
        /// Reuses a cell waiting in the list's CellQueue, or else loads a new row prefab under the
        /// list. A loaded object without UiWorldBossRankPanel is removed and null is returned. The
        /// row gets the entry at nIndex, with nIndex as its second argument, and its local position
        /// is reset to zero.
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
                aWorldBossRankPanel = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossMain_listmodel.prefab", m_uiDamageListControl.transform);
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
            aWorldBossRankPanelLogic.SetUp(GetWorldBossRankInfo(nIndex),nIndex);

            aWorldBossRankPanelLogic.transform.localPosition = Vector3.zero;

            return aWorldBossRankPanel;
        }

        /// <summary>
        /// 设置显示还是不显示
        /// </summary>
        /// <param name="bActive"></param>
        public void SetActive(bool bActive)
        {
            CommonDesigner.SetObjectVisable(m_objShowSwitch, bActive);
        }

        /// <summary>
        /// 清理数据
        /// </summary>
        public void Release()
        {
            // Resetting the first-refresh flag, the type and the history lets a later SetUp and
            // RefreshListControl run as on first use; the callbacks and UiLogic are kept.
            bFirstRefreshListControl = true;

            ToolsForUI.ClearPanelList(ref ltItemCommonPanel, UiLogic);

            if (null != m_uiDamageListControl)
            {
                m_uiDamageListControl.Release(UiLogic);
            }

            e_WorldBossType = default(E_WorldBossRankType);
            aWorldBossHistoryInfo = null;
        }
    }
}

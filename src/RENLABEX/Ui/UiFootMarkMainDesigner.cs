/*
 * Runs the footprint main window. Two tabs each rebuild the entry list from one of the logic's
 * footprint lists, and then an entry is selected so the info panel shows it. The list, info panel
 * and GS value are refreshed on logic events that Init subscribes to and Release unsubscribes
 * from. The fashion tab's red point is driven both by the red point system and by a scan run in
 * ShowFinished and on every bag update, so whichever writes last decides what it shows.
 * ShowFinished picks the tab that holds the footprint currently in use.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    public class UiFootMarkMainDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("足迹信息面板")]
        private UiFootMarkInfoPanel m_aUiFootMark;

        [SerializeField]
        [Tooltip("足迹Table")]
        private UITable m_uiTableAllFootMark;

        [SerializeField]
        [Tooltip("足迹ScrollView")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("升阶足迹按钮")]
        private UIToggle m_uiBtnUpgrade;

        [SerializeField]
        [Tooltip("时装足迹按钮")]
        private UIToggle m_uiBtnFashion;

        [SerializeField]
        [Tooltip("升阶坐骑按钮")]
        private UIToggle m_uiBtnUpgrate_HaveSpirit;

        [SerializeField]
        [Tooltip("时装坐骑按钮")]
        private UIToggle m_uiBtnFashion_HaveSpirit;

        [SerializeField]
        [Tooltip("时装坐骑按钮")]
        private UIToggle m_uiBtnSpiritMount_HaveSpirit;

        [SerializeField]
        [Tooltip("点table")]
        private UITable m_uiTablePoint;

        [SerializeField]
        [Tooltip("红点")]
        private UiCommonRedPointPanel m_uiFashionRedPoint;

        [SerializeField]
        [Tooltip("标签组")]
        private GameObject m_uiToggleRoot;


        public int m_nCountPage = 6;

        /// <summary>
        /// Panels created for the open tab, in the same order as m_ltFootMark. They are destroyed
        /// on each rebuild and in Release.
        /// </summary>
        private List<UiFootMarkListPanel> m_ltFootMarkBigItem;

        /// <summary>
        /// Refers to the logic's own list for the open tab, not a copy, because SetFootMarkBigItem
        /// assigns it directly.
        /// </summary>
        private List<CFootMarkInfo> m_ltFootMark = new List<CFootMarkInfo>();

        private UiFootMarkMainLogic m_aLogic;

        private List<UiMountMainItemPointPanel> m_ltMountMainPointPanel;

        private int nCurIndex = 0;

        /// <summary>
        /// Panel of the selected entry. Its toggle is switched back on after every click attempt.
        /// </summary>
        private UiFootMarkListPanel m_aUseFootMarkPanel;

        public override void Init()
        {
            base.Init();
      
            m_aLogic = this.UiLogic as UiFootMarkMainLogic;
            if (m_aLogic != null)
            {
                // Each subscription here needs a matching removal in Release.
                m_aLogic.EventHaveFootMarkChange += OnHaveFootMarkChange;
                m_aLogic.EventRefreshUseFootMark += OnRefreshUseFootMark;
                m_aLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += this.BagUpdate;
            }
            ToolsForUI.AddClickEvent(m_uiBtnUpgrade, OnClickUpgradeFootMark);
            ToolsForUI.AddClickEvent(m_uiBtnFashion, OnClickFashionFootMark);
            

            if (m_aUiFootMark != null)
            {
                m_aUiFootMark.UiLogic = this.UiLogic;
                m_aUiFootMark.Init();
            }
            if (m_aLogic.MoudlePlay != null)
            {
                // 红点部分
                m_aLogic.MoudlePlay.LogicRedPoint.RegistRedPointEvt((int)RedPointFunctionType.FUNCTION_BACKPACKS_FOOTMARK, RedPointStateChange);
            }
            if(m_uiFashionRedPoint != null)
            {
                // The red point starts off until the red point system or SetFashionRedPoint
                // reports a state.
                m_uiFashionRedPoint.RedPointStateChange(false);
            }
        }
        public override void Release()
        {
            if (m_aLogic != null)
            {
                m_aLogic.EventHaveFootMarkChange -= OnHaveFootMarkChange;
                m_aLogic.EventRefreshUseFootMark -= OnRefreshUseFootMark;
                m_aLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= this.BagUpdate;
                // 红点部分
                if (m_aLogic.MoudlePlay != null)
                {
                    m_aLogic.MoudlePlay.LogicRedPoint.UnRegistRedPointEvt((int)RedPointFunctionType.FUNCTION_BACKPACKS_FOOTMARK, RedPointStateChange);
                }
            }
            if (m_aUiFootMark != null)
            {
                m_aUiFootMark.Release();
            }
            RemoveFootMarkList();
            if (m_ltFootMark != null && m_ltFootMark.Count > 0)
            {
                // The list is replaced rather than cleared, because m_ltFootMark refers to a list
                // owned by the logic and Clear would empty that list.
                m_ltFootMark = new List<CFootMarkInfo>();
            }

            nCurIndex = 0;

            m_aUseFootMarkPanel = null;

            base.Release();
        }

        /// <summary>
        ///FootMarkType 类型：1和2，1代表可升阶足迹，2代表时装类足迹
        /// </summary>
        public override void ShowFinished()
        {
            // Order matters: SetDefaultFootMark builds the entries and selects one, and only then
            // are the red point and GS value shown.
            base.ShowFinished();
            SetDefaultFootMark();
            SetFashionRedPoint();
             ShowGs();
        }

        private void BagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            SetFashionRedPoint();
        }

        /// <summary>
        /// Opens the fashion tab only when the current footprint has a record whose type is not 1.
        /// A type 1 record, or no record, opens the upgrade tab. The handlers are called directly
        /// with null because they do not read their argument.
        /// </summary>
        public void SetDefaultFootMark()
        {
            if(m_aLogic != null)
            {
                FootMarkData _footMarkData = null;
                AData<FootMarkData>.Dict.TryGetValue(m_aLogic.MoudlePlay.LogicFootMark.aFootMarkSystemInfo.CurFootMark, out _footMarkData);
                if(_footMarkData != null)
                {
                    if(_footMarkData.footMarkType == 1)
                    {
                        if(m_uiBtnUpgrade.transform.GetComponent<UIToggle>() != null)
                        {
                            m_uiBtnUpgrade.transform.GetComponent<UIToggle>().value = true;
                        }
                        OnClickUpgradeFootMark(null);
                    }
                    else
                    {
                        if(m_uiBtnFashion.transform.GetComponent<UIToggle>() != null)
                        {
                            m_uiBtnFashion.transform.GetComponent<UIToggle>().value = true;
                        }
                        OnClickFashionFootMark(null);
                    }
                }
                else
                {
                    if(m_uiBtnUpgrade.transform.GetComponent<UIToggle>() != null)
                    {
                        m_uiBtnUpgrade.transform.GetComponent<UIToggle>().value = true;
                    }
                    OnClickUpgradeFootMark(null);
                }
            }
        }
        /// <summary>
        /// If the logic's fashion list is null, nothing is rebuilt and the tab's toggle is not set.
        /// </summary>
        private void OnClickFashionFootMark(GameObject go)
        {
            if (m_aLogic.ltFashionFootMark != null)
            {
                SetFootMarkBigItem(m_aLogic.ltFashionFootMark);
                if (m_uiBtnFashion != null)
                {
                    m_uiBtnFashion.value = (true);
                }
            }
        }

        private void OnClickUpgradeFootMark(GameObject go)
        {
            if (m_aLogic.ltUpgradeFootMark != null)
            {
                SetFootMarkBigItem(m_aLogic.ltUpgradeFootMark);
                if (m_uiBtnUpgrade != null)
                {
                    m_uiBtnUpgrade.value = (true);
                }
                
            }
        }

        /// <summary>
        /// Destroys the old panels and creates one from the prefab per entry, calling Init before
        /// Setup. Objects without a UiFootMarkListPanel are destroyed. The table is laid out and
        /// scrolled to the start. The entry whose id equals CurFootMark is then selected, falling
        /// back to the first entry; for example, with ids 101, 102, 103 and CurFootMark 102 the
        /// second panel is selected, and with 999 the first one is.
        /// </summary>
        private void SetFootMarkBigItem(List<CFootMarkInfo> ltFootMarkInfo)
        {
            if (m_uiTableAllFootMark == null)
            {
                return;
            }
            if (ltFootMarkInfo != null)
            {
                m_ltFootMark = ltFootMarkInfo;

                int _iFootMarkCount = ltFootMarkInfo.Count;
                RemoveFootMarkList();
                UiFootMarkListPanel _iBigItem = null;
                if (m_ltFootMarkBigItem == null)
                {
                    m_ltFootMarkBigItem = new List<UiFootMarkListPanel>();
                }

                for (int i = 0; i < _iFootMarkCount; i++)
                {
                    GameObject _objDgt = m_aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Main_ItemModel.prefab",m_uiTableAllFootMark.transform);
                    if (_objDgt != null)
                    {
                        _objDgt.transform.localPosition = Vector3.zero;

                        _iBigItem = _objDgt.GetComponent<UiFootMarkListPanel>();
                        if (_iBigItem != null)
                        {
                            _iBigItem.UiLogic = this.UiLogic;
                            _iBigItem.Init();
                            _iBigItem.Setup(ltFootMarkInfo[i], OnClickFootMark);
                            m_ltFootMarkBigItem.Add(_iBigItem);
                        }
                        else
                        {
                            Object.Destroy(_objDgt);
                        }
                    }
                }

                m_uiTableAllFootMark.Reposition();
                if (m_uiScrollView != null)
                {
                    m_uiScrollView.ResetPosition();
                }

                if (m_ltFootMark.Count > 0)
                {

                    CFootMarkInfo _iUseFootMarkInfo = null;

                    for (int i = 0; i < m_ltFootMark.Count; i++)
                    {
                        // The loop does not break, so if ids repeat, the last match wins.
                        if (m_aLogic.FootMarkSystemInfo != null && m_ltFootMark[i].FootMarkId == m_aLogic.FootMarkSystemInfo.CurFootMark)
                        {
                            _iUseFootMarkInfo = m_ltFootMark[i];
                        }
                    }
                    if (_iUseFootMarkInfo == null)
                    {
                        _iUseFootMarkInfo = m_ltFootMark[0];
                    }


                    if (_iUseFootMarkInfo != null && m_ltFootMarkBigItem != null)
                    {
                        for (int i = 0; i < m_ltFootMarkBigItem.Count; i++)
                        {
                            if (m_ltFootMarkBigItem[i].FootMark.FootMarkId == _iUseFootMarkInfo.FootMarkId)
                            {
                                m_aUseFootMarkPanel = m_ltFootMarkBigItem[i];
                                if (m_aUseFootMarkPanel != null)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // The selection goes through the normal click path, so IsCanClick can refuse a
                    // locked type 2 entry and show its notice.
                    OnClickFootMark(_iUseFootMarkInfo, m_aUseFootMarkPanel);
                }
            }
        }

        private void ShowGs()
        {
            if(m_aUiFootMark != null)
            {
                int _nGs = m_aLogic.GetGSValue();
                m_aUiFootMark.RefreshGsValue(_nGs);
            }
        }


        private void RemoveFootMarkList()
        {
            if (m_aLogic != null)
            {
                if (m_ltMountMainPointPanel != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltMountMainPointPanel, m_aLogic);
                }
                if (m_ltFootMarkBigItem != null)
                {
                    ToolsForUI.ClearPanelList(ref m_ltFootMarkBigItem, m_aLogic);
                }
            }
        }

        /// <summary>
        /// 刷新使用中
        /// </summary>
        private void OnRefreshUseFootMark()
        {
            if (m_aUiFootMark != null)
            {
                m_aUiFootMark.Refresh();
            }

            if (m_aUiFootMark != null && m_ltFootMark.Count > 0)
            {
                if (m_ltFootMarkBigItem != null)
                {
                    for (int i = 0; i < m_ltFootMarkBigItem.Count; i++)
                    {
                        if (m_ltFootMarkBigItem[i] != null)
                        {
                            m_ltFootMarkBigItem[i].RefreshStatus();
                        }
                    }
                }

            }
            ShowGs();

        }

        private void OnHaveFootMarkChange()
        {
            OnRefreshUseFootMark();
        }

        /// <summary>
        /// A rejected click leaves the earlier selection in place and turns its toggle back on,
        /// since IsCanClick cleared the toggle of the clicked panel. A null panel does nothing.
        /// </summary>
        private void OnClickFootMark(CFootMarkInfo footMarkInfo, UiFootMarkListPanel aPanel)
        {
            if (aPanel != null)
            {
                if (aPanel.IsCanClick() == true)
                {
                    m_aUseFootMarkPanel = aPanel;
                    m_aUiFootMark.Setup(footMarkInfo);
                }
                
                if (m_aUseFootMarkPanel != null)
                {
                    m_aUseFootMarkPanel.SetToggleState(true);
                }
            }

        }

        private void RedPointStateChange(RedPointFunctionType aType,bool bState)
        {
            if (aType == RedPointFunctionType.FUNCTION_BACKPACKS_FOOTMARK)
            {
                if(m_uiFashionRedPoint != null)
                {
                    m_uiFashionRedPoint.RedPointStateChange(bState);
                }
            }
        }

        /// <summary>
        /// The fashion red point is on if any fashion footprint is still closed and its unlock item
        /// is held. The scan stops at the first such entry.
        /// </summary>
        private void SetFashionRedPoint()
        {
            if (m_aLogic.ltFashionFootMark != null)
            {
                bool bCanUnLock = false;
                for (int i = 0; i < m_aLogic.ltFashionFootMark.Count; i++)
                {
                    //判断时装足迹是否可解锁
                    int _nItemId = m_aLogic.ltFashionFootMark[i].FootMarkId;
                    bool _bHaveItem = m_aLogic.HaveUnLockItem(_nItemId);
                    if (_bHaveItem && m_aLogic.ltFashionFootMark[i].Open == false)
                    {
                        bCanUnLock = true;
                        break;
                    }
                }
                if(m_uiFashionRedPoint != null)
                {
                    m_uiFashionRedPoint.RedPointStateChange(bCanUnLock);
                }
            }
        }
    }
}

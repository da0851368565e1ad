/*
 * Drives the dragon team platform panel: a scrolling list control is bound to the logic object's
 * ShowDataList, builds or reuses item cells on demand, and asks for more data when dragged past
 * its end. Init hooks the list and the logic's list-refresh and red-point events, ShowFinished
 * then registers button handlers and picks the starting tab, and Release undoes the Init hooks and
 * frees the cells. Tab clicks, search and clear-search all end in ChangeShowType on the logic,
 * while the logic's list-refresh event is what resizes the list. A server reply either closes the
 * panel or redraws the list.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Panel designer whose logic object must be a UIDragonTeamPlatformLogic, because Init casts
    /// UiLogic to that type and most handlers use the result without a null check.
    /// </summary>
    [BomberUiPanelEditor]
    public class UIDragonTeamPlatformDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Header("关闭Btn")]
        //关闭按钮
        private GameObject m_CloseBtn = null;

        [SerializeField]
        [Header("清空列表")]
        //清空列表
        private GameObject m_ClearItemList = null;

        [SerializeField]
        [Header("平台Toggle")]
        private UIToggle m_PlatformToggle = null;

        [SerializeField]
        [Header("邀请Toggle")]
        private UIToggle m_InviteToggle = null;

        [SerializeField]
        [Header("好友Toggle")]
        private UIToggle m_FriendsToggle = null;

        [SerializeField]
        [Header("工会Toggle")]
        private UIToggle m_UnionToggle = null;

        [SerializeField]
        [Header("我要创建Btn")]
        //我要创建按钮
        private GameObject m_CreateBtn = null;

        [SerializeField]
        [Header("邀请红点提示")]
        //邀请红点提示
        private GameObject m_InvitePrompt = null;

        #region 新增修改
        [Header("新增修改")]
        [SerializeField]
        [Tooltip("平台列表挂点")]
        RENLABEXListControl m_aListControl = null;

        [SerializeField]
        [Tooltip("模糊查找")]
        UIInput m_uiFindText = null;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("帮助界面的按钮 ？")]
        GameObject m_uiBtnHelp = null;

        [SerializeField]
        [Tooltip("查找的按钮")]
        GameObject m_btnFindButton = null;

        [SerializeField]
        [Tooltip("清空查找信息的按钮")]
        GameObject m_btnClearFindButton = null;
        
        [Header("开关")]
        [SerializeField]
        [Tooltip("平台界面显示UI开关")]
        GameObject m_uiPlatformSwitch = null;

        [SerializeField]
        [Tooltip("邀请组队界面显示UI开关")]
        GameObject m_InviteQueueSwitch = null;

        [SerializeField]
        [Tooltip("没有寻龙团数据显示的Ui")]
        GameObject m_uiNoHasListParam = null;

        [SerializeField]
        [Tooltip("好友和工会按钮的开关")]
        GameObject m_uiFriendAndUnion = null;

        #endregion
        /// <summary>
        /// Set once in Init from UiLogic. If the cast fails it stays null, and every later call
        /// through it except those in UpdateRedPoint and Release would throw.
        /// </summary>
        UIDragonTeamPlatformLogic PlatformLogic = null;

        /// <summary>
        /// True only after a search the logic accepted. Init and the clear-search button reset it,
        /// and while it is set the platform tab asks for search results instead of the normal list.
        /// </summary>
        bool m_bDimFind = false;           //模糊查找

        #region
        /// <summary>
        /// Runs before ShowFinished. If the list control was not assigned in the inspector, the
        /// first one found among the children is used. The two event subscriptions made here are
        /// removed again in Release.
        /// </summary>
        public override void Init()
        {
            m_bDimFind = false;

            PlatformLogic = UiLogic as UIDragonTeamPlatformLogic;

            // Fallback lookup for a list control left unassigned in the inspector.
            if(m_aListControl == null)
            {
                m_aListControl = GetComponentInChildren<RENLABEXListControl>();
            }

            if (m_aListControl != null)
            {
                // Drag-to-load is turned on so that pulling the list past its end calls
                // OnGetMoreHandler, which asks the logic for the next batch.
                m_aListControl.CanDragToGetMore = true;
                m_aListControl.EventSetupObj = OnSetupCell;
                m_aListControl.EventGetMoreAction = OnGetMoreHandler;
            }

            if (PlatformLogic != null)
            {
                PlatformLogic.EventUpdateDragonGroupPlatFormShowList += UpdateListControl;
                PlatformLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt += UpdateRedPoint;
            }

            base.Init();
        }

        /// <summary>
        /// 更新红点
        /// </summary>
        private void UpdateRedPoint()
        {
            if (PlatformLogic != null)
            {
                CommonDesigner.SetObjectVisable(m_InvitePrompt,
                    PlatformLogic.MoudlePlay.DragonLogic.BDragonTeamRedPoint(EDragonTeamRedPointType.EDTRPT_TeamApplyer));
            }
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitUI();
        }

        public override void Release()
        {
            if (m_aListControl != null)
            {
                // OnReleasePanel runs for the cells handed back by the list, so each item panel is
                // released and its object is removed through the logic.
                m_aListControl.Release(OnReleasePanel);
            }

            if (PlatformLogic != null)
            {
                PlatformLogic.EventUpdateDragonGroupPlatFormShowList -= UpdateListControl;
                PlatformLogic.MoudlePlay.DragonLogic.RefreshRedPointPrompt -= UpdateRedPoint;
            }

            base.Release();
        }

        /// <summary>
        /// Registers button handlers, then selects the starting tab. The invite tab wins when the
        /// logic reports an invite role, otherwise the platform tab is used. The final
        /// OnShowItemList reads the toggle values, so it has to run after Set(true).
        /// </summary>
        void InitUI()
        {
            RegisterEvents();

            SetUpFindActive(!m_bDimFind);      //设置模糊查找显示

            UpdateRedPoint();

            if (PlatformLogic.BHasInviteRole())
            {
                if (m_InviteToggle != null)
                {
                    m_InviteToggle.Set(true);
                }                
            }
            else
            {
                if(m_PlatformToggle != null)
                {
                    m_PlatformToggle.Set(true);
                }
            }

            if (m_uiFindText != null)
            {
                m_uiFindText.value = string.Empty;
            }

            OnShowItemList(null);
        }

        /// <summary>
        /// Cell factory for the list control. It takes a pooled cell from CellQueue when there is
        /// one, and otherwise loads the item prefab under the list. A prefab without a
        /// UIDragonPlatformItemPanel is removed again and null is returned. nIndex indexes
        /// ShowDataList directly, so it must lie below the count last passed to RefreshCellCount.
        /// </summary>
        GameObject OnSetupCell(int nIndex)
        {
            GameObject aObj = null;

            if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
            {
                aObj = m_aListControl.CellQueue.Dequeue();
            }

            if (aObj == null)
            {
                aObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_GoldTeamWindow/GoldTeamMain_ListModel.prefab", m_aListControl.transform);
            }

            if (aObj != null)
            {
                var vPanel = aObj.GetComponent<UIDragonPlatformItemPanel>();

                if (vPanel == null)
                {
                    UiLogic.RemovePanel(aObj);

                    return null;
                }

                vPanel.UiLogic = UiLogic;
                vPanel.Init();

                vPanel.InitData(PlatformLogic.ShowDataList[nIndex]);
            }

            return aObj;
        }

        void OnGetMoreHandler()//往下滑加载数据
        {
            PlatformLogic.IncrementShowData();
        }

        /// <summary>
        /// Handler for the logic's list-refresh event. A null ShowDataList counts as empty: the
        /// count of 0 empties the list and shows the no-data UI.
        /// </summary>
        void UpdateListControl(bool bRefresh)
        {
            int nCount = PlatformLogic.ShowDataList == null ? 0 : PlatformLogic.ShowDataList.Count;

            UpdateListControl(nCount, bRefresh);//刷新列表
        }

        void UpdateListControl(int nCellCount, bool bRefresh = true)
        {
            if (m_aListControl != null)
            {
                // The cell count is reset before Refresh so that OnSetupCell is only asked for
                // indexes within the new count.
                m_aListControl.RefreshCellCount(nCellCount, true, true);
                m_aListControl.Refresh(bRefresh);
            }

            // Example: a ShowDataList of 3 entries gives 3 cells and hides this UI, while an empty
            // or null list shows it.
            CommonDesigner.SetObjectVisable(m_uiNoHasListParam, nCellCount == 0);    //没有数据显示的UI
        }

        void OnReleasePlatformItem(UIDragonPlatformItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }
        #endregion

        #region 界面事件
        /// <summary>
        /// Called from InitUI on each ShowFinished. The platform and invite toggles get
        /// startsActive cleared so that only the tab chosen in InitUI is on.
        /// </summary>
        void RegisterEvents()
        {
            m_CloseBtn.AddClickEvent(OnClickClose);

            m_ClearItemList.AddClickEvent(OnClearItemList);

            //接收服务器回复刷新界面
            PlatformLogic.RefreshResponseResult += CloseDesigner;
            if (m_PlatformToggle != null)
            {
                m_PlatformToggle.startsActive = false;
                m_PlatformToggle.gameObject.AddClickEvent(OnShowItemList);
            }

            if (m_InviteToggle != null)
            {
                m_InviteToggle.startsActive = false;
                m_InviteToggle.gameObject.AddClickEvent(OnShowItemList);
            }

            if (m_FriendsToggle != null)
            {
                m_FriendsToggle.gameObject.AddClickEvent(OnShowItemList);
            }

            if (m_UnionToggle != null)
            {
                m_UnionToggle.gameObject.AddClickEvent(OnShowItemList);
            }

            m_CreateBtn.AddClickEvent(OnCreateTeam);

            m_uiBtnHelp.AddClickEvent(OnClickHelp);        //帮助界面按钮

            m_btnFindButton.AddClickEvent(OnClickFindButton);

            m_btnClearFindButton.AddClickEvent(OnClickClearFindButton);
        }

        /// <summary>
        /// 清除查找按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickClearFindButton(GameObject go)
        {
            // Leaving search mode clears the flag, the input field and the logic's search state,
            // then rebuilds the list for whichever tab is active.
            m_bDimFind = false;

            if (m_uiFindText != null)
            {
                m_uiFindText.value = string.Empty;
            }

            PlatformLogic.ClearPlatFormFind(true);

            SetUpFindActive(true);

            OnShowItemList(null);
        }

        /// <summary>
        /// 查找按钮
        /// </summary>
        /// <param name="go"></param>
        void OnClickFindButton(GameObject go)
        {
            // An empty or missing search field never reaches the logic and shows a notice instead.
            // When SetPlatformFindText rejects the text, nothing changes.
            if (m_uiFindText != null && !string.IsNullOrEmpty(m_uiFindText.value))
            {
                if (PlatformLogic.SetPlatformFindText(m_uiFindText.value))
                {
                    m_bDimFind = true;

                    // ClearPlatFormFind(false) runs between the two SetPlatformFindText calls, so
                    // the keyword is set last, just before ChangeShowType switches to search
                    // results.
                    PlatformLogic.ClearPlatFormFind(false);
                    PlatformLogic.SetPlatformFindText(m_uiFindText.value);//请求数据时需要用到查找的关键字

                    PlatformLogic.ChangeShowType(EShowType.EShowType_TSearch);

                    SetUpFindActive(false);
                }
               
            }
            else
            {
                PlatformLogic.MoudlePlay.ShowNotice(90095265,0);
            }
            
        }

        /// <summary>
        /// bFind true means no search is active, so the clear-search button is hidden. Example:
        /// after a successful search InitUI passes !true = false and the button shows. The
        /// friend/union group is hidden in every case.
        /// </summary>
        void SetUpFindActive(bool bFind)
        {
            CommonDesigner.SetObjectVisable(m_btnClearFindButton, !bFind);
            CommonDesigner.SetObjectVisable(m_uiFriendAndUnion, false);
        }
        void OnClickHelp(GameObject go)
        {
            PlatformLogic.OpenHelpScene();
        }

        void CancleEvents()
        {
            PlatformLogic.RefreshResponseResult -= CloseDesigner;
        }

        /// <summary>
        /// Handler for the logic's server-reply event and for the close button. Success closes the
        /// panel; failure rebuilds the list from the current ShowDataList and passes false to
        /// Refresh.
        /// </summary>
        void CloseDesigner(bool bSuccess)
        {
            if (bSuccess)
            {
                PlatformLogic.Close();
            }
            else
            {
                UpdateListControl(false);
            }
        }

        void OnReleasePanel(GameObject aObj)
        {
            var vPanel = aObj.GetComponent<UIDragonPlatformItemPanel>();

            if (vPanel != null)
            {
                vPanel.Release();
            }

            PlatformLogic.RemovePanel(aObj);
        }

        void OnClickClose(GameObject vObj)
        {
            CloseDesigner(true);
        }

        /// <summary>
        /// Clears the invite list in the logic, then rebuilds the list from the current
        /// ShowDataList.
        /// </summary>
        void OnClearItemList(GameObject vObj)
        {
            PlatformLogic.ClearInviteList();

            UpdateListControl(true);
        }

        /// <summary>
        /// 显示平台或邀请列表
        /// </summary>
        /// <param name="vObj"></param>
        void OnShowItemList(GameObject vObj)
        {
            EShowType eShowType = EShowType.EShowType_Display;

            var isFriendShow = false; //false官方 true 朋友
            var isUnionShow = true;   //true 官方  false 工会

            if (m_PlatformToggle != null && m_PlatformToggle.value)
            {
                SetUpFindActive(!m_bDimFind);

                SetUpPlatformSwitch(true);

                if (m_bDimFind)
                {
                    eShowType = EShowType.EShowType_TSearch;
                }
                else if (isFriendShow && isUnionShow)
                {
                    eShowType = EShowType.EShowType_TCommon;
                }
                else if (isFriendShow)
                {
                    eShowType = EShowType.EShowType_TFriend;
                }
                else if (isUnionShow)
                {
                    eShowType = EShowType.EShowType_TUnion;
                }
            }
            else if (m_InviteToggle != null && m_InviteToggle.value)
            {
                CommonDesigner.SetObjectVisable(m_uiFriendAndUnion, false);

                SetUpPlatformSwitch(false);

                eShowType = EShowType.EShowType_YCommon;

                if (isFriendShow && isUnionShow)
                {
                    eShowType = EShowType.EShowType_YAll;
                }
                else if (isFriendShow)
                {
                    eShowType = EShowType.EShowType_YFriend;
                }
                else if (isUnionShow)
                {
                    eShowType = EShowType.EShowType_YUnion;
                }

                // Opening the invite tab hides its red-point prompt until the next red-point
                // refresh.
                CommonDesigner.SetObjectVisable(m_InvitePrompt, false);
            }

            PlatformLogic.ChangeShowType(eShowType);
        }
        
        void SetUpPlatformSwitch(bool bPlatformOpen)
        {
            CommonDesigner.SetObjectVisable(m_uiPlatformSwitch, false);
            CommonDesigner.SetObjectVisable(m_InviteQueueSwitch, false);
        }

        /// <summary>
        /// Team creation only goes ahead when the union team-up limit check passes. Otherwise the
        /// click does nothing here.
        /// </summary>
        void OnCreateTeam(GameObject vObj)
        {
            if (!PlatformLogic.MoudlePlay.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.TeamUpLimit))
            {
                return;
            }

            PlatformLogic.CreateDragonTeam();
        }
        #endregion
    }
}

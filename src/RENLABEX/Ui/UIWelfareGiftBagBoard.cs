/*
 * Shows a welfare gift-bag board whose contents depend on the type passed to Init: 等级礼包 (level),
 * 在线礼包 (online) or 副本礼包 (instance) gift bags. Init subscribes to the gift-bag award success event,
 * gives the list control this board's scroll view, stores the type and calls UpdateList.
 * UpdateList fills the description, title and title icon, fetches the matching gift-bag list from
 * the logic, and passes its count to SetGiftBagAwardPanel. The list control then builds each cell
 * through SetupObjs. Every successful award rebuilds the list, and Release unsubscribes, stops the
 * timers and releases the cells through ReleaseGiftbagItemsList.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 礼包界面
    /// </summary>
    public class UIWelfareGiftBagBoard : UiWelfareBoardBase
    {
        [SerializeField]
        [Tooltip("一行描述")]
        private UILabel m_uiDescLabel;

        [SerializeField]
        [Tooltip("XX奖励")]
        private UILabel m_uiTitleName;

        [SerializeField]
        [Tooltip("XX奖励图片")]
        private RenlabexUISprite m_uiTitleBg;

        [SerializeField]
        [Tooltip("礼包ScrollView ")]
        private UIScrollView m_uiScrollView;

        [SerializeField]
        [Tooltip("签到 ListControl")]
        public RENLABEXListControl m_aListControl;

        private List<UiWelfareGiftbagListPanel> m_ltGiftbagItemList;
        private List<RENLABEX.Game.GiftBagInfo> m_aGiftBagItems;
        private E_WelfareEnmu curType;

        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);

            // Removing before adding keeps a single subscription if Init runs again on the same
            // board.
            m_iLogic.MoudlePlay.LogicWelfare.EventGetGiftBagAwardSuccess -= ReceiveWelfSuccess;
            m_iLogic.MoudlePlay.LogicWelfare.EventGetGiftBagAwardSuccess += ReceiveWelfSuccess;
            if (m_aListControl != null)
            {
                // The list control scrolls through this board's scroll view, so it is assigned
                // before UpdateList refreshes the cells.
                m_aListControl.m_uiScrollView = m_uiScrollView;
            }

            // UpdateList chooses its branch by curType, and ReceiveWelfSuccess reuses the stored
            // value later.
            curType = type;

            UpdateList();
            
        }


		private void UpdateList()
		{
            // Empties the list from the previous call before a new one is fetched; on the first
            // call it is still null.
            if (m_aGiftBagItems != null)
            {
                m_aGiftBagItems.Clear();
            }

            // Only these three types fetch a list; for any other type the cleared list from the
            // previous call stays in place.
            if (curType == E_WelfareEnmu.等级礼包)
            {
                if (m_uiDescLabel != null)
                {
                    // The level text takes two arguments: role level first, then peak level.
                    m_uiDescLabel.text = CTools.GetTextByStrID(90100044, m_iLogic.MoudlePlay.RoleInfo.RoleLevel,
                        m_iLogic.MoudlePlay.RoleInfo.RolePeakLevel);
                }


                m_aGiftBagItems = m_iLogic.GetLevelGiftBagInfos();
                // The level and online lists are sorted with the logic's comparer; the instance
                // list keeps the order the logic returns.
                m_aGiftBagItems.Sort(m_iLogic.GiftBagSortCmp);

                if (m_uiTitleName != null)
                {
                    m_uiTitleName.text = string.Empty;
                }

                if (m_uiTitleBg != null)
                {
                    SetIcon(m_uiTitleBg, 91202931);
                }
            }
            else if (curType == E_WelfareEnmu.在线礼包)
            {
                // Starts a repeating timer owned by this board that calls UpdataTime, so the
                // online time in the description keeps changing; Release stops it through
                // StopAllSelf(this).
                TimeCallBack.BeginForNormalCallBack(this, 1, UpdataTime, TimeCallBack.E_Style.E_Style_Repeat);

                if (m_uiDescLabel != null)
                {
                    m_uiDescLabel.text = CTools.GetTextByStrID(90100045, CTools.Get00_00TimeFormat(m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime()));
                }

                m_aGiftBagItems = m_iLogic.GetOnlineGiftBagInfos();
                m_aGiftBagItems.Sort(m_iLogic.GiftBagSortCmp);

                if (m_uiTitleName != null)
                {
                    m_uiTitleName.text = string.Empty;
                }

                if (m_uiTitleBg != null)
                {
                    SetIcon(m_uiTitleBg, 91202930);
                }
            }
            else if (curType == E_WelfareEnmu.副本礼包)
            {
                if (m_uiDescLabel != null)
                {
                    m_uiDescLabel.text = CTools.GetTextByStrID(90094750);
                }

                m_aGiftBagItems =m_iLogic.GetInstanceGiftInfos();

                if (m_uiTitleName != null)
                {
                    m_uiTitleName.text = string.Empty;
                }

                if (m_uiTitleBg != null)
                {
                    SetIcon(m_uiTitleBg, 91202932);
                }

            }

            SetGiftBagAwardPanel(m_aGiftBagItems.Count);
 
		}

        /// <summary>
        /// Timer callback; iTarget is not read, and the description is rebuilt from the current
        /// online time.
        /// </summary>
        public void UpdataTime(object iTarget)
        {
            if (m_uiDescLabel != null)
            {
                m_uiDescLabel.text = CTools.GetTextByStrID(90100045, CTools.Get00_00TimeFormat(m_iLogic.MoudlePlay.LogicWelfare.WelfareState.OnlineTime()));
            }
        }

        public void SetGiftBagAwardPanel(int itemsCount)
		{
			if(m_aListControl != null)
			{
			    // The setup callback is set before the refresh calls so the list control builds
			    // its cells through SetupObjs.
			    m_aListControl.EventSetupObj = this.SetupObjs;
                m_aListControl.RefreshCellCount(itemsCount, true, true);
                m_aListControl.Refresh(true);
			}
		}

	    /// <summary>
	    /// Builds the cell for nindex: it takes a queued cell if one exists, otherwise it loads the
	    /// cell prefab under the list control, then binds m_aGiftBagItems[nindex]; nindex must be
	    /// below the count given to RefreshCellCount.
	    /// </summary>
	    private GameObject SetupObjs(int nindex)
	    {
	        GameObject obj = null;
	        if (m_aListControl != null && m_aListControl.CellQueue.Count > 0)
	        {
	            obj = m_aListControl.CellQueue.Dequeue();
	        }
	        if (obj == null)
	        {
	            obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareMainWindow_giftbaglistModel.prefab", m_aListControl.transform);
	        }
	        if (obj != null)
	        {
	            UiWelfareGiftbagListPanel temp = obj.GetComponent<UiWelfareGiftbagListPanel>();
	            // A cell without the panel component is removed and null goes back to the list
	            // control.
	            if (temp == null)
	            {
	                UiLogic.RemovePanel(obj);
	                return null;
	            }
                // The logic is assigned before the cell's Init and SetupItemInfo run.
                temp.UiLogic = m_iLogic;
	            temp.Init();
	            temp.SetupItemInfo(m_aGiftBagItems[nindex]);
	        }

	        return obj;
	    }

        /// <summary>
        /// Per-cell release callback: it releases the panel component when present, then removes
        /// the object through the logic.
        /// </summary>
        private void ReleaseGiftbagItemsList(GameObject aObj)
        {
            UiWelfareGiftbagListPanel welfPanel = aObj.GetComponent<UiWelfareGiftbagListPanel>();
            if (welfPanel != null)
            {
                welfPanel.Release();
            }
            m_iLogic.RemovePanel(aObj);
        }

        public override void Release()
        {
            // After unsubscribing, award events no longer rebuild a released board.
            m_iLogic.MoudlePlay.LogicWelfare.EventGetGiftBagAwardSuccess -= ReceiveWelfSuccess;

            TimeCallBack.StopAllSelf(this);
            if (m_aListControl != null)
            {
                m_aListControl.Release(ReleaseGiftbagItemsList);
            }
        }
        /// <summary>
        /// The award id is ignored, and any successful award refetches and redraws the whole list.
        /// </summary>
        private void ReceiveWelfSuccess(int id)
        {
            UpdateList();
        }
    }
}

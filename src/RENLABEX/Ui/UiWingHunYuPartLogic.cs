/*
 * Drives the soul-feather part window for the UiWingLogic that opens it. It reads the shown soul
 * feather and the selected part from that logic's FunctionModel. While the window is open it
 * subscribes to the activate and part-level-up events of CGameMaster's LogicWing. It passes on
 * only the events whose id matches the shown soul feather, as parameterless UI events. Clicks on
 * part items and next or previous buttons are handed back to WingLogic, and the views are then
 * refreshed. Open(UiWingLogic) is the entry point, so WingLogic is set before Open runs and is
 * cleared again in Close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiWingHunYuPartLogic : BomberUiLogicBase
    {
        #region UI命令

        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_HunYuWindow.prefab";        

        public UiWingLogic WingLogic { get; private set; }

        /// <summary>
        /// Yields null whenever WingLogic or its FunctionModel is missing, which is the case before
        /// Open(UiWingLogic) and after Close.
        /// </summary>
        public CSoulFeatherInfo SoulFeatherInfo { get { return WingLogic != null && WingLogic.FunctionModel != null ? WingLogic.FunctionModel.SoulFeatherModel.aSoulFeatherInfo : null; } }

        /// <summary>
        /// Views subscribe to these four actions; the methods below raise each one only when it has
        /// a subscriber.
        /// </summary>
        public System.Action EventRefreshUi;

        public System.Action EventRefreshPartSelect;

        public System.Action EventRefreshActive;

        public System.Action EventRefreshPartLevelUp;

        public int GetSelectPartId()
        {
            // The slot id is returned only while the current function selection is SoulFeatherPart
            // and a part info exists; in every other case the result is -1.
            if(WingLogic != null && WingLogic.FunctionModel != null && WingLogic.FunctionModel.CurFunctionSelect == UiWingLogic.WingFunctionModel.E_WingFunctionSelect.SoulFeatherPart)
            {
                if (WingLogic.FunctionModel.SoulFeatherPartModel != null && WingLogic.FunctionModel.SoulFeatherPartModel.aPartInfo != null)
                {
                    return WingLogic.FunctionModel.SoulFeatherPartModel.aPartInfo.nSoulFeatherSlotId;
                }
            }
            return -1;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);

            // Every handler added here is removed in Close. Open(UiWingLogic) closes a showing
            // window first, so reopening does not stack a second subscription.
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherActive += OnRefreshActive;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherPartLevelUp += OnRefreshPartLevelUp;

            base.Open();
        }

        public override void Close()
        {
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherActive -= OnRefreshActive;
            CGameMaster.Instance.MoudlePlay.LogicWing.EventSoulFeatherPartLevelUp -= OnRefreshPartLevelUp;

            // Once WingLogic is cleared, SoulFeatherInfo is null and GetSelectPartId returns -1
            // after the window closes.
            this.WingLogic = null;
            base.Close();
        }

        /// <summary>
        /// 战翼模块调用，打开界面
        /// </summary>
        /// <param name="wingLogic"></param>
        public void Open(UiWingLogic wingLogic)
        {
            // Close runs before the new logic is assigned, because Close resets WingLogic to null
            // and would wipe an earlier assignment.
            if(IsShowing)
            {
                Close();
            }
            this.WingLogic = wingLogic;
            Open();
        }

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void RefreshUi()
        {
            if(EventRefreshUi != null)
            {
                EventRefreshUi();
            }
        }

        /// <summary>
        /// 刷新Part选择
        /// </summary>
        public void RefreshPartSelect()
        {
            if (EventRefreshPartSelect != null)
            {
                EventRefreshPartSelect();
            }
        }

        /// <summary>
        /// 刷新魂玉部位升级
        /// </summary>
        /// <param name="nSouFeatherId"></param>
        public void OnRefreshPartLevelUp(int nSouFeatherId)
        {
            // Events for other soul feathers are ignored. For example, a level-up for id 5 while
            // id 3 is shown raises nothing.
            if (SoulFeatherInfo != null && nSouFeatherId == SoulFeatherInfo.nSoulFeatherId)
            {
                if (EventRefreshPartLevelUp != null)
                {
                    EventRefreshPartLevelUp();
                }
            }
        }

        /// <summary>
        /// 刷新激活
        /// </summary>
        /// <param name="nSouFeatherId"></param>
        public void OnRefreshActive(int nSouFeatherId)
        {
            if (SoulFeatherInfo != null && nSouFeatherId == SoulFeatherInfo.nSoulFeatherId)
            {
                if (EventRefreshActive != null)
                {
                    EventRefreshActive();
                }
            }
        }

        /// <summary>
        /// 获取下一个或者上一个的魂玉info对应的索引值，没有返回-1
        /// </summary>
        /// <returns></returns>
        public int GetNextInfoIndex(bool bIsNext)
        {
            // The method finds the shown soul feather by id in LogicWing's list and returns the
            // neighbouring index. It expects SoulFeatherInfo to be non-null while the list is
            // non-null. Example: with 4 entries and the match at index 3, next gives -1 because 4
            // is not below 4, and previous gives 2.
            List<CSoulFeatherInfo> ltInfos = CGameMaster.Instance.MoudlePlay.LogicWing.LtSoulFeatherInfos;
            if (ltInfos != null)
            {                
                int nCount = ltInfos.Count;
                for(int i = 0; i < ltInfos.Count; i++)
                {
                    if(ltInfos[i].nSoulFeatherId == SoulFeatherInfo.nSoulFeatherId)
                    {
                        if(bIsNext)
                        {                            
                            if (i + 1 < nCount)
                            {
                                return i+1;
                            }
                        }
                        else
                        {
                            if (i - 1 >= 0)
                            {
                                return i-1;
                            }
                        }
                        // The search stops at the first id match. When that match has no neighbour
                        // in the requested direction, the result is -1 even if the id appears
                        // again later in the list.
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// 点击parItem框
        /// </summary>
        /// <param name="aPartInfo"></param>
        public void OnClickPartItem(CSoulFeatherPartInfo aPartInfo)
        {
            // WingLogic records the selection, and only then are the views told to redraw their
            // part highlight.
            WingLogic.SelectPartItem(aPartInfo);
            RefreshPartSelect();
        }

        /// <summary>
        /// 点击下一个或者上一个按钮
        /// </summary>
        /// <param name="bIsNext"></param>
        public void OnClickNext(bool bIsNext)
        {
            // The index refers to LogicWing.LtSoulFeatherInfos and is passed to
            // WingLogic.SelectOne. At either end of the list the click does nothing.
            int nIndex = GetNextInfoIndex(bIsNext);
            if (nIndex >= 0)
            {
                WingLogic.SelectOne(nIndex);
                RefreshUi();               
            }
        }

        /// <summary>
        /// 点击激活动画播放完
        /// </summary>
        public void OnActiveAniPlayFinished()
        {
            // Model refresh after activation is left to WingLogic and runs only once the
            // activation animation has finished.
            WingLogic.OnSoulFeatherActiveRefreshModel();
        }
        #endregion
    }
}

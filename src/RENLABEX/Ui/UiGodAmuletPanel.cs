/*
 * Runs the god-amulet welfare board: a recycled scrolling list of amulet tasks, a row of icons lit
 * up to the current progress, and a reward box that becomes claimable at progress six. Init
 * subscribes to the welfare logic's amulet-update and box-result events, and both redraw the whole
 * board from the shared mGodAmuletInfo. Release unsubscribes them. Clicking the box sends the
 * claim request when claimable and otherwise opens the box item's tooltip.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using LiteNet;
using message;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiGodAmuletPanel : UiWelfareBoardBase
    {
        [SerializeField]
        [Header("重置倒计时")]
        private UILabel m_uiTimeL;
        [SerializeField]
        [Header("无限列表")]
        private RENLABEXListControl controlList;
        [SerializeField]
        [Header("滚动条")]
        private UIScrollView scrollview;
        [SerializeField]
        [Header("神符宝箱")]
        private GameObject obj_Box;
        [SerializeField]
        [Header("神符宝箱红点")]
        private GameObject obj_RedPoint;
        [SerializeField]
        [Header("神符宝箱特效")]
        private UiEffectLoadPanel obj_Effect;
        [SerializeField]
        [Header("神符数组")]
        private UiGodAmuletItemPanel[] objs_GodAmuletList;

        private float timeSpace = 1.0f;
        private bool isFinish = false;
        private DateTime aNow;
        private DateTime aEnd;
        private bool canGetReward;
        private ItemBaseData m_aItemData;

        private CMoudlePlay m_iMoudlePlay;
        private UiWelfareLogic mLogic;

        /// <summary>
        /// Reads the current shared state on every access, so mLogic must already be set by Init.
        /// </summary>
        public CGodAmuletInfo mGodAmuletInfo
        {
            get { return mLogic.MoudlePlay.LogicWelfare.WelfareState.mGodAmuletInfo; }
        }

        public override void Init(UiWelfareLogic iLogic, E_WelfareEnmu type)
        {
            base.Init(iLogic, type);
            mLogic = iLogic;
            if (mLogic == null)
            {
                return;
            }
            // Taken from the game master and used only to open the box item tooltip.
            m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
            mLogic.MoudlePlay.LogicWelfare.EventUpdateGodAmuletInfo += RefreshList;
            mLogic.MoudlePlay.LogicWelfare.EventRewardBoxResult += GetReward;

            if (obj_Box != null)
            {
                UIEventListener.Get(obj_Box).onClick = OnClickBox;
            }
            if (m_uiTimeL != null)
            {
                m_uiTimeL.text = CTools.GetTextByStrID(90175023);
            }

            RefreshList();
        }

        /// <summary>
        /// Puts the list's own panel 10 above the given depth so the scrolling cells draw over the
        /// board; for example, depth 20 gives 30.
        /// </summary>
        public void SetControlListPanelDepth(int _depth)
        {
            if (scrollview != null)
            {
                UIPanel panel = scrollview.GetComponent<UIPanel>();
                panel.depth = _depth + 10;
            }
        }

        private void RefreshList()
        {
            if (controlList == null)
            {
                return;
            }
            // OnAddItem builds cells on demand, so it must be assigned before the cell count is
            // refreshed.
            controlList.EventSetupObj = OnAddItem;
            // The list is resized to the task count; with zero tasks it is emptied.
            controlList.RefreshCellCount(mGodAmuletInfo.LtGodAmuletTaskInfos.Count, true, true);

            // Icon i is lit when i + 1 is at most Progress. With Progress 4, icons 0 to 3 light up
            // and the rest stay dark.
            for (int i = 0; i < objs_GodAmuletList.Length; i++)
            {
                if (i + 1 <= mGodAmuletInfo.Progress)
                {
                    objs_GodAmuletList[i].ChangeGodAmuletState(true);
                }
                else
                {
                    objs_GodAmuletList[i].ChangeGodAmuletState(false);
                }
            }

            // Progress of six or more makes the box claimable, which shows both the red dot and
            // the effect.
            canGetReward = mGodAmuletInfo.Progress >= 6;
            CTools.SetActive(obj_RedPoint, canGetReward);
            obj_Effect.SetActive(canGetReward);
            // Uses the dictionary indexer, so BoxItemId must exist in the item table or this
            // throws.
            m_aItemData = AData<ItemBaseData>.Dict[mGodAmuletInfo.BoxItemId];
        }

        /// <summary>
        /// Reuses a cell from the list's queue when one is available, otherwise instantiates the
        /// task prefab. The cell is bound to task _nIndex. An index past the task count, or a
        /// prefab without the task component, removes the object and returns null.
        /// </summary>
        private GameObject OnAddItem(int _nIndex)
        {
            GameObject aObj = null;

            if (controlList.CellQueue.Count > 0)
            {
                aObj = controlList.CellQueue.Dequeue();
            }

            if (aObj == null)
            {
                aObj = UiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_Welfare_WelfareMainWindow/WelfareWindow_BoxModel.prefab", controlList.transform);
            }

            if (aObj != null)
            {

                aObj.transform.localPosition = Vector3.zero;
                aObj.transform.localScale = Vector3.one;
                UiGodAmuletTaskItemPanel aCell = aObj.GetComponent<UiGodAmuletTaskItemPanel>();
                aCell.OnGoToClick = OnGoToClick;
                if (aCell == null)
                {
                    UiLogic.RemovePanel(aObj);
                    return null;
                }
                if (mGodAmuletInfo.LtGodAmuletTaskInfos.Count > _nIndex)
                {
                    aCell.Init(m_iLogic, mGodAmuletInfo.LtGodAmuletTaskInfos[_nIndex]);
                }
                else
                {
                    UiLogic.RemovePanel(aObj);
                    return null;
                }
            }
            return aObj;
        }

        private void OnClickBox(GameObject go)
        {
            if (canGetReward)
            {
                mLogic.MoudlePlay.LogicWelfare.Send_CGetRewardBoxMsg20021();
            }
            else
            {
                if (m_aItemData != null)
                {
                    m_iMoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(m_aItemData, m_iLogic);
                }
            }
        }

        /// <summary>
        /// Ignores the result flag and simply redraws the board.
        /// </summary>
        private void GetReward(bool result)
        {
            RefreshList();
        }

        /// <summary>
        /// Runs after a task's go-to button has opened its target UI, and closes the welfare
        /// window.
        /// </summary>
        private void OnGoToClick()
        {
            if (mLogic != null)
            {
                mLogic.Close();
            }
        }

        /// <summary>
        /// Unhooks both events, releases the effect, then hands every list cell to
        /// OnReleaseItemPanel.
        /// </summary>
        public override void Release()
        {
            if (mLogic != null)
            {
                mLogic.MoudlePlay.LogicWelfare.EventUpdateGodAmuletInfo -= RefreshList;
                mLogic.MoudlePlay.LogicWelfare.EventRewardBoxResult -= GetReward;
            }
            if (obj_Effect != null)
            {
                obj_Effect.Release();
            }
            controlList.Release(OnReleaseItemPanel);
            m_aItemData = null;
        }

        private void OnReleaseItemPanel(GameObject aObj)
        {
            UiGodAmuletTaskItemPanel aCell = aObj.GetComponent<UiGodAmuletTaskItemPanel>();
            if (aCell != null)
            {
                aCell.Release();
            }
            UiLogic.RemovePanel(aObj);
        }

        /// <summary>
        /// Adjusts the list depth before the base class handles the rest.
        /// </summary>
        public override void RefreshPanelDepth(int nDepth)
        {
            SetControlListPanelDepth(nDepth);
            base.RefreshPanelDepth(nDepth);
        }
    }
}

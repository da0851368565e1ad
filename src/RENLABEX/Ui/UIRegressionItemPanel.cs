
/*
 * One cell of a day-based reward list. SetData stores the cell's order and RegressionItemInfo,
 * fills the day label and the first reward item, then toggles the claimed, claimable and next-day
 * markers from info.state. Init subscribes RefreshBtnState to EventRefreshGetDayReward, so every
 * live cell receives each broadcast, but only the cell whose order equals the broadcast index
 * updates. A click forwards info.Day to the main logic's OnClickSelf. Init must run before
 * SetData, because SetData hands m_logic to the item panel.
 */
using UnityEngine;
//tolua.tolua_export
using UnityEngine.UI;
using RENLABEX.Game;
//tolua.tolua_end

namespace RENLABEX.Ui
{
    public class UIRegressionItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("第几天")]
        UILabel m_uiLabel;
        [SerializeField]
        [Tooltip("物品")]
        UiCommonSmallItemPanel m_ItemGood = null;

        [SerializeField]
        [Tooltip("点击自身")]
        GameObject m_uiGetBtn;

        [SerializeField]
        [Tooltip("已领取")]
        GameObject m_objGeted = null;

        [SerializeField]
        [Tooltip("可领取")]
        GameObject m_objCanGet = null;

        [SerializeField]
        [Tooltip("明日领取")]
        GameObject m_objLaterGet = null;

        UiRegressionMainLogic m_logic = null;
        /// <summary>
        /// A 1-based position set by SetData (the main designer passes nIndex + 1). RefreshBtnState
        /// compares event indexes against it.
        /// </summary>
        int order;
        RegressionItemInfo info;
        public override void Init()
        {
            m_logic = UiLogic as UiRegressionMainLogic;
            // Removing the handler first keeps exactly one subscription when Init runs again on a
            // recycled cell, since the main designer calls Init every time it sets up a dequeued
            // object.
            m_logic.MoudlePlay.LogicPopularize.EventRefreshGetDayReward -= RefreshBtnState;
            m_logic.MoudlePlay.LogicPopularize.EventRefreshGetDayReward += RefreshBtnState;

            ToolsForUI.AddClickEvent(m_uiGetBtn, OnClickSelf);

            base.Init();
        }

        public override void Release()
        {
            m_logic.MoudlePlay.LogicPopularize.EventRefreshGetDayReward -= RefreshBtnState;
            info = null;
            base.Release();
        }

        public void SetData(int _order, RegressionItemInfo _info)
        {
            order = _order;
            info = _info;
            // An info with no items still replaces order and info, but skips every display update,
            // including the markers.
            if (null != info && info.items.Count > 0)
            {
                if (null != m_uiLabel)
                {
                    m_uiLabel.text = CTools.GetTextByStrID(90201200, info.Day);
                }
                if (m_ItemGood != null)
                {
                    m_ItemGood.UiLogic = m_logic;
                    m_ItemGood.Init();
                    // Only the first entry of info.items is displayed; any further entries are
                    // ignored.
                    m_ItemGood.SetData(info.items[0].nID, info.items[0].nValue);
                }
                // Passing null keeps the info just stored, and order always matches itself, so the
                // markers refresh immediately.
                RefreshBtnState(order, null);
            }
        }

        private void OnClickSelf(GameObject go)
        {
            m_logic.OnClickSelf(info.Day);
        }

        private void RefreshBtnState(int index, RegressionItemInfo _info)
        {
            if (index == order)
            {
                if (null != _info)
                {
                    info = _info;
                }

                CommonDesigner.SetObjectVisable(m_objGeted, info.state == (int)ERegressionItemState.eGeted);
                CommonDesigner.SetObjectVisable(m_objCanGet, info.state == (int)ERegressionItemState.eCanGet);
                // The next-day marker needs both an unclaimed state and an order exactly one past
                // CurDay. For example, with CurDay 3 an eNoGeted cell of order 4 shows it, while
                // one of order 5 shows none of the three markers.
                CommonDesigner.SetObjectVisable(m_objLaterGet, info.state == (int)ERegressionItemState.eNoGeted && order == m_logic.MoudlePlay.LogicPopularize.CurDay + 1);
            }
        }
    }
}

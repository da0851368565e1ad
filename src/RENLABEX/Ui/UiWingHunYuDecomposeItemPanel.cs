/*
 * Shows one item in the decompose list with an item icon, an inactive hint and a count selector
 * bounded by how many of that item are held. SetData binds a shared bag entry. The selector writes
 * its chosen count straight into that entry before raising EventSelectNumChange, and the cancel
 * button raises EventClickCancel with the item id. Release drops both events and the selector
 * callback so a reused panel does not call back into its previous owner.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 装备拆解列表项
    /// </summary>
    public class UiWingHunYuDecomposeItemPanel : NGUIPanelBase
    {
        [SerializeField, Header("物品")]
        private UiCommonSmallItemPanel m_uiItem;
        [SerializeField, Header("未激活提示")]
        private GameObject m_objTip;
        [SerializeField, Header("数量设置")]
        private UiValueSetter m_ValueSetter;
        [SerializeField, Header("取消按键")]
        private GameObject m_btnCancel;

        private CSoulFeatherBagItemInfo m_info;

        public Action<int> EventClickCancel;
        public Action EventSelectNumChange;
        public override void Init()
        {
            base.Init();
            if(m_uiItem != null)
            {
                m_uiItem.UiLogic = UiLogic;
                m_uiItem.Init();
            }

            ToolsForUI.AddClickEvent(m_btnCancel, OnClickCancel);
        }

        public override void Release()
        {
            EventClickCancel = null;
            EventSelectNumChange = null;
            m_info = null;
            if (m_uiItem != null)
            {
                m_uiItem.Release();
            }

            if(m_ValueSetter != null)
            {
                m_ValueSetter.EventValueChanged = null;
            }
            base.Release();
        }
        public void SetData(CSoulFeatherBagItemInfo info)
        {
            m_info = info;
            if(m_info != null)
            {
                if(m_ValueSetter != null)
                {
                    m_ValueSetter.EventValueChanged = OnValueChanged;
                    // The selector starts at the stored count, ranges from 0 to the held count,
                    // and shows a notice when pushed past the upper limit.
                    m_ValueSetter.Init(m_info.nSelectNum , 0, m_info.nItemNumber, false, (bool bIsUpper) => 
                    {
                        if (bIsUpper)
                        {
                            // 分解数量已达上限！
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90162202, 0);
                        }
                    });
                }
                m_uiItem.SetData(m_info.nItemId, m_info.nItemNumber);
                m_uiItem.AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);

                // 物品未激活
                CommonDesigner.SetObjectVisable(m_objTip, !m_info.bActivateState);
            }
        }

        void OnValueChanged(int nValue)
        { 
            // The reduce button is disabled at zero, since the count cannot go lower.
            if(nValue <= 0)
            {
                m_ValueSetter.SetReduceBtn(false);
            }
            else
            {
                m_ValueSetter.SetReduceBtn(true);
            }
            // The entry is written and the event raised only when the count actually changes, so a
            // repeated value triggers no recalculation.
            if(m_info != null && m_info.nSelectNum != nValue)
            {
                m_info.nSelectNum = nValue;
                if (EventSelectNumChange != null)
                {
                    EventSelectNumChange();
                }
            }
        }

        void OnClickCancel(GameObject go)
        {
            if(m_info != null && EventClickCancel != null)
            {
                EventClickCancel(m_info.nItemId);
            }
        }
    }
}

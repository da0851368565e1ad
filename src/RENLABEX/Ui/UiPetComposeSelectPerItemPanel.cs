/*
 * One list cell of the selection window, with the item icon, a value setter for how many to select
 * and a cancel button. SetData limits the setter to the smaller of the owned count and the logic's
 * MaxCount. Each value change is written into the shared info's nSelectNum and reported through
 * EventSelectNumChange. After a late value change the cell asks the logic to RefreshCanPutCount,
 * and the logic's ReSetMaxCount event calls OnChangeMax to adjust this cell's upper limit. Cancel
 * reports the item id. Release unsubscribes and clears all callbacks.
 */
using System;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiPetComposeSelectPerItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("物品")]
        private UiCommonSmallItemPanel m_uiItem;
        [Header("数量设置")]
        [SerializeField]
        private UiValueSetter m_ValueSetter;
        [Header("取消按键")]
        [SerializeField]
        private GameObject m_btnCancel;

        /// <summary>
        /// Owned amount of the item, which is the hard upper limit for the setter whatever capacity
        /// remains.
        /// </summary>
        public int ItemMaxCount;
        /// <summary>
        /// Entry from the logic's list; because nSelectNum is written on it directly, the selection
        /// is stored in the shared data rather than in this cell.
        /// </summary>
        private CPetComposePerItemInfo m_info;

        public Action<int> EventClickCancel;
        public Action EventSelectNumChange;

        private UiPetComposeSelectPerLogic m_uilogic;

        public override void Init()
        {
            base.Init();
            if (m_uiItem != null)
            {
                m_uiItem.UiLogic = UiLogic;
                m_uiItem.Init();
            }

            if (UiLogic != null)
            {
                m_uilogic = UiLogic as UiPetComposeSelectPerLogic;
            }

            // Removing and then adding keeps exactly one subscription when a reused cell is
            // initialised again.
            m_uilogic.ReSetMaxCount -= OnChangeMax;
            m_uilogic.ReSetMaxCount += OnChangeMax;

            ToolsForUI.AddClickEvent(m_btnCancel, OnClickCancel);

        }
        public override void Release()
        {
            ItemMaxCount = 0;
            EventClickCancel = null;
            EventSelectNumChange = null;
            m_info = null;

            // Unsubscribing stops the logic from calling OnChangeMax on a released cell.
            m_uilogic.ReSetMaxCount -= OnChangeMax;
            m_uilogic = null;            
            if (m_uiItem != null)
            {
                m_uiItem.Release();
            }
            if (m_ValueSetter != null)
            {
                m_ValueSetter.EventValueChanged = null;
                m_ValueSetter.EventLateValueChange = null;
            }

            base.Release();
        }

        public void SetData(CPetComposePerItemInfo info, int MaxCount)
        {
            m_info = info;
            if (m_info != null)
            {
                int nMaxValue = 0;
                ItemMaxCount = m_info.nItemNumber;
                // The limit is the smaller of the two values; for example, 5 owned with MaxCount 3
                // gives 3, while 2 owned gives 2.
                if (ItemMaxCount >= MaxCount)
                {
                    nMaxValue = MaxCount;
                }
                else
                {
                    nMaxValue = ItemMaxCount;
                }


                if (m_ValueSetter != null)
                {
                        m_ValueSetter.EventValueChanged = OnValueChanged;
                        m_ValueSetter.EventLateValueChange = RefreshMaxCount;
                        // The setter starts at the stored selection with range 0 to nMaxValue; the
                        // callback shows a notice only when bIsUpper is true.
                        m_ValueSetter.Init(m_info.nSelectNum, 0, nMaxValue, false, (bIsUpper) =>
                        {
                            if (bIsUpper)
                            {
                                RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ShowNotice(90162202, 0);
                            }
                        });
                }

                m_uiItem.SetData(m_info.nItemId, m_info.nItemNumber);
                // The item click opens at the tip window level.
                m_uiItem.AddClickEvent(RENLABEX.Game.CGameMaster.Instance.MoudlePlay, UiLogic, null, false, BomberUiLogicBase.E_UIWindow_Level.WindowLevelTip03);

            }
        }

        private void OnValueChanged(int nValue)
        {
            // The reduce button is disabled at zero or below.
            if (nValue <= 0)
            {
                m_ValueSetter.SetReduceBtn(false);
            }
            else
            {
                m_ValueSetter.SetReduceBtn(true);
            }

            if (m_info != null)
            {
                // Only a changed value is written and reported, so the same value set again does
                // not refresh the designer's label.
                if (m_info.nSelectNum != nValue)
                {
                    m_info.nSelectNum = nValue;

                    if (EventSelectNumChange != null)
                    {
                        EventSelectNumChange.Invoke();
                    }
                }
            }

        }

        private void RefreshMaxCount()
        {
            // This runs on the late value change, after the value has settled, so the logic
            // recounts capacity once rather than on every step.
            m_uilogic.RefreshCanPutCount();
        }

        /// <summary>
        /// count is added to this cell's current value, and the result is capped at ItemMaxCount;
        /// for example, with 5 owned and a value of 2, a count of 1 gives a limit of 3, a count of
        /// 4 gives 6 which is capped to 5, and a count of 5 or more gives 5 directly.
        /// </summary>
        public void OnChangeMax(int count)
        {
            if (count >= ItemMaxCount)
            {
                m_ValueSetter.MaxValue = ItemMaxCount;
            }
            else
            {
                int nResult = count + m_ValueSetter.Value;
                if (nResult >= ItemMaxCount)
                {
                    m_ValueSetter.MaxValue = ItemMaxCount;
                }
                else if (nResult < ItemMaxCount)
                {
                    m_ValueSetter.MaxValue = nResult;
                }
            }
        }

        private void OnClickCancel(GameObject go)
        {
            // Before SetData has supplied info, a click reports nothing.
            if (m_info != null)
            {
                if (EventClickCancel != null)
                {
                    EventClickCancel.Invoke(m_info.nItemId);
                }
            }
        }
    }
}

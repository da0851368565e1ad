/*
 * Drives the combine tips dialog where the player picks a target quality from a row of toggles
 * before confirming. Init wires both buttons, clears every toggle and preselects the first entry,
 * pushing its quality into UiEquipCombineTipsLogic. Each toggle click then rewrites the selection
 * held by that logic. OK forwards the choice only when it is not white, and the dialog closes
 * either way.
 */
using System;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiEquipCombineTipsDesigner : NGUIDesignerBase
    {
        [Serializable]
        public class CombineChooseItem
        {
            public E_Quality m_eQuality;
            public UIToggle m_uiToggleChoose;
        }

        /// <summary>
        /// Compared against the current equipment's equip.weight. When the two are equal,
        /// OnClickToggle refuses the Diamond quality choice.
        /// </summary>
        public const int heroEquipLv = 11;

        [SerializeField, Header("确认按钮")]
        private GameObject m_uiOkBtn;
        [SerializeField, Header("取消按钮")]
        private GameObject m_uiCan;
        [SerializeField, Tooltip("Toogle")]
        private CombineChooseItem[] m_arrChooseList;    

        private UiEquipCombineTipsLogic m_iLogic;

        public override void Init()
        {
            // Cached once and used by every handler without a null check, so the dialog's logic
            // has to be a UiEquipCombineTipsLogic.
            m_iLogic = (UiLogic as UiEquipCombineTipsLogic);

            ToolsForUI.AddClickEvent(m_uiOkBtn, OnClickOkBtn);
            ToolsForUI.AddClickEvent(m_uiCan, OnClickCancelBtn);

            if (null != m_arrChooseList && m_arrChooseList.Length > 0)
            {
                for (int i = 0; i < m_arrChooseList.Length; ++i)
                {
                    if (null != m_arrChooseList[i])
                    {
                        m_arrChooseList[i].m_uiToggleChoose.Set(false);
                        ToolsForUI.AddClickEvent(m_arrChooseList[i].m_uiToggleChoose.gameObject, OnClickToggle);
                    }
                }
                // After the loop, entry 0 becomes the default choice. It must be non-null,
                // although the loop skips null entries.
                m_arrChooseList[0].m_uiToggleChoose.Set(true);
                m_iLogic.SetCurSelectEQuality(m_arrChooseList[0].m_eQuality);
            }
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        
        private void OnClickOkBtn(GameObject go)
        {
            // A white selection closes the dialog without calling the logic's OnClickOkBtn, so OK
            // then acts like cancel.
            if (m_iLogic.CurSelectEQuality != E_Quality.E_Quality_White)
            {
                m_iLogic.OnClickOkBtn();
            }
            m_iLogic.Close();
        }

        private void OnClickCancelBtn(GameObject go)
        {
            m_iLogic.Close();
        }

        private void OnClickToggle(GameObject go)
        {
            if(null != m_arrChooseList && m_arrChooseList.Length > 0)
            {
                for (int i = 0; i < m_arrChooseList.Length; ++i)
                {
                    // Every toggle is cleared first, and only the one whose object matches the
                    // clicked object is turned back on, so a single toggle stays on.
                    m_arrChooseList[i].m_uiToggleChoose.Set(false);
                    if (null != m_arrChooseList[i])
                    {
                        if (m_arrChooseList[i].m_uiToggleChoose.gameObject == go)
                        {
                            // Example: if the current equipment's weight is 11 and the player
                            // clicks the Diamond toggle, the selection falls back to entry 0, that
                            // toggle is turned on and notice 90201151 is shown instead.
                            if (null != m_iLogic.CurEquipItemInfo && m_iLogic.CurEquipItemInfo.aModelData.equip.weight == heroEquipLv
                                && m_arrChooseList[i].m_eQuality == E_Quality.Diamond)
                            {
                                m_iLogic.SetCurSelectEQuality(m_arrChooseList[0].m_eQuality);
                                m_arrChooseList[0].m_uiToggleChoose.Set(true);
                                m_iLogic.MoudlePlay.ShowNotice(90201151, 0);
                            }
                            else
                            {
                                m_iLogic.SetCurSelectEQuality(m_arrChooseList[i].m_eQuality);
                                m_arrChooseList[i].m_uiToggleChoose.Set(true);
                            }                           
                        }
                    }
                }
            }
        }
    }
}

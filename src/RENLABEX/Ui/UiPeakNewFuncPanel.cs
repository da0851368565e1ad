/*
 * Shows one upcoming-feature entry from a PeakNewFuncData record inside the peak new-function
 * window. SetData stores the record and redraws the entry. The background is always drawn, then
 * either the closed root or the open root with the reward text, the required level and up to two
 * go buttons. The click handlers read go_button back from the stored record, so they do nothing
 * before SetData and return early after Release clears it.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPeakNewFuncPanel : NGUIPanelBase
    {
        [SerializeField, Header("功能预告底图")] private UITexture m_uiFuncBg;
        
        [SerializeField, Header("功能未开启root")] private GameObject m_aFuncClose;
        [SerializeField, Header("功能开启root")] private GameObject m_aFuncOpen;
        [SerializeField, Header("功能主要奖励")] private UILabel m_aRewardLabel;
        [SerializeField, Header("功能开启条件")] private UILabel m_aFuncOpenLv;
        
        [SerializeField, Header("双按键的root")] private GameObject m_aTwoBtnRoot;
        [SerializeField, Header("左侧按键")] private GameObject m_aBtnLeft;
        [SerializeField, Header("左侧按键文字")] private UILabel m_aBtnLeftLabel;
        [SerializeField, Header("右侧前往按键")] private GameObject m_aBtnRight;
        [SerializeField, Header("右侧按键文字")] private UILabel m_aBtnRightLabel;

        [SerializeField, Header("中间前往按键(只有一个时显示)")] private GameObject m_aBtnMiddle;

        private RENLABEX.Data.PeakNewFuncData m_info;
        private UiPeakNewFuncWndLogic m_logic;
        
        public override void Init()
        {
            // The owning window logic is cast once here. The click handlers later use it to open
            // target screens and show notices.
            m_logic = (UiPeakNewFuncWndLogic)UiLogic;
            
            ToolsForUI.AddClickEvent(m_aBtnLeft,OnClickBtnLeft);
            ToolsForUI.AddClickEvent(m_aBtnRight, OnClickBtnRight);
            ToolsForUI.AddClickEvent(m_aBtnMiddle, OnClickBtnMiddle);
            
            base.Init();
        }

        public override void Release()
        {
            m_info = null;
            base.Release();
        }

        public void SetData(RENLABEX.Data.PeakNewFuncData data)
        {
            m_info = data;
            SetUi();
        }

        private void SetUi()
        {
            if (m_info == null)
            {
                return;
            }
            //背景图
            SetTexture(m_uiFuncBg, m_info.bg_id, false);
            // Only an is_open value of 1 counts as open; any other value shows the closed root and
            // leaves the labels and buttons as they were.
            var openFlag = m_info.is_open == 1;
            CTools.SetActive(m_aFuncClose, !openFlag);
            CTools.SetActive(m_aFuncOpen, openFlag);
            if (openFlag)
            {
                SetLabelTxt(m_aRewardLabel, CTools.GetTextByStrID(m_info.desc));
                SetLabelTxt(m_aFuncOpenLv, CTools.GetTextByStrID(90162018, m_info.open_level));
                // A null go_button hides both button layouts. Otherwise a length of 2 shows the
                // paired buttons, a length of 1 shows the middle button, and any other length
                // shows neither.
                if (m_info.go_button == null)
                {
                    CTools.SetActive(m_aTwoBtnRoot, false);
                    CTools.SetActive(m_aBtnMiddle, false);
                }
                else
                {
                    CTools.SetActive(m_aTwoBtnRoot, m_info.go_button.Length == 2);
                    CTools.SetActive(m_aBtnMiddle, m_info.go_button.Length == 1);
                    if (m_info.go_button.Length == 2)
                    {
                        // Entry 0 labels the right button and entry 1 the left one; the middle
                        // button gets no label here.
                        if (m_info.go_button[0] != null)
                        {
                            SetLabelTxt(m_aBtnRightLabel, CTools.GetTextByStrID(m_info.go_button[0].nBtnTextId));
                        }
                        if (m_info.go_button[1] != null)
                        {
                            SetLabelTxt(m_aBtnLeftLabel, CTools.GetTextByStrID(m_info.go_button[1].nBtnTextId));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The left button needs at least two entries and opens the screen described by
        /// go_button[1] directly, with no level check.
        /// </summary>
        private void OnClickBtnLeft(GameObject go)
        {
            if (m_logic == null || m_info == null || m_info.go_button == null || m_info.go_button.Length < 2)
            {
                return;
            }
            var goInfo = m_info.go_button[1];
            if (goInfo != null)
            {
                m_logic.MoudlePlay.OpenUiForType(goInfo.eGoToUiEnum, goInfo.nPar1, goInfo.nPar2, string.Empty);
            }
        }
        
        /// <summary>
        /// The right and middle buttons share CheckOpenFuncUi, so both act on go_button[0].
        /// </summary>
        private void OnClickBtnRight(GameObject go)
        {
            CheckOpenFuncUi();
        }

        private void OnClickBtnMiddle(GameObject go)
        {
            CheckOpenFuncUi();
        }

        /// <summary>
        /// Opens the target of go_button[0] only when the role's peak level reaches open_level. For
        /// example, open_level 50 with peak level 49 shows notice 90162019 instead. Nothing happens
        /// if the logic, the record, the button array, its first entry or RoleInfo is missing.
        /// </summary>
        private void CheckOpenFuncUi()
        {
            if (m_logic == null || m_info == null || m_info.go_button == null || m_info.go_button.Length == 0)
            {
                return;
            }
            var goInfo = m_info.go_button[0];
            if (goInfo != null && m_logic.MoudlePlay.RoleInfo != null)
            {
                if (m_logic.MoudlePlay.RoleInfo.RolePeakLevel >= m_info.open_level)
                {
                    m_logic.MoudlePlay.OpenUiForType(goInfo.eGoToUiEnum, goInfo.nPar1, goInfo.nPar2, string.Empty);
                }
                else
                {
                    m_logic.MoudlePlay.ShowNotice(90162019, 0);
                }
            }
        }

        /// <summary>
        /// Null labels and null text are skipped, so the label keeps its previous text.
        /// </summary>
        private void SetLabelTxt(UILabel label, string strTxt)
        {
            if (label == null || strTxt == null)
            {
                return;
            }
            label.text = strTxt;
        }
    }
    
}

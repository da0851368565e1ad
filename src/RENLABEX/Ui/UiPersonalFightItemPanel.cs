/*
 * Renders one row of the comparison list: the fight type's name, a background shown on every other
 * row, and the self and other values with the strictly higher side highlighted. The parent
 * designer sets UiLogic, calls Init, then Setup with the row's entry and index; Setup does nothing
 * if Init found no compare logic.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPersonalFightItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [TooltipAttribute("战力类型名称")]
        private UILabel m_uiLabelFightTypeName;
        [SerializeField]
        [TooltipAttribute("底图战力")]
        private RenlabexUISprite m_uiSpriteBg;
        [SerializeField]
        [TooltipAttribute("自身战力信息")]
        private UiPersonFightBasePanel m_uiSelfFightBasePanel;
        [SerializeField]
        [TooltipAttribute("他人战力信息")]
        private UiPersonFightBasePanel m_uiOtherFightBasePanel;
        
        private UiPersonalFightCompareLogic m_iUiLogic = null;
        
        public UiPersonalFightItemPanel()
        {

        }

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_iUiLogic = (UiPersonalFightCompareLogic)UiLogic;
            }
            base.Init();
        }

        public void Setup(CRoleFightInfo aRoleFightInfo, int i)
        {
            if (m_iUiLogic == null)
            {
                return;
            }
            if (aRoleFightInfo != null)
            {
                if (m_uiLabelFightTypeName != null)
                {
                    m_uiLabelFightTypeName.text = m_iUiLogic.GetFightNameByGsType(aRoleFightInfo.eGsType);
                }
                //设置列表显示
                bool IsDouble = i % 2 == 0;
                if (m_uiSpriteBg != null)
                {
                    CommonDesigner.SetObjectVisable(m_uiSpriteBg.gameObject, IsDouble);
                }
                int nSelfGs = 0;
                int nOtherGs = aRoleFightInfo.nFightValue;
                // Only the other side's value comes from the entry; the self value is the overall
                // total for FightValueAll and the per-type value for every other type.
                if (aRoleFightInfo.eGsType == CRoleInfo.EGSType.FightValueAll)
                {
                    nSelfGs = m_iUiLogic.GetSelfFightTypeValue();
                    nOtherGs = aRoleFightInfo.nFightValue;
                }
                else
                {
                    nSelfGs = m_iUiLogic.GetSelfFightByType(aRoleFightInfo.eGsType);
                    nOtherGs = aRoleFightInfo.nFightValue;
                }
                // The highlight goes only to a strictly larger side: self 300 against other 250
                // lights self, 250 against 300 lights other, and a tie lights neither.
                bool IsBigger = nSelfGs > nOtherGs;
                bool IsSame = nSelfGs == nOtherGs;
                if (m_uiSelfFightBasePanel != null)
                {
                    m_uiSelfFightBasePanel.SetFightInfo(nSelfGs, IsBigger && !IsSame);
                }

                if (m_uiOtherFightBasePanel != null)
                {
                    m_uiOtherFightBasePanel.SetFightInfo(nOtherGs, !IsBigger && !IsSame);
                }
            }            
        }

        public override void Release()
        {
            m_iUiLogic = null;
            base.Release();
        }
    }
}

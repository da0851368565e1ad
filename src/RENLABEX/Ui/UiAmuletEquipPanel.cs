/*
 * One amulet entry in the bottom list: Setup fills it from a CAmuletEquipInfo and remembers its
 * list index, and a click passes that index to SelectOne on the amulet logic. The open and locked
 * roots are shown by the amulet's isOpen flag. The red point shows when the amulet can be upgraded
 * or, if open, has a skill in the CanActive state; SetRedPoint repeats that check on later
 * updates.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 神器panel
    /// </summary>
    public class UiAmuletEquipPanel : NGUIPanelBase
    {

        [SerializeField, Header("选中状态图标")]
        GameObject m_objSelected;

        [SerializeField, Header("品质底框 没有就不挂")]
        UISprite m_spriteBG;

        [SerializeField, Header("和解锁状态无关的内容")]
        GameObject m_rootUnAboutLockState;

        [SerializeField, Header("神器等级")]
        UILabel m_labelLevel;

        [SerializeField, Header("神器图标")]
        UISprite m_spriteIcon;

        [SerializeField, Header("新图标")]
        GameObject m_objNew;

        [SerializeField, Header("未解锁根结点")]
        GameObject m_rootUnOpenState;

        [SerializeField, Header("已解锁根结点")]
        GameObject m_rootOpenState;

        [SerializeField, Header("敬请期待相关")]
        GameObject m_rootComingsoon;

        [SerializeField, Header("BoxCollider")]
        GameObject m_rootClick;

        [SerializeField, Header("红点")]
        UISprite m_redPointSp;

        /// <summary>
        /// List index given by Setup; sent to SelectOne on click.
        /// </summary>
        int m_nIndex = 0;
        UiAmuletEquipLogic m_uiAmuletEquipLogic = null;

        /// <summary>
        /// Info from the last Setup, reread by SetRedPoint.
        /// </summary>
        RENLABEX.Game.CAmuletEquipInfo aAmuletEquipInfo;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_rootClick, OnAmuletEquipClick);

            // Stays null if UiLogic is another type, and then clicks do nothing.
            m_uiAmuletEquipLogic = UiLogic as UiAmuletEquipLogic;

            // The red point starts hidden until Setup computes it for the bound amulet.
            CTools.SetActive(m_redPointSp.gameObject, false);

            //初始化时先把选中状态关闭
            if (m_objSelected)
            {
                m_objSelected.SetActive(false);
            }
        }

        private void OnAmuletEquipClick(GameObject go)
        {
            if (m_uiAmuletEquipLogic != null)
            {
                m_uiAmuletEquipLogic.SelectOne(m_nIndex);
            }
        }

        public void Setup(RENLABEX.Game.CAmuletEquipInfo aAmuletEquipInfo, int nIndex)
        {
            m_nIndex = nIndex;
            this.aAmuletEquipInfo = aAmuletEquipInfo;

            ItemBaseData aItemData = aAmuletEquipInfo.AmuletEquipItemData;
            // Without item data the entry keeps its index and info but its label, icon, red point
            // and lock roots are not updated.
            if (aItemData == null)
            {
                return;
            }
            if (m_labelLevel != null)
            {
                // The label shows the item name.
                m_labelLevel.text = aItemData.name;
            }

            CTools.SetActive(m_redPointSp.gameObject, CalculatRedPoint(aAmuletEquipInfo));
            SetIcon(m_spriteIcon, aItemData.icon, null);

            if (this.m_rootOpenState != null)
            {
                // The open and locked roots always take opposite states from the same isOpen flag.
                m_rootOpenState.SetActive(aAmuletEquipInfo.isOpen);
            }
            if (m_rootUnOpenState != null)
            {
                m_rootUnOpenState.SetActive(!aAmuletEquipInfo.isOpen);
            }
        }

        public void SetSelectState(bool state)
        {
            if (m_objSelected != null)
            {
                m_objSelected.SetActive(state);
            }
        }

        public void SetRedPoint()
        {
            // A locked amulet keeps the red point state set by its last Setup.
            if (aAmuletEquipInfo.isOpen)
            {
                CTools.SetActive(m_redPointSp.gameObject, CalculatRedPoint(aAmuletEquipInfo));
            }
        }

        private bool CalculatRedPoint(CAmuletEquipInfo aAmuletEquipInfo)
        {
            if (aAmuletEquipInfo == null)
            {
                return false;
            }
            // An upgradable amulet shows the red point even when it is not open.
            if (aAmuletEquipInfo.CanUpgrade())
            {
                return true;
            }
            // Skills count only for open amulets: one skill in CanActive is enough.
            if (aAmuletEquipInfo.isOpen && aAmuletEquipInfo.ltSkillInfo != null && aAmuletEquipInfo.ltSkillInfo.Count != 0)
            {
                for (int i = 0; i < aAmuletEquipInfo.ltSkillInfo.Count; i++)
                {
                    if (aAmuletEquipInfo.ltSkillInfo[i].eSkillState == CAmuletEquipInfo.E_SkillState.CanActive)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

/*
 * Fills a monster info tip once the panel finishes showing. It reads the monster data and level
 * string from the logic object taken in Init, sets the icon, name, level and both descriptions,
 * then builds one small item cell per entry of show_drops. UpdateCells resolves each drop id
 * through the ItemBaseData dictionary and wires the cell's click to the logic's module. Release
 * clears the cell list before dropping the logic reference. When the logic or MonsterData is null,
 * ShowFinished leaves every widget untouched.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using LiteExtra;
    using System.Collections.Generic;
    using UnityEngine;

    [BomberUiPanelEditor]
    public class UiMonsterInfoTipDesigner : NGUIDesignerBase
    {
        private UiMonsterInfoTipLogic m_iLogic;
        [SerializeField]
        private UISprite m_aMonsterHead;
        [SerializeField]
        private UILabel m_aMonsterName;
        [SerializeField]
        private UILabel m_aMonsterLevel;
        [SerializeField]
        private UILabel m_aMonsterDesc;
        [SerializeField]
        private UILabel m_aMonsterDescRp;
        [SerializeField]
        private UITable m_aItemTabel;
        [SerializeField]
        private UIScrollView m_aItemScroller;
        [SerializeField]
        private Transform m_transRoot;
        private List<UiCommonSmallItemPanel> m_ltItemList;

        public override void Init()
        {
            base.Init();
            // This is a direct cast, so a UiLogic of another type throws here rather than yielding
            // null.
            this.m_iLogic = (UiMonsterInfoTipLogic) base.UiLogic;
        }

        public override void Release()
        {
            // The cells are cleared while m_iLogic is still set, because ClearPanelList is given
            // it.
            base.ClearPanelList<UiCommonSmallItemPanel>(ref this.m_ltItemList, this.m_iLogic);
            this.m_iLogic = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if ((this.m_iLogic != null) && (this.m_iLogic.MonsterData != null))
            {
                base.SetSpriteIcon(this.m_aMonsterHead, this.m_iLogic.MonsterData.icon);
                base.SetLabelText(this.m_aMonsterName, this.m_iLogic.MonsterData.name);
                base.SetLabelText(this.m_aMonsterLevel, this.m_iLogic.MonsterLevelString);
                base.SetLabelText(this.m_aMonsterDesc, this.m_iLogic.MonsterData.des);
                base.SetLabelText(this.m_aMonsterDescRp, this.m_iLogic.MonsterData.rpdes);
                this.SetList();
            }
        }

        private void SetList()
        {
            if (this.m_iLogic.MonsterData.show_drops != null)
            {
                // The cell count comes from the first dimension of show_drops. UpdateCells is the
                // delegate handed over to fill each cell by index.
                base.AddPanelList<UiCommonSmallItemPanel>(ref this.m_ltItemList, this.m_iLogic, this.m_iLogic.MonsterData.show_drops.GetLength(0), this.m_iLogic.StrMonsterInfoItemPath, this.m_transRoot, new DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel>(this.UpdateCells));
            }
            // The table reposition and scroll reset run even when show_drops is null, so the
            // layout is reset either way.
            if (this.m_aItemTabel != null)
            {
                this.m_aItemTabel.Reposition();
            }
            if (this.m_aItemScroller != null)
            {
                this.m_aItemScroller.ResetPosition();
            }
        }

        private void UpdateCells(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            // An index past the array or a drop id missing from the dictionary leaves the cell
            // without data or click handler.
            if (((aPanel != null) && (this.m_iLogic.MonsterData.show_drops != null)) && ((nIndex < this.m_iLogic.MonsterData.show_drops.GetLength(0)) && AData<ItemBaseData>.Dict.ContainsKey(this.m_iLogic.MonsterData.show_drops[nIndex])))
            {
                aPanel.SetData(AData<ItemBaseData>.Dict[this.m_iLogic.MonsterData.show_drops[nIndex]]);
                aPanel.AddClickEvent(this.m_iLogic.MoudlePlay, this.m_iLogic, base.transform, false, BomberUiLogicBase.E_UIWindow_Level.E_1);
            }
        }
    }
}

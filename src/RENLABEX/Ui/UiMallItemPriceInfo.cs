/*
 * One price row in a mall entry, carrying an item ID, an icon sprite, an amount label and an
 * optional tip button. Init stores the play module and wires the button to ShowTips, which opens
 * the item tips for ItemID through that module. The button is shown only when needClick is true.
 */
using RENLABEX;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMallItemPriceInfo : NGUIPanelBase
    {
        private CMoudlePlay m_iMoudle = null;

        public UISprite m_uiSpriteIcon = null;
        public UILabel m_uiLabelName = null;
        public GameObject m_objBtn = null;

        private UIDragScrollView m_dragScrollView = null;
        private UIWidget m_widget = null;

        /// <summary>
        /// Stays -1 until the owner assigns the ID; ShowTips opens nothing for an ID that has no
        /// item definition.
        /// </summary>
        private int nItemId = -1;
        public int ItemID
        {
            get { return nItemId; }
            set { nItemId = value; }
        }

        public void Init(CMoudlePlay iMoudle, bool needClick = false)
        {
            m_iMoudle = iMoudle;

            if (m_objBtn != null)
            {
                // The click handler is assigned even when the button is hidden.
                UIEventListener.Get(m_objBtn).onClick = ShowTips;

                if (needClick)
                {
                    CTools.SetActive(m_objBtn, true);
                }
                else
                {
                    CTools.SetActive(m_objBtn, false);
                }
            }
        }

        public override void Release()
        {
            m_dragScrollView = null;
            base.Release();
        }

        private void ShowTips(GameObject obj)
        {
            RENLABEX.Data.ItemBaseData itemBase = null;
            if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(this.ItemID, out itemBase))
            {
                // Uses the module stored by Init, so Init must run before the button is clicked.
                m_iMoudle.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(itemBase, null, null, false, false, false, false, 1);
            }
        }

    }
}

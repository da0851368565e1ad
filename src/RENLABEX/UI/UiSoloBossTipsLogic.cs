/*
 * Controller for the boss key purchase prompt. Opening reloads the window, closing a showing one
 * first; confirming asks the solo boss logic to buy a key and then closes the prompt; the item
 * logic supplies the bag count of itemId.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.UI
{
    public class UiSoloBossTipsLogic : BomberUiLogicBase
    {
        /// <summary> ui预设路径 </summary>
        const string const_strTipsDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TimeSecretWindow/ui_TimeSecretBuyWindow.prefab";

        private CMoudlePlay m_IMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_IMoudlePlay; } }

        public UiSoloBossTipsLogic(CMoudlePlay _iMoudle)
        {
            m_IMoudlePlay = _iMoudle;
        }
        /// <summary>
        /// Item whose count GetItemNumInBag reads.
        /// </summary>
        public const int itemId = 50800149;
        
        public override void Open()
        {
            if (IsShowing)
                Close();

            this.AddNeedResources(const_strTipsDesigner, TUiResourceType.EUi, false);

            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// The purchase request is sent before the prompt closes.
        /// </summary>
        public void ClickOkBtn()
        {
            MoudlePlay.LogicSoloBoss.BuyRoleBossKey();
            Close();
        }
        public int GetItemNumInBag()
        {
            return MoudlePlay.ItemLogic.GetItemCount(itemId, false);
        }
    }

}

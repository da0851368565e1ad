/*
 * Controller for the solo boss fight window. Open(CSprite) records the target boss and then opens
 * the window. The plain Open first closes a window that is already showing, so the window is
 * rebuilt, and it registers the prefab before the base class opens it.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

namespace RENLABEX.UI
{
    public class UiSoloBossFightLogic : BomberUiLogicBase
    {
        /// <summary> ui预设路径 </summary>
        const string const_strFightDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TimeSecretWindow/ui_TimeSecretFightWindow.prefab";
        private CMoudlePlay m_IMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_IMoudlePlay; } }

        public UiSoloBossFightLogic(CMoudlePlay _iMoudle)
        {
            m_IMoudlePlay = _iMoudle;
        }
        public CSprite CurBossSprite { get; private set; }
        /// <summary>
        /// The boss is set before opening, so it is already available when the window is built;
        /// Close leaves it in place.
        /// </summary>
        public void Open(CSprite aAim)
        {
            CurBossSprite = aAim;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
                Close();

            this.AddNeedResources(const_strFightDesigner, TUiResourceType.EUi, false);

            base.Open();
        }
        public override void Close()
        {
            base.Close();
        }
    }

}

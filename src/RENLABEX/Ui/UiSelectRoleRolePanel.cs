/*
 * Holds one role entry's icon sprite, name label and role id, which defaults to -1. Release blanks
 * the sprite name and label text before the base release.
 */
#region Using
using UnityEngine;
using RENLABEX.Game;
#endregion
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSelectRoleRolePanel : NGUIPanelBase
    {
        [SerializeField]
        public UISprite m_spriteIcon;
        [SerializeField]
        public UILabel m_labelName;

        [BomberUiFieldEditor]
        public int m_nRoleId=-1;

        public override void Release()
        {
            m_spriteIcon.spriteName = string.Empty;
            m_labelName.text = string.Empty;
            base.Release();
        }
    }
}

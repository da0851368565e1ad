/*
 * Draws one connecting line between two advance slots. It has a dark sprite and a lit sprite, and
 * only one of them is visible at a time. SetData gives both sprites the same width, shows the one
 * matching the light flag, and rotates the object about z. PlayEffect switches to the lit sprite,
 * and Release hides both.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class Ui16WordLineItemPanel : NGUIPanelBase
    {
        #region property
        [SerializeField]
        [Header("默认线")]
        private UISprite defaulLine;
        [SerializeField]
        [Header("点亮线")]
        private UISprite lightLine;

        private Ui16WordUpgradeLogic m_iUiLogic;

        private UiLookStarUpgradeLogic m_UiLogic;

        #endregion

        #region methods override

        public override void Init()
        {
            if (UiLogic != null)
            {
                if (UiLogic is Ui16WordUpgradeLogic)
                {
                    m_iUiLogic = (Ui16WordUpgradeLogic)UiLogic;
                }
                if (UiLogic is UiLookStarUpgradeLogic)
                {
                    m_UiLogic = (UiLookStarUpgradeLogic)UiLogic;
                }
            }
            base.Init();
        }

        #endregion
        /// <summary>
        /// w is the slot distance in pixels and _angle is in degrees about z, as computed by
        /// Ui16WordHoleItemPanel.AddLine.
        /// </summary>
        public void SetData(int w, float _angle, bool light)
        {
            if (defaulLine != null)
            {
                // Both sprites get the same width so that PlayEffect can swap them without a
                // resize.
                defaulLine.width = w;
                defaulLine.gameObject.SetActive(!light);
            }

            if (lightLine != null)
            {
                lightLine.width = w;
                lightLine.gameObject.SetActive(light);
            }

            // The rotation is local, so it is relative to the slot the line is parented to.
            transform.localRotation = Quaternion.Euler(0, 0, _angle);
        }

        public override void Release()
        {
            // Both sprites are hidden, so a reused line shows nothing until SetData runs again.
            defaulLine.gameObject.SetActive(false);
            lightLine.gameObject.SetActive(false);

            base.Release();
        }

        public void PlayEffect()
        {
            defaulLine.gameObject.SetActive(false);
            lightLine.gameObject.SetActive(true);
        }
    }
}

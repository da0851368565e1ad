/*
 * Keeps a serialized icon sprite in step with the panel's visibility and records which game sprite
 * the icon belongs to. SetActive passes the flag to the base panel first and then toggles the icon
 * with the same flag.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoOffisiveIconPanel : NGUIPanelBase
    {
        #region public function 

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (m_uiSpriteOffisiveIcon != null)
            {
                ToolsForUI.FastSetActive(m_uiSpriteOffisiveIcon, active);
            }
        }

        /// <summary>
        /// The target is stored only when the icon sprite is assigned, so on a panel without an
        /// icon m_Sprite keeps its earlier value.
        /// </summary>
        public void SetData(CSprite aTarget, int nMyDefend , int nMyCamp)
        {
            if (null != m_uiSpriteOffisiveIcon)
            {
                m_Sprite = aTarget;
            }
        }
        #endregion

        #region private var 

        [SerializeField]
        private UISprite m_uiSpriteOffisiveIcon;

        public CSprite m_Sprite;


        #endregion

    }
}

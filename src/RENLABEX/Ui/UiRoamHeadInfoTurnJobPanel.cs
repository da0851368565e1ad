/*
 * Shows a job-change image. SetActive records the requested state and toggles the sprite. Setup
 * loads an image by id and forces the sprite visible, and Release deactivates the sprite's game
 * object.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoTurnJobPanel : NGUIPanelBase
    {
        #region public function 

        public void SetActive(bool active)
        {
            _active = active;
            if (m_uiSpriteTitle != null)
            {
                ToolsForUI.FastSetActive(m_uiSpriteTitle, _active);
            }
        }

        /// <summary>
        /// This starts true. Setup neither reads nor updates it, so a later Setup shows the sprite
        /// even after SetActive(false).
        /// </summary>
        private bool _active = true;

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public void Setup(int aTittleId)
        {
            // An id of 0 leaves the sprite untouched, whether it is shown or hidden.
            if (m_uiSpriteTitle != null && aTittleId != 0)
            {
                if (m_uiSpriteTitle != null)
                {
                    ToolsForUI.FastSetActive(m_uiSpriteTitle, true);
                    m_uiSpriteTitle.gameObject.SetActive(true);
                }
                SetIcon(m_uiSpriteTitle, aTittleId, null, false);
            }
        }

        public override void Release()
        {
            if (m_uiSpriteTitle != null)
            {
                m_uiSpriteTitle.gameObject.SetActive(false);
            }

            base.Release();
        }

        #endregion

        #region private var 

        [SerializeField]
        [Tooltip("转职图片Sprite")]
        private RenlabexUISprite m_uiSpriteTitle;

        #endregion
    }
}

/*
 * Shows a title as a single image sprite. Setup loads the image by the title's head id, SetActive
 * toggles the sprite together with the base panel, and Release clears the sprite name. The width
 * and height properties report the sprite's size for layout, or 0 when no sprite is assigned.
 */
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoTitleSpritePanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("称号图片Sprite")]
        private RenlabexUISprite m_uiSpriteTitle;

        public override void SetActive(bool active)
        {
            base.SetActive(active);

            if (m_uiSpriteTitle != null)
            {
                ToolsForUI.FastSetActive(m_uiSpriteTitle, active);
            }
        }

        #region public function 

        public int width
        {
            get
            {
                if (m_uiSpriteTitle != null)
                {
                    return m_uiSpriteTitle.width;
                }
                return 0;
            }
        }

        public int height
        {
            get
            {
                if (m_uiSpriteTitle != null)
                {
                    return m_uiSpriteTitle.height;
                }
                return 0;
            }
        }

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

        public void Setup(CSprite aSprite, TitleData aTitleData)
        {
            // The game sprite, the image sprite and the title data must all be present, and the
            // game sprite must be a CRoamSprite. Otherwise the previous image is kept.
            if (aSprite != null && m_uiSpriteTitle != null && aTitleData != null)
            {
                var aRoamSprite = aSprite as CRoamSprite;
                if (aRoamSprite != null)
                {
                    // Unlike the custom title panel, this call passes true as the last SetIcon
                    // argument and ignores its result, so visibility is left to SetActive.
                    SetIcon(m_uiSpriteTitle, aTitleData.TitleHeadId, null, true);

                }
            }
        }

        public override void Release()
        {
            if (m_uiSpriteTitle != null)
            {
                m_uiSpriteTitle.spriteName = string.Empty;
            }

            base.Release();
        }

        #endregion
    }
}

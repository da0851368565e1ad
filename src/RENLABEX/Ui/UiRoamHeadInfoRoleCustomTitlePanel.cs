/*
 * Fills a head-top custom title made of a text label and an optional title image with a background
 * widget, and reports its size for layout. Setup writes the label from the title data and the
 * role's own title name, then tries to load the image. Only a successful load makes the image
 * visible and re-anchors the background. Nothing changes when the title data is missing or the
 * target is not a CRoamSprite, so the old content stays until Release clears the label text.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    //角色头顶的自定义称号称
    public class UiRoamHeadInfoRoleCustomTitlePanel : NGUIPanelBase
    {
        #region public function 

        /// <summary>
        /// Size comes from the first assigned element in the order background widget, title image,
        /// label, and is 0 when none is assigned. The height below follows the same order.
        /// </summary>
        public float width
        {
            get
            {
                if (m_uiSpriteTitleBgWidget != null)
                {
                    return m_uiSpriteTitleBgWidget.width;
                }
                if (m_uiSpriteTitle != null)
                {
                    return m_uiSpriteTitle.width;
                }
                if (m_uiLabelTitleType1 != null)
                {
                    return m_uiLabelTitleType1.width;
                }
                return 0;
            }
        }

        public float height
        {
            get
            {
                if (m_uiSpriteTitleBgWidget != null)
                {
                    return m_uiSpriteTitleBgWidget.height;
                }
                if (m_uiSpriteTitle != null)
                {
                    return m_uiSpriteTitle.height;
                }
                if (m_uiLabelTitleType1 != null)
                {
                    return m_uiLabelTitleType1.height;
                }
                return 0;
            }
        }

        public override void Init()
        {
            base.Init();
        }

        public void Setup(CSprite aTarget, TitleData aTitleData)
        {
            if (aTitleData != null)
            {
                var aRoamSprite = aTarget as CRoamSprite;
                if (aRoamSprite != null)
                {
                    if (m_uiLabelTitleType1 != null)
                    {
                        m_uiLabelTitleType1.text = aTitleData.GetTitleHeadName(aRoamSprite.TitleName);
                    }

                    if (m_uiSpriteTitle != null)
                    {
                        // SetIcon's result decides visibility, so an id with no loadable image
                        // hides the image instead of leaving it shown.
                        if (SetIcon(m_uiSpriteTitle, aTitleData.TitleHeadId, null, false))
                        {
                            CommonDesigner.SetObjectVisable(m_uiSpriteTitle.gameObject, true);

                            if (m_uiSpriteTitleBgWidget != null)
                            {
                                // The background's anchors are recalculated after the image
                                // changes, so its bounds follow the new image.
                                m_uiSpriteTitleBgWidget.ResetAnchors();
                            }
                        }
                        else
                        {
                            CommonDesigner.SetObjectVisable(m_uiSpriteTitle.gameObject, false);
                        }

                    }
                }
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

        public override void Release()
        {
            if (m_uiLabelTitleType1 != null)
            {
                // The label text is cleared before the base release.
                m_uiLabelTitleType1.text = string.Empty;
            }

            base.Release();
        }

        #endregion

        #region private var 
        [SerializeField]
        [Tooltip("称号type1Label")]
        private UILabel m_uiLabelTitleType1;

        [SerializeField]
        [Tooltip("称号图片Bg")]
        private RenlabexUISprite m_uiSpriteTitle;

        [SerializeField]
        [Tooltip("称号图片Bg刷新位置")]
        private UIWidget m_uiSpriteTitleBgWidget;


        private GameObject m_objTitleInfo;

        [SerializeField]
        [Tooltip("描边颜色数组")]
        private List<Color> m_ltOutLineColor = new List<Color>();

        #endregion

    }
}

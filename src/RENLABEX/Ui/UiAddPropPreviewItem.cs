/*
 * A read-only row that previews the range a random property can roll: the property's display name
 * and the text "+min~max". Init and Release only forward to the base class, and Setup fills the
 * labels and shows or hides the background icon.
 */
using UnityEngine;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 一个单项的精炼属性预览
    /// </summary>
    public class UiAddPropPreviewItem : NGUIPanelBase
    {
        public UILabel m_uiLabelName;
        public UILabel m_uiLabelValue;
        [SerializeField]
        [Tooltip("属性bgIcon")]
        RenlabexUISprite m_uiSpriteBgIcon;
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Returns early, leaving the labels unchanged, when the data or its prop is null. The
        /// value text joins the two bounds, so propMin 5 and propMax 10 give "+5~10".
        /// </summary>
        public void Setup(PropertyRndData aPropertyRndData, bool bIsHide = false)
        {
            if (aPropertyRndData == null)
                return;
            if (aPropertyRndData.prop == null)
                return;
            if (m_uiLabelName != null)
            {
                m_uiLabelName.text = aPropertyRndData.prop.clt_show;
            }
            if (m_uiLabelValue != null)
            {
                m_uiLabelValue.text = "+" + aPropertyRndData.propMin.ToString() + "~" + aPropertyRndData.propMax.ToString();
            }

            if (m_uiSpriteBgIcon != null)
            {
                m_uiSpriteBgIcon.gameObject.SetActive(bIsHide);
            }
        }
    }
}

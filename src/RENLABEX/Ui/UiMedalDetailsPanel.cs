/*
 * Fills one medal row's icon, name and description from one of two sources: a ladder medal, whose
 * name and details are text IDs, or a union war medal, whose name and description are text data
 * objects.
 */
using RENLABEX;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMedalDetailsPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("表彰ICON")]
        private UISprite m_uiMedalIcon;

        [SerializeField]
        [Tooltip("表彰名字")]
        UILabel m_uiMedalName;

        [SerializeField]
        [Tooltip("表彰介绍")]
        UILabel m_UiMedalInstructions;

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="aMedal"></param>
        public void SetUp(LadderMedalData aMedal)
        {
            // The icon is set from nIcon, and the name and details IDs are resolved to display
            // text through CTools.
            SetIcon(m_uiMedalIcon, aMedal.nIcon);

            if (m_uiMedalName != null)
            {
                m_uiMedalName.text = CTools.GetTextByStrID(aMedal.nName);
            }

            if(m_UiMedalInstructions != null)
            {
                m_UiMedalInstructions.text = CTools.GetTextByStrID(aMedal.nDetails);
            }
        }

        /// <summary>
        /// Same layout as the ladder overload, but here the image and the texts come as data, and
        /// the texts are resolved with GetTextByTxtData.
        /// </summary>
        public void SetUp(UnionWarMedalInfo aMedal)
        {
            SetIcon(m_uiMedalIcon, aMedal.aMedalImg);

            if (m_uiMedalName != null)
            {
                m_uiMedalName.text = CTools.GetTextByTxtData(aMedal.aMedalName);
            }

            if(m_UiMedalInstructions != null)
            {
                m_UiMedalInstructions.text = CTools.GetTextByTxtData(aMedal.aMedalDesc);
            }
        }

    }
}

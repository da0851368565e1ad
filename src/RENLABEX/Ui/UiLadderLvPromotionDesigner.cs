/*
 * Holds the serialized references for the ladder level promotion screen: level icon, background,
 * level name image, description label, confirm button and star panels. The shown code adds no
 * behaviour beyond what NGUIDesignerBase provides.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiLadderLvPromotionDesigner : NGUIDesignerBase
    {

        [Tooltip("等级Icon")]
        [SerializeField]
        private UITexture m_uiLadderLvIcon;

        [Tooltip("背景图")]
        [SerializeField]
        private UITexture m_uiLadderLvBg;

        [Tooltip("等级名字图片")]
        [SerializeField]
        private UITexture m_uiLadderLvName;

        [Tooltip("介绍详情")]
        [SerializeField]
        private UILabel m_uiLadderDetails;

        [Tooltip("确认按钮")]
        [SerializeField]
        private GameObject m_uiBtnNextWindon;

        [Tooltip("星星")]
        [SerializeField]
        private List<UiCommonStarPanel> m_ltStarPanel;



    }
}

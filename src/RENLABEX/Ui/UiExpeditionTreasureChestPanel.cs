/*
 * Inspector references only, for one treasure chest: a rotation tween for the claimable hint, the
 * claimed icon, the click collider shown while unclaimed, a red dot and the point label.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiExpeditionTreasureChestPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("可领取提示动画")]
        private TweenRotation m_uiCanGet = null;

        [SerializeField, Tooltip("已领取图片")]
        private GameObject m_uiIconGot = null;

        [SerializeField, Tooltip("点击collider(未领取时显示)")]
        private GameObject m_uiIconBG = null;

        [SerializeField, Tooltip("红点")]
        private GameObject m_objRedPoint = null;

        [SerializeField, Tooltip("积分数")]
        private UILabel m_uiPoint = null;
    }
}

/*
 * Scrolls content sideways across a clipped panel with a TweenPosition. PlayTween places the start
 * just past the panel's right edge and the end past its left edge by the content width, then
 * replays the tween from the start.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMoveMessagePanel : BomberUiPanel
    {
        [SerializeField, Tooltip("需要播放的动画")]
        TweenPosition m_positionTween;

        [SerializeField, Tooltip("展现窗口Panel")]
        UIPanel m_parentPanel;

        [SerializeField, Tooltip("开始和结尾的偏移量")]
        Vector2 m_offSet = Vector2.zero;


        Vector3 starPos = Vector3.zero;

        Vector3 endPos = Vector3.zero;

        public void SetPanelDepth(int nDepth)
        {
            m_parentPanel.depth = nDepth;
        }

        public void PlayTween()
        {
            Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(m_positionTween.transform);

            if (m_parentPanel != null)
            {
                // 初始位置配置
                starPos = m_parentPanel.transform.localPosition +
                    new Vector3(m_parentPanel.GetViewSize().x + m_offSet.x, 0, 0);

                // 结束位置配置
                endPos = m_parentPanel.transform.localPosition -
                    new Vector3(aBounds.size.x + m_offSet.y, 0, 0);

            }

            // 从左向右配置
            if (m_positionTween != null)
            {
                // Re-enabled here because Release disables the tween.
                m_positionTween.enabled = true;

                m_positionTween.from = starPos;

                m_positionTween.to = endPos;

                // 动画播放
                m_positionTween.ResetToBeginning();
                m_positionTween.PlayForward();
            }
        }

        public override void Release()
        {
            if (m_positionTween != null)
            {
                m_positionTween.ResetToBeginning();

                m_positionTween.enabled = false;
            }

            base.Release();
        }
    }
}

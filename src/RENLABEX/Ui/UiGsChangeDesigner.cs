/*
 * Shows how much a battle value rose or fell, then closes itself. When the show animation ends,
 * ShowFinished compares the logic's old and current values. If they differ, RefreshRoleGsValue
 * picks the rise or fall node, writes the size of the change, plays the tween and counts the
 * labels from old to new over one second, and SetRoleCurRankInfo fills the rank lines. If they are
 * equal, the window closes at once. A three-second timer started with the tween closes the window
 * through the logic, and Init and Release add and remove the same two handlers.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{ 
    /// <summary>
    /// 战力提升/下降界面
    /// </summary>
    public class UiGsChangeDesigner : NGUIDesignerBase
    {
        #region  数值相关

        /// <summary>
        /// Every non-null entry gets the size of the change; the array itself must be assigned
        /// because RefreshRoleGsValue reads its Length.
        /// </summary>
        [SerializeField, Tooltip("战力")]
        private UILabel[] m_uiLabelGsValue;

        [SerializeField, Tooltip("移动动画")]
        private UIPlayTween m_playTween;

        /// <summary>
        /// 显示 隐藏根节点
        /// </summary>
        [Header("上升下降要显示的节点")]
        public GameObject m_ShowRiseNode;
        /// <summary>
        /// Active only when the new value is below the old one; when the two are equal both nodes
        /// are switched off.
        /// </summary>
        public GameObject m_ShowFallNode;

        /// <summary>
        /// 改变战力的ui table
        /// </summary>
        [SerializeField, Tooltip("总战力数Table")]
        private UITable m_uiTableAdd;

        /// <summary>
        /// 战力排行的根节点
        /// </summary>
        [SerializeField, Tooltip("提升排名root")]
        private Transform m_traGsOutrideRoot;

        /// <summary>
        /// 超过百分比
        /// </summary>
        [SerializeField, Tooltip("超过百分多少")]
        private UILabel m_uiLabelOutride;

        [SerializeField, Tooltip("当前自己的排名")]
        private UILabel m_uiLabelCurSelfRank;
        /// <summary>
        /// 表示战力增加
        /// </summary>
        [SerializeField, Tooltip("增加战力数label")]
        private UILabel m_uiLabelASameGSNum;

        /// <summary>
        /// 表示战力减少
        /// </summary>
        [SerializeField, Tooltip("减少战力数label")]
        private UILabel m_uiLabelReduceSameGSNum;

        /// <summary>
        /// 根据这个table刷新gcdanchor
        /// </summary>
        [SerializeField, Tooltip("增加战力数Table")]
        private UITable m_uiTableAnchor;

        [SerializeField, Tooltip("提升bg")]
        private RenlabexUISprite m_uiSpriteAnchorBg;
	    /// <summary>
	    /// Cast from UiLogic in Init and set back to null in Release, after which ShowFinished
	    /// returns early.
	    /// </summary>
	    private UiGsChangeLogic m_iUiLogic;

        /// <summary>
        /// Kept as the endpoints of the count-up so GsAnimationCallBack, which only receives a
        /// factor, can interpolate between them.
        /// </summary>
        private int m_nOldValue = 0;
        private int m_nNowGsValue = 0;

        /// <summary>
        /// Drives the three-second close started in PlayTween.
        /// </summary>
        private TimeCallBack.Timer m_GsTimer = new TimeCallBack.Timer();

        /// <summary>
        /// Drives the one-second count-up that calls GsAnimationCallBack.
        /// </summary>
        private TimeCallBack.Timer m_GsValueChange = new TimeCallBack.Timer();
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            // Each handler added here is removed in Release, so a handler added to Init needs a
            // matching removal there.
            if (UiLogic != null)
            {
                m_iUiLogic = (UiGsChangeLogic)this.UiLogic;
                m_iUiLogic.EventRefreshGsValue += RefreshRoleGsValue;
            }
            if (m_uiTableAnchor != null)
            {
                // Every layout of the anchor table, including the Reposition at the end of
                // SetRoleCurRankInfo, resizes the background to fit through SetBgAnchor.
                m_uiTableAnchor.onReposition += SetBgAnchor;
            }
            base.Init();
        }

        /// <summary>
        /// 界面ani播完之后回调
        /// </summary>
        public override void ShowFinished()
        {
            if (m_iUiLogic == null)
            {
                return;
            }

            // Equal values leave nothing to show, so the window closes without animating;
            // base.ShowFinished runs in both cases.
            if (m_iUiLogic.OldBattleValue != m_iUiLogic.CurBattleValue)
            {
                RefreshRoleGsValue(m_iUiLogic.OldBattleValue, m_iUiLogic.CurBattleValue);
                SetRoleCurRankInfo();
            }
            else
            {
                m_iUiLogic.Close();
            }

            base.ShowFinished();
        }

        /// <summary>
        /// 设置 战力排行信息
        /// </summary>
        private void SetRoleCurRankInfo()
        {
            // Both lines start hidden so that only the ones with data reappear below.
            if (m_uiLabelOutride != null)
            {
                m_uiLabelOutride.gameObject.SetActive(false);
            }
            if (m_uiLabelCurSelfRank != null)
            {
                m_uiLabelCurSelfRank.gameObject.SetActive(false);
            }

            bool nShowBg = false;
            // A positive result is formatted into a text looked up by ID; zero or less leaves the
            // percentage line hidden.
            if (m_iUiLogic.GetCurLocationByGs() > 0)
            {
                if (m_traGsOutrideRoot != null)
                {
                    m_traGsOutrideRoot.gameObject.SetActive(true);
                }

                if (m_uiLabelOutride != null)
                {
                    m_uiLabelOutride.gameObject.SetActive(true);
                    m_uiLabelOutride.text = string.Format(CTools.GetTextByStrID(90096455), m_iUiLogic.GetCurLocationByGs());
                }

                nShowBg = true;
            }

            int nRank = m_iUiLogic.GetGsRank();
            // Only -1 hides the rank line; any other value, including 0, is shown.
            if (nRank != -1)
            {
                if (m_uiLabelCurSelfRank != null)
                {
                    m_uiLabelCurSelfRank.gameObject.SetActive(true);
                    m_uiLabelCurSelfRank.text = string.Format(CTools.GetTextByStrID(90096456), nRank.ToString());
                }

                nShowBg = true;
            }

            if (m_uiSpriteAnchorBg != null)
            {
                m_uiSpriteAnchorBg.gameObject.SetActive(nShowBg);
            }

            if (m_uiTableAnchor != null)
            {
                // Triggers onReposition, so SetBgAnchor recomputes the background height after the
                // lines were switched on or off.
                m_uiTableAnchor.Reposition();
            }
        }

        /// <summary>
        /// 设置提升锚点位置
        /// </summary>
        private void SetBgAnchor()
        {
            if (m_uiTableAnchor != null && m_uiSpriteAnchorBg != null)
            {
                Bounds nBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiTableAnchor.transform);
                // Height is the table's widget bounds plus 20 units of padding, truncated; for
                // example, a bounds height of 83.7 gives 103.
                m_uiSpriteAnchorBg.height = (int)nBounds.size.y + 20;
            }
        }

        /// <summary>
        /// 刷新角色战力动画
        /// </summary>
        /// <param name="nOldValue"></param>
        /// <param name="nNowGsValue"></param>
        private void RefreshRoleGsValue(int nOldValue, int nNowGsValue)
        {
            if (m_ShowRiseNode != null)
            {
                m_ShowRiseNode.SetActive((nNowGsValue > nOldValue));
            }

            if (m_ShowFallNode != null)
            {
                m_ShowFallNode.SetActive((nNowGsValue < nOldValue));
            }

            m_nOldValue = nOldValue;
            m_nNowGsValue = nNowGsValue;

            // Both branches write the magnitude, so a drop from 1200 to 1150 shows 50, just as a
            // rise from 1150 to 1200 does; the rise or fall node carries the direction.
            int nValue = nNowGsValue - nOldValue;
            if (nValue > 0)
            {
                for (int i = 0; i < m_uiLabelGsValue.Length; i++ )
                {
                    if (m_uiLabelGsValue[i] != null)
                    {
                        m_uiLabelGsValue[i].text = nValue.ToString();
                    }
                }
            }
            else
            {
                for (int i = 0; i < m_uiLabelGsValue.Length;i++ )
                {
                    if (m_uiLabelGsValue[i] != null)
                    {
                        m_uiLabelGsValue[i].text = Mathf.Abs(nValue).ToString();
                    }
                }
            }

            if (m_uiTableAdd != null)
            {
                // Lays the table out again after the text change so it fits the new label sizes.
                m_uiTableAdd.Reposition();
            }

            //播放动画
            PlayTween(nNowGsValue > nOldValue);
            // Runs for 1.0 second; GsAnimationCallBack treats the factor it gets as progress from
            // the old value to the new one.
            TimeCallBack.BeginForFactorCallBack(m_GsValueChange, 1.0f, GsAnimationCallBack, null);
        }

        /// <summary>
        /// 战力动画回调
        /// </summary>
        /// <param name="itarget"></param>
        /// <param name="ffactor"></param>
        private void GsAnimationCallBack(object itarget, float ffactor)
        {
            // Linear interpolation: old 1000, new 1500 and factor 0.4 give 1200. Both labels get
            // the same number, truncated toward zero.
            float nCurGsValue = m_nOldValue + (m_nNowGsValue - m_nOldValue) * ffactor;
            if (m_uiLabelASameGSNum != null)
            {
                m_uiLabelASameGSNum.text = ((int)nCurGsValue).ToString();
            }

            if (m_uiLabelReduceSameGSNum != null)
            {
                m_uiLabelReduceSameGSNum.text = ((int)nCurGsValue).ToString();
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public override void Release()
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.EventRefreshGsValue -= RefreshRoleGsValue;
            }

            if (m_uiTableAnchor != null)
            {
                m_uiTableAnchor.onReposition -= SetBgAnchor;
            }

            // Stops both the close timer and the count-up timer here.
            TimeCallBack.StopAllSelf(m_GsTimer);
            TimeCallBack.StopAllSelf(m_GsValueChange);
            // Cleared after unsubscribing so that a later ShowFinished returns early instead of
            // using a released logic.
            m_iUiLogic = null;
            base.Release();
        }

        private void PlayTween(bool raise)
        {
            if (m_playTween != null)
            {
                // The close timer starts only when a tween is assigned; without one, nothing here
                // closes the window.
                TimeCallBack.BeginForNormalCallBack(m_GsTimer, 3.0f, CloseGs);

                // resetOnPlay makes each play start from the tween's beginning.
                m_playTween.resetOnPlay = true;
                m_playTween.Play(true);
            }
        }

        private void CloseGs(object iTarget)
        {
            // Both timers are stopped before closing so that neither callback runs against the
            // closed window.
            TimeCallBack.StopAllSelf(m_GsTimer);
            TimeCallBack.StopAllSelf(m_GsValueChange);
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
    }
}

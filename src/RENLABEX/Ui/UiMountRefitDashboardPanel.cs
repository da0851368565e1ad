/*
 * Dashboard that owns the fixed array of hole panels and the weight, property-detail and riding
 * controls of the refit screen. Init hands each hole panel the shared UiLogic before that panel's
 * Init, so the panel can resolve its hole. It then routes the panel's clicks to OnClickHole, which
 * records the clicked open panel and re-raises the click through EventOnClickHole.
 * SetMountRefitInfo refreshes every panel, FindFirstHole makes the initial selection, and Release
 * unhooks the buttons and releases each hole panel.
 */
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 坐骑位置信息界面
    /// </summary>
    public class UiMountRefitDashboardPanel : NGUIPanelBase
    {
        #region 成员变量
        /// <summary>
        /// 坐骑部件位置列表
        /// </summary>
        [SerializeField, Tooltip("坐骑部件位置列表")]
        private UiMountHolePanel[] m_arrHoles;
        /// <summary>
        /// 总负重
        /// </summary>
        [SerializeField, Tooltip("总负重")]
        private UILabel m_uiLabelWeight;
        /// <summary>
        /// 感叹号按钮
        /// </summary>
        [SerializeField, Tooltip("感叹号按钮")]
        private UIButton m_uiButtonPropDetail;

        /// <summary>
        /// 骑术按钮
        /// </summary>
        [SerializeField, Tooltip("骑术按钮")]
        private GameObject m_objMountRideCollider;
        #endregion

        /// <summary>
        /// 点击部件位置委托类型
        /// </summary>
        /// <param name="aHole"></param>
        public delegate void DelegateOnClickHole(CMountHoleInfo aHole);
        /// <summary>
        /// 点击部件位置委托
        /// </summary>
        public DelegateOnClickHole EventOnClickHole;

        /// <summary>
        /// 坐骑界面逻辑
        /// </summary>
        private UiMountRefitLogic m_iUiLogic;
        /// <summary>
        /// 最后点击的坐骑部位界面
        /// </summary>
        private UiMountHolePanel m_aLastMountHolePanel;

        #region 公共接口
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            for (int i = 0; i < this.m_arrHoles.Length; i++)
            {
                // UiLogic must be set before Init, because the hole panel's Init looks up its hole
                // through it; without it the panel resolves no hole.
                this.m_arrHoles[i].UiLogic = base.UiLogic;
                this.m_arrHoles[i].Init();
                // Assigned after Init, which is enough because the hole panel's Init raises no
                // clicks.
                this.m_arrHoles[i].EventOnClick = OnClickHole;
            }
            if (base.UiLogic != null)
            {
                // This is a direct cast, unlike the as-casts in the hole panels, so a logic of
                // another type throws InvalidCastException here.
                this.m_iUiLogic = (UiMountRefitLogic)base.UiLogic;
            }
            if (this.m_uiButtonPropDetail != null)
            {
                UIEventListener.Get(this.m_uiButtonPropDetail.gameObject).onClick = OnClickMountPropDetail;
            }
            if (m_objMountRideCollider != null)
            {
                UIEventListener.Get(m_objMountRideCollider).onClick = OnClickRideBtn;
            }
        }
        /// <summary>
        /// 设置
        /// </summary>
        public void SetMountRefitInfo()
        {
            if (this.m_arrHoles != null)
            {
                for (int i = 0; i < this.m_arrHoles.Length; i++)
                {
                    if (this.m_arrHoles[i] != null)
                    {
                        // Re-runs each panel's hole lookup and render, picking up holes that have
                        // appeared or changed in the logic.
                        this.m_arrHoles[i].SetMountHole();
                    }
                }
            }
        }
        /// <summary>
        /// 点击骑术按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRideBtn(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                m_iUiLogic.OpenMountRide();
            }
        }
        /// <summary>
        /// 点击属性
        /// </summary>
        /// <param name="go"></param>
        private void OnClickMountPropDetail(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.OpenPropTips();
            }
        }
        /// <summary>
        /// 点击坐骑位置
        /// </summary>
        /// <param name="aHole"></param>
        public void OnClickHole(CMountHoleInfo aHole)
        {
            // With no listener, nothing is recorded and nothing is raised.
            if (EventOnClickHole != null)
            {
                for (int i = 0; i < this.m_arrHoles.Length; i++)
                {
                    // Only an open hole updates the last panel; clicking a locked or null hole
                    // raises the event but keeps the previous selection. The loop has no break, so
                    // if two panels share a HoleId, the later one wins.
                    if (aHole != null && this.m_arrHoles[i].Hole != null && aHole.Open == true)
                    {
                        if (this.m_arrHoles[i].Hole.HoleId == aHole.HoleId)
                        {
                            this.m_aLastMountHolePanel = this.m_arrHoles[i];
                        }
                    }
                }
                EventOnClickHole(aHole);
            }
        }
        /// <summary>
        /// 设置负重
        /// </summary>
        /// <param name="fCur"></param>
        /// <param name="fMax"></param>
        public void SetWeight(float fCur, float fMax)
        {
            if (this.m_uiLabelWeight != null)
            {
                // Builds the text from string 90190134, followed by the current and maximum
                // weight. For example, fCur 35 and fMax 120 append "35/120" after that text.
                this.m_uiLabelWeight.text = StringBuilderEx.Instance.Clean()
                        .Append(CTools.GetTextByStrID(90190134))
                        .Append(fCur.ToString())
                        .Append("/")
                        .Append(fMax.ToString())
                        .Get();
            }
        }
        /// <summary>
        /// 析构
        /// </summary>
        public override void Release()
        {
            if (this.m_uiButtonPropDetail != null)
            {
                UIEventListener.Get(this.m_uiButtonPropDetail.gameObject).onClick = null;
            }
            if (m_objMountRideCollider != null)
            {
                UIEventListener.Get(m_objMountRideCollider).onClick = null;
            }
            // Each hole panel's Release drops its hole subscription.
            for (int i = 0; i < this.m_arrHoles.Length; i++)
            {
                this.m_arrHoles[i].Release();
            }
            base.Release();
        }
        /// <summary>
        /// 获取最后点击坐骑部位（用于取消选中）
        /// </summary>
        public UiMountHolePanel aLastMountHolePanel
        {
            get { return m_aLastMountHolePanel; }
        }
        /// <summary>
        /// 寻找首个有部件位置的界面（用于开始时选中）
        /// </summary>
        public void FindFirstHole()
        {
            // Picks the first panel whose hole resolved, whether open or locked. If none did,
            // nothing happens and the last panel stays as it was.
            for (int i = 0; i < m_arrHoles.Length; i++)
            {
                if (m_arrHoles[i].Hole != null)
                {
                    // Click raises the panel's EventOnClick, which Init pointed at OnClickHole, so
                    // listeners of EventOnClickHole are told of this selection.
                    m_arrHoles[i].Click();
                    // Set here even for a locked hole, which OnClickHole on its own would not
                    // record.
                    m_aLastMountHolePanel = m_arrHoles[i];
                    return;
                }
            }
        }
        #endregion
    }
}

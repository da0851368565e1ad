/*
 * Shows the popup that follows a successful collect and holds the stage info for the view. Its
 * Close raises EventShowCollectEffect with the info's CollectionId, then clears both the info and
 * the event, so each attached handler fires once per popup. Opening over a showing popup closes it
 * first, which fires the effect for the previous info.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古玩收藏刷新后获得古玩
    /// </summary>
    public class UiAntiqueCollectSuccessLogic : BomberUiLogicBase
    {
        #region 常量

        /// <summary>
        /// 古玩收藏刷新后获得古玩预制路径
        /// </summary>
        private const string const_StrAntiqueCollectSuccessPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/ui_Antique_CollectFinishWindow.prefab";

        #endregion

        #region 回调

        /// <summary>
        /// 收藏古玩成功，展示卷轴动画
        /// </summary>
        public DelegateShowCollectEffect EventShowCollectEffect;

        #endregion

        #region 变量
        /// <summary>
        /// 收藏古董信息
        /// </summary>
        private CAntiqueCollectionStageInfo m__uiAntiqueCollectInfo = null;
        #endregion

        #region 生命周期

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrAntiqueCollectSuccessPath,
                TUiResourceType.EUi);
            base.Open();
        }

        #endregion



        #region 属性
        /// <summary>
        /// 收藏古董信息
        /// </summary>
        public CAntiqueCollectionStageInfo AntiqueCollectInfo
        {
            get { return m__uiAntiqueCollectInfo; }
        }
        #endregion

        #region 初始化信息
        /// <summary>
        /// 初始化信息
        /// </summary>
        /// <param name="info"></param>
        public void Open(CAntiqueCollectionStageInfo info)
        {
            // A null info opens nothing and leaves a showing popup in place.
            if (info != null)
            {
                if (IsShowing)
                {
                    Close();
                }
                // Stored after the Close above, because Close sets it to null.
                m__uiAntiqueCollectInfo = info;
                Open();
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
             // The effect fires only while the info is still set, so a second Close raises
             // nothing.
             if (m__uiAntiqueCollectInfo != null && EventShowCollectEffect != null)
            {
                EventShowCollectEffect(m__uiAntiqueCollectInfo.CollectionId);
            }

            m__uiAntiqueCollectInfo = null;
            EventShowCollectEffect = null;
            base.Close();
        }
        #endregion

        #region 回调
        public delegate void DelegateShowCollectEffect(int nCollectId);
        #endregion
    }
}

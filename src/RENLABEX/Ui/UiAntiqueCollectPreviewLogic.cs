/*
 * Opens the collection preview window for one AntiqueCollectionData row, looked up by collect id,
 * and exposes that row to the view. Open(int) ignores ids that have no row. Both Open overloads
 * close a showing window before opening, so one object can be reused.
 */
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古玩收藏
    /// </summary>
    public class UiAntiqueCollectPreviewLogic : BomberUiLogicBase
    {
        #region 常量

        /// <summary>
        /// 古玩收藏预制路径
        /// </summary>
        private const string const_StrAntiqueCollectPreviewPath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/ui_Antique_CollectPreviewWindow.prefab";

        #endregion

        #region 变量

        /// <summary>
        /// 收藏信息数据
        /// </summary>
        private AntiqueCollectionData m_aAntiqueCollectData = null;
        

        #endregion

        #region 生命周期

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_StrAntiqueCollectPreviewPath,
                TUiResourceType.EUi);

            base.Open();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 收藏信息数据
        /// </summary>
        public AntiqueCollectionData AntiqueCollectionData
        {
            get { return m_aAntiqueCollectData; }
        }

        #endregion

        #region 初始化信息

        /// <summary>
        /// 初始化信息
        /// </summary>
        /// <param name="nCollectId">收藏表的id</param>
        public void Open(int nCollectId)
        {
            AntiqueCollectionData aIterator = null;

            AData<AntiqueCollectionData>.Dict.TryGetValue(nCollectId,
                out aIterator);
            if (aIterator != null)
            {
                if (IsShowing)
                {
                    Close();
                }

                // Stored after the Close above, because Close sets this field to null.
                m_aAntiqueCollectData = aIterator;
                Open();
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Because this is cleared here, the row can be read only while the window is open.
            m_aAntiqueCollectData = null;
            base.Close();
        }

        #endregion
    }
}

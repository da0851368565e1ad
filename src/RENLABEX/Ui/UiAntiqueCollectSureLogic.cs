using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古玩收藏TIp
    /// </summary>
    public class UiAntiqueCollectSureLogic : BomberUiLogicBase
    {
        #region 常量

        /// <summary>
        /// 古玩收藏确认预制路径
        /// </summary>
        private const string const_StrAntiqueCollectSurePath =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CollectWindow/ui_Antique_CollectTipsWindow.prefab";
        #endregion

        #region 变量
        private CMoudlePlay m_IMoudlePlay;
        /// <summary>
        /// 收藏ID
        /// </summary>
        private int m_nAntiqueCollectId;
        /// <summary>
        /// 古董信息
        /// </summary>
        private CAntiqueItemInfo m_antiqueItemInfo = null;
        /// <summary>
        /// 主题Id
        /// </summary>
        private int m_nThemeId;
        #endregion

        #region 属性
        /// <summary>
        /// 获取当前的模型
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_IMoudlePlay; }
        }

        public UiAntiqueCollectSureLogic(CMoudlePlay iMoudlePlay)
        {
            m_IMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 古董信息
        /// </summary>
        public CAntiqueItemInfo aAntiqueItemInfo
        {
            get { return m_antiqueItemInfo; }
        }
        #endregion

        #region 生命周期

        public override void Open()
        {
            // Closing first resets the stored ids. Open(item, ids) closes a showing window before
            // storing the new values, so they are kept. Keep the store-then-Open order in mind when
            // changing either method.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrAntiqueCollectSurePath,
                TUiResourceType.EUi);
            base.Open();
        }

        #endregion

        #region 初始化信息


        /// <summary>
        /// 初始化信息
        /// </summary>
        /// <param name="info"></param>
        public void Open(CAntiqueItemInfo antiqueItemInfo, int nAntiqueCollectId, int nThemeId)
        {
            if (antiqueItemInfo != null)
            {
                if (IsShowing)
                {
                    Close();
                }
                m_antiqueItemInfo = antiqueItemInfo;
                m_nAntiqueCollectId = nAntiqueCollectId;
                m_nThemeId = nThemeId;
                Open();
            }
        }
        /// <summary>
        /// 确定收藏
        /// </summary>
        public void Sure()
        {
            // Sends the item's uid with its bag type from aModelData. Nothing is sent if the item
            // was cleared by Close. The window stays open until the collect event closes it.
            if (m_IMoudlePlay != null && m_antiqueItemInfo != null)
            {
                m_IMoudlePlay.LogicAntique.SendCCollectAntiqueMsg(m_nThemeId, m_antiqueItemInfo.strUid, m_nAntiqueCollectId, (E_BagType)m_antiqueItemInfo.aModelData.bag_type);
            }
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            m_nAntiqueCollectId = 0;
            m_nThemeId = 0;
            m_antiqueItemInfo = null;
            base.Close();
        }
        #endregion
    }
}

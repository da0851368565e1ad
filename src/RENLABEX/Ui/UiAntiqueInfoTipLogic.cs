/*
 * Opens a tip at popup level that shows one antique, with flags telling the view whether to show
 * the release and appraisal buttons. Open(info, release, appraisal) stores the flags and the item
 * before calling Open, which loads the prefab. Close leaves the item and the flags in place, so
 * AppraisalAntique can still read the model id after closing the tip.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 显示一个古董详细面板
    /// </summary>
    public class UiAntiqueInfoTipLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 古董详细面板地址常量
        /// </summary>
        public const string const_strDesigner =
            "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TipsInfoWindow/ui_Antique_TipsInfoWindow.prefab";

        /// <summary>
        /// Both flags keep their values from the last Open(info, ...) until the next one.
        /// </summary>
        private bool m_bReleaseButtonVisible = false;
        private bool m_bAppraisalButtonVisible = false;

        /// <summary>
        /// 遗弃按钮是否可见
        /// </summary>
        public bool ReleaseButtonVisible
        {
            get { return m_bReleaseButtonVisible; }
        }

        /// <summary>
        /// 鉴定按钮是否可见
        /// </summary>
        public bool AppraisalButtonVisible
        {
            get { return m_bAppraisalButtonVisible; }
        }

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 获取当前的模型
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private CAntiqueItemInfo m_AntiqueItemInfo;

        /// <summary>
        /// 古董物品信息
        /// </summary>
        public CAntiqueItemInfo AntiqueItemInfo
        {
            get { return m_AntiqueItemInfo; }
        }


        public UiAntiqueInfoTipLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// UI打开执行逻辑
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strDesigner,
                TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// UI关闭执行逻辑
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 打开古董详细面板
        /// </summary>
        public void Open(CAntiqueItemInfo AntiqueInfo, bool bReleaseButtonVisible, bool bAppraisalButtonVisible)
        {
            // The flags and the item are stored before Open so the view can read them once the
            // window opens.
            m_bReleaseButtonVisible = bReleaseButtonVisible;
            m_bAppraisalButtonVisible = bAppraisalButtonVisible;
            m_AntiqueItemInfo = AntiqueInfo;
            Open();
        }


        /// <summary>
        /// 鉴定古董
        /// </summary>
        public void AppraisalAntique()
        {
            // Closes first and then opens the appraisal UI with the item's model id and 0. This
            // needs an item stored by Open(info, ...), because the model id is read after closing.
            Close();
            //打开鉴定界面
            m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal,
                m_AntiqueItemInfo.nModelId, 0);
        }

        /// <summary>
        /// 遗弃古董
        /// </summary>
        public void ReleaseAntique()
        {

        }
    }
}

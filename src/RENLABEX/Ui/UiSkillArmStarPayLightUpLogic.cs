/*
 * Carries a star tray and a light-up cost into a reusable window. Open(info, totalCost) stores
 * both and then loads the prefab, and the view reads them through StarTrayInfo and TotalCost. The
 * cost is taken as given from the caller, not computed here. Close resets the tray to null and the
 * cost to 0.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 符文符能盘点亮复用界面
    /// </summary>
    public class UiSkillArmStarPayLightUpLogic : BomberUiLogicBase
    {
        #region MoudlePlay
        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        #endregion

        /// <summary>
        /// 符能盘信息
        /// </summary>
        public CStarTrayInfo StarTrayInfo
        {
            get { return m_starTrayInfo; }
        }

        /// <summary>
        /// 点亮花费
        /// </summary>
        public int TotalCost
        {
            get { return m_totalCost; }
        }
        /// <summary>
        /// 构造函数.
        /// </summary>
        public UiSkillArmStarPayLightUpLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindowRuneItemWindow.prefab";
        CMoudlePlay m_aMoudlePlay;
        
        /// <summary>
        /// 盘信息
        /// </summary>
        CStarTrayInfo m_starTrayInfo;
        /// <summary>
        /// 点亮花费
        /// </summary>
        int m_totalCost;

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open(CStarTrayInfo info,int totalCost)
        {
            m_starTrayInfo = info;
            m_totalCost = totalCost;
            Open();
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            // Opening without arguments keeps whatever tray and cost were stored last, which are
            // null and 0 after a Close.
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            m_starTrayInfo = null;
            m_totalCost = 0;
            base.Close();
        }
    }
}

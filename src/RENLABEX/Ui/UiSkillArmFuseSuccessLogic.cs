/*
 * Shows the fuse success tip for one arm item. Open(info) stores the item and loads the window
 * prefab, the view reads it through ArmItemInfo, and Close drops it.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 符文融合成功界面
    /// </summary>
    public class UiSkillArmFuseSuccessLogic : BomberUiLogicBase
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
        /// 构造函数.
        /// </summary>
        public UiSkillArmFuseSuccessLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public const string const_strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_RuneTips.prefab";
        /// <summary>
        /// 当前道具信息
        /// </summary>
        CArmItemInfo m_armItemInfo;
        CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 打开界面
        /// </summary>
        public void Open(CArmItemInfo info)
        {
            m_armItemInfo = info;
            // The parameterless Open does not reset the item, so calling it directly shows the
            // last stored item, or none after a Close.
            Open();
        }
        /// <summary>
        /// 当前道具信息
        /// </summary>
        public CArmItemInfo ArmItemInfo
        {
            get { return m_armItemInfo; }
        }

        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strPath, TUiResourceType.EUi, false);
            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            m_armItemInfo = null;
            base.Close();
        }
    }
}

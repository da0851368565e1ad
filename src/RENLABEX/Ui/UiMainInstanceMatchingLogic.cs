/*
 * Shows the cancel-matching button on the main UI layer and forwards its click to the instance
 * logic, which sends the cancel-match message.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiMainInstanceMatchingLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MatchingCancelButton/ui_MatchingCancelButton.prefab";

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// 玩家模块
        /// </summary>
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiMainInstanceMatchingLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_aMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// 取消匹配
        /// </summary>
        public void CancelMatch()
        {
            // Only sends the cancel request; this window does not close itself here.
            m_aMoudlePlay.InstanceLogic.SendCancelMatchMsg();
        }
    }
}

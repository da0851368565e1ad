/*
 * Controller for the full-screen boss challenge window. Open registers the window and its three
 * panel templates only while the window is hidden, so a repeated Open does nothing. AnalyseParas
 * takes the boss to show from the first open parameter, then lets the base class handle the
 * parameters.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古墓挑战
    /// </summary>
	public class UiFieldBossLogic : BomberUiLogicBase
    {
        const string strFieldBossPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/ui_GuMuXiongXieWindow.prefab";
        public const string strFieldBossPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_GuMuModel.prefab";
        public const string strFieldBossItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_RewardModel.prefab";
        public const string strFieldBossKOItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_Tips.prefab";
        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiFieldBossLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing == false)
            {
                this.AddNeedResources(strFieldBossPath, TUiResourceType.EUi, false);
                this.AddNeedResources(strFieldBossPanel, TUiResourceType.EPanel, false);
                this.AddNeedResources(strFieldBossItem, TUiResourceType.EPanel, false);
                this.AddNeedResources(strFieldBossKOItem, TUiResourceType.EPanel, false);
                base.Open();
            }
        }

        public int OpenedShowBossId = 0;
        /// <summary>
        /// The first parameter becomes OpenedShowBossId, with 0 meaning no boss. The value is reset
        /// on every call, so a later open without a boss id does not keep the previous one; for
        /// example, (1203, 0) gives 1203, and a following (0, 0) gives 0.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            OpenedShowBossId = 0;
            if (nPara1 != 0)
            {
                OpenedShowBossId = nPara1;
            }
            base.AnalyseParas(nPara1, nPara2);
        }

        public override bool FullScene()
        {
            return true;
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FieldBoss;
        }


    }
}

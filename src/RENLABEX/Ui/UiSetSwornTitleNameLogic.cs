/*
 * Pop-up logic for renaming the sworn title. Opening subscribes to the title-name update, and
 * submitting hands the name to the dragon team logic. The update shows a notice and closes the
 * window. A gratis flag set by Open(bool) lasts until Close resets it.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Game;
    using message;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class UiSetSwornTitleNameLogic : BomberUiLogicBase
    {
        private const string strSetSwornTitleNamePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_ChangeNameWindow.prefab";
        private CMoudlePlay m_iMoudlePlay;

        public UiSetSwornTitleNameLogic(CMoudlePlay iMouldPlay)
        {
            this.m_iMoudlePlay = iMouldPlay;
        }

        public override void Close()
        {
            // Reset before the base close so a later plain Open starts with BGratis false.
            this.BGratis = false;
            this.MoudlePlay.DragonLogic.EventUpdateSwornTitleName -= new CLogicDragonTeamManager.DelegateUpdateSwornTitleName(this.UpdateSwornTitleName);
            base.Close();
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_SwornBrotherWindow/ui_SwornBrother_ChangeNameWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            this.MoudlePlay.DragonLogic.EventUpdateSwornTitleName += new CLogicDragonTeamManager.DelegateUpdateSwornTitleName(this.UpdateSwornTitleName);
            base.Open();
        }

        /// <summary>
        /// Sets the flag before opening so it is already in place while the window opens.
        /// </summary>
        public void Open(bool bGratis)
        {
            this.BGratis = bGratis;
            this.Open();
        }

        public void SetTitleName(string strTitleName)
        {
            this.MoudlePlay.DragonLogic.SendSetTitleName(strTitleName);
        }

        private void UpdateSwornTitleName()
        {
            this.MoudlePlay.ShowNotice(90096049, 0);
            this.Close();
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;

        public CMoudlePlay MoudlePlay =>
            this.m_iMoudlePlay;

        /// <summary>
        /// Only Open(bool) sets it true; the parameterless Open keeps the current value.
        /// </summary>
        public bool BGratis { get; private set; }
    }
}

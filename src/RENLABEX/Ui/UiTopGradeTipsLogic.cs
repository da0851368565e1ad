/*
 * Shows a full-scene tip window whose view reads the type and parameters through TipsType and
 * Param. When loading finishes it turns the RPG animation status on and closes any showing guide.
 * Close turns that status off and runs the aAction callback.
 */
using System;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public  class UiTopGradeTipsLogic : BomberUiLogicBase
    {
        const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TopGradeOpenTipsWindow/ui_TopGradeOpenTipsWindow.prefab";
        private TopGradeTipsType type;
        public TopGradeTipsType TipsType { get { return type; } }
        private object[] param;
        public object[] Param { get { return param; } }

		private Action m_aAction;

        public void Open(TopGradeTipsType type, params object[] prs)
        {
            this.type = type;
            // Stored before Open so they are in place when the view reads them.
            param = prs;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            base.Open();
        }
		
		public override bool FullScene ()
		{
			return true;
		}
		
		public override void DesignerLoadFinish ()
		{
			
			base.DesignerLoadFinish ();
			UILogicManager.Instance.SetRpgAniStatus(true);

            if (CGameMaster.Instance.MoudlePlay.UIGuideLogic.IsShowing)
            {
                CGameMaster.Instance.MoudlePlay.UIGuideLogic.Close();
            }
		}
		
		public override void Close ()
		{
     
			UILogicManager.Instance.SetRpgAniStatus(false);
			// 添加关闭回调 TJUNJ-140
			if (aAction!=null)
				{
					// The callback is not cleared, so it runs on every Close, including the one
					// Open makes when the window is already showing.
					aAction();
				}
			base.Close ();
		}
		
		public Action aAction 
		{
			get{ return m_aAction;}
			set{ m_aAction = value;}
		}
    }
}

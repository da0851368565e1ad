/*
 * Designer for a tip window holding one label; ClickClose, tagged with BomberUiMethodEditor,
 * closes the owning UI logic, while Init and Release only call the base.
 */
using UnityEngine;

using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTeamTipDesigner : NGUIDesignerBase
    {

        #region 自动生成的勿动
        // <GenerateUiCodeBegin>

    	public UILabel mTipLabel;

        // <GenerateUiCodeEnd>
        #endregion
        // Use this for initialization
        public override void Init () 
    	{
    		base.Init ();
    	}
    	
    	[BomberUiMethodEditor]
    	void ClickClose()
    	{
    		UiLogic.Close ();
    	}
    	
    	public override void Release ()
    	{
    		base.Release ();
    	}
    }
}

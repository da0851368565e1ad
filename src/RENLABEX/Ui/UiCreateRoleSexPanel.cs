

/*
 * Panel exposing a read-only sex value set in the Unity inspector.
 */
namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiCreateRoleSexPanel : NGUIPanelBase
    {
		//-- 界面属性
		
		[BomberUiFieldEditor]
		[UnityEngine.SerializeField]
		private E_Sex nSex;

		public E_Sex NSex
		{
			get { return nSex; }
		}
    }
	
	
}

/*
 * Full-screen dark shade shown at the loading window level. Shade stores the requested state in
 * m_aShade and passes it to EventShade when a listener is set. The window reports UI type UI_Shade
 * and group -1.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 遮黑UI
	/// </summary>
	public class UiShadeLogic:BomberUiLogicBase
	{
        public UiShadeLogic()
        {
        }
		/// <summary>
		/// 遮黑界面
		/// </summary>
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ShadeWindow/ui_ShadeWindow.prefab";//prefab
		/// <summary>
		/// 遮黑状态
		/// </summary>
		public Boolean m_aShade = false;
		/// <summary>
		/// 定时器
		/// </summary>
		private float m_fTime = 0f;

        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);//prefab
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

		public float Time {get{ return m_fTime; }}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_Loading;
		}
		
		public delegate void DelegateShade(Boolean aShade);
		public DelegateShade EventShade;
		public void Shade(Boolean aShade)
		{
			// The state is stored before the event fires, so a listener that reads m_aShade sees
			// the new value.
			m_aShade = aShade;
			if (EventShade != null)
			{
				EventShade(aShade);
			}
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_Shade;
		}

		public override int GetUIGroup()
		{
			return -1;
		}


    }
}

using UnityEngine;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 坐骑和宠物都有的相同展示类
	/// </summary>
	[BomberUiPanelEditor]
	public class ModeAppearanceCommonHeaderInfo : NGUIPanelBase 
	{

	}
}

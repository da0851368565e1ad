using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 界面：装备炼化結果
	/// </summary>
	public class UiEquipRefiningResultPanel : NGUIPanelBase
	{
	}
}

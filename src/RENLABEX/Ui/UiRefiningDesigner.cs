using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 界面：装备炼化界面
	/// </summary>
	internal class UiRefiningDesigner : NGUIDesignerBase
	{
	}
}

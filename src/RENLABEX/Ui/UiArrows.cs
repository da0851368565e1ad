/*
 * Switches between an up arrow and a down arrow so that exactly one of them is visible, based on
 * one flag.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 升级时候上升的这个Panel
	/// </summary>
	[Serializable]
	public class UiArrows
	{
        [SerializeField, Tooltip("上升箭头")]
		GameObject uiUpArrowsSwithch;

        [SerializeField, Tooltip("下降箭头")]
		GameObject uiDownArrowsSwitch;

		public void SetUp(bool bUpArrows)
		{
			CommonDesigner.SetObjectVisable( uiUpArrowsSwithch, bUpArrows );

			CommonDesigner.SetObjectVisable( uiDownArrowsSwitch, !bUpArrows );
		}
	}
}

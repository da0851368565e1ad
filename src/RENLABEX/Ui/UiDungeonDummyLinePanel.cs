/*
 * Places a line sprite between two points on the dungeon map. Both ends are converted with
 * ConvertToMap, and the panel sits at the start point. It is rotated so its local x axis points at
 * the end point, and the line type selects the icon.
 */
using UnityEngine;


namespace RENLABEX.Ui
{
	public class UiDungeonDummyLinePanel : NGUIPanelBase
	{
		public UISprite m_uiSprite;

		public void Setup(UiDungeonLinePanel.E_LineType eType, Vector2 v2Start, Vector2 v2End, Transform trsRoot, int size, int theCorrectValue)
		{
			transform.parent = trsRoot;
			v2Start = UiDungeonTools.ConvertToMap(v2Start, size);
			v2End = UiDungeonTools.ConvertToMap(v2End, size);
			transform.localPosition = v2Start;
			Vector2 v2Forward = v2End - v2Start;
			transform.localRotation = Quaternion.FromToRotation(Vector3.right, v2Forward);
			transform.localScale = Vector3.one;

			// Any line type other than the two listed keeps the two-way icon id set here.
			int nIconID = 91202362;
			switch (eType)
			{
				case UiDungeonLinePanel.E_LineType.TwoWay_Small:
					nIconID = 91202362;
					break;
				case UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small:
					nIconID = 91202366;
					break;
			}
            SetIcon(m_uiSprite, nIconID);
		}
	}
}

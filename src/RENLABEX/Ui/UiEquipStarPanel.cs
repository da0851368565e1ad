/*
 * Shows a star rating: SetStar activates the first nMaxNum star sprites and greys each one at or
 * beyond nStarNum.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiEquipStarPanel : UiItemCommonPanelBase
	{
		#region  end值对应的widget
		public UITable startTable;
		public RenlabexUISprite[] m_arrStars;
		public Transform[] m_arrStarBacks;
		#endregion

		#region  对外接口
		public void SetStar(int nStarNum, int nMaxNum)
		{
			if (m_arrStars != null)
			{
				for (int i = 0; i < m_arrStars.Length; i++)
				{
					if (m_arrStars[i] != null)
					{
						m_arrStars[i].gameObject.SetActive(i < nMaxNum);
						// With 2 of 4, indices 0–1 stay coloured and 2–3 turn grey.
						m_arrStars[i].gray = (i + 1) > nStarNum;
					}
				}
			}
		}
		#endregion
	}
}

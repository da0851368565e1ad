/*
 * Holds an item icon sprite and a count label whose visibility is switched together; either
 * reference may be unassigned, and it is then skipped.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	[System.Serializable]
	public class TaskRewardsPanel
	{
		[UnityEngine.SerializeField, UnityEngine.Tooltip("item名字")] public RenlabexUISprite m_uiSpriteItemIcon;
		[UnityEngine.SerializeField, UnityEngine.Tooltip("item数量")] public UILabel m_uiLabelItemCount;

		public void SetDefault(bool IsTrue)
		{
			if (m_uiSpriteItemIcon != null)
			{
				m_uiSpriteItemIcon.gameObject.SetActive(IsTrue);
			}
			if (m_uiLabelItemCount != null)
			{
				m_uiLabelItemCount.gameObject.SetActive(IsTrue);
			}
		}
	}
}

/*
 * Shows one badge tile in the achievement overview: a first-level catalog's icon, its name and its
 * points progress, and reports the catalog id when the tile is clicked. Init registers the click
 * on the collider. SetupItemInfo stores the catalog id and asks the overview logic for that
 * catalog's point totals. Release drops the callback and resets the id.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiAchievementPandectBadgeItemPanel : NGUIPanelBase
	{
		[SerializeField][Tooltip("徽章Icon")]
		public RenlabexUISprite m_uiSpriteBadgeIcon;
		
		[SerializeField][Tooltip("徽章名字")]
		public UILabel m_uiLabelBadgeName;
		
		[SerializeField][Tooltip("徽章进度Label")]
		public UILabel m_uiLabelProgress;
		
		[SerializeField][Tooltip("徽章进度UIProgressBar")]
		public UIProgressBar m_uiProgressBar;
		
		[SerializeField][Tooltip("徽章点击区域")]
		public GameObject m_uiItemBoxCollider;
		
		public delegate void DelegateOnItemClick(int typeid);
		public DelegateOnItemClick EventOnItemClick;
		
		/// <summary>
		/// Set by SetupItemInfo and passed to EventOnItemClick; Release resets it to 0.
		/// </summary>
		private int m_aFirstCatalogTypeId;
		
		public override void Init()
		{
			base.Init();
			
			if(m_uiItemBoxCollider != null)
			{
				// The designer calls Init on each tile just before SetupItemInfo, so the click is
				// live once the tile is filled.
				m_uiItemBoxCollider.gameObject.AddClickEvent(OnClickBadgeIcon);
			}
		}
		
		private void OnClickBadgeIcon(GameObject go)
		{
			if(EventOnItemClick != null)
			{
				EventOnItemClick(m_aFirstCatalogTypeId);
			}
		}
		
		public void SetupItemInfo(AchievementFirstCatalogData _datas,UiAchievementPandectLogic _logic)
		{
			m_aFirstCatalogTypeId = _datas.iId;
			// The logic is asked for this catalog's current and maximum points, keyed by the id
			// stored on the line above.
			CAchievementInfo.AchievementFirstCatalogModel _model = _logic.GetFirstCatalogParamById(m_aFirstCatalogTypeId);
			if(_model == null)
			{
				// Without a model the tile shows 0 of 0 points and an empty bar.
				_model = new CAchievementInfo.AchievementFirstCatalogModel();
				_model.nNewAchievementPoint = 0;
				_model.nMaxAchievementPoint = 0;
			}
			
			if(_datas != null)
			{
				if(m_uiSpriteBadgeIcon != null)
				{
					SetIcon(m_uiSpriteBadgeIcon,_datas.strIcon);
				}
				
				
				if(m_uiLabelBadgeName != null)
				{
					m_uiLabelBadgeName.text = _datas.strName;
				}
				
				if(m_uiLabelProgress != null)
				{
					// Shows current over maximum points; 30 of 120 reads "30/120".
					m_uiLabelProgress.text = string.Format("{0}/{1}", _model.nNewAchievementPoint, _model.nMaxAchievementPoint);
				}
				
				if(m_uiProgressBar != null)
				{
					// Example: 30 of 120 points gives 0.25. A zero maximum shows an empty bar.
					float _value = _model.nMaxAchievementPoint > 0 ? (float)_model.nNewAchievementPoint / (float)_model.nMaxAchievementPoint : 0f;
					m_uiProgressBar.value = _value;
				}
			}
		}
		
		public override void Release()
		{
			EventOnItemClick = null;
			m_aFirstCatalogTypeId =0;
			base.Release();
		}
		
		
	}
}

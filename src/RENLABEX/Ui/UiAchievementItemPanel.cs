/*
 * Fills one achievement row from a CAchievementBase model: icon, quality background, name,
 * description, progress, reward slots and points, plus handlers for the share, claim and
 * background-click areas. SetUp stores the model and the show logic, and every click handler reads
 * both. UpdateAchievementGetAward chooses between the progress widgets, the claim button and the
 * finish-time widgets from the model's bFinish and bRewardState flags. Release clears the child
 * object list and every handler so that a pooled row cannot call into a model it no longer shows.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine;


namespace RENLABEX.Ui
{
	public class UiAchievementItemPanel : UiItemCommonPanelBase
	{
		[Header("成就参数相关")]

		[SerializeField][Tooltip("成就图标")]
		private UISprite		m_uiAchIcon;
		[SerializeField][Tooltip("背景")]
		private UISprite		m_uiAchBg;
		[SerializeField][Tooltip("名字")]
		private UILabel			m_uiAchName;
		[SerializeField][Tooltip("成就描述")]
		private UILabel			m_uiAchDetails;
		[Header("完成相关")]

		[SerializeField][Tooltip("完成时间控制器")]
		private GameObject		m_ObjTimeFinishColl;
		[SerializeField][Tooltip("完成的OBJ控制器")]
		private GameObject		m_ObjIconFinish;
		[SerializeField][Tooltip("完成时间")]
		private UILabel			m_uiFinishTime;
		[SerializeField][Tooltip("分享按钮")]
		private GameObject		m_uiBtnShare;

		[Header("进度条相关")]

		[SerializeField][Tooltip("成就进度条的开关")]
		private GameObject      m_objProgressSwitch;
		[SerializeField][Tooltip("进度条显示文字")]
		private UILabel         m_uiProgressLabel;
		[SerializeField][Tooltip("进度条")]
		private UIProgressBar   m_uiprogressSlider;

		[Header("奖励")]
		[SerializeField][Tooltip("奖励挂点")]
		private List<UiItemCommonPanel> m_ltRewards;

		[SerializeField][Tooltip("成就点")]
		private UILabel				m_uiLPoint;

		[SerializeField][Tooltip("标题栏刷新位置")]
		private UITable             m_uiUpdateTitle;

		[Header("子成就相关")]
		[SerializeField][Tooltip("是否有子成就")]
		private UISprite			m_uiHasChild;

		[Header("点击与背景")]
		[SerializeField][Tooltip("点击")]
		private GameObject          m_uiObjBgCollider;

		[SerializeField][Tooltip("点击的Toggle")]
		private UIToggle            m_uiToggleBgCollider;

		[Header("新增")]
		[SerializeField][Tooltip("领取按钮")] 
		private GameObject m_uiBtnGetAchievementAward;
		
		/// <summary>
		/// Both are set by SetUp; the share, claim, details and background handlers all read them,
		/// so clicks before SetUp do nothing or fail.
		/// </summary>
		private CAchievementBase    m_aParamModel;
		private UiAchievementShowLogic m_uiLogic;

		public CAchievementBase ParamModel
		{
			get { return m_aParamModel; }
		}

		public delegate void DelegateUpdateUiSite();

		public DelegateUpdateUiSite EventUpdateUiSite;
		
		private List<GameObject> m_ltAchieventChild;

		/// <summary>
		/// Caller-supplied callback, run with this row's gameObject after OnClickBgCollider has
		/// handled the click itself.
		/// </summary>
		private UIEventListener.VoidDelegate EventOnclickCollider;

		public override void Release()
		{
			// The child list is handed back through the show logic before the handlers are
			// dropped.
			ToolsForUI.ClearObjList(ref m_ltAchieventChild, m_uiLogic);

			EventOnclickCollider = null;

			if (m_uiObjBgCollider != null)
			{
				UIEventListener.Get(m_uiObjBgCollider).onClick	= null;
			}

			if (m_uiBtnShare != null)
			{
				UIEventListener.Get(m_uiBtnShare).onClick	= null;
			}

			EventUpdateUiSite = null;

			base.Release();
		}

		public void SetUp(CAchievementBase _model, UiAchievementShowLogic uilogic, CAchievementBase _nextModel, bool bSelect, 
			UIEventListener.VoidDelegate _EventOnclickCollider = null)
		{
			m_uiLogic	= uilogic;
			m_aParamModel	= _model;

			// The model field is already overwritten with null here, so the null checks in the
			// background and share handlers make an empty row ignore those clicks, while the
			// widgets keep whatever they showed before.
			if (m_aParamModel == null)
			{
				return;
			}

			if (m_uiHasChild != null)
			{
				// The child marker shows only when the son list exists and has at least one entry.
				bool bshow = !(m_aParamModel.m_ltAchievementSon == null || m_aParamModel.m_ltAchievementSon.Count == 0);

				m_uiHasChild.transform.gameObject.SetActive(bshow);

				if (bshow)
				{
					UpdateChildSwitch();
				}
			}

			if (m_uiAchIcon != null)
			{
				SetIcon(m_uiAchIcon, m_aParamModel.TemplateDate.icon, null);
			}

			if (m_uiAchBg != null)
			{
				SetAchievementQualityIcon(m_uiAchBg, m_aParamModel.TemplateDate.star);
			}

			if (m_uiAchName != null)
			{
				m_uiAchName.text	= m_aParamModel.TemplateDate.name;
			}

			if (m_uiAchDetails != null)
			{
				m_uiAchDetails.text = m_aParamModel.TemplateDate.detailsID;
			}

			// The default id of -1 means no id filter, so the finish and claim widgets are
			// refreshed for this row's model.
			UpdateAchievementGetAward();

			if (m_uiProgressLabel != null)
			{
				m_uiProgressLabel.text = _model.AchievementProgressText();
			}

			if (m_uiprogressSlider != null)
			{
				m_uiprogressSlider.value = _model.NewProgress;
			}

			// Slot i is filled only while the template has a reward at index i; for example, 3
			// slots and 2 rewards fill slots 0 and 1 and hide slot 2. m_ltRewards must be
			// assigned, because the loop reads its Count with no null check.
			for (int i = 0; i<m_ltRewards.Count; ++i)
			{
				if (m_ltRewards[i] == null)
				{
					continue;
				}
				
				if (m_aParamModel.TemplateDate.reward != null && i < m_aParamModel.TemplateDate.reward.Length)
				{
					CItemBaseInfo  aInfo = new CNormalItemInfo(m_aParamModel.TemplateDate.reward[i].ID, false, 0);
					CItemBaseCell aData = new CItemBaseCell(aInfo);
					aData.Count = m_aParamModel.TemplateDate.reward[i].num;
					m_ltRewards[i].Setup(aData, false, true, false, false);
					m_ltRewards[i].gameObject.SetActive(true);
				}
				else
				{
					m_ltRewards[i].gameObject.SetActive(false);
				}
			}

			if (m_uiLPoint != null)
			{
				m_uiLPoint.text = m_aParamModel.GetAchievementPoint().ToString();
			}

			if (m_uiBtnShare != null)
			{
				m_uiBtnShare.SetActive(m_aParamModel.bFinish);
				UIEventListener.Get(m_uiBtnShare).onClick = null;
				// Assigning with = replaces any handler from an earlier SetUp, so a reused row
				// does not fire the share action twice.
				UIEventListener.Get(m_uiBtnShare).onClick 		= OnClickShare;
			}

			if (m_uiObjBgCollider != null)
			{
				UIEventListener.Get(m_uiObjBgCollider).onClick	= null;
				UIEventListener.Get(m_uiObjBgCollider).onClick 	= OnClickBgCollider;
			}

			// When no toggle is wired in the inspector, the collider object's own UIToggle is used
			// if it has one.
			if (m_uiToggleBgCollider == null && m_uiObjBgCollider != null)
			{
				m_uiToggleBgCollider			= m_uiObjBgCollider.GetComponent<UIToggle>();
			}

			if (m_uiToggleBgCollider != null)
			{
				// Turning off startsActive makes the state passed in as bSelect decide the toggle,
				// rather than its starting value.
				m_uiToggleBgCollider.startsActive	= false;
				m_uiToggleBgCollider.Set(bSelect);
			}

			EventOnclickCollider		= null;
			EventOnclickCollider		= _EventOnclickCollider;

			if (m_uiUpdateTitle != null)
			{
				// The label texts may have changed size, so the table is asked to lay its children
				// out again on its next update.
				m_uiUpdateTitle.repositionNow	= true;
			}
		}

		/// <summary>
		/// A real id refreshes the row only when it matches this model's m_nAchievementId; for
		/// example, id 5 on a row whose model has id 7 returns at once.
		/// </summary>
		private void UpdateAchievementGetAward(int nAchievementId = -1)
		{ 
			if (m_aParamModel == null || nAchievementId != -1 && m_aParamModel.m_nAchievementId != nAchievementId)
			{
				return;
			}
		
			// Not finished shows the progress switch only. Finished with bRewardState false shows
			// only the claim button. Finished with bRewardState true shows the finish time and the
			// finish icon.
			var bFinish = m_aParamModel.bFinish && m_aParamModel.bRewardState;
		
			CommonDesigner.SetObjectVisable(m_ObjTimeFinishColl, bFinish);
			CommonDesigner.SetObjectVisable(m_ObjIconFinish	, bFinish);
			CommonDesigner.SetObjectVisable(m_uiBtnGetAchievementAward, m_aParamModel.bFinish && !m_aParamModel.bRewardState);
			if (m_uiBtnGetAchievementAward != null)
			{
				// Bound with = on each refresh, so repeated calls replace the handler instead of
				// stacking it.
				UIEventListener.Get(m_uiBtnGetAchievementAward).onClick = OnClickGetAchievementAward;
			}
				
			if (m_uiFinishTime != null)
			{
				CommonDesigner.SetObjectVisable(m_uiFinishTime.gameObject, bFinish);
					
				// The time text is written even while the label is hidden.
				m_uiFinishTime.text	= ToGameTime(m_aParamModel.nFinishTime);
			}
				
			CommonDesigner.SetObjectVisable(m_objProgressSwitch, !m_aParamModel.bFinish);
		}

		/// <summary>
		/// This only sends the request through the logic; the row changes only when
		/// UpdateAchievementGetAward runs again.
		/// </summary>
		private void OnClickGetAchievementAward(GameObject go)
		{
			if (m_uiLogic != null && m_aParamModel != null)
			{	
				// 获取奖励
				m_uiLogic.m_iMouldPlay.LogicAchievement.SendGetAchievementAward(m_aParamModel);
			}
		}

		public void UpdateChildSwitch()
		{

		}

		public string ToGameTime(long time)
		{
			return CTools.GetBJNowRealTime(time);
		}

		/// <summary>
		/// A row whose template has a child list and whose model has sons takes the child branch;
		/// any other row opens the details view. Both cases then select the toggle and run the
		/// caller's callback.
		/// </summary>
		private void OnClickBgCollider(GameObject go)
		{
			if (m_aParamModel == null)
			{
				return;
			}

			if (m_aParamModel.TemplateDate.ltChild != null && m_aParamModel.m_ltAchievementSon != null && m_aParamModel.m_ltAchievementSon.Count > 0 )
			{
				UpdateChildSwitch();
			}
			else
			{
				OnClickOpenAchievementDetails();
			}

			if (m_uiToggleBgCollider != null)
			{
				m_uiToggleBgCollider.Set(true);
			}

			if (null != EventOnclickCollider)
			{
				EventOnclickCollider(gameObject);
			}
		}

		private void OnClickShare(GameObject go)
		{
			if (m_aParamModel == null)
			{
				return;
			}

			m_uiLogic.ShareAchievement(m_aParamModel);
		}

		private void OnClickOpenAchievementDetails()
		{
			m_uiLogic.OpenItemParam(m_aParamModel);
		}
	}
}

/*
 * Fills one row of the overview's recent or upcoming list from a CAchievementBase. The background
 * art is picked by the template's is_topic value, and the icon, quality frame, shortened name and
 * description, and either the finish time or a progress bar are set from the model. Init hooks the
 * click area, a click passes the stored achievement to EventOnItemClick, and Release clears both.
 */
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiAchievementPandectRecentItemPanel : NGUIPanelBase
	{
		
		public delegate void DelegateOnItemClick(CAchievementBase AchInfo);
		
		[SerializeField][Tooltip("成就名字")]
		public UILabel m_uiRecentItemName;
		
		[SerializeField][Tooltip("成就描述")]
		public UILabel m_uiRecentItemDesc;
		
		[SerializeField][Tooltip("成就图标")]
		public RenlabexUISprite m_uiSpriteIcon;
		
		[SerializeField][Tooltip("成就图标背景")]
		public RenlabexUISprite m_uiAchiBg;
		
		[SerializeField][Tooltip("成就进度条")]
		public UIProgressBar m_uiAchievementBar;
		
		[SerializeField][Tooltip("成就值xx/xx")]
		public UILabel m_uiLabelAchValue;
		
		[SerializeField][Tooltip("点击区域")]
		public GameObject m_uiItemBoxCollider;
		
		[SerializeField][Tooltip("完成时间")]
		public UILabel m_uiFinshTimeLabel;
		
		[SerializeField][Tooltip("完成时间显隐的控制器")]
		public GameObject m_objFinshTimeColl;
		
		[SerializeField][Tooltip("完成标志显隐的控制器")]
		public GameObject m_uiFinshIcon;

		[Header("背景板需要替换的部分")]
		[SerializeField][Tooltip("背景底板")] 
		private UISprite m_uiBg;

		[SerializeField][Tooltip("背景边框")] 
		private UISprite m_uiBgFrame;
		
		/// <summary>
		/// Set by SetupItemInfo and handed to EventOnItemClick on a click. A null argument to
		/// SetupItemInfo leaves it, and every widget, unchanged.
		/// </summary>
		private CAchievementBase m_aAchievementItemInfo;
		
		public DelegateOnItemClick EventOnItemClick;
		
		public override void Init()
		{
			if(m_uiItemBoxCollider != null)
			{
				this.m_uiItemBoxCollider.AddClickEvent(OnClickItem);
			}
			base.Init();
		}
		
		private void OnClickItem(GameObject go)
		{
			if(this.EventOnItemClick != null)
			{
				this.EventOnItemClick(m_aAchievementItemInfo);
			}
		}
		
		public override void Release()
		{
			EventOnItemClick = null;
			m_aAchievementItemInfo = null;
			base.Release();
		}
		
		public void SetupItemInfo(CAchievementBase _data)
		{
			if(_data != null)
			{
				// This base and frame pair is kept only when is_topic is 1; any other value swaps
				// in the second pair below.
				var bgId = (int) EGuiResource_91._91202252;
				var bgFrame = (int) EGuiResource_91._91202253;
				         		
				// 普通成就？
				if (_data.TemplateDate.is_topic != 1)
				{
					bgId = (int) EGuiResource_91._91202254;
					bgFrame = (int) EGuiResource_91._91202255;
				}
				
				// 设置底板
				if (m_uiBg != null)
				{
					this.SetIcon(m_uiBg, bgId);
				}

				// 设置边框
				if (m_uiBgFrame != null)
				{
					this.SetIcon(m_uiBgFrame, bgFrame);
				}  

				
				m_aAchievementItemInfo = _data;
				
				// A finished achievement shows the finish icon and the time holder and hides the
				// bar; an unfinished one does the reverse.
				if(m_uiFinshIcon != null)
				{
					m_uiFinshIcon.gameObject.SetActive(_data.bFinish);
				}
				if(m_objFinshTimeColl != null)
				{
					m_objFinshTimeColl.SetActive(_data.bFinish);
				}
				if(m_uiAchievementBar != null)
				{
					m_uiAchievementBar.gameObject.SetActive(!_data.bFinish);
				}
				
				if(m_uiSpriteIcon != null)
				{
					this.SetIcon(m_uiSpriteIcon, _data.TemplateDate.icon);
				}

				if (m_uiAchiBg != null)
				{
					// The quality background is shown only for topic achievements, although its
					// sprite is set in either case.
					CommonDesigner.SetObjectVisable(m_uiAchiBg.gameObject, _data.TemplateDate.is_topic == 1);
					SetAchievementQualityIcon(m_uiAchiBg, _data.TemplateDate.star);
				}
				

				// Only the widget that is visible gets data: the time text for finished rows, and
				// the bar value for the others.
				if(_data.bFinish)
				{
					if(m_uiFinshTimeLabel != null)
					{
						m_uiFinshTimeLabel.text = CTools.GetBJNowRealTime((long)_data.nFinishTime);
					}
				}
				else
				{
					if(m_uiAchievementBar != null)
					{
						m_uiAchievementBar.value = _data.NewProgress;
					}
				}
				
				if(m_uiRecentItemName != null)
				{
					// The name is shortened to 6 and the description to 9 by GetTxtByWordMaxNum,
					// with "..." as the suffix.
					m_uiRecentItemName.text = _data.TemplateDate.name.GetTxtByWordMaxNum(6, "...", true);
				}
				if(m_uiRecentItemDesc != null)
				{
					m_uiRecentItemDesc.text = _data.TemplateDate.detailsID.GetTxtByWordMaxNum(9, "...", true);
				}
				
				if(m_uiLabelAchValue != null)
				{
					m_uiLabelAchValue.text = _data.AchievementProgressText();
				}
			}
		}
	}
}

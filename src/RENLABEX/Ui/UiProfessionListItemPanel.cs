/*
 * Shows one profession card in the list and reports clicks on it. SetItem fills the card from a
 * ProfessionInfo and keeps it for clicks. The list screen subscribes to OnClickEvent and passes
 * its scroll view in through SetScrollView. Clicks on unlocked professions raise OnClickEvent, and
 * clicks on locked ones show a notice.
 */
using RENLABEX.Game;
using System;
using UnityEngine;
namespace RENLABEX.Ui
{
	public class UiProfessionListItemPanel : UiItemCommonPanelBase
	{
		[SerializeField]
		[Tooltip("图标")]
		private UISprite icon;
		[SerializeField]
		[Tooltip("职业文本")]
		private UILabel nameLabel;
		[SerializeField]
		[Tooltip("等级文本")]
		private UILabel levelLabel;
		[SerializeField]
		[Tooltip("职业描述文本")]
		private UILabel descLabel;
		[SerializeField]
		[Tooltip("锁挂点")]
		private GameObject lockObj;
		[SerializeField]
		[Tooltip("大背景图")]
		private UITexture bgTexture;
		[SerializeField]
		[Tooltip("状态文本框（和learnBtn互斥）")]
		private UILabel stateLabel;
		[SerializeField]
		[Tooltip("学习按钮（和stateLabel互斥）")]
		private GameObject learnBtn;
		[SerializeField]
		[Tooltip("制造标记")]
		private GameObject productionFlag;
		[SerializeField]
		[Tooltip("采集标记")]
		private GameObject collectFlag;
		[SerializeField]
		[Tooltip("拖动区")]
		private UIDragScrollView dragScrollView;
		[Header("事件挂点")]
		[SerializeField]
		[Tooltip("点击整块事件")]
		private GameObject clickBtn;
		private UiProfessionListLogic m_logic;
		private ProfessionInfo info;
		/// <summary>
		/// Raised with the stored info on a click, only when the profession is unlocked.
		/// </summary>
		public Action<ProfessionInfo> OnClickEvent;
		public override void Init()
		{
			this.m_logic = (base.UiLogic as UiProfessionListLogic);
			// Overwrites any serialized value, so the whole card's own GameObject receives the
			// click.
			this.clickBtn = base.gameObject;
			if (this.clickBtn != null)
			{
				ToolsForUI.AddClickEvent(this.clickBtn, new UIEventListener.VoidDelegate(this.OnClickItem));
			}
			base.Init();
		}
		public override void Release()
		{
			// Dropping subscribers here lets the list screen's handler go with the card.
			this.OnClickEvent = null;
			base.Release();
		}
		public void SetItem(ProfessionInfo info)
		{
			this.info = info;
			if (this.nameLabel != null)
			{
				this.nameLabel.text = CTools.GetTextByStrID(info.Template.name);
			}
			base.SetIcon(this.icon, info.Template.pic_id, null, false);
			if (this.levelLabel != null)
			{
				// A level of 0 or below is shown as 1.
				this.levelLabel.text = CTools.GetTextByStrID(90090623, new object[]
				{
					(info.level <= 0) ? 1 : info.level
				});
			}
			if (this.descLabel != null)
			{
				this.descLabel.text = CTools.GetTextByStrID(info.Template.summary);
			}
			if (this.stateLabel != null)
			{
				// Priority runs active, then locked, then uses remaining, then none left; the
				// third case needs m_logic, so Init must have run first.
				if (info.IsActived)
				{
					this.stateLabel.text = CTools.GetTextByStrID(90098523);
				}
				else if (info.IsLocked)
				{
					this.stateLabel.text = CTools.GetTextByStrID(info.Template.lock_des);
				}
				else if (this.m_logic.MoudlePlay.ProfessionLogic.lastStudyNum > 0)
				{
					this.stateLabel.text = CTools.GetTextByStrID(90098524);
				}
				else
				{
					this.stateLabel.text = CTools.GetTextByStrID(90098525);
				}
			}
			if (this.lockObj != null)
			{
				this.lockObj.SetActive(info.IsLocked);
			}
			if (this.productionFlag != null)
			{
				// Type 2 shows the production flag and type 1 the collect flag; any other type
				// shows neither.
				this.productionFlag.SetActive(info.Template.type == 2);
			}
			if (this.collectFlag != null)
			{
				this.collectFlag.SetActive(info.Template.type == 1);
			}
			base.SetTexture(this.bgTexture, info.Template.big_pic, false);
		}
		public void SetScrollView(UIScrollView scrollView)
		{
			if (this.dragScrollView != null)
			{
				// Lets drags that start on this card scroll the list.
				this.dragScrollView.scrollView = scrollView;
			}
		}
		private void OnClickItem(GameObject go)
		{
			// Clicks before SetItem are ignored.
			if (this.info != null)
			{
				if (!this.info.IsLocked)
				{
					if (this.OnClickEvent != null)
					{
						this.OnClickEvent(this.info);
					}
				}
				else
				{
					this.m_logic.MoudlePlay.ShowNotice(90098453, 0);
				}
			}
		}
	}
}

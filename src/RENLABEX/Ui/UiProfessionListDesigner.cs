/*
 * Drives a two-page profession screen: a scrollable list of professions and a detail page for one
 * chosen profession, switched by toggling the two page objects. Init binds the logic, subscribes
 * to the profession logic's learn and forget events and wires the buttons; ShowFinished opens the
 * list page. Clicking an item card opens its detail page, and the study button then either sends a
 * learn request or, for an active profession, asks to confirm forgetting it. curDetailInfo is the
 * shared state that records which page is showing, and Release undoes the event subscriptions, the
 * table, the message box and any pending effect timer.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace RENLABEX.Ui
{
	public class UiProfessionListDesigner : NGUIDesignerBase
	{
		[Header("列表页")]
		[SerializeField]
		[Tooltip("列表页")]
		private GameObject listPage;
		[SerializeField]
		[Tooltip("下个可学习数量描述")]
		private UILabel nextLearnLabel;
		[SerializeField]
		[Tooltip("可学习数量")]
		private UILabel lastLearnCount;
		[SerializeField]
		[Tooltip("滚动区")]
		private UIScrollView scrollView;
		[SerializeField]
		[Tooltip("专业列表")]
		private UITable professionsTable;
		[Header("详情页")]
		[SerializeField]
		[Tooltip("详情页")]
		private GameObject detailPage;
		[SerializeField]
		[Tooltip("详情页当前职业")]
		private UiProfessionListItemPanel infoPanel;
		[SerializeField]
		[Tooltip("详情页可学习数量")]
		private UILabel detailLearnCount;
		[SerializeField]
		[Tooltip("详情页技能图标")]
		private UISprite detailSkillIcon;
		[SerializeField]
		[Tooltip("详情页描述职业能力")]
		private UILabel detailExplain1;
		[SerializeField]
		[Tooltip("详情页描述职业属性")]
		private UILabel detailExplain2;
		[SerializeField]
		[Tooltip("详情页描述职业技能")]
		private UILabel detailExplain3;
		[SerializeField]
		[Tooltip("学习按钮描述")]
		private UILabel studyBtnLabel;
		[SerializeField]
		[Tooltip("详情界面所有缓动效果")]
		private UITweener[] detailTweeners;
		[Header("事件挂点")]
		[SerializeField]
		[Tooltip("学习按钮")]
		private GameObject studyBtn;
		[SerializeField]
		[Tooltip("返回按钮")]
		private GameObject backBtn;
		[SerializeField]
		[Tooltip("帮助按钮")]
		private GameObject helpBtn;
		[Header("特效挂点")]
		[SerializeField]
		[Tooltip("学习新职业特效挂点")]
		private UiEffectLoadPanel learnEff;
		/// <summary>
		/// Cast from base.UiLogic in Init; every later handler reaches the profession logic through
		/// it.
		/// </summary>
		private UiProfessionListLogic m_logic;
		/// <summary>
		/// Only built when professionsTable is assigned, and only used under the same check in
		/// ShowListPage.
		/// </summary>
		private DynamicTable<UiProfessionListItemPanel> tableItems;
		/// <summary>
		/// Null while the list page is showing, set to the shown profession on the detail page;
		/// RefreshPanel and the study button read it.
		/// </summary>
		private ProfessionInfo curDetailInfo;
		private UiMessageBoxLogic forgetMessageBoxLogic;
		/// <summary>
		/// Captured when the forget dialog is requested, so the confirm callback sends the id shown
		/// at click time even if the detail page changes later.
		/// </summary>
		private int cacheConfirmProfessionId;
		[Header("数值配置")]
		[SerializeField]
		[Tooltip("学习新职业特效时间")]
		private float learnEffTime = 1f;
		/// <summary>
		/// Key object that groups this panel's timed callbacks, so StopAllSelf cancels only these.
		/// </summary>
		private object learnEffectTimeObj = new object();
		public override void Init()
		{
			this.m_logic = (base.UiLogic as UiProfessionListLogic);
			// Both subscriptions are removed in Release with equal delegates; skipping that would
			// keep this panel called after it is gone.
			this.m_logic.MoudlePlay.ProfessionLogic.OnLearnProfession += new Action<ProfessionInfo>(this.OnLearnProfession);
			this.m_logic.MoudlePlay.ProfessionLogic.OnForgetProfession += new Action<ProfessionInfo>(this.OnForgetProfession);
			if (this.infoPanel != null)
			{
				this.infoPanel.UiLogic = base.UiLogic;
				this.infoPanel.Init();
			}
			if (this.professionsTable != null)
			{
				this.tableItems = new DynamicTable<UiProfessionListItemPanel>(this.m_logic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobWindow/SecondJobMainWindow_SecondJobModel.prefab", this.professionsTable.transform, new Action<UiProfessionListItemPanel>(this.OnInitListItem), false);
			}
			if (this.studyBtn != null)
			{
				ToolsForUI.AddClickEvent(this.studyBtn, new UIEventListener.VoidDelegate(this.OnClickStudyOrForgetBtn));
			}
			if (this.backBtn != null)
			{
				ToolsForUI.AddClickEvent(this.backBtn, new UIEventListener.VoidDelegate(this.OnClickBackBtn));
			}
			if (this.helpBtn != null)
			{
				ToolsForUI.AddClickEvent(this.helpBtn, new UIEventListener.VoidDelegate(this.OnClickHelpBtn));
			}
			if (this.learnEff != null)
			{
				this.learnEff.UiLogic = base.UiLogic;
				this.learnEff.Init();
			}
			base.Init();
		}
		private void OnClickHelpBtn(GameObject go)
		{
			if (this.m_logic != null)
			{
				this.m_logic.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.Profession);
			}
		}
		private void OnForgetProfession(ProfessionInfo info)
		{
			// A null info opens nothing.
			if (info != null)
			{
				this.m_logic.MoudlePlay.OpenUiForType(E_UIForType.Profession_Forget, 0, 0, string.Empty, new object[0]);
			}
		}
		private void OnLearnProfession(ProfessionInfo info)
		{
			// Cancelling pending callbacks before scheduling means that if two learns arrive
			// within learnEffTime, only the last one opens the study UI, once.
			this.ShowNewProfessionEffect();
			TimeCallBack.StopAllSelf(this.learnEffectTimeObj);
			TimeCallBack.BeginForNormalCallBack(this.learnEffectTimeObj, this.learnEffTime, new TimeCallBack.DelegateNormalCallBack((object obj) =>
			{
				if (info != null)
				{
					this.m_logic.MoudlePlay.OpenUiForType(E_UIForType.Profession_Study, info.professionId, 0, string.Empty, new object[0]);
				}
			}), TimeCallBack.E_Style.Normal);
		}
		public override void ShowFinished()
		{
			this.ShowListPage();
			base.ShowFinished();
		}
		private void OnInitListItem(UiProfessionListItemPanel panel)
		{
			panel.OnClickEvent += new Action<ProfessionInfo>(this.OnClickTableItem);
			panel.SetScrollView(this.scrollView);
		}
		private void ShowNewProfessionEffect()
		{
			if (this.learnEff != null)
			{
				this.learnEff.SetUpEffectShowSwitch(true);
			}
		}
		private void ShowListPage()
		{
			// Clearing this makes RefreshPanel fall back to the list page.
			this.curDetailInfo = null;
			if (this.listPage != null)
			{
				this.listPage.SetActive(true);
			}
			if (this.detailPage != null)
			{
				this.detailPage.SetActive(false);
			}
			if (this.lastLearnCount != null)
			{
				// Clamp only floors negatives, for example a count of -1 shows as 0.
				this.lastLearnCount.text = Mathf.Clamp(this.m_logic.MoudlePlay.ProfessionLogic.lastStudyNum, 0, 2147483647).ToString();
			}
			if (this.nextLearnLabel != null)
			{
				// Stays 0 when no hint entry matches.
				int num = 0;
				int num2 = (this.m_logic.MoudlePlay.RoleInfo != null) ? this.m_logic.MoudlePlay.RoleInfo.RoleLevel : 0;
				// Takes the Value of the last entry whose Key is strictly below the role level;
				// with entries (10,a) and (30,b), level 25 or 30 gives a, level 31 gives b, and
				// level 10 or lower leaves 0. A missing RoleInfo counts as level 0.
				for (int i = 0; i < ProfessionConfigData.Get().learn_level_hint.Length; i++)
				{
					if (num2 > ProfessionConfigData.Get().learn_level_hint[i].Key)
					{
						num = ProfessionConfigData.Get().learn_level_hint[i].Value;
					}
				}
				this.nextLearnLabel.text = CTools.GetTextByStrID(num);
			}
			if (this.professionsTable != null)
			{
				List<ProfessionInfo> professions = this.m_logic.GetProfessions();
				// Resizes the pooled items to match the list before filling them; slots that come
				// back null are skipped.
				this.tableItems.Resize(professions.Count, false);
				for (int j = 0; j < professions.Count; j++)
				{
					if (this.tableItems[j] != null)
					{
						this.tableItems[j].SetItem(professions[j]);
					}
				}
				// Repositioning after the items are filled lays the table out for their new
				// content, and the scroll view then returns to its start.
				this.professionsTable.Reposition();
			}
			if (this.scrollView != null)
			{
				this.scrollView.ResetPosition();
			}
		}
		/// <summary>
		/// Redraws whichever page is current, based on curDetailInfo.
		/// </summary>
		private void RefreshPanel()
		{
			if (this.curDetailInfo == null)
			{
				this.ShowListPage();
			}
			else
			{
				this.ShowDetailPage(this.curDetailInfo);
			}
		}
		public override void Release()
		{
			this.m_logic.MoudlePlay.ProfessionLogic.OnLearnProfession -= new Action<ProfessionInfo>(this.OnLearnProfession);
			this.m_logic.MoudlePlay.ProfessionLogic.OnForgetProfession -= new Action<ProfessionInfo>(this.OnForgetProfession);
			if (this.tableItems != null)
			{
				this.tableItems.Clear();
				this.tableItems = null;
			}
			if (this.forgetMessageBoxLogic != null)
			{
				this.forgetMessageBoxLogic.Close();
				this.forgetMessageBoxLogic = null;
			}
			if (this.learnEff != null)
			{
				this.learnEff.Release();
			}
			// Stops a pending study-UI callback so it cannot fire after release.
			TimeCallBack.StopAllSelf(this.learnEffectTimeObj);
			base.Release();
		}
		/// <summary>
		/// info must be non-null, because the icon and description lines read info.Template without
		/// checks.
		/// </summary>
		private void ShowDetailPage(ProfessionInfo info)
		{
			this.curDetailInfo = info;
			if (this.detailTweeners != null)
			{
				for (int i = 0; i < this.detailTweeners.Length; i++)
				{
					if (this.detailTweeners[i] != null)
					{
						// Resetting before playing replays the entrance animation each time the
						// page opens, not just the first time.
						this.detailTweeners[i].ResetToBeginning();
						this.detailTweeners[i].PlayForward();
					}
				}
			}
			if (this.listPage != null)
			{
				this.listPage.SetActive(false);
			}
			if (this.detailPage != null)
			{
				this.detailPage.SetActive(true);
			}
			if (this.detailLearnCount != null)
			{
				this.detailLearnCount.text = Mathf.Clamp(this.m_logic.MoudlePlay.ProfessionLogic.lastStudyNum, 0, 2147483647).ToString();
			}
			if (this.infoPanel != null)
			{
				this.infoPanel.SetItem(info);
			}
			base.SetIcon(this.detailSkillIcon, info.Template.icon_id, null, false);
			if (this.studyBtnLabel != null)
			{
				// The label follows IsActived, the same flag that selects the forget or learn
				// branch when the button is clicked.
				this.studyBtnLabel.text = (info.IsActived ? CTools.GetTextByStrID(90098478) : CTools.GetTextByStrID(90098477));
			}
			if (this.detailExplain1 != null)
			{
				// Each label takes the matching entry of des when it exists; with two entries, the
				// third label is blank.
				this.detailExplain1.text = ((info.Template.des.Length <= 0) ? string.Empty : CTools.GetTextByStrID(info.Template.des[0]));
			}
			if (this.detailExplain2 != null)
			{
				this.detailExplain2.text = ((info.Template.des.Length <= 1) ? string.Empty : CTools.GetTextByStrID(info.Template.des[1]));
			}
			if (this.detailExplain3 != null)
			{
				this.detailExplain3.text = ((info.Template.des.Length <= 2) ? string.Empty : CTools.GetTextByStrID(info.Template.des[2]));
			}
		}
		private void OnClickTableItem(ProfessionInfo info)
		{
			this.ShowDetailPage(info);
		}
		private void OnClickBackBtn(GameObject obj)
		{
			this.ShowListPage();
		}
		private void OnClickStudyOrForgetBtn(GameObject obj)
		{
			if (this.curDetailInfo != null)
			{
				// An active profession takes the forget path and an inactive one the learn path.
				if (this.curDetailInfo.IsActived)
				{
					this.cacheConfirmProfessionId = this.curDetailInfo.professionId;
					int forgetCost = this.m_logic.GetForgetCost();
					long forgetCD = this.m_logic.GetForgetCD();
					// While the forget cooldown is positive, only a notice with the cooldown
					// formatted as a time is shown, cast to int.
					if (forgetCD > 0L)
					{
						this.m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098465, new object[]
						{
							CTools.Get00_00_00TimeFormat((int)forgetCD)
						}), 0, true, false);
					}
					else
					{
						// One dialog instance is reused; an open one is closed first so the ask
						// box reopens with the current cost.
						if (this.forgetMessageBoxLogic == null)
						{
							this.forgetMessageBoxLogic = new UiMessageBoxLogic();
						}
						if (this.forgetMessageBoxLogic.IsShowing)
						{
							this.forgetMessageBoxLogic.Close();
						}
						this.forgetMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90098454, new object[]
						{
							forgetCost
						}), new UiMessageBoxLogic.DelegateBtnCallBack(this.OnClickConfirmTrue), CTools.GetTextByStrID(90098547));
					}
				}
				else
				{
					// Learning is only sent when uses remain; the reply comes back through
					// OnLearnProfession.
					if (this.m_logic.MoudlePlay.ProfessionLogic.lastStudyNum > 0)
					{
						this.m_logic.MoudlePlay.ProfessionLogic.SendLearnMsg(this.curDetailInfo.professionId);
					}
					else
					{
						this.m_logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90098452), 0, true, false);
					}
				}
			}
		}
		private void OnClickConfirmTrue()
		{
			this.m_logic.MoudlePlay.ProfessionLogic.SendForgetMsg(this.cacheConfirmProfessionId);
		}
	}
}

/*
 * Fills one achievement card from a CAchievementBase's template data: icon, star-quality
 * background, name, shortened description, finish state and date, point value and up to as many
 * reward slots as are assigned. SetUp also wires the card's click, replays its animators and loads
 * a sweep-light effect; Release removes that effect using the same id and key before the base
 * release. Clicking the card passes the stored model to whoever has subscribed to
 * EventAchievementFinshPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 单个成就框
    /// </summary>
    public class UiAchiievementFinshPanel : NGUIPanelBase
    {
		/// <summary>
		/// 点击响应
		/// </summary>
		/// <param name="_model"></param>
		public delegate void OnCLickAchievementFinshPanel(CAchievementBase _model);

		[SerializeField, Tooltip("成就点")]
		private UILabel m_uiLPoint = null;

		[SerializeField, Tooltip("是否有子成就")]
		private UISprite m_uiHasChild = null;

		[SerializeField, Tooltip("成就图标")]
		private UISprite m_uiAchIcon = null;

		[SerializeField, Tooltip("背景")]
		private UISprite m_uiAchBg = null;

		[SerializeField, Tooltip("名字")]
		private UILabel m_uiAchName = null;

		[SerializeField, Tooltip("成就描述")]
		private UILabel m_uiAchDetails = null;

		[SerializeField, Tooltip("完成时间")]
		private GameObject m_uiObjFinish = null;

		[SerializeField, Tooltip("完成时间")]
		private UILabel m_uiFinishTime = null;

		[SerializeField, Tooltip("奖励挂点")]
		private List<UiItemCommonPanel> m_ltRewards = null;

        [SerializeField, Tooltip("点击")]
		private GameObject m_uiObjBgCollider = null;

        [SerializeField, Tooltip("背景")]
        public UIWidget m_uiBgWidget = null;

		[SerializeField, Tooltip("特效")]
		private List<Animator> m_uiEffects = null;

        [SerializeField, Header("扫光特效")]
        private GameObject m_uiSaoGuangEffect = null;

        /// <summary>
        /// Passed by ref to LoadUiEffect and RemoveUiEffect so the two calls share one record of
        /// the effect's load state.
        /// </summary>
        private bool SaoGuangEffectKey = false;

		/// <summary>
		/// Kept from the last SetUp so the click handler can report which achievement was clicked.
		/// </summary>
		private CAchievementBase m_aParamModel;
		public OnCLickAchievementFinshPanel EventAchievementFinshPanel;

        public override void Init()
        {
            // ShowFinished is called right after base Init, so the card counts as shown as soon as
            // it is initialised.
            base.Init();
            base.ShowFinished();
        }
		/// <summary>
		/// 设置界面数据
		/// </summary>
		/// <param name="_model"></param>
		public void SetUp(CAchievementBase _model, BomberUiLogicBase uilogic)
        {
            m_aParamModel = _model;
            if (m_uiHasChild != null)
            {
                // The child marker shows only when the sub-achievement list exists and is
                // non-empty.
                m_uiHasChild.gameObject.SetActive(m_aParamModel.m_ltAchievementSon != null && m_aParamModel.m_ltAchievementSon.Count !=0);
            }
            if (m_uiAchIcon != null)
            {
                SetIcon(m_uiAchIcon, m_aParamModel.TemplateDate.icon);
            }
            if (m_uiAchBg != null)
            {
                SetAchievementQualityIcon(m_uiAchBg, m_aParamModel.TemplateDate.star);
                // The background gets the star-quality sprite, but is only visible when the
                // template's is_topic is non-zero.
                CommonDesigner.SetObjectVisable(m_uiAchBg.gameObject, m_aParamModel.TemplateDate.is_topic != 0);
            
            }
			if (m_uiAchName != null)
            {
                m_uiAchName.text = m_aParamModel.TemplateDate.name;
            }
            if (m_uiAchDetails != null)
            {
                m_uiAchDetails.text = ToolsForUI.GetTxtByWordMaxNum(m_aParamModel.TemplateDate.detailsID, 9);
            }
            if (m_uiObjFinish != null)
            {
                m_uiObjFinish.SetActive(m_aParamModel.bFinish);
            }
            if (m_uiFinishTime != null)
            {
                // The date text is written for every achievement, but the label is visible only
                // when the achievement is finished.
                m_uiFinishTime.gameObject.SetActive (m_aParamModel.bFinish);
				m_uiFinishTime.text = ToGameTime(_model.nFinishTime);
			}

            //奖励用这种方式
            for(int i =0; i < m_ltRewards.Count; i ++)
            {
                // Slot i shows reward i while the template has one; remaining slots are hidden.
                // With 2 rewards and 4 slots, slots 0 and 1 are filled and shown, and slots 2 and
                // 3 are hidden.
                if (m_aParamModel.TemplateDate.reward != null && i < m_aParamModel.TemplateDate.reward.Length)
                {

                    // Each reward is wrapped as an item cell carrying its ID and amount, the form
                    // the shared item panel's Setup takes.
                    CItemBaseInfo _item = new CNormalItemInfo(m_aParamModel.TemplateDate.reward[i].ID);
                    CItemBaseCell _StuffCell = new CItemBaseCell(_item);
                    _StuffCell.Count = m_aParamModel.TemplateDate.reward[i].num;
                    m_ltRewards[i].Setup(_StuffCell);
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

            // With no dedicated click object assigned, the background sprite's object takes the
            // click instead.
            if (m_uiObjBgCollider == null && m_uiAchBg != null)
                m_uiObjBgCollider = m_uiAchBg.gameObject;
            if (m_uiObjBgCollider != null)
            {
                 // The handler is assigned rather than added, so calling SetUp many times on the
                 // same card still leaves one click handler.
                 UIEventListener.Get(m_uiObjBgCollider).onClick = null;
                 UIEventListener.Get(m_uiObjBgCollider).onClick = OnClickBgCollider;
            }
            if (m_uiEffects != null)
            {
                // Every assigned Animator is told to Play on each SetUp; null entries in the list
                // are skipped.
                for (int i = 0; i < m_uiEffects.Count; i++)
                {
                    if (m_uiEffects[i] != null)
                    {
                        m_uiEffects[i].Play(0);
                    }
                }
            }
            if (m_uiSaoGuangEffect != null)
            {
                // The effect id here must match the one in Release so the same effect is removed.
                LoadUiEffect(91101109, m_uiSaoGuangEffect.transform, ref SaoGuangEffectKey);
            }
        }

        public override void Release()
        {
            if (m_uiSaoGuangEffect != null)
            {
                RemoveUiEffect(91101109, m_uiSaoGuangEffect.transform, ref SaoGuangEffectKey);
            }
            base.Release();
        }

		/// <summary>
		/// 点击
		/// </summary>
		/// <param name="go"></param>
		private void OnClickBgCollider(GameObject go) 
		{
			if (EventAchievementFinshPanel != null)
			{
				EventAchievementFinshPanel(m_aParamModel);
			}
		}

		/// <summary>
		/// 时间转化
		/// </summary>
		/// <param name="time"></param>
		/// <returns></returns>
		public string ToGameTime(long time) {
			// The formatting of the stored finish time is left to CTools.GetBJNowRealTime.
			return CTools.GetBJNowRealTime(time);
		}
    }
}

/*
 * One skill cell that shows the skill's name, icon, use count, cooldown mask and label, and
 * next-level cost, and forwards clicks to UiBattleSkillLogic. SetUi runs after a model is set and
 * on every update. It chooses between three states: level max, cooling down and affordable cost.
 * While the skill is cooling down it starts an every-frame timer, RefreshTime, that drains the
 * mask and counts the label down. When the cooldown ends, the timer calls SetUi again. SetUi and
 * Release both stop this panel's own timers first, so repeated refreshes never leave more than one
 * running.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;

    public class UiBattleSkillPanel : UiDataModelBasePanel<UiBattleSkillLogic.SkillModel>
    {
        [Header("技能名称")]
        [SerializeField]
        private UILabel m_uiName;
        [Header("技能Icon")]
        [SerializeField]
        private UISprite m_uiSkillIcon;
        [SerializeField]
        [Header("技能CD遮罩")]
        private UISprite m_uiSkillIconCD;
        [SerializeField]
        [Header("技能使用次数")]
        private UILabel m_uiUsedTimes;
        [Header("技能使用次数BG")]
        [SerializeField]
        private GameObject m_objUsedTimes;
        [Header("消耗物品类型")]
        [SerializeField]
        private UISprite m_uiCostIcon;
        [SerializeField]
        [Header("消耗物品数量")]
        private UILabel m_uiCostNum;
        [Header("冷却时间")]
        [SerializeField]
        private UILabel m_uiCdLabel;
        [Header("已达上限")]
        [SerializeField]
        private GameObject m_objLimit;
        [Header("点击")]
        [SerializeField]
        private GameObject m_objClick;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(this.m_objClick, new UIEventListener.VoidDelegate(this.OnClickUse));
        }

        private void OnClickUse(GameObject go)
        {
            // An "as" cast, so a click does nothing when the logic is not a UiBattleSkillLogic.
            UiBattleSkillLogic uiLogic = base.UiLogic as UiBattleSkillLogic;
            if(uiLogic != null)
            {
                uiLogic.OnClickBattleSkill(this.Model);
            }
        }

        protected override void AfterModelSetup()
        {
            base.AfterModelSetup();
            this.SetUi();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        private void RefreshTime(TimeCallBack.CCallBackInfo aTime, object iTarget, float fTotalConsumeTime)
        {
            // UseCd is an absolute end tick, so the time left is the end tick minus the current
            // tick. For example, with UseCd 1060 and TickCount 1000, 60 is left.
            int sec = this.Model.SkillInfo.UseCd - CTools.TickCount();
            if (sec > 0)
            {
                if (this.m_uiCdLabel != null)
                {
                    this.m_uiCdLabel.text = CTools.Get00_00TimeFormat(sec);
                }
                if (this.m_uiSkillIconCD != null)
                {
                    // The mask fills by the share of the full cooldown still left. With 60 left
                    // and SkillData.cd 120, the fill is 0.5.
                    this.m_uiSkillIconCD.fillAmount = ((float) sec) / ((float) this.Model.SkillData.cd);
                }
            }
            else
            {
                // The cooldown has run out, so the timer is stopped and SetUi switches the cell
                // into its cost or limit state.
                TimeCallBack.StopAllSelf(this);
                this.SetUi();
            }
        }

        protected override void OnUpdate(params object[] pars)
        {
            base.OnUpdate(pars);
            this.SetUi();
        }

        private void SetUi()
        {
            if (this.m_uiName != null)
            {
                this.m_uiName.text = CTools.GetTextByStrID(this.Model.SkillData.name);
            }
            this.SetIcon(this.m_uiSkillIcon, this.Model.SkillData.icon, null, false);
            // The cooldown mask uses the same icon so its radial fill overlays the main icon.
            this.SetIcon(this.m_uiSkillIconCD, this.Model.SkillData.icon, null, false);
            // The use-count widgets are shown only for skills of type Use. For other types they
            // are hidden and the text is not updated.
            bool flag = this.Model.ESkillType == UiBattleSkillLogic.SkillModel.SkillType.Use;
            CTools.SetActive(this.m_objUsedTimes, flag);
            if (this.m_uiUsedTimes != null)
            {
                CTools.SetActive(this.m_uiUsedTimes.gameObject, flag);
            }
            if ((this.m_uiUsedTimes != null) && flag)
            {
                this.m_uiUsedTimes.text = CTools.GetTextByStrID(90162101, new object[] { this.Model.SkillInfo.UseCount });
            }
            CTools.SetActive(this.m_objLimit, this.Model.IsLevelMax);
            // A skill at max level shows only the limit marker. Otherwise, a cooldown still
            // running shows the mask and timer, and a finished one shows the cost icon and number
            // instead.
            bool flag2 = (this.Model.SkillInfo.UseCd - CTools.TickCount()) > 0;
            bool flag3 = !this.Model.IsLevelMax && flag2;
            bool flag4 = !this.Model.IsLevelMax && !flag2;
            CommonDesigner.SetObjectVisable(this.m_uiSkillIconCD, flag3);
            CommonDesigner.SetObjectVisable(this.m_uiCdLabel, flag3);
            CommonDesigner.SetObjectVisable(this.m_uiCostIcon, flag4);
            CommonDesigner.SetObjectVisable(this.m_uiCostNum, flag4);
            // With no next-level cost the cost widgets stay visible but keep whatever icon and
            // number they showed before.
            if ((flag4 && (this.Model.NextLevelCost != null)))
            {
                this.SetIcon(this.m_uiCostIcon, this.Model.NextLevelCost.aItemData.icon, null, false);
                if (this.m_uiCostNum != null)
                {
                    this.m_uiCostNum.text = this.Model.NextLevelCost.nNumber.ToString();
                }
            }
            // This always stops the old timer before possibly starting a new one, so calling SetUi
            // from OnUpdate repeatedly does not stack per-frame callbacks.
            TimeCallBack.StopAllSelf(this);
            if (flag3)
            {
                TimeCallBack.BeginForTotalConsumeTimeCallBack(this, new TimeCallBack.DelegateTotalConsumeTimeCallBack(this.RefreshTime), TimeCallBack.E_Style.E_Style_EveryFrame);
            }
        }
    }
}

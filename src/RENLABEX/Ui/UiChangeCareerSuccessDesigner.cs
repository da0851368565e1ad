/*
 * Shows the result after a career change and closes itself. ShowFinished fills the labels through
 * SetInfo and then starts a 4-second timer that calls CloseWindow. SetInfo writes the current
 * grade, then looks up the transfer record by CurTransCareerId. From that record it picks the
 * description by whether slay_skill_id is 0, and takes the skill icon and name from the
 * SkillTemplate keyed by skillStrengthen.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiChangeCareerSuccessDesigner : NGUIDesignerBase
    {
        [Header(@"当前几转数字")]
        [SerializeField]
        private UILabel theCurNum = null;

        [Header(@"当前转职获得文字（1，3强化技能，2获得必杀）")]
        [SerializeField]
        private UILabel theCurDesc = null;

        [Header(@"技能图标")]
        [SerializeField]
        private UISprite theCurSkillIcon = null;

        [Header(@"当前转职获得技能名称")]
        [SerializeField]
        private UILabel theCurSkillName = null;

        [Header(@"动画显示相关")]
        [SerializeField]
        UITweener[] m_Tweener;

        private UiChangeCareerSuccessLogic m_iUiLogic;

        public override void Init()
        {
            base.Init();
            if (this.UiLogic != null)
            {
                // The logic is cast only when one is set; SetInfo and CloseWindow read m_iUiLogic.
                this.m_iUiLogic = (UiChangeCareerSuccessLogic)this.UiLogic;
            }

        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            SetInfo();
            // After 4 seconds the timer calls CloseWindow with this object as the target.
            TimeCallBack.BeginForNormalCallBack(this, 4f, CloseWindow);
        }

        public void SetInfo()
        {
            if (theCurNum!=null)
            {
                theCurNum.text= CTools.GetTextByStrID(90171763, m_iUiLogic.MoudlePlay.RoleInfo.CurrTurnJobGrade);
            }

            Data.RoletransferData RoletransferDataT = null;

            AData<Data.RoletransferData>.Dict.TryGetValue(m_iUiLogic.MoudlePlay.LogicRoleChangeCareer.CurTransCareerId, out RoletransferDataT);

            // With no transfer record the description, icon and skill name keep whatever they
            // showed before.
            if (RoletransferDataT == null)
            {
                return;
            }

            if (theCurDesc != null)
            {
                // A slay_skill_id of 0 selects text 90171764; any other value selects 90171765.
                if (RoletransferDataT.slay_skill_id == 0)
                {
                    theCurDesc.text = CTools.GetTextByStrID(90171764);
                }
                else
                {
                    theCurDesc.text = CTools.GetTextByStrID(90171765);
                }
            }

            Data.SkillTemplate SkillTemplateT = null;
            // The skill shown is the strengthened skill; an id missing from the table leaves the
            // icon and name unchanged.
            if (AData<SkillTemplate>.Dict.TryGetValue(RoletransferDataT.skillStrengthen, out SkillTemplateT))
            {
                SetIcon(theCurSkillIcon, SkillTemplateT.icon);

                if (theCurSkillName!=null)
                {
                    theCurSkillName.text = SkillTemplateT.namei18n;
                }

            }
        }

        public override void Release()
        {
            base.Release();
        }

        public void CloseWindow(object target)
        {
            m_iUiLogic.Close();
        }

    }
}

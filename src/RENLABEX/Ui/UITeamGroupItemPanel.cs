/*
 * Each instance shows one target group as a toggle row in the team target picker. The owner sets
 * UiLogic, then calls Init, which casts it to UITeamTargetLogic, then calls InitData with a group.
 * InitData wires the click, fills both labels and checks the toggle only when the group matches
 * the logic's template group. A click writes the group id into the shared logic and raises its
 * ChangeTargetGroup callback, which the designer handles by rebuilding its target list.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UITeamGroupItemPanel : NGUIPanelBase
    {        
        [Header("目标组名称")]
        [SerializeField]
        UILabel m_GroupName;
        [Header("选中的目标组名称")]
        [SerializeField]
        UILabel m_SelectGroupName;
        [Header("点击的按钮")]
        [SerializeField]
        GameObject m_ClickBtn;
        [Header("选中按钮")]
        [SerializeField]
        UIToggle m_SelectToggle;

        public TargetGroup TargetData;
        /// <summary>
        /// Set only in Init; InitData and OnClickGroup both dereference it, so Init has to run
        /// before either of them.
        /// </summary>
        UITeamTargetLogic TargetLogic;
        public override void Init()
        {
            TargetLogic = UiLogic as UITeamTargetLogic;            
            base.Init();         
        }
        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        public override void Release()
        {           
            base.Release();
        }
        public void InitData(TargetGroup vTargetData)
        {
            if (vTargetData == null)
            {
                return;
            }
            TargetData = vTargetData;
            ToolsForUI.AddClickEvent(m_ClickBtn, OnClickGroup);
            m_GroupName.text = TargetData.GroupName.Txt;
            m_SelectGroupName.text = TargetData.GroupName.Txt;
            if (TargetLogic.TargetTemplateData.GroupId == TargetData.GroupId)
            {
                m_SelectToggle.value = true;
            }
            else
            {
                m_SelectToggle.value = false;
            }
        }

        void OnClickGroup(GameObject go)
        {
            if (TargetLogic.TargetGroupId == TargetData.GroupId)
            {
                return;
            }
            TargetLogic.TargetGroupId = TargetData.GroupId;
            if(TargetLogic.ChangeTargetGroup != null)
            {
                TargetLogic.ChangeTargetGroup();
            }
        }
    }
}

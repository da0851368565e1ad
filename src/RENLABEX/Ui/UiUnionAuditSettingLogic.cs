/*
 * Shows the union join-audit settings window and forwards the chosen level limit and auto-join
 * flag to LogicUnion. Open subscribes to the audit result event and clears the audit-setting red
 * point. When the result event fires the window closes, and Close removes the handler.
 */
namespace RENLABEX.Ui
{
    using Game;

    public class UiUnionAuditSettingLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;

        public const string const_strUnionAuditSetWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionMemberWindow/ui_Union_ReviewSetWindow.prefab";

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
        public UiUnionAuditSettingLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }


        public override void Open()
        {
            // This guard stops a second Open from adding OnAuditResultSuccell again while the
            // window is showing.
            if (IsShowing)
            {
                return;
            }
           
            AddNeedResources(const_strUnionAuditSetWindowPath, TUiResourceType.EUi, false);
            m_iMoudlePlay.LogicUnion.EventUnionAuditResultMsg += OnAuditResultSuccell;
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionAuditSetting, false, false);
            base.Open();
        }

        public void SendAuditRequset(int limitLevel, bool autoJoin)
        {
            // Sending does not close the window; it closes only when EventUnionAuditResultMsg
            // fires.
            m_iMoudlePlay.LogicUnion.SendUnionJoinLimitMsg(limitLevel, autoJoin);
        }

        private void OnAuditResultSuccell()
        {
            Close();
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventUnionAuditResultMsg -= OnAuditResultSuccell;
            base.Close();
        }
    }
}

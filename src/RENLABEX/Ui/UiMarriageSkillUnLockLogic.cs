/*
 * Shows the unlock window for one marriage skill position and sends its unlock request.
 * Open(MarriageSkillPositionInfo) stores the position before loading the window. SendUnLockMsg
 * sends the stored position's Skillid as the request id, so that overload must have been called
 * first. Opening while the window is already shown closes it first.
 */
using RENLABEX.Game;
using RENLABEX.Net;
using message;
namespace RENLABEX.Ui
{
    public class UiMarriageSkillUnLockLogic : BomberUiLogicBase
    {
        const string str_DesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_SkillPosUnlockWindow.prefab";
        public CMoudlePlay m_iMoudlePlay;

        private MarriageSkillPositionInfo m_SkillInfo;

        public UiMarriageSkillUnLockLogic(CMoudlePlay _moudle)
        {
            m_iMoudlePlay = _moudle;
        }
        public MarriageSkillPositionInfo SkillInfo
        {
            get { return m_SkillInfo; }

        }

        public override void Open()
        {
            if (IsShowing)
                Close();
            AddNeedResources(str_DesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
        public void Open(MarriageSkillPositionInfo _info)
        {
            m_SkillInfo = _info;
            Open();
        }

        public void SendUnLockMsg()
        {
            message.CUnlockMarrySkillPositionMsg2606 _msg = new message.CUnlockMarrySkillPositionMsg2606();
            _msg.id = SkillInfo.Skillid;
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
    }
}

/*
 * Opens the transfer skill display with the same attribute-view prefab path as the main transfer
 * window and remembers a model id until Close resets it to 0. ChangeCareer sends a change-job
 * message with the chosen job id over the master's game connection.
 */
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.UI;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiChangeCareerSkillDisplayLogic : BomberUiLogicBase
    {
        public const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferAttributesView.prefab";

        private CMoudlePlay m_aMoudlePlay;
        private int m_modelId;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public int ModelId
        {
            get { return m_modelId; }
        }

        public UiChangeCareerSkillDisplayLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// The model id is stored first so ModelId is already set when base.Open runs.
        /// </summary>
        public void Open(int modelId)
        {
            m_modelId = modelId;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrPath, TUiResourceType.EUi);
            base.Open();
        }

        public void ChangeCareer(int RoleJobId)
        {
            CChangeJobMsg1900 msg = new CChangeJobMsg1900();
            msg.newJob = RoleJobId;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        public override void Close()
        {
            m_modelId = 0;
            base.Close();
        }
    }
}

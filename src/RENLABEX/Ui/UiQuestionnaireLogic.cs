/*
 * Opens the event questionnaire window and passes its actions to the CQuestionnaireManager held by
 * LogicUi. Open queues the window prefab and three panel prefabs, sends a
 * CRequestAllQuestionMsg670 request with type 2, and caches the manager before base.Open; Close
 * clears that cache. ServerAnswerData, GoNext and JoinCommandByStage all read _manager, so they
 * are meant to be used only while the window is open.
 */
using UnityEngine;
using message;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiQuestionnaireLogic : BomberUiLogicBase
    {
        private const string const_DesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_QuestionnaireWindow/ui_Event_QuestionnaireWindow.prefab";

        public const string const_QuestionPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_QuestionnaireWindow/Questionnaire_OptionsModel.prefab";

        public const string const_FinishPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Event_QuestionnaireWindow/Questionnaire_ResultModel.prefab";

        public const string const_ItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        private CQuestionnaireManager _manager;

        /// <summary>
        /// Reads straight from the manager on every access; nothing is cached here.
        /// </summary>
        public AnswerServerData ServerAnswerData
        {
            get { return _manager.ServerAnswerData; }
        }

        public override void Open()
        {
            AddNeedResources(const_DesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_QuestionPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_FinishPanelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_ItemPanelPath, TUiResourceType.EPanel, false);

            // Sent on every Open; this class registers no handler for the reply.
            var req = new CRequestAllQuestionMsg670
            {
                type = 2,
            };
            ATPackage.Instance.SendToServer(req, CGameMaster.Instance.NetGame);

            _manager = CGameMaster.Instance.MoudlePlay.LogicUi.QuestionnaireManager;

            base.Open();
        }

        public override void Close()
        {
            _manager = null;
            base.Close();
        }

        /// <summary>
        /// Uploads the current answer through the manager and shows a notice when the manager
        /// reports failure.
        /// </summary>
        public void GoNext()
        {
            if (!_manager.UploadOneQues())
            {
                //上传结果失败时，显示不可重复提交。
                CGameMaster.Instance.MoudlePlay.ShowNotice(90098165);
            }
        }

        public void JoinCommandByStage()
        {
            _manager.JoinCommandByStage();
        }
    }
}

/*
 * Opens a jigsaw puzzle window whose panel prefab comes from the JigsawData row named by the first
 * open parameter. On close, it sends a task commit for that row's task_id.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 拼图表UI
    /// </summary>
    public class UiJigsawLogic : BomberUiLogicBase
    {
        public const string Const_DesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_JigsaPuzzle_TreasureWindow/ui_JigsaPuzzleWindow.prefab";

        private JigsawData _data;
        public JigsawData Data { get { return _data; } }

        public override void Open()
        {
            int id = 0;
            // Without an int first parameter, the id stays 0.
            if (Paras != null && Paras.Length >= 1 && Paras[0] is int)
            {
                id = (int)Paras[0];
            }

            // The window opens only when the row exists and has a prefab path; TryGetValue leaves
            // _data null for a missing row, and then nothing is loaded or opened.
            if (AData<JigsawData>.Dict.TryGetValue(id, out _data) && !string.IsNullOrEmpty(_data.PrefabPath))
            {
                AddNeedResources(_data.PrefabPath, TUiResourceType.EPanel);
                AddNeedResources(Const_DesignerPath, TUiResourceType.EUi);
                base.Open();
            }
        }

        public override void Close()
        {
            // _data holds whatever the last lookup produced, so a missing row sends no commit.
            if (_data != null)
            {
                CCommitTaskMsg327 msg = new CCommitTaskMsg327();
                msg.taskId = _data.task_id;
                ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
            }

            base.Close();
        }

        public override bool FullScene()
        {
            return true;
        }
    }
}

/*
 * Shows a tips window whose text has one line per entry in the LtServerOpenInfos list held by the
 * dragon vein logic. Open closes a showing window and then reopens it. Close empties that shared
 * list, so the list must be filled again before the next open can show any servers.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using System.Text;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinServerStatusLogic : BomberUiLogicBase
    {
        private const string strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryServerTipsWindow.prefab";

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiUnionDragonVeinServerStatusLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if(IsShowing)
            {
                // This calls base.Close rather than the override, so reopening keeps the server
                // list that the override would clear.
                base.Close();
            }

            AddNeedResources(strDesignerPath, TUiResourceType.EUi);
            base.Open();

        }

        public override void Close()
        {
            if(MoudlePlay.LogicUnionDragonVein.LtServerOpenInfos != null)
            {
                MoudlePlay.LogicUnionDragonVein.LtServerOpenInfos.Clear();
            }
            base.Close();
        }
        
        public string GetServerStatusTxt()
        {
            // A null list gives a fixed message, while an empty list falls through and returns an
            // empty string.
            if (MoudlePlay.LogicUnionDragonVein.LtServerOpenInfos == null) return "No Server Info!";

            StringBuilder sb = new StringBuilder();

            for(int i = 0, imax = MoudlePlay.LogicUnionDragonVein.LtServerOpenInfos.Count; i < imax; ++i)
            {
                // A newline goes before every entry except the first, so three servers give three
                // lines and no trailing newline.
                if(i > 0)
                {
                    sb.Append("\n");
                }
                CServerDragonVeinOpenInfo info = MoudlePlay.LogicUnionDragonVein.LtServerOpenInfos[i];
                // isOpen must be exactly 1 to pick the first text id; any other value picks the
                // second.
                int strId = info.isOpen == 1 ? 90162357 : 90162358;
                sb.Append(CTools.GetTextByStrID(90162356, info.serverName,CTools.GetTextByStrID(strId)));
            }

            return sb.ToString();
        }


    }
}

/*
 * Backs the union relationship list window. Each Open queues the window and list-item prefabs and
 * sends a fresh relationship-list request through the union logic, then shows the window.
 * RequestUnionDetailInfoById forwards a request for one union's information by id to the same
 * logic.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionRelationshipListLogic : BomberUiLogicBase
    {
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_RelationshipWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationship_ListModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionRelationshipListLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening a window that is already showing closes it first, then runs the full
                // open again, request included.
                this.Close();
            }
            AddNeedResources(const_strPanelPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            // The request is sent on every Open, before base.Open, so each opening asks for
            // current data.
            RequestUnionRelationshipListMsg();
            base.Open();
        }
        public void RequestUnionRelationshipListMsg()
        {
            m_iMoudlePlay.LogicUnion.RequestUnionRelationshipMsg();
        }
        //请求公会信息
        public void RequestUnionDetailInfoById(int unionId)
        {
            m_iMoudlePlay.LogicUnion.RequestUnionInfoById(unionId);
        }
        public override void Close()
        {
            base.Close();
        }
    }
}

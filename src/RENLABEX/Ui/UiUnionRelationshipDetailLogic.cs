/*
 * Backs the window showing another union's relationship details. Open subscribes to the union
 * logic's details event and re-raises it as EventUnionRelationshipDetails, and Close unsubscribes.
 * The displayed data is always read from the union logic's stored details. GotoBattle sends the
 * player toward a demon tower, and OnClickPrivateChat starts a chat with that union's president.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionRelationshipDetailLogic : BomberUiLogicBase
    {
        public const string const_strPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_RelationDetailWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionRelationDetail_FlagModel.prefab";
        private CMoudlePlay m_iMoudlePlay;
        public delegate void UnionRelationshipDetails(CUnionInfo info);
        public UnionRelationshipDetails EventUnionRelationshipDetails;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionRelationshipDetailLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        public CUnionInfo UnionRelationshipDetailsInfo
        {
            get
            {
                return m_iMoudlePlay.LogicUnion.UnionRelationshipDetailsInfo;
            }
        }
        public override void Open()
        {
            if (IsShowing)
            {
                // Closing first removes the subscription before it is added again. A second +=
                // without it would make the callback run twice for each event.
                this.Close();
            }
            AddNeedResources(const_strPanelPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            m_iMoudlePlay.LogicUnion.EventUnionRelationshipDetails += UnionRelationshipDetailsCallback;
            base.Open();
        }
        private void UnionRelationshipDetailsCallback(CUnionInfo info)
        {
            if (EventUnionRelationshipDetails != null)
            {
                EventUnionRelationshipDetails(info);
            }
        }
        public void GotoBattle(CUnionDemonTowerInfo info)
        {
            // The tower's two-dimensional position becomes the world X and Z coordinates, with Y
            // set to 0. The path ends within 0.5 units of that point.
            CSPFindPath pathParam = new CSPFindPath(info.m_nTowerWorldId, E_FindPathLevel.User, new UnityEngine.Vector3(info.m_nTowerPos.x, 0, info.m_nTowerPos.y));
            pathParam.AimDistance = 0.5f;
            m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.FindPath,new object[]{pathParam});
        }
        public void OnClickPrivateChat()
        {
            if (UnionRelationshipDetailsInfo == null)
            {
                return;
            }
            // Only the president's id and name come from the details; every other argument is a
            // fixed value.
            MenuListInfo info = new MenuListInfo(UnionRelationshipDetailsInfo.PresidentId, UnionRelationshipDetailsInfo.PresidentName, 0, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
            CGameMaster.Instance.MoudlePlay.SocialLogic.ChatToRole(info);
        }
        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventUnionRelationshipDetails -= UnionRelationshipDetailsCallback;
            base.Close();
        }
    }
}

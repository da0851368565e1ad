/*
 * Shows the union territory window: base status, visitor count, ticket price, union forex, current
 * position and an embedded map panel. Init subscribes to the logic's territory-info and position
 * events and to the union module's ticket event, and Release removes the same three. ShowFinished
 * pulls the current homeland info once, so the window is filled before any event arrives. The
 * ticket and position buttons are shown only when the player's role id equals the union president
 * id, and this is checked again on each refresh. A building click on the map picks an NPC by camp
 * and, when that NPC is on the current world, starts pathfinding to it and closes the union page.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionTerritoryWindowDesigner : NGUIDesignerBase
    {
        [SerializeField][Tooltip("地图")]
        public UiUnionMapPanel m_uiObjMapPanel;
        [SerializeField][Tooltip("基地状态")]
        public UILabel m_uiLabelTerritoryStatus;
        [SerializeField][Tooltip("今日参观人数")]
        public UILabel m_uiLabelVisitorCount;
        [SerializeField][Tooltip("门票价钱")]
        public UILabel m_uiLabelTicket;
        [SerializeField][Tooltip("公会外汇")]
        public UILabel m_uiLabelUnionForex;
        [SerializeField][Tooltip("当前位置")]
        public UILabel m_uiLabelUnionPosition;

        [SerializeField][Tooltip("门票设置按钮")]
        public UIButton m_uiBtnSetTicket;
        [SerializeField][Tooltip("当前位置设置按钮")]
        public UIButton m_uiBtnSetUnionPos;
        [SerializeField][Tooltip("前往基地按钮")]
        public UIButton m_uiBtnGotoTerritory;


        UiUnionTerritoryLogic m_iUiLogic;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public override void Init()
        {
            // Init expects UiLogic to be a UiUnionTerritoryLogic that has a MoudlePlay with a
            // LogicUnion. The cast and the event hookups fail otherwise.
            m_iUiLogic = (UiUnionTerritoryLogic)base.UiLogic;
            m_iMoudlePlay = m_iUiLogic.MoudlePlay;
            ToolsForUI.AddClickEvent(m_uiBtnSetTicket.gameObject, OnSetTicketClick);
            ToolsForUI.AddClickEvent(m_uiBtnSetUnionPos.gameObject, OnSetUnionPosClick);
            ToolsForUI.AddClickEvent(m_uiBtnGotoTerritory.gameObject, OnGotoTerritoryClick);

            m_iUiLogic.EventRefreshUnionTerritoryInfo += RefreshUnionTerritoryInfo;
            m_iUiLogic.EventRefreshUnionPositionMsg += ChangeUnionPositionSuccess;
            // This handler sits on the shared union module rather than on the window logic, so it
            // must be removed in Release or it outlives the window.
            m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshUnionTicketMsg += RefreshUnionTicketMsg;
            base.Init();
        }

        public override void Release()
        {
            m_iUiLogic.EventRefreshUnionTerritoryInfo -= RefreshUnionTerritoryInfo;
            m_iUiLogic.EventRefreshUnionPositionMsg -= ChangeUnionPositionSuccess;
            m_iUiLogic.MoudlePlay.LogicUnion.EventRefreshUnionTicketMsg -= RefreshUnionTicketMsg;
            base.Release();
        }

        public override void ShowFinished()
        {
            // Here each level is null-checked, unlike in Init, so a window shown without union
            // data only skips the first fill.
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.MoudlePlay != null)
                {
                    if(m_iUiLogic.MoudlePlay.LogicUnion!=null)
                    RefreshUnionTerritoryInfo(m_iUiLogic.MoudlePlay.LogicUnion.UnionHomeLandInfo);
                }
            }
            base.ShowFinished();
        }

        private void RefreshUnionTerritoryInfo(CUnionHomeLandInfo _data)
        {
            // A null info logs an error and leaves every label and the map unchanged.
            if (_data==null)
            {
                BLog.E("territoryinfo == null");
                return;
            }
            if (null != m_uiLabelTerritoryStatus)
            {
                m_uiLabelTerritoryStatus.text = GetUnionStatus(_data.UnionStatus);
            }
            if (null != m_uiLabelVisitorCount)
            {
                m_uiLabelVisitorCount.text = _data.VisitorCount.ToString();
            }
            // Ticket and position go through helpers that also switch the president-only buttons
            // on or off.
            SetTicket(_data.UnionTicket);
            if (null != m_uiLabelUnionForex)
            {
                m_uiLabelUnionForex.text = _data.UnionForex.ToString();
            }
            SetUnionPosition(_data.UnionPosition);

            // The map panel is set up again on every info refresh, whether it comes from
            // ShowFinished or from the event.
            RefreshMapPanel(_data.BuildingInfo, _data.UnionPosition, true);
        }

        private void SetTicket(int ticket)
        {
            if (null != m_uiLabelTicket)
            {
                // Worked case: with PresidentId 1001 and RoleId 1001 the set-ticket button shows,
                // and any other role id hides it. The button is switched only when the ticket
                // label exists.
                if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PresidentId == m_iUiLogic.MoudlePlay.RoleInfo.RoleId)
                {//会长可见
                    m_uiBtnSetTicket.gameObject.SetActive(true);
                }
                else
                {
                    m_uiBtnSetTicket.gameObject.SetActive(false);
                }
                m_uiLabelTicket.text = ticket.ToString();
            }
        }

        private void SetUnionPosition(int pos)
        {
            if (null != m_uiLabelUnionPosition)
            {
                UnionPositionData _data;
                // An unknown position id, or one with no world data, leaves the label with its
                // previous text. The president button check still runs.
                if (AData<UnionPositionData>.Dict.TryGetValue(pos, out _data))
                {
                    if (_data.GetWorldData() != null)
                        m_uiLabelUnionPosition.text = _data.GetWorldData().name;
                }
                if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.PresidentId == m_iUiLogic.MoudlePlay.RoleInfo.RoleId)
                {//会长可见
                    m_uiBtnSetUnionPos.gameObject.SetActive(true);
                }
                else
                {
                    m_uiBtnSetUnionPos.gameObject.SetActive(false);
                }
            }
        }

        private void RefreshMapPanel(List<CUnionBuildingInfo> buildingInfos, int position, bool canEnter)
        {
            // The map panel is initialised and given its click handler, play module and logic
            // before SetupPrefabPath receives the building and item template paths.
            m_uiObjMapPanel.Init();
            m_uiObjMapPanel.EventOnBuildingClick = OnClickBuilding;
            m_uiObjMapPanel.MoudlePlay = m_iUiLogic.MoudlePlay;
            m_uiObjMapPanel.UiLogic = m_iUiLogic;
            m_uiObjMapPanel.SetupPrefabPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/UnionMap_ConstructionModel.prefab", "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab");
        }

        void ChangeUnionPositionSuccess(UnionPositionData _positiondata)
        {
            // A null position skips the label but is still passed on to SetupOutputResource.
            if (_positiondata != null)
            {
                m_uiLabelUnionPosition.text = _positiondata.GetWorldData().name;
            }
            if (m_uiObjMapPanel!=null)
              m_uiObjMapPanel.SetupOutputResource(_positiondata);
        }

        /// <summary>
        /// Maps each listed status to a text entry. Normal, any unlisted status, or an id missing
        /// from TxtData gives an empty string, which clears the status label.
        /// </summary>
        string GetUnionStatus(E_UnionStatus status)
        {
            string Get = string.Empty;
            TxtData data = null;
            switch (status)
            {
                case E_UnionStatus.Normal:
                    break;
                case E_UnionStatus.WarCounterattack:
                    TxtData.Dict.TryGetValue(90091878, out data);
                    break;
                case E_UnionStatus.GloryCounterattack:
                    TxtData.Dict.TryGetValue(90091879, out data);
                    break;
                case E_UnionStatus.Eventmining:
                    TxtData.Dict.TryGetValue(90091880, out data);
                    break;
                case E_UnionStatus.Gift:
                    TxtData.Dict.TryGetValue(90091881, out data);
                    break;
                case E_UnionStatus.HighlyParticipate:
                    TxtData.Dict.TryGetValue(90091882, out data);
                    break;
                case E_UnionStatus.Congratulation:
                    TxtData.Dict.TryGetValue(90091883, out data);
                    break;
            }
            if (data != null)
                Get = data.Txt;
            return Get;
        }

        private void OnGotoTerritoryClick(GameObject go)
        {
            m_iUiLogic.GotoTerritory();
        }

        private void OnSetUnionPosClick(GameObject go)
        {
            m_iUiLogic.SetUnionPosition();
        }

        private void OnSetTicketClick(GameObject go)
        {
            m_iUiLogic.SetUnionTicket();
        }

        private void RefreshUnionTicketMsg(int ticket)
        {
            SetTicket(ticket);
        }

        private void OnClickBuilding(int buildId)
        {
            // npcGetId stays 0 when the building id is unknown or the camp's slot is absent, and
            // the NpcData lookup then runs with 0.
            int npcGetId = 0;
            UnionBuildingData data = null;
            if (AData<UnionBuildingData>.Dict.TryGetValue(buildId, out data))
            {
                // Camp Man takes npc_id[0] and every other camp takes npc_id[1]. For example,
                // npc_id {501, 502} gives 502 for a non-Man union.
                if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UniobCamp == E_Camp.Man)
                {
                    if (data.npc_id.Length > 0)
                    {
                        npcGetId = data.npc_id[0];
                    }
                }
                else
                {
                    if (data.npc_id.Length > 1)
                    {
                        npcGetId = data.npc_id[1];
                    }
                }
                bool isMapVisit = false;
                NpcData npcV = null;
                if (AData<NpcData>.Dict.TryGetValue(npcGetId, out npcV))
                {
                    // The NPC counts as reachable only if one of its map ids equals the current
                    // world id.
                    for (int i = 0; i < npcV.npcMapIds.Length; i++)
                    {
                        if (npcV.npcMapIds[i] == m_iMoudlePlay.CurWorldId)
                        {
                            isMapVisit = true;
                            break;
                        }
                    }
                    if (isMapVisit)
                    {
                        // Pathfinding is started at world level toward the NPC on the current
                        // world and handed to the player's controller as a click-to-NPC action.
                        // The union page is then closed.
                        CNpcFindPath npcPath = new CNpcFindPath(m_iMoudlePlay.CurWorldId, E_FindPathLevel.WORLD, npcGetId, 0);
                        m_iMoudlePlay.World.SelfController.ApplyControl(CControllerBase.E_ControlType.eClick_NpcFindPath, new System.Object[] { npcPath });
                        m_iUiLogic.CloseUnionPage();
                    } else
                    {
                        // An NPC on another map gets a notice. Nothing at all happens when the NPC
                        // id is not in NpcData.
                        m_iMoudlePlay.ShowNotice(90091226, 0);
                    }
                }
            }
        }
    }
}

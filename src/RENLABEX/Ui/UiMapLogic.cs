/*
 * Drives the map popup: it opens it as a normal map, a dragon-vein map or a dragon-vein death map,
 * lists this camp's resurrection spots, and sends path-finding, relive and divination requests.
 * While open it listens to the fight logic's dead-or-relive event and closes the death map when
 * the player revives. Selection setters raise their events with the old id before storing the new
 * one. OpenDragonVeinDedMap must set the type and parameters before Open and refresh the spot list
 * after it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMapLogic : BomberUiLogicBase
    {
        private RENLABEX.Game.CMoudlePlay m_aMoudlePlay;

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        private E_MapUIType m_eMapType;
        public E_MapUIType mapType
        {
            get
            {
                return m_eMapType;
            }
        }

        /// <summary>
        /// Filled only by refreshRebirthOragonList; it is null until that first runs, and after
        /// that it is cleared and reused.
        /// </summary>
        private List<RENLABEX.Game.COrganSpriteBase> m_reBirthPointList;

        public List<RENLABEX.Game.COrganSpriteBase> reBirthPointList
        {
            get
            {
                return m_reBirthPointList;
            }
        }

        private int m_nCurMapId;
        public int CurMapId
        {
            set
            {
                m_nCurMapId = value;
            }
            get
            {
                return m_nCurMapId;
            }
        }

        private int m_curSelectNpcId;

        private int m_curSelectOragonId;

        private int m_defaultRebirthOragonId;
        public int defaultRebirthOragonId
        {
            get
            {
                return m_defaultRebirthOragonId;
            }
        }

        private int m_curRebirthOragonId;
        public int curRebirthOragonId
        {
            get
            {
                return m_curRebirthOragonId;
            }
        }

        public delegate void DelegateDragonVeinNpcSelect(int oldId, int newId);
        public delegate void DelegateDragonVeinOrganSelect(int oldId, int newId);
        public delegate void DelegateDragonVeinRebirthOrganSelect(int oldId, int newId);
        public delegate void DelegateReBirthOrganChange(int oragonId);
        public delegate void DelegateReBirthOrganListChange();
        public delegate void DelegateRefreshDivinationInfo(RENLABEX.Game.CDivinationInfo info);

        public event DelegateDragonVeinNpcSelect EventDragonVeinNpcSelect;

        public event DelegateDragonVeinOrganSelect EventDragonVeinOrganSelect;

        public event DelegateDragonVeinRebirthOrganSelect EventDragonVeinRebirthOrganSelect;

        public event DelegateReBirthOrganChange EventReBirthOrganChange;

        public event DelegateReBirthOrganListChange EventReBirthOrganListChange;

        public event DelegateRefreshDivinationInfo EventRefreshDivinationtInfo;

        public UiMapLogic(RENLABEX.Game.CMoudlePlay aMoudleplay)
        {
            m_aMoudlePlay = aMoudleplay;
        }

        public override void Open()
        {
            // Closing first removes the handler that may still be attached, so the += below leaves
            // only one subscription however often Open is called.
            if (IsShowing)
            {
                Close();
            }
            if (m_aMoudlePlay != null && m_aMoudlePlay.FightLogic != null)
            {
                m_aMoudlePlay.FightLogic.EventSelfDeadOrRelive += HandleDragonReliveDelegate;
            }
            base.Open();

        }

        public override void Close()
        {
            // Removes the handler Open added; removing a delegate that was never added is a no-op
            // in C#.
            if (m_aMoudlePlay != null && m_aMoudlePlay.FightLogic != null)
            {
                m_aMoudlePlay.FightLogic.EventSelfDeadOrRelive -= HandleDragonReliveDelegate;
            }
            base.Close();
        }
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
		{
			return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

        private void HandleDragonReliveDelegate(bool isRelive)
        {
            // Only the death-map mode closes on revive; normal and dragon-vein maps stay open.
            if (isRelive && IsShowing && m_eMapType == E_MapUIType.DragonVein_ded)
            {
                Close();
            }
        }

        /// <summary>
        /// Does nothing while the window is showing, so the map type cannot change under an open
        /// window.
        /// </summary>
        public void OpenMap()
        {
            if(IsShowing)
            {
                return;
            }
             if(m_aMoudlePlay.LogicDragonVein.IsInDragonVein)
            {
                m_eMapType =  E_MapUIType.DragonVein;
            }
            else 
            {
                m_eMapType =  E_MapUIType.Npc_List;
            }

            Open();
        }

        /// <summary>
        /// There is no IsShowing check here; if the window is already open, Open closes and reopens
        /// it with the new type. The default spot id is stored, but the current rebirth id is left
        /// unchanged.
        /// </summary>
        public void OpenDragonVeinDedMap(int defaultOragonId,int worldId )
        {
            m_eMapType =  E_MapUIType.DragonVein_ded;
            m_defaultRebirthOragonId = defaultOragonId;

            SetupParas(new object[]{ worldId,0});

            Open();

            // Runs after Open, so listeners to EventReBirthOrganListChange are already attached
            // when the list is built.
            refreshRebirthOragonList();
               
        }

        public void refreshRebirthOragonList()
        {
            if(m_reBirthPointList != null)
            {
                m_reBirthPointList.Clear();
            }
            else 
            {
                m_reBirthPointList = new List<RENLABEX.Game.COrganSpriteBase>();
            }
            
            // Takes only organ sprites and keeps those that are resurrection spots in the player's
            // own camp.
            List<RENLABEX.Game.CSprite> aSprite = m_aMoudlePlay.World.GetSpritesByType(RENLABEX.Game.CSprite.ESpriteType.Organ);

            if(aSprite == null)
            {
                // A null sprite list returns with the list empty and raises no change event.
                return;
            }

            for(int i =0;i< aSprite.Count;i++)
            {
                RENLABEX.Game.COrganSpriteBase aOragon = (RENLABEX.Game.COrganSpriteBase)aSprite[i];
                if(aOragon != null && aOragon.OrganType == E_OrganType.E_Organ_ResurrectionSpot && aOragon.Camp == m_aMoudlePlay.World.Self.Camp)
                {
                    m_reBirthPointList.Add(aOragon);
                }
            }

            if(EventReBirthOrganListChange != null)
            {
                EventReBirthOrganListChange();
            }
           
        }

        /// <summary>
        /// This window closes before the panorama map opens, and the panorama gets the current map
        /// id set through CurMapId.
        /// </summary>
        public void OpenPanoramaMap()
        {
            Close();
            m_aMoudlePlay.UiPanoramaMapLogic.SetupParas(new object[] { m_nCurMapId, 0 });
            m_aMoudlePlay.UiPanoramaMapLogic.Open();
        }

        public void SetSelectMapNpc(int nWorldId,int npcId)
        {
            RENLABEX.Game.CNpcFindPath aFindNpcPath = new RENLABEX.Game.CNpcFindPath(nWorldId, RENLABEX.Game.E_FindPathLevel.User, npcId, 0);
            //寻路到指定NPC1米以内
            m_aMoudlePlay.World.SelfController.ApplyControl(RENLABEX.Game.CControllerBase.E_ControlType.FindPath, aFindNpcPath);
        }

        public void AutoFindPathByTargetPosition(int nWorldId, Vector2 v2ServerTarget)
        {
            // Server positions are 2D and the client uses the ground plane, so server (x, y)
            // becomes (x, 0, y); e.g. (12, 30) becomes (12, 0, 30).
            Vector3 v3ClientTarget = new Vector3(v2ServerTarget.x, 0, v2ServerTarget.y);
            RENLABEX.Game.CSPFindPath aFindPath = new RENLABEX.Game.CSPFindPath(nWorldId, RENLABEX.Game.E_FindPathLevel.User, v3ClientTarget);
            m_aMoudlePlay.World.SelfController.ApplyControl(RENLABEX.Game.CControllerBase.E_ControlType.FindPath, aFindPath);
        }

        public void AutoFindPathByTargetRange(int nWorldId, Vector2 v2ServerTarget, int nRange = 10)
        {
            Vector3 v3ClientTarget = new Vector3(v2ServerTarget.x, 0, v2ServerTarget.y);
            RENLABEX.Game.CSPFindPath aFindPath = new RENLABEX.Game.CSPFindPath(nWorldId, RENLABEX.Game.E_FindPathLevel.User, v3ClientTarget);
            m_aMoudlePlay.World.SelfController.ApplyControl(RENLABEX.Game.CControllerBase.E_ControlType.FindPath, aFindPath);
        }


        public void SetSelectMapDragonVeinOragon(int oragonId,Vector2 pos)
        {
            // Listeners get the previous id and the new one before the field changes; on the first
            // call the previous id is 0.
            if(EventDragonVeinOrganSelect != null)
            {
                EventDragonVeinOrganSelect(m_curSelectOragonId,oragonId);
            }

            m_curSelectOragonId = oragonId;

        }

        /// <summary>
        /// The order is: the select event with the old and new ids, then the store, then the change
        /// event with the new id. So a change handler that reads curRebirthOragonId already sees
        /// the new value.
        /// </summary>
        public void SetCurRebirthOragonId(int oragonId)
        {
            if(EventDragonVeinRebirthOrganSelect != null)
            {
                EventDragonVeinRebirthOrganSelect(m_curRebirthOragonId,oragonId);
            }

            m_curRebirthOragonId = oragonId;
            if(EventReBirthOrganChange != null)
            {
                EventReBirthOrganChange(m_curRebirthOragonId);
            }
        }

        public void SetSelectMapReBirth()
        {
            // reliveType 1 carries the chosen rebirth spot id; the other two relive requests below
            // send reliveType 2 or 3 with spot id 0.
            message.CChoseRelivePostionMsg306 aMsg = new message.CChoseRelivePostionMsg306();
            aMsg.reliveOrganId = m_curRebirthOragonId;
            aMsg.reliveType = 1;
            Net.ATPackage.Instance.SendToServer(aMsg, m_aMoudlePlay.Master.NetGame, null);
        }

        public void SetMapLocalReBirth()
        {
            message.CChoseRelivePostionMsg306 aMsg = new message.CChoseRelivePostionMsg306();
            aMsg.reliveOrganId = 0;
            aMsg.reliveType = 2;
            Net.ATPackage.Instance.SendToServer(aMsg, m_aMoudlePlay.Master.NetGame, null);
        }

        public void SetMapBackCityReBirth()
        {
            message.CChoseRelivePostionMsg306 aMsg = new message.CChoseRelivePostionMsg306();
            aMsg.reliveOrganId = 0;
            aMsg.reliveType = 3;
            Net.ATPackage.Instance.SendToServer(aMsg, m_aMoudlePlay.Master.NetGame, null);
        }

        public void InitDivinationMessage()
        {
            // A new divination request is sent only when there is no divination info or it has
            // ended. Otherwise a notice shows the remaining CD time, and only if text entry
            // 90090572 exists.
            if (m_aMoudlePlay.LogicUi.divinationInfo == null || m_aMoudlePlay.LogicUi.divinationInfo.IsEnd )
            {
                message.CClickDivinationMsg312 aMsg = new message.CClickDivinationMsg312();
                Net.ATPackage.Instance.SendToServer(aMsg, m_aMoudlePlay.Master.NetGame, null);
            }
            else 
            {
                if (RENLABEX.Data.TxtData.Dict.ContainsKey(90090572))
                {
                    m_aMoudlePlay.UICommonNotice.ShowNotice(string.Format(RENLABEX.Data.TxtData.Dict[90090572].Txt, m_aMoudlePlay.LogicUi.divinationInfo.GetDivinationCDTime()), 0, true, false);
                }
            }
        }

        /// <summary>
        /// Returns 0 when the divination info or its data row is missing. Main example:
        /// initRotation 90 gives 90/45+8 = 10, host_div 5 gives 11-5 = 6, and the result is
        /// (6-10)*45-360 = -540. Guest example: initRotation 90 gives 2, guest_div 2 stays 2, and
        /// the result is (2-2)*45+360 = 360. Integer division drops the rest, so 100 also gives 2.
        /// </summary>
        public int GetDivinationRotationCount(bool isMainDiv,int initRotation)
        {
            if(m_aMoudlePlay.LogicUi.divinationInfo == null)
            {
                return 0;
            }

            if (!RENLABEX.Data.DivinationData.Dict.ContainsKey(m_aMoudlePlay.LogicUi.divinationInfo.divinationId))
            {
                return 0;
            }

            RENLABEX.Data.DivinationData txtdata = RENLABEX.Data.DivinationData.Dict[m_aMoudlePlay.LogicUi.divinationInfo.divinationId];

            if (null == txtdata)
            {
                return 0;
            }

             int rotationCount = 0 ;

            if(isMainDiv)
            {
                int intdiv = initRotation /45 +8 ;
                rotationCount =  (GetDivCricrlCount( txtdata.host_div)- intdiv) *45 -360;

            }
            else 
            {
                int intdiv = initRotation/45 ;
                rotationCount = (GetDivCricrlCount(txtdata.guest_div) - intdiv) *45 +360;
            }

			return rotationCount;
        }


        /// <summary>
        /// Values above 3 map to 11 minus the value (4 gives 7, 5 gives 6, 7 gives 4), and values
        /// up to 3 come back unchanged.
        /// </summary>
        private int GetDivCricrlCount(int nDiv)
        {
             if(nDiv >3)
             {
                 return  11- nDiv;
             }
             else 
             {
                 return nDiv;
             }

           
        }

        
        public void OpenDivinationInfo()
        {
            // When there is no info or the player has none, only the notice is shown, provided
            // text entry 90090970 exists, and the divination window stays closed.
            if (m_aMoudlePlay.LogicUi.divinationInfo == null  || !m_aMoudlePlay.LogicUi.divinationInfo.IsHave)
            {//您还未获得卜乘信息，不能打开卜乘
                if (RENLABEX.Data.TxtData.Dict.ContainsKey(90090970))
                {
                    m_aMoudlePlay.UICommonNotice.ShowNotice(RENLABEX.Data.TxtData.Dict[90090970].Txt, 0, true, false);
                }
                return ;
            }
            m_aMoudlePlay.UiDivinationLogic.Open();
        }


    }
}

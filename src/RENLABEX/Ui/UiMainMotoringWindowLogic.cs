/*
 * Drives the vehicle-control main window for the local player, reaching the player, their vehicle
 * and its passengers through the CMoudlePlay given to the constructor. The read-only properties
 * step through the module, then World and then Self, and return null wherever a link in that chain
 * is missing. Open registers the window prefab, clears the main operation buttons if a handler is
 * subscribed, rebuilds carPassengerList and only then calls base.Open. As a result, the passenger
 * list reflects the world at the moment the window opens. UseCarSkill forwards skill requests to
 * the car unless its team-follow secondary state is active.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>载具操作界面逻辑类</summary>
    public class UiMainMotoringWindowLogic : BomberUiLogicBase
    {
        /// <summary>界面路径</summary>
        private const string strDesignerUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainMotoringWindow/ui_MainMotoringWindow.prefab";
        public UiMainMotoringWindowLogic.DelegateHide EventHide;
        /// <summary>战斗管理器</summary>
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiMainMotoringWindowLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Returns null when any link in the module, World or Self chain is null, so callers get no
        /// skill mechanism outside a match or before the player exists.
        /// </summary>
        public CSkillMechanism SkillMechanism
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null) return m_iMoudlePlay.World.Self.MechSkill;
                return null;
            }
        }

        //玩家
        public CPlayerSelfSprite SelfSprite
        {
            get
            {
                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null) return m_iMoudlePlay.World.Self;
                return null;
            }
        }
        //坦克
        public CSprite CarSprite
        {
            get
            {
                // The as-cast returns null when the vehicle actor is not a CCarSprite, so riding
                // anything other than a car reads as having no car.
                if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
                    return m_iMoudlePlay.World.SelfController.VehicleActor as CCarSprite;
                return null;
            }
        }

        public List<CCarPassengerInfo> CarPassengerInfo
        {
            get
            {
                // Both the Car sprite type and the CCarSprite cast must hold; otherwise the result
                // is null, which SpriteInRange treats as "no passengers".
                if ((CarSprite != null) && (CarSprite.SpriteType == CSprite.ESpriteType.Car))
                {
                    CCarSprite carSprite = CarSprite as CCarSprite;
                    if (carSprite != null)
                    {
                        return carSprite.CarPassengerInfoList;
                    }
                }
                return null;
            }
        }

        public List<CSprite> carPassengerList;

        public void SpriteInRange()
        {
            // A fresh list is built on each call, so passengers from a previous opening never
            // carry over; it stays empty when there are no sprites or no passenger entries.
            carPassengerList = new List<CSprite>();

            if (m_iMoudlePlay.World.SpriteList != null && m_iMoudlePlay.World.SpriteList.Count > 0 && CarPassengerInfo != null && CarPassengerInfo.Count > 0)
            {
                for (int i = 0; i < m_iMoudlePlay.World.SpriteList.Count; i++)
                {
                    for (int j = 0; j < CarPassengerInfo.Count; j++)
                    {
                        // Keeps only sprites of type PlayerOther whose id matches a passenger
                        // roleId other than the local player's. For example, with passengers
                        // {self, 7, 9} and sprites 7 and 9 present, the list becomes [7, 9]; a
                        // repeated roleId would add the same sprite twice.
                        if (m_iMoudlePlay.World.SpriteList[i].SpriteType == CSprite.ESpriteType.PlayerOther
                            && CarPassengerInfo[j].roleId!= m_iMoudlePlay.World.Self.SpriteId
                            && m_iMoudlePlay.World.SpriteList[i].SpriteId == CarPassengerInfo[j].roleId)
                        {
                            carPassengerList.Add(m_iMoudlePlay.World.SpriteList[i]);
                        }
                    }
                }
            }
        }

        public void UseCarSkill(int nSkillId)
        {
            CCarSprite carSprite = m_iMoudlePlay.World.SelfController.VehicleActor as CCarSprite;
            if (carSprite != null)
            {
                // While team-follow is active, the notice is shown and the method returns before
                // UseSkill, so no skill fires.
                if (carSprite.MechStatus.CheckSecondaryStateActivated(CSpriteStatusMechanism.T_SpriteSecondaryStatus.E_TeamFollow) == true)
                {
                    m_iMoudlePlay.ShowNotice(90090129, 0);
                    return;
                }
                carSprite.UseSkill(nSkillId);

                //开炮
                if (carSprite.TemplateData.iId == 42000013)
                {                 
                    // Only for that one vehicle template does the player's own model also play an
                    // animation, after the skill has been issued.
                    SelfSprite.ModelComponent.AnimatorPlay("new02_kaijiqiang", false);
                }          
            }
        }


        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            AddNeedResources(strDesignerUi, TUiResourceType.EUi, false);
            // The null check allows the window to open even when nothing has subscribed to the
            // remove-all event.
            if (MoudlePlay.UiMainOperaBtnLogic.EventRemoveAllMainOpera != null)
            {
                MoudlePlay.UiMainOperaBtnLogic.EventRemoveAllMainOpera();
            }
            // Filled before base.Open so the passenger list is ready when the window opens.
            SpriteInRange();        
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public delegate void DelegateHide(bool key);
    }
}

/*
 * Gates the union-war leader skill window on the player being in a union war, and forwards a
 * leader's skill clicks to the union-war logic as a network request. Open checks the war state
 * before queuing the prefab, so outside a war the window is closed and nothing is loaded. Entering
 * a scene checks again and closes the window once the war is over.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using System.Collections.Generic;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiUnionWarLeaderSkillLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldPresident.prefab";

        public RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Read from the union-war battle info on every access, so the view always sees the current
        /// list and nothing is cached here.
        /// </summary>
        public List<CUnionWarLeaderSkillItemInfo> LeaderSkillsInfos { get { return m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo.UnionWarLeaderSkillsInfo; } }
        
        public UiUnionWarLeaderSkillLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay) { m_iMoudlePlay = aMoudlePlay; } 

        public override void Open()
        {
            if (!RefreshWndIsShow())
            {
                return;
            }
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);            

            base.Open();
        }

        public override void Close()
        {         
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
            }

            base.OnSelfEnterScene();
        }

        private bool RefreshWndIsShow()
        {
            if (!m_iMoudlePlay.LogicUnionWar.IsInUnionWar)
            {
                Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The skill type is sent as its integer enum value. No local state changes here; any
        /// result has to come back through the union-war logic.
        /// </summary>
        public void OnClickLeaderSkill(E_UnionWarLeaderSkillType _skillType)
        {
            m_iMoudlePlay.LogicUnionWar.SendUnionLeaderUseBattleSkillMsg((int)_skillType);            
        }        
    }
}

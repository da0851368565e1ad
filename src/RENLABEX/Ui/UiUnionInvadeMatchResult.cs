/*
 * Shows the union invade match result window for one match and keeps the defending and attacking
 * union names readable through MatchInfo until the window closes.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeMatchResultLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_UnionStateWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        UnionMatchInfo m_aMatchInfo;
        public UnionMatchInfo MatchInfo
        {
            get { return m_aMatchInfo; }
        }

        public UiUnionInvadeMatchResultLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public void Open( UnionMatchInfo aMatchInfo )
        {
            if (this.IsShowing)
            {
                this.Close();
            }
            // Stored after the Close above, because Close clears it; in the other order the window
            // would open with no match info.
            m_aMatchInfo = aMatchInfo;
            this.Open();
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }

        public override void Close()
        {
            m_aMatchInfo = null;
            base.Close();
        }
    }


    /// <summary>
    /// Holds the defending union name and the attacking union names; ltAttackUnionNames stays null
    /// until a caller sets it.
    /// </summary>
    public class UnionMatchInfo
    {
        public string strDefendUnionName = "";
        public List<string> ltAttackUnionNames;
    }
}

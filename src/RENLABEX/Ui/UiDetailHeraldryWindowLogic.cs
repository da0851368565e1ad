/*
 * Holds the arm slot and the current skill shown by the detailed heraldry popup. SetData stores
 * both, raises EventSetData so a listening view can redraw, and opens the window if it is not
 * already showing.
 */
using UnityEngine;
using LiteExtra;
using LiteCommon;
using RENLABEX.Net;
using message;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiDetailHeraldryWindowLogic : BomberUiLogicBase
    {
        public delegate void DelegateSetData();
        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_DetailHeraldryWindow.prefab";
        private Game.CMoudlePlay m_iMoudlePlay = null;
        public Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiDetailHeraldryWindowLogic(Game.CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public CArmSlotInfo m_aCArmSlotInfo;
        public CSkillBase m_aCurSkill;

        public override void Open()
        {
            AddNeedResources(strUiPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public DelegateSetData EventSetData;

        public void SetData(CArmSlotInfo aCArmSlotInfo, ItemBaseData ReplaceItemBaseInfo, CSkillBase aCurSkill)
        {
            m_aCurSkill = aCurSkill;
            m_aCArmSlotInfo = aCArmSlotInfo;

            // The fields are set before the event fires so listeners read the new values. The
            // event fires before Open, so it reaches only views that are already listening.
            if (EventSetData != null)
            {
                EventSetData();
            }

            if (!IsShowing)
            {
                Open();
            }
        }

       
    }
}

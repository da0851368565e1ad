/*
 * Shows a floating damage-info window: Open loads the window and item prefabs and subscribes to
 * FightLogic's floating-hurt event. Each event stores the target sprite id and hurt list and
 * raises EventShowHurtInfo so the view redraws from TargetSpriteID and HurtInfoList. Close
 * unsubscribes and resets that state.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFloatingHurtInfoLogic : BomberUiLogicBase
    {
        public delegate void DelegateShowHurtInfo();
        public DelegateShowHurtInfo EventShowHurtInfo;

        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DpsInfoWindow/ui_DpsInfoWindow.prefab";
        public const string const_StrItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DpsInfoWindow/DpsInfoWindow_OtherDps_Model.prefab"; 

        public int TargetSpriteID
        {
            get
            {
                return m_nTargetSpriteID;
            }
        }

        public List<CLogicFight.CFloatingHurtInfo> HurtInfoList
        {
            get
            {
                return m_ltHurtInfo;
            }
        }

        private CMoudlePlay m_iMoudlePlay;
        private int m_nTargetSpriteID;
        private List<CLogicFight.CFloatingHurtInfo> m_ltHurtInfo = new List<CLogicFight.CFloatingHurtInfo>();

        public UiFloatingHurtInfoLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        public override void Open()
        {
            // Reopening while already shown first closes, which removes the handler and clears
            // state, so the handler is never attached twice.
            if (IsShowing == true)
            {
                Close();
            }
            m_iMoudlePlay.FightLogic.EventFloatingHurt += OnFloatingHurtInfo;
            AddNeedResources(const_StrWndPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {
            m_iMoudlePlay.FightLogic.EventFloatingHurt -= OnFloatingHurtInfo;
            // After Close, TargetSpriteID reads 0 until the next hurt event.
            m_nTargetSpriteID = 0;
            // OnFloatingHurtInfo stores the caller's list by reference, so this Clear empties the
            // list object that FightLogic last passed in.
            m_ltHurtInfo.Clear();
            base.Close();
        }

        public bool IsSelf(int nSpriteID)
        {
            // Returns false if the module, world or self sprite is missing, rather than comparing
            // against an absent self.
            if (m_iMoudlePlay != null && m_iMoudlePlay.World != null && m_iMoudlePlay.World.Self != null)
            {
                if (nSpriteID == m_iMoudlePlay.World.Self.SpriteId)
                {
                    return true;
                }
            }
            return false;
        }

        private void OnFloatingHurtInfo(int nTargetSpriteID, List<CLogicFight.CFloatingHurtInfo> ltHurtInfo)
        {
            m_nTargetSpriteID = nTargetSpriteID;
            m_ltHurtInfo = ltHurtInfo;
            if (EventShowHurtInfo != null)
            {
                EventShowHurtInfo();
            }
        }
    }
}

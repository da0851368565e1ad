/*
 * Logic for the flag-capture settlement window: Open resets EndTime to 20 and queues the window
 * and list prefabs. Close first closes the panorama map if it is showing, then calls the base
 * Close.
 */
using UnityEngine;
using LiteExtra;
using message;
using LiteCommon;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFlagCaptureMvpWndLogic : BomberUiLogicBase
    {
        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_SettlementWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/FlagWar_Settlement_ListModel.prefab";

        public CMoudlePlay m_iMoudlePlay = null;


        public UiFlagCaptureMvpWndLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public int EndTime { get; private set; }


        //划界面调
        public override void Open()
        {
            // Reset on every Open; the setter is private, and nothing in this class changes it
            // afterwards.
            EndTime = 20;
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        //划界面调
        public override void Close()
        {
            // The map is closed before the base Close, so closing the settlement window never
            // leaves the panorama map showing.
            CloseMap();
            base.Close();
        }

        public void CloseMap()
        {
            if (m_iMoudlePlay.UiPanoramaMapLogic.IsShowing)
            {
                m_iMoudlePlay.UiPanoramaMapLogic.Close();
            }
        }

    }

}

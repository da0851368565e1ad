/*
 * Window logic for the flag-capture award view: Open queues the award window prefab plus the
 * award-list and small currency-icon panel prefabs, then calls the base Open, and Close simply
 * defers to the base.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using UnityEngine.EventSystems;
using message;
using RENLABEX.Net;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFlagCaptureAwardLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/ui_FlagWar_AwardWindow.prefab";
        public const string const_strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FlagWarWindow/FlagWar_Award_List.prefab";
        public const string strPanleItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";

        /// <summary>
        /// Public and set only by the constructor; nothing in this class reads it.
        /// </summary>
        public CMoudlePlay m_iMoudlePlay = null;
        

        public UiFlagCaptureAwardLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        //划界面调
        public override void Open()
        {
            // The window prefab is queued as the UI resource and the other two as panels, all
            // before base.Open is called.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);
            AddNeedResources(const_strItemPath, TUiResourceType.EPanel);
            AddNeedResources(strPanleItem, TUiResourceType.EPanel);

            base.Open();
        }

        //划界面调
        public override void Close()
        {
            base.Close();
        }
    }
    
}

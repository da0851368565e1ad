/*
 * Window logic for the dragon vein war window, which shows one of two lists chosen by a window
 * type. Open(int) stores the type and opens. Close uses that type to clear the matching list held
 * in LogicUnionDragonVein, so that list is empty until it is filled again. The parameterless Open
 * keeps whatever type was stored last.
 */
using RENLABEX.Game;
using System.Xml.Serialization;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 龙脉 宣战界面
    /// </summary>
    public class UiUnionDragonVeinDeclareWarListLogic : BomberUiLogicBase
    {
        //PATH
        public const string strWindowListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/TerritoryEventWindow_listmodel.prefab";
        public const string strWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionTerritoryWindow/ui_Union_TerritoryEventWindow.prefab";

        CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// The last type passed to Open(int), and 0 before any such call. Any value other than 1 or
        /// 2 makes Close clear nothing.
        /// </summary>
        private int m_windowType;
        //属性
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public int WindowType
        {
            get { return m_windowType; }
        }


        public UiUnionDragonVeinDeclareWarListLogic(CMoudlePlay _iMoudlePlay)
        {
            m_iMoudlePlay = _iMoudlePlay;
        }

        /// <summary>
        /// Type 1 is the auction list and type 2 the event list. The type is stored only when not showing, so
        /// an Open while showing returns early and keeps the list Close clears.
        /// </summary>
        public void Open(int windowType)
        {
            if (this.IsShowing == true)
            {
                return;
            }
            m_windowType = windowType;
            this.Open();
        }

        public override void Open()
        {
            // When already showing, the resources are not queued again.
            if (this.IsShowing == true)
            {
                return;
            }

            AddNeedResources(strWindowListModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(strWindowPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public override void Close()
        {
            // The checks run before base.Close. m_windowType is never reset, so a later
            // parameterless Open reuses it.
            if (this.m_windowType == 1)
            {
                MoudlePlay.LogicUnionDragonVein.DragonWarAuctionListInfo.Clear();
            }
            if (this.m_windowType == 2)
            {
                MoudlePlay.LogicUnionDragonVein.DragonVeinEventListInfo.Clear();
            }            
            base.Close();
        }

        //解析编辑完成
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();


        }

    }
}

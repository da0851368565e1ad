/*
 * Opens a full-scene window at the virtual main-UI level from one prefab and holds the game module
 * for its view.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTreasureDetailLogic : BomberUiLogicBase
    {

        ///ui资源路径
        const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/ui_GuMuXiongXieWindow.prefab";

        CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Public and never set inside this class.
        /// </summary>
        public int OpenedShowBossId;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        public UiTreasureDetailLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay  = aCMoudlePlay;
        }
        public override void Open()
        {
            // Unlike most windows here, Open does nothing while the window is already showing
            // instead of closing and reopening it.
            if(!IsShowing)
            {
                AddNeedResources(strUiPath,TUiResourceType.EUi);
                base.Open();
            }
        }
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }
        public override bool FullScene ()
		{
			return true;
		}
		
        public override void Close()
        {
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUIVirtual;
        }
    }
}

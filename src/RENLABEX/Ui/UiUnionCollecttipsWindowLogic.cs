/*
 * Logic for the union tax-collection tip window, shown at main UI level. Open subscribes ChangMap
 * to MoudlePlay.EventChangingMap and Close removes it. While the tip is showing, a map change to
 * any world other than LogicUnion.VisitWorldId closes it. Opening while already showing closes
 * first, which also unsubscribes, so the handler is not added twice.
 */
using RENLABEX.Game;
using System.Xml.Serialization;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 工会秘境缴税提示
    /// </summary>
    public class UiUnionCollecttipsWindowLogic : BomberUiLogicBase
    {
        //路径
        public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionCollecttipsWindow/ui_UnionCollecttipsWindow.prefab";
        CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionCollecttipsWindowLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        public override void Open()
        {
            if (IsShowing == true)
            {
                Close();
            }
            AddNeedResources(strPathUi, TUiResourceType.EUi, false);
            m_iMoudlePlay.EventChangingMap += ChangMap;
            base.Open();
        }

        private void ChangMap()
        { 
            // Stays open when the new world equals the union's visit world, and closes otherwise.
            if(this.m_iMoudlePlay.CurWorldId != this.m_iMoudlePlay.LogicUnion.VisitWorldId)
            {
                this.Close();
            }

        }

        public override void Close()
        {
            m_iMoudlePlay.EventChangingMap -= ChangMap;
            base.Close();
        }

        #region 业务逻辑
        /// <summary>
        /// 进入工会领地
        /// </summary>
        private void EnterUnionTerritory()
        {
        }

        #endregion
    }
}

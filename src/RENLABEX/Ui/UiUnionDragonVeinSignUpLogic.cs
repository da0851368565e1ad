/*
 * Keeps a territory record passed to Open(info) and opens a window from one EUi prefab and one
 * EPanel prefab, registering both before base.Open. InitLogic calls SetTheMessage(true) before
 * base.InitLogic, and Close calls SetTheMessage(false) before base.Close. The record survives
 * Close until the next Open(info) replaces it.
 */
using RENLABEX.Engine;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionDragonVeinSignUpLogic : BomberUiLogicBase
    {
        private const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_ExplainWindow.prefab";
        public const string strItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/UnionExplain_LeftModel.prefab";

        private CUnionTerritoyInfo m_aTerritoyDetailInfo;
        public CUnionTerritoyInfo TerritoyDetailInfo
        {
            get { return m_aTerritoyDetailInfo; }
        }
        /************************************* 方法*****************************************/
        public void Open(CUnionTerritoyInfo info)
        {
            m_aTerritoyDetailInfo = info;
            // Resource registration lives only in the plain Open, so opening with a record goes
            // through exactly the same steps.
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void InitLogic()
        {
            SetTheMessage(true);

            base.InitLogic();
        }

        public override void Close()
        {
            SetTheMessage(false);
            base.Close();
        }

        private void SetTheMessage(bool IsListen)
        {
        }

        //***** 方法 *****//
        public void OnClickTheOneTec()
        {

        }
    }

}

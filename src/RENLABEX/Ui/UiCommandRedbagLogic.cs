/*
 * Keeps one red bag, looked up by key, and opens the unopened red bag window for it. Open(string)
 * stores the key, fetches the bag from the play module's red bag logic, passes it through
 * RefreshData and only then loads the window prefab, so the view can read RedbagData as it builds.
 */
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    public class UiCommandRedbagLogic : BomberUiLogicBase
    {
        private const string STR_MAIN  = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/ui_RedBag_UnopenWindow.prefab";

        private string m_strRedbagKey = "";
        public string RedbagKey { get { return m_strRedbagKey; } }

        private CRedBag m_CurrRedBag;
        public CRedBag RedbagData { get { return m_CurrRedBag; } }

        public override void Open()
        {
            AddNeedResources(STR_MAIN, BomberUiLogicBase.TUiResourceType.EUi);
            base.Open();
        }

        public void Open(string strRedbagKey)
        {
            m_strRedbagKey = strRedbagKey;
            CRedBag _data = CGameMaster.Instance.MoudlePlay.LogicRedBag.GetARedBag(strRedbagKey);

            RefreshData(_data);
            Open();
        }

        public void RefreshData(CRedBag aCRedbag)
        {
            // A null lookup only logs an error and leaves any earlier bag in m_CurrRedBag.
            if (aCRedbag != null)
            {
                m_CurrRedBag = aCRedbag;
            }
            else
            {
                BLog.E(this, "aCRedbag is empty");
            }

        }

    }
}

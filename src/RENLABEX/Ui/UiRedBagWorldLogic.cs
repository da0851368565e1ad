/*
 * Backs the world red bag pop-up. SetData stores the bag, a result flag and a grab flag without
 * opening anything, and Open then loads the window and list row prefabs.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRedBagWorldLogic : BomberUiLogicBase
    {
        private const string strRedBagWorldPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/ui_RedBag_WorldWindow.prefab";
        public const string strListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RedBagWindow/RedBag_World_ListModel.prefab";

        private CRedBag m_aRedBag;
        private bool m_bResult;


        public bool m_bGrabRedEnvelopes = false;
        private CMoudlePlay m_aMoudlePlay;
        public bool bResult { get { return m_bResult; } }
        public CRedBag aRedBag { get { return m_aRedBag; } }
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }

        public UiRedBagWorldLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Must run before Open, because Open checks the stored bag.
        /// </summary>
        public void SetData(CRedBag redbag, bool result, bool GrabRedEnvelopes)
        {
            m_bResult = result;
            m_aRedBag = redbag;
            m_bGrabRedEnvelopes = GrabRedEnvelopes;
        }

        public override void Open()
        {
            AddNeedResources(strRedBagWorldPath, BomberUiLogicBase.TUiResourceType.EUi);
            AddNeedResources(strListModelPath, BomberUiLogicBase.TUiResourceType.EPanel);

            // When no bag has been set, base.Open is skipped, although both resources have already
            // been queued.
            if (m_aRedBag != null)
            {
                base.Open();
            }
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}

/*
 * Window logic for a festival result screen. Open registers the window prefab and the list panel
 * prefab and shows the window only if it is not already showing, then caches the festival result
 * info held by the play module's festival logic. Close drops that cached info before closing.
 * GetMultiplyItemCountById reads the cache, so it only gives answers between Open and Close.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiActivityFestivalMainLogic:BomberUiLogicBase
    {
        private const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/ui_FestivalEvent_FestivalWindow.prefab";
        public const string const_strPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FestivalEventWindow/FestivalEvent_FestivalList.prefab";
        private CMoudlePlay m_iMoudlePlay;
        private ActivityFestivalResultInfo resultInfo;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        public UiActivityFestivalMainLogic(CMoudlePlay moudlePlay) {
            m_iMoudlePlay = moudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(const_strDesigner,TUiResourceType.EUi,false);
            AddNeedResources(const_strPanel,TUiResourceType.EPanel,false);
            if (!IsShowing)
            {
                base.Open();
            }
            // This is read after the showing check, so the cache is refreshed on every Open call,
            // even when the window was already showing.
            resultInfo = m_iMoudlePlay.LogicActivityFestival.CActivityFestivalResultInfo;
        }
        public override void Close() {
            resultInfo = null;
            base.Close();
        }
        public int GetMultiplyItemCountById(int multiplyItemId) {
            // Expects Open to have set resultInfo; only the list itself is checked for null or
            // empty. The count of the first entry with a matching id is returned, and 0 means the
            // list is null or empty or holds no match.
            if (null!= resultInfo.LtMutiplyItems && resultInfo.LtMutiplyItems.Count>0) {
                for (int i = 0; i < resultInfo.LtMutiplyItems.Count; i++) {
                    if (multiplyItemId == resultInfo.LtMutiplyItems[i].multiplyItemId) {
                        return resultInfo.LtMutiplyItems[i].multiplyCount;
                    }
                }
            }
            return 0;
        }
    }
}

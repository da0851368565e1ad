/*
 * Pop-up logic for the dragon vein man-of-the-match window. Opening queues the window prefab and a
 * small item model, the score lookup scans the rating table, and leaving sends the quit-instance
 * message before closing. Its module and MVP info are read through the play module passed to the
 * constructor.
 */
using RENLABEX.DataTemplate;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiDragonVeinMvpLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_ManOfTheMatch/ui_DragonVein_ManOfTheMatch.prefab";
        public const string m_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        private CMoudlePlay m_aMoudlePlay;

        public UiDragonVeinMvpLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            base.Close();
        }

        public override void Open()
        {
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_ManOfTheMatch/ui_DragonVein_ManOfTheMatch.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources(m_strItemPanelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        public void OpenRank()
        {
            this.m_aMoudlePlay.UIDragonVeinRankList.Open();
        }

        /// <summary>
        /// Scans every rating entry and keeps the last non-null one whose score threshold is at or
        /// below score, so the result follows the dictionary's enumeration order: with thresholds
        /// enumerated as 0, 100, 200, a score of 150 returns the 100 entry. Returns null if the
        /// table is empty or score is below every threshold.
        /// </summary>
        public DragonVeinRatingData GetDragonVeinRatingDataByScore(int score)
        {
            System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<int, DragonVeinRatingData>> iter = AData<DragonVeinRatingData>.Dict.GetEnumerator();
            DragonVeinRatingData data = null;
            while (iter.MoveNext())
            {
                if (iter.Current.Value != null)
                {
                    if (score >= iter.Current.Value.score)
                    {
                        data = iter.Current.Value;
                    }
                }
            }
            return data;
        }

        public void Exit()
        {
            // The quit message goes out first, then the window closes locally without waiting for
            // a reply.
            this.MoudlePlay.InstanceLogic.SendQuitInstanceMsg();
            this.Close();
        }

        public override E_UIWindow_Level UIWindowLevel() => 
            E_UIWindow_Level.E_UIWindow_Level_PopUI;

        public CMoudlePlay MoudlePlay =>
            this.m_aMoudlePlay;

        public CDragonVeinMvpInfo DragonVeinMvpInfo =>
            this.MoudlePlay.LogicDragonVein.DragonVeinMvpInfo;
    }
}

/*
 * Fills one row of the reward window with a rank label built from a WorldBossAwardData rank range
 * and a table of small item icons, one per reward entry. SetUp picks a color prefix for ranks 1 to
 * 3 and chooses one of three text formats by comparing the upper and lower rank bounds. It then
 * calls InitAwardItem, which clears the icons left by any earlier call before loading new ones.
 * The item panel list is cleared again in Release, so a reused row does not keep icons from the
 * reward it showed before.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Game;
using RENLABEX.Data;


namespace RENLABEX.Ui
{
    public class UiWorldBossRankAwarkPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("排名")]
        UISprite m_uiRankNumIcon;

        [SerializeField]
        [Tooltip("排名")]
        UILabel m_uiRankNum;

        [SerializeField]
        [Tooltip("排名奖励的挂点")]
        UITable m_uiAwarkTable = null;


        /// <summary>
        /// Item icons made by the last InitAwardItem call; cleared at the start of each new setup
        /// and on Release.
        /// </summary>
        List<UiCommonSmallItemPanel> m_ltCommonSmallItem = null;

        public void SetUp(WorldBossAwardData worldBossAwardData) 
        {
            if (worldBossAwardData == null)
            {
                return;
            }

            if (m_uiRankNum != null)
            {
                string nRankNum = null;
                string corlor = string.Empty;
                // Only ranks 1, 2 and 3 get an NGUI color prefix; any other rank leaves the prefix
                // empty and the label keeps its own color.
                switch (worldBossAwardData.nWorldBossAwardRankUp)
                {
                    case 1:
                        corlor = "[ffd966]";
                        break;
                    case 2:
                        corlor = "[d8e6f2]";
                        break;
                    case 3:
                        corlor = "[e3c190]";
                        break;
                }
                // Equal bounds show a single rank. An upper bound below the lower one shows a
                // range, for example 4 and 10 pass both numbers. An upper bound above the lower
                // one uses a third text that gets only the upper value.
                if (worldBossAwardData.nWorldBossAwardRankUp == worldBossAwardData.nWorldBossAwardRankDown)
                {
                    nRankNum = corlor + CTools.GetTextByStrID(90161384, worldBossAwardData.nWorldBossAwardRankUp);
                }
                else if (worldBossAwardData.nWorldBossAwardRankUp < worldBossAwardData.nWorldBossAwardRankDown)
                {
                    nRankNum = CTools.GetTextByStrID(90161385, worldBossAwardData.nWorldBossAwardRankUp, worldBossAwardData.nWorldBossAwardRankDown);
                }
                else
                {
                    nRankNum = CTools.GetTextByStrID(90161386, worldBossAwardData.nWorldBossAwardRankUp);
                }
                m_uiRankNum.text = corlor + nRankNum;
            }

            InitAwardItem(worldBossAwardData);
        }

        void InitAwardItem(WorldBossAwardData worldBossAwardData)
        {
            // Without a table or a reward array nothing is cleared or built, so icons from an
            // earlier setup stay in place.
            if (m_uiAwarkTable == null || worldBossAwardData == null || worldBossAwardData.arrWorldBossRankAwark == null)
            {
                return;
            }

            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItem, UiLogic);

            m_ltCommonSmallItem = new List<UiCommonSmallItemPanel>();
            GameObject aGameObj = null;
            UiCommonSmallItemPanel aUiCommonSmallItemPanel = null;
            // The player's weight is read once and passed to every item icon in the row.
            int nWeight = CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight;
            foreach (ItemNeed aRankAwark in worldBossAwardData.arrWorldBossRankAwark)
            {
                // Null entries are skipped without stopping the loop, so the icons that follow are
                // still built.
                if (aRankAwark == null)
                {
                    continue;
                }

                // A failed load, or a prefab without the item component, stops the loop, so later
                // rewards in the array are not shown; the object without the component is removed
                // first.
                aGameObj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", m_uiAwarkTable.transform);

                if (aGameObj == null)
                {
                    break;
                }

                aUiCommonSmallItemPanel = aGameObj.GetComponent<UiCommonSmallItemPanel>();
                if (aUiCommonSmallItemPanel == null)
                {
                    UiLogic.RemovePanel(aGameObj);
                    break;
                }

                aUiCommonSmallItemPanel.UiLogic = UiLogic;
                aUiCommonSmallItemPanel.Init();

                aUiCommonSmallItemPanel.SetNomalItemNums(E_WeightOrLevel.Weight, nWeight, aRankAwark.aItemData, aRankAwark.nNumber);

                // The local position is zeroed so that only the table's layout decides where each
                // icon sits.
                aUiCommonSmallItemPanel.transform.localPosition = Vector3.zero;
                m_ltCommonSmallItem.Add(aUiCommonSmallItemPanel);
            }

            // Asks the table to lay out the new children on its next update, not at once.
            m_uiAwarkTable.repositionNow = true;
        }

        public override void Release()
        {
            ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref m_ltCommonSmallItem, UiLogic);

            base.Release();
        }

    }
}

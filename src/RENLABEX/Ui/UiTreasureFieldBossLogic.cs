/*
 * Opens a popup that lists field bosses, limited to the ids given to Open(int[]), and loads the
 * window plus three panel prefabs. GetBossDatas filters the module's boss data by those ids for
 * the view. AnalyseParas picks which boss to show first.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiTreasureFieldBossLogic : BomberUiLogicBase
    {

        ///ui资源路径
        const string strFieldBossPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/ui_GuMuXiongXieWindow_New.prefab";
        public const string strFieldBossPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/GuMuXiongXieWindow_GuMuModel_new.prefab";
        public const string strFieldBossItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ChapterWindow/GuMuXiongXieWindow_RewardModel_New.prefab";
        public const string strFieldBossKOItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuMuXiongXieWindow/GuMuXiongXieWindow_Tips.prefab";
        CMoudlePlay m_aMoudlePlay;

        public int OpenedShowBossId;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }


        /// <summary>
        /// Set by Open(int[]) and read by GetBossDatas; it must be set first, because a null array
        /// throws in GetBossDatas once any boss data exists.
        /// </summary>
        private int[] BossIds;

        public UiTreasureFieldBossLogic(CMoudlePlay aCMoudlePlay)
        {
            m_aMoudlePlay = aCMoudlePlay;
        }


        public void Open(int[] bossIds)
        {
            // Stored even when the window is already showing; Open then does nothing, but
            // GetBossDatas uses the new ids.
            this.BossIds = bossIds;
            Open();
        }
        public override void Open()
        {
            if (!IsShowing)
            {
                AddNeedResources(strFieldBossPath, TUiResourceType.EUi);
                AddNeedResources(strFieldBossPanel, TUiResourceType.EPanel);
                AddNeedResources(strFieldBossItem, TUiResourceType.EPanel);
                AddNeedResources(strFieldBossKOItem, TUiResourceType.EPanel);
                base.Open();
            }
        }

        /// <summary>
        /// Reused on each call, so a list returned earlier changes when GetBossDatas runs again.
        /// </summary>
        List<BossData> cacheGetBossDatas = new List<BossData>();
        public List<BossData> GetBossDatas()
        {
            List<BossData> datas = MoudlePlay.LogicFieldBoss.arrBossData;

            cacheGetBossDatas.Clear();
            // Keeps the module's order, not the order of BossIds; the break adds each boss once
            // even if its id repeats, e.g. ids [3,3] add boss 3 only once.
            for (int i = 0; i < datas.Count; i++)
            {
                for (int j = 0; j < BossIds.Length; j++)
                {
                    if (datas[i].ID == BossIds[j])
                    {
                        cacheGetBossDatas.Add(datas[i]);
                        break;
                    }
                }
            }


            return cacheGetBossDatas;
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // A zero first parameter leaves OpenedShowBossId at 0; any other value is taken as the
            // boss id.
            OpenedShowBossId = 0;
            if (nPara1 != 0)
            {
                OpenedShowBossId = nPara1;
            }
            base.AnalyseParas(nPara1, nPara2);
        }
        public override void Close()
        {
            base.Close();
        }
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FieldBoss;
        }
    }
} //namespace RENLABEX.Ui

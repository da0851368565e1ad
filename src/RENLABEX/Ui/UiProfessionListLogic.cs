/*
 * Drives the profession list window. Open loads the window and item panel prefabs and forwards
 * ProfessionLogic updates to EventProfessionUpdate; Close unsubscribes and resets defaultOpenType,
 * which AnalyseParas sets from the first open parameter. The other methods answer view queries:
 * forget cost, remaining forget cooldown and a grouped profession list.
 */
using RENLABEX.Game;
using System;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiProfessionListLogic : UiFrameViewLogic
    {
        const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobWindow/ui_SecondJob_SecondJobMainWindow.prefab";

        public const string constStrItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_SecondJobWindow/SecondJobMainWindow_SecondJobModel.prefab";

        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        public UiProfessionListLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public int defaultOpenType = 0;
        public override void Open()
        {
            // A window that is still showing is closed first, which removes its handler, so a
            // repeated Open leaves a single subscription.
            if (IsShowing)
            {
                Close();
            }
            MoudlePlay.ProfessionLogic.OnProfessionUpdate += OnProfessionUpdate;
            AddNeedResources(constStrUiPath, TUiResourceType.EUi);
            AddNeedResources(constStrItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        private void OnProfessionUpdate()
        {
            // The check skips the call while nothing is assigned to the action.
            if (EventProfessionUpdate != null)
                EventProfessionUpdate();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            defaultOpenType = nPara1;
            base.AnalyseParas(nPara1, nPara2);
        }

        public override void Close()
        {
            MoudlePlay.ProfessionLogic.OnProfessionUpdate -= OnProfessionUpdate;
            defaultOpenType = 0;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public Action EventProfessionUpdate;

        public int GetForgetCost()
        {
            // The forget count is clamped to the last forget_cost row, so later forgets reuse that
            // cost; e.g. with 3 rows and forgottenNum 5, row 2 is read. An empty table (index -1)
            // or a null row gives 0; otherwise element 2 of the row is returned.
            int times = MoudlePlay.ProfessionLogic.forgottenNum;
            if (times >= RENLABEX.Data.ProfessionConfigData.Get().forget_cost.Length)
                times = RENLABEX.Data.ProfessionConfigData.Get().forget_cost.Length - 1;
            if (times >= 0 && RENLABEX.Data.ProfessionConfigData.Get().forget_cost[times] != null)
            {
                int type = RENLABEX.Data.ProfessionConfigData.Get().forget_cost[times][1];
                int cost = RENLABEX.Data.ProfessionConfigData.Get().forget_cost[times][2];
                return cost;
            }
            return 0;
        }


        public long GetForgetCD()
        {
            // A stored time of zero or less means no cooldown. Otherwise the result is the end
            // time minus the current server time in milliseconds, which turns negative once the
            // end has passed.
            if (MoudlePlay.ProfessionLogic.forgetCDTime <= 0)
                return 0;
            return (long)(MoudlePlay.ProfessionLogic.forgetCDTime - MoudlePlay.Master.CurServerTimeMS);
        }


        /// <summary>
        /// Groups professions as active, then inactive ones the role level reaches, then those
        /// whose open_level is above it, keeping source order in each group; e.g. at role level 30,
        /// active A, B with open_level 40 and C with 20 come back as A, C, B.
        /// </summary>
        public List<ProfessionInfo> GetProfessions()
        {
            List<ProfessionInfo> params1 = MoudlePlay.ProfessionLogic.GetProfessions();
            List<ProfessionInfo> params2 = new List<ProfessionInfo>();
            List<ProfessionInfo> params3 = new List<ProfessionInfo>();
            List<ProfessionInfo> params4 = new List<ProfessionInfo>();
            for (int i = 0; i < params1.Count; i++)
            {
                ProfessionInfo param = params1[i];
                if (param.IsActived)
                {
                    params3.Add(params1[i]);
                }
                else if (param.Template.open_level > RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                {
                    params2.Add(param);
                }
                else
                    params4.Add(param);
            }
            params1 = new List<ProfessionInfo>();
            params1.AddRange(params3);
            params1.AddRange(params4);
            params1.AddRange(params2);
            return params1;
        }
    }

}

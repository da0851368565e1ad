/*
 * Logic for the trial list window. Each Open reloads the prefabs and takes a fresh snapshot of
 * TrialLogic.GetTrialInfos into trialInfos, closing first if the window is already showing.
 * AnalyseParas keeps nPara1 as defaultOpenType until Close resets it to 0. ShowInfoLogic checks
 * role level and open state before opening a single shared UiTrialInfoLogic, which Close shuts
 * down and drops.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 试炼列表
    /// </summary>
    public class UiTrialListLogic : UiFrameViewLogic
    {
        private const string constStrUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/ui_BrokenArrayWindow.prefab";

        public const string constStrItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/BrokenArrayWindow_ListModel.prefab";

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 从外部打开默认打开第几个
        /// </summary>
        public int defaultOpenType;

        /// <summary>
        /// 开启试炼信息
        /// </summary>
        public TrialInfo[] trialInfos;

        /// <summary>
        /// 试炼信息界面
        /// </summary>
        UiTrialInfoLogic infoLogic;

        /// <summary>
        /// 游戏管理
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 试炼列表
        /// </summary>
        public UiTrialListLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;

        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // Closing first lets a repeated Open rebuild the window with the new snapshot.
            if (this.IsShowing)
            {
                Close();
            }
            AddNeedResources(constStrUiPath, TUiResourceType.EUi);
            AddNeedResources(constStrItemPanelPath, TUiResourceType.EPanel);
            trialInfos = MoudlePlay.TrialLogic.GetTrialInfos();
            base.Open();
        }

        /// <summary>
        /// 参数
        /// </summary>
        /// <param name="nPara1"></param>
        /// <param name="nPara2"></param>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            defaultOpenType = nPara1;
            base.AnalyseParas(nPara1, nPara2);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            if (infoLogic != null)
            {
                infoLogic.Close();
                infoLogic = null;
            }
            // Reset so a later open without parameters does not reuse the previous default.
            defaultOpenType = 0;
            base.Close();
        }

        /// <summary>
        /// 打开试炼信息模块
        /// </summary>
        /// <param name="info"></param>
        public void ShowInfoLogic(TrialInfo info)
        {
            // The level check runs before the open check, so a trial that is both closed and above
            // the role's level shows only the level notice with level_need.
            if (info.TemplateData.level_need > MoudlePlay.RoleInfo.RoleLevel)
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100413, info.TemplateData.level_need));
                return;
            }

            if (!info.isOpen)
            {
                MoudlePlay.ShowNotice(CTools.GetTextByStrID(90100410));
                return;
            }
            // One info logic is kept and reused for every trial in the list, and Open(TrialInfo)
            // is handed the chosen trial.
            if (infoLogic == null)
            {
                infoLogic = new UiTrialInfoLogic(MoudlePlay);
            }
            infoLogic.Open(info);
        }

        /// <summary>
        /// 界面层
        /// </summary>
        /// <returns></returns>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}

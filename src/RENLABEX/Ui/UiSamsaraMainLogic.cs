/*
 * Drives the secret realm main window, where levels are listed, rewards claimed and challenges
 * started. ShowOpen opens the window, registering the window prefab and five element prefabs, then
 * requests the instance data from the server. UpdateSamsaraParam forwards a refresh to whatever
 * handler the view attached to EventUpdateSamsaraParam. The button handlers mostly pass player
 * actions on to SamsaraLogic as requests or settings. The level-control model is fetched lazily
 * from SamsaraLogic and dropped on Close, so each opening reads it again.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteNet;
using message;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 秘境主界面
    /// </summary>
    public class UiSamsaraMainLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 秘境主界面
        /// </summary>
        private const string strSamsaraMainPath
            = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/ui_Samsara_MainWindow.prefab";

        /// <summary>
        /// 关卡拖动条Item模型
        /// </summary>
        public const string strSamsaraLevelDragPath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        /// <summary>
        /// 每日可领取的Item的模型
        /// </summary>
        public const string strSamsaraDayObtainPath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_MainWindow_SmallItemModel.prefab";

        /// <summary>
        /// 关卡普通模式面板
        /// </summary>
        public const string strSamsaraNormalPanlePath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_Normal_Model.prefab";

        /// <summary>
        /// 关卡精英模式面板
        /// </summary>
        public const string strSamsaraElitePanlePath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_Cream_Model.prefab";

        /// <summary>
        /// 关卡Boss模式面板
        /// </summary>
        public const string strSamsaraBossPanlePath
          = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SamsaraWindow/Samsara_Level_BOSS_Model.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }
       
        /// <summary>
        /// Fetched on first access and then cached until Close. If SamsaraLogic still returns null,
        /// the fetch is tried again on the next read.
        /// </summary>
        public SamsaraLevelControl MySamsaraLevelControl
        {
            get
            {
                if (m_aSamsaraLevelControl == null)
                {
                    m_aSamsaraLevelControl = MoudlePlay.SamsaraLogic.SamsaraLevelControlModel;
                }
                return m_aSamsaraLevelControl;
            }
        }

        public delegate void DelegateUpdateSamsaraParam(bool bAllParam);

        /// <summary>
        /// The view's refresh hook. The bool says whether every parameter or only part should be
        /// refreshed, and it is false by default through UpdateSamsaraParam.
        /// </summary>
        public DelegateUpdateSamsaraParam EventUpdateSamsaraParam;

        private SamsaraLevelControl m_aSamsaraLevelControl;


        /// <summary>
        /// 秘境主界面
        /// </summary>
        /// <param name="aMoudlePlay"></param>
        public UiSamsaraMainLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开秘境UI
        /// </summary>
        public override void Open()
        {
            // The window is registered as EUi. The level drag item, daily reward item and the
            // normal, elite and boss level panels are registered as EPanel.
            AddNeedResources(strSamsaraMainPath, TUiResourceType.EUi);
            AddNeedResources(strSamsaraLevelDragPath, TUiResourceType.EPanel);
            AddNeedResources(strSamsaraDayObtainPath, TUiResourceType.EPanel);
            AddNeedResources(strSamsaraNormalPanlePath, TUiResourceType.EPanel);
            AddNeedResources(strSamsaraElitePanlePath, TUiResourceType.EPanel);
            AddNeedResources(strSamsaraBossPanlePath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 关闭UI
        /// </summary>
        public override void Close()
        {
            // Clearing the cache makes the next opening read SamsaraLogic's current level-control
            // model again.
            m_aSamsaraLevelControl = null;
            base.Close();
        }

        /// <summary>
        /// Identifies this window as UI_Samsara for the module's type-based UI handling.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Samsara;
        }

        /// <summary>
        /// 显示UI
        /// </summary>
        public void ShowOpen()
        {
            // The window opens before the data request is sent, so the view exists when a refresh
            // is triggered.
            Open();
            MoudlePlay.SamsaraLogic.SendRequestMirrorInstance();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        /// <summary>
        /// 每日领取的奖励
        /// </summary>
        public void DayRewardAward()
        {
            // Daily rewards are not tied to a level, so id 0 is sent. FirstRewardAward sends a
            // real level id instead.
            MoudlePlay.SamsaraLogic.SendRewardMirrorInstance(ESamsaraRewardType.DayReward,0);
        }

        /// <summary>
        /// 刷新属性
        /// </summary>
        public void UpdateSamsaraParam(bool bAllParam = false)
        {
            // Does nothing when no view has subscribed.
            if (EventUpdateSamsaraParam != null)
            {
                EventUpdateSamsaraParam(bAllParam);
            }
        }

        /// <summary>
        /// 领取首次奖励
        /// </summary>
        /// <param name="nSamsaraId"></param>
        public void FirstRewardAward(int nSamsaraId)
        {
            // Sends a first-clear reward claim for the given level id.
            MoudlePlay.SamsaraLogic.SendRewardMirrorInstance(ESamsaraRewardType.FirstReward, nSamsaraId);
        }

        /// <summary>
        /// 点击帮助按钮
        /// </summary>
        public void OnClickHelp()
        {
            m_iMoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.SamsaraMirr);
        }

        /// <summary>
        /// 点击排行榜按钮
        /// </summary>
        public void OnClickRanking()
        {
            // Opens the rank window through the module's UI router, with 206 passed as the second
            // argument.
            MoudlePlay.OpenUiForType(E_UIForType.Ui_Rank, 206);

        }
        
        /// <summary>
        /// 点击自动跳过普通关卡
        /// </summary>
        public void SetSamsaraAutoSkipLevel(bool bAutoSkipLevel)
        {
            // The setting is stored on SamsaraLogic, so the result window's toggle shares the same
            // value.
            MoudlePlay.SamsaraLogic.AutoSamsaraSkipLevel = bAutoSkipLevel;
        }

        /// <summary>
        /// 点击可领取的宝箱
        /// </summary>
        /// <param name="aModel"></param>
        public void OnClickRewardBox(SamsaraLevelModel aModel)
        {
            // A null model is ignored, so a click on an empty slot does nothing.
            if (aModel == null)
            {
                return;
            }
            // The callback stays null, so the single button in the preview box only closes it.
            UiMessageBoxWithItemLogic.DelegateBtnCallback aCallBack = null;
            int nTip = 90100343;
            // A reward that can be claimed is claimed straight away. In every other state, the box
            // instead shows a preview of the level's first-clear items.
            if (aModel.eDayRewardState == EDayRewardState.CanReceive)
            {
                FirstRewardAward(aModel.nSamsaraLevelID);
            }
            else
            {
                // Builds the preview with a title text, an empty second string, a body text
                // formatted with the level name, the level's first-award list and one button, at
                // pop-up level.
                UiMessageBoxWithItemLogic.BtnDesc aBtn = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(nTip), aCallBack);
                MoudlePlay.MessageBoxWithItemLogic.OpenWithContentAndBtn(CTools.GetTextByStrID(90100341),
                    ""
                    , CTools.GetTextByStrID(90100342, new object[]{CTools.GetTextByStrID(aModel.Template.nName)}),
                    aModel.Template.arrFirstAward, aBtn, null, E_UIWindow_Level.E_UIWindow_Level_PopUI);
            }
        }

        /// <summary>
        /// 发起挑战
        /// </summary>
        public void OnClickChallenge(int nSamsaraId)
        {
            // Always passes true as the second argument. The result window forwards its bOnClick
            // flag in that position instead.
            MoudlePlay.SamsaraLogic.SendStartChallengeSamsara(nSamsaraId, true);
        }

        public void OnClickSummon(int nSamsaraId)
        {
            // The summon window opens only when SamsaraLogic reports the level as challengeable.
            // Otherwise the click is ignored.
            if(MoudlePlay.SamsaraLogic.IsChallenge(nSamsaraId))
            {
                 MoudlePlay.SamsaraLogic.MyUiSamsaraSummonLogic.ShowOpen(nSamsaraId);
            }
        }

        /// <summary>
        /// 每日挑战重制
        /// </summary>
        public void OnClickReset()
        {
            // Asks SamsaraLogic to reset the daily challenges. No local state is changed here.
            MoudlePlay.SamsaraLogic.RefreshMirrorInstance();
        }

    }
}

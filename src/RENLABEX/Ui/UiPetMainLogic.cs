/*
 * Main pet window logic. Open sets a guidance flag when any of three named guides is running,
 * queues the window and panel prefabs, and sorts the pet list before the base open. AnalyseParas
 * can also turn guidance on, and Close turns it off. Most click handlers pass the sprite id
 * straight to a pet sub-window or to a pet logic request. Inherit first rejects pets that are in
 * battle.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetMainLogic : UiFrameViewLogic
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_MainWindow.prefab";
        public const string const_StrPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model.prefab";
        public const string const_StrProperty2Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model2.prefab";
        public const string const_StrSkillPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyItemModel.prefab";
        public const string const_StrPetListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab";
        public const string const_StrUpPetLevelNeedItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PetShowFeedItem.prefab";
		/// <summary>
		/// Same prefab path as const_StrSkillPath.
		/// </summary>
		public const string const_StrPetIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyItemModel.prefab";

        public const string const_StrPetFetterPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyGroupTitle_Contect.prefab";

        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Turned on by a running guide at Open or by AnalyseParas, and turned off only in Close;
        /// because Open closes a showing window first, a reopen clears it before checking again.
        /// </summary>
        public bool bIsGuidance { get; private set; }

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public List<CPetModel> arrPetModel
        {
            // Returns pet logic's own list, which Open sorts.
            get { return MoudlePlay.PetLogic.ArrPetList; }
        }

        public UiPetMainLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            // Guidance is switched on if any one of the three named guides is running.
            if (MoudlePlay.UIGuideLogic.TheGuideIsRuning("GuiChongJiNeng", "GuiChongXiLian", "GuiChongRongHe"))
            {
                bIsGuidance = true;
            }
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrPetListModelPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPetIconPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPropertyPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrProperty2Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrUpPetLevelNeedItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPetIconPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrPetFetterPath, TUiResourceType.EPanel, false);
            // Sorting happens before base.Open, so the list is already ordered when the window
            // builds.
            MoudlePlay.PetLogic.PetParamSort(false);//参与排序
            base.Open();
        }


        public override void AnalyseParas(int nPara1, int nPara2)
        {
            // A first parameter of -100 turns guidance on; other values leave the flag as it is.
            if (nPara1 == -100)
            {
                bIsGuidance = true;
            }
            base.AnalyseParas(nPara1, nPara2);
        }

        public override void Close()
        {
            bIsGuidance = false;
            base.Close();
        }

        /// <summary>
        /// 点击传承按钮
        /// </summary>
        public void OnClickInherit(string strPetSpriteId)
        {
            CPetModel aSelectModel = MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteId);
            if (aSelectModel == null)
            {
                // An unknown sprite id is logged as an error and nothing opens.
                LiteCommon.BLog.E("Can't Find Pet, by spriteID:" + strPetSpriteId);
                return;
            }
            //有宠物参加战斗
            if (aSelectModel.PetBattleType != E_PetBattleType.None)
            {
                // A pet in battle cannot inherit; notice 90162685 is shown instead.
                MoudlePlay.ShowNotice(90162685, 0);
                return;
            }
            MoudlePlay.PetLogic.UIPetInheritLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 宠物简洁界面
        /// </summary>
        public void OnClickPetConcise(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetSkillConciseLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 点击培养按钮
        /// </summary>
        public void OnClickPetCultivate(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetCultivateDetailsLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 点击融合按钮
        /// </summary>
        /// <param name="strPetSpriteId"></param>
        public void OnClickPetFuse(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetFuseLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 宠物技能按钮
        /// </summary>
        public void OnClickPetSkill(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetStudySkillLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 阵型
        /// </summary>
        public void OnClickPetFormation(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetTacticalFormationLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 点击进入宠物图鉴
        /// </summary>
        public void OpenPetArchive()
        {
            MoudlePlay.PetLogic.UIPetArchiveLogic.Open(PetArchiveType.ArchivePet);
        }

        /// <summary>
        /// 喂养宠物
        /// </summary>
        /// <param name="nItemId">食材Id</param>
        /// <param name="nNum">喂养数量</param>
        public void FeedPet(string strPetSpriteId,int nItemId, int nNum)
        {
            // The item id and count are forwarded unchanged to the feed request.
            MoudlePlay.PetLogic.SendPetEatExpItem(strPetSpriteId, nItemId, nNum);
        }

        /// <summary>
        /// 一键喂养
        /// </summary>
        public void OnKeyFeedPet(string strPetId)
        {
            // Sends a one-click feed request for this pet.
            MoudlePlay.PetLogic.SendPetOnKeyFeed(strPetId);
        }

        /// <summary>
        /// 点击转生按钮
        /// </summary>
        public void Reincarn(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetReincarnLogic.Open(strPetSpriteId);
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        public void SetUpPetName(string strPetSpriteId)
        {
            MoudlePlay.PetLogic.UIPetSetNameLogic.Open(strPetSpriteId);
        }

        public void AddSkillme(string strPetSpriteId)
        { 
        }

        public bool IsUpdateLevl()
        {
            // Mirrors pet logic's level-up flag.
            return MoudlePlay.PetLogic.bPetIsUpLevel;
        }
    }
}

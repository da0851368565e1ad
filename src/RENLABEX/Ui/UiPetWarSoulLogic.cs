/*
 * Backs the pet war soul window. It loads three prefabs, subscribes in InitLogic to the pet
 * logic's soul pet list event and hole opening event, and requests war spirit data once the
 * designer loads. Each event stores the pet logic's list reference in PetWarSoulSpriteInfoList and
 * then invokes the matching view callback. The view reads that list, finds assembled holes by soul
 * ID, and asks to open holes through SendOpenPetSoulHoleMsg2339. Close removes both handlers.
 */
using System.Collections.Generic;
using message;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物聚魂锁魂界面Logic;
    /// </summary>
    public class UiPetWarSoulLogic : UiFrameViewLogic
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostWindow.prefab";
        public const string const_StrPetListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostWindow_PetListModel.prefab";
        public const string const_StrSoulListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostWindow_GhostModel.prefab";

        /// <summary>
        /// View callbacks invoked after the list reference has been refreshed; null means no
        /// listener.
        /// </summary>
        public System.Action OnSoulPetListUpdate;
        public System.Action<bool, CPetWarSoulHoleInfo> OnRefreshPetSoulHole;

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public CPetWarSoulHoleInfo GetPetWarSoulSpriteInfoBySoulId(int petSoulId)
        {
            CPetWarSoulHoleInfo petWarSoulInfo = null;
            // A nested search over every pet's holes returns the first hole that is
            // AlreadyAssembled and holds the given soul sprite id, or null if none matches. For
            // example, a soul set in the second pet's second hole is found at i=1, j=1.
            if (PetWarSoulSpriteInfoList.Count <= 0)
            {
                return petWarSoulInfo;
            }
            for (int i = 0; i < PetWarSoulSpriteInfoList.Count; i++)
            {
                for (int j = 0; j < PetWarSoulSpriteInfoList[i].petSoulHoleInfo.Count; j++)
                {
                    if (PetWarSoulSpriteInfoList[i].petSoulHoleInfo[j].PetSoulHoleOpenType == E_PetSoulHoleOpenType.AlreadyAssembled &&
                        PetWarSoulSpriteInfoList[i].petSoulHoleInfo[j].soulSpriteId == petSoulId)
                    {
                        return PetWarSoulSpriteInfoList[i].petSoulHoleInfo[j];
                    }
                }
            }
            return petWarSoulInfo;
        }

        /// <summary>
        /// Starts empty and, on each event, is replaced by the pet logic's list reference rather
        /// than a copy.
        /// </summary>
        public List<CPetWarSoulSpriteInfo> PetWarSoulSpriteInfoList = new List<CPetWarSoulSpriteInfo>();

        public UiPetWarSoulLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Reopening while the window is shown closes it first, which also removes both
                // event handlers.
                Close();
            } 
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrPetListModelPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrSoulListModelPath, TUiResourceType.EPanel);

            base.Open();
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Handlers are added here and removed in Close, so each opened window holds one
            // subscription to each event.
            MoudlePlay.PetLogic.EventGetSoulPetListParam += EventGetSoulPetListParam;
            MoudlePlay.PetLogic.EventOpenPetSoulHole += RefreshPetSoulHoleView;
        }

        private void EventGetSoulPetListParam()
        {
            PetWarSoulSpriteInfoList = MoudlePlay.PetLogic.PetWarSoulSpriteInfoList;
            if (OnSoulPetListUpdate != null)
            {
                OnSoulPetListUpdate();
            }
        }

        private void RefreshPetSoulHoleView(bool isOpenLock, CPetWarSoulHoleInfo targetSoulHoleInfo)
        {
            PetWarSoulSpriteInfoList = MoudlePlay.PetLogic.PetWarSoulSpriteInfoList;
            if (OnRefreshPetSoulHole != null)
            {
                OnRefreshPetSoulHole(isOpenLock, targetSoulHoleInfo);
            }
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        public override void Close()
        {
            base.Close();
            MoudlePlay.PetLogic.EventGetSoulPetListParam -= EventGetSoulPetListParam;
            MoudlePlay.PetLogic.EventOpenPetSoulHole -= RefreshPetSoulHoleView;
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The war spirit request is sent only after the designer prefab has loaded.
            SendRequestPetWarSpiritMsg2315();
        }

        public void SendRequestPetWarSpiritMsg2315()
        {
            CRequestPetWarSpiritMsg2315 msgContent = new CRequestPetWarSpiritMsg2315();
            ATPackage.Instance.SendToServer(msgContent, CGameMaster.Instance.NetGame);
        }

        public void SendOpenPetSoulHoleMsg2339(int targetPetId, int targetPosIndex)
        {
            COpenPetSoulHoleMsg2339 msgContent = new COpenPetSoulHoleMsg2339();
            // petId and posId name the pet and the hole position to open.
            msgContent.petId = targetPetId;
            msgContent.posId = targetPosIndex;
            ATPackage.Instance.SendToServer(msgContent, MoudlePlay.Master.NetGame);
        }

    }
}

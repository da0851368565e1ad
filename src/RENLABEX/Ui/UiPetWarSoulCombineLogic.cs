/*
 * Drives a pet soul combine window. OpenByPetID stores the pet id and asks the pet logic for that
 * pet's combine info, then opens. Open loads the window and item prefabs and subscribes to the pet
 * logic's combine refresh event, which is forwarded to EventRefreshUi for the view. Close
 * unsubscribes again. The soul sprite list is read live from the pet logic on each access.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物精灵合成界面
    /// </summary>
    public class UiPetWarSoulCombineLogic : BomberUiLogicBase
    {
        #region Proto
        public int PetID
        {
            get { return m_petID; }
        }
        #endregion
        #region MoudlePlay
        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// 构造函数.
        /// </summary>
        public UiPetWarSoulCombineLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }
        #endregion
        
        /// <summary>
        /// Not cached here; each access returns the pet logic's current field-guide list.
        /// </summary>
        public List<CPetSoulSpriteInfo> PetSoulSpriteList
        {
            get { return MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList; }
        }
        public const string const_strSoulCombineDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostSynthesisWindow.prefab";

        public const string const_strSoulCombinePropPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostSynthesisWindow_GhostModel.prefab";
        int m_petID; 
        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Returning early while showing keeps the refresh handler from being subscribed twice.
        /// OpenByPetID still updates the id and sends its request in that case.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(const_strSoulCombineDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strSoulCombinePropPath, TUiResourceType.EPanel, false);
            // Paired with the unsubscribe in Close, so refreshes reach the view only while the
            // window is open.
            MoudlePlay.PetLogic.EventRefreshPetSoulCombine += RefreshPetSoulCombineInfo;
      
            base.Open();
        }
        public void OpenByPetID(int PetID)
        {
            m_petID = PetID;
            // The info request is sent before the window opens, and its result arrives through the
            // refresh event.
            MoudlePlay.PetLogic.RequestCombineSoulInfoByPetID(m_petID);
            Open();
        }

        private void RefreshPetSoulCombineInfo()
        {
            if(EventRefreshUi != null)
            {
                EventRefreshUi();
            }
        }
        public override void Close()
        {
            base.Close();
            MoudlePlay.PetLogic.EventRefreshPetSoulCombine -= RefreshPetSoulCombineInfo;
        }
        /// <summary>
        /// 刷新界面
        /// </summary>
        public DelegateRefreshUi EventRefreshUi;
        public delegate void DelegateRefreshUi();

    }
}

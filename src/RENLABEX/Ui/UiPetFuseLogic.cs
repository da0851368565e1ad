/*
 * Controls the pet fuse window. FiltratePet rebuilds two lists from every owned pet: fusible pets,
 * meaning non-experience pets with fusing open, and consumable pets, meaning those not in battle
 * and not under cultivation. Open shows the window only when at least one fusible pet exists.
 * Open(string) can preselect a pet after checking that fusing is unlocked for it. The arrow
 * methods move the selection through the fusible list, and OnClickFuse sends the selected pet with
 * the chosen material sprite ids.
 */
using System.Collections.Generic;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物融合界面
    /// </summary>
    public class UiPetFuseLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_ComposeWindow.prefab";
        public const string const_StrPetModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab";
        public const string const_StrPetMaterialsModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetItemModel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        private CPetModel m_aSelectPetModel;
        /// <summary>
        /// With nothing selected, the first fusible pet is chosen and cached, so later reads keep
        /// it.
        /// </summary>
        public CPetModel aSelectPetModel
        { 
            get
            {
                if (m_aSelectPetModel == null && arrListPetModel != null && arrListPetModel.Count>0)
                {
                    m_aSelectPetModel = arrListPetModel[0];
                }
                return m_aSelectPetModel; 
            }
        }

        private List<CPetModel> arrListPetModel;

        /// <summary>
        /// Consumable pets, rebuilt by every FiltratePet call.
        /// </summary>
        public List<CPetModel> arrEatPetList;

        public UiPetFuseLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // Unlike Open(string), this overload does not close an open window first; with no
            // fusible pets it only logs an error.
            if (FiltratePet())
            {
                AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
                AddNeedResources(const_StrPetModelPath, TUiResourceType.EPanel, false);
                AddNeedResources(const_StrPetMaterialsModelPath, TUiResourceType.EPanel, false);
                base.Open();
            }
            else
            {
                LiteCommon.BLog.E("没有可以用于培养的宠物");
            }
        }

        /// <summary>
        /// Sprite id requested through Open(string); FiltratePet matches it to set the selection,
        /// and Close clears it.
        /// </summary>
        string aSelectPetSpriteID;
        /// <summary>
        /// 通过传入宠物选择
        /// </summary>
        /// <param name="strPetSpriteID"></param>
        public void Open(string strPetSpriteID)
        {
            if (IsShowing)
            {
                Close();
            }
            CPetModel aPetModle = MoudlePlay.PetLogic.FindByPetSpriteID(strPetSpriteID);
            if (aPetModle != null)
            {
                // A pet with fusing locked stops here (true is passed as the second argument); an
                // unknown sprite id also opens nothing.
                if (!aPetModle.IsOpenPetFunction(E_PetFunction.PetFuse, true))
                {
                    return;
                }
                aSelectPetSpriteID = strPetSpriteID;
                Open();
            }
        }

        public override void Close()
        {
            // Resetting the selection and the fusible list means the next Open filters and selects
            // from scratch.
            aSelectPetSpriteID = null;
            m_aSelectPetModel = null;
            if (arrListPetModel != null)
            {
                arrListPetModel.Clear();
                arrListPetModel = null;
            }

            base.Close();
        }

        /// <summary>
        /// 点击前往获取
        /// </summary>
        public void OnClickGotoGet()
        {
            // This window closes before the pet extract window opens.
            Close();
            MoudlePlay.OpenUiForType(E_UIForType.UI_PetExtract);
        }

        public void UpdatePetLite()
        {
            // Refilters after pet data changes while keeping the current selection, because
            // m_aSelectPetModel is not reset here.
            FiltratePet();
        }

        /// <summary>
        /// 筛选可以用于演化的宠物
        /// </summary>
        private bool FiltratePet()
        {
            List<CPetModel> arrAllPetModel = MoudlePlay.PetLogic.ArrPetList;
            if (arrListPetModel == null)
            {
                arrListPetModel = new List<CPetModel>();
            }
            else
            {
                arrListPetModel.Clear();
            }
            if (arrEatPetList == null)
            {
                arrEatPetList = new List<CPetModel>();
            }
            else
            {
                arrEatPetList.Clear();
            }
            // ArrPetList must not be null, because its Count is read without a check.
            for (int i = 0; i < arrAllPetModel.Count; i++)
            {
                if (arrAllPetModel[i] != null && arrAllPetModel[i].PetTempLate != null)
                {
                    
                    // The fusible and consumable checks are independent, so one pet can appear in
                    // both lists.
                    if (!arrAllPetModel[i].PetTempLate.BIsExpPet&& arrAllPetModel[i].IsOpenFuse())
                    {
                        arrListPetModel.Add(arrAllPetModel[i]);
                        // The requested sprite id is only matched while nothing is selected, so
                        // the first match wins.
                        if (aSelectPetSpriteID != null && m_aSelectPetModel == null && arrAllPetModel[i].SpriteID.Equals(aSelectPetSpriteID))
                        {
                            m_aSelectPetModel = arrAllPetModel[i];
                        }
                    }
                    if (arrAllPetModel[i].PetBattleType == E_PetBattleType.None && !arrAllPetModel[i].IsCultivate())
                    {
                        arrEatPetList.Add(arrAllPetModel[i]);
                    }
                }
            }
            return arrListPetModel.Count > 0;
        }

        /// <summary>
        /// 更新箭头状态
        /// </summary>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {
            if (arrListPetModel == null || arrListPetModel.Count == 0)
            {
                bLeftBtnShow = false;
                bRightBtnShow = false;
            }
            else
            {
                // If the selection is no longer in the list, IndexOf returns -1, which hides the
                // left arrow and shows the right one.
                int nSelectIndex = arrListPetModel.IndexOf(aSelectPetModel);
                bLeftBtnShow = nSelectIndex > 0;
                bRightBtnShow = nSelectIndex < arrListPetModel.Count - 1;
            }
        }

        /// <summary>
        /// Returns whether the selection moved; the fusible list must exist. Example: with 3 pets
        /// and index 2, it returns false; with index -1, it moves to index 0.
        /// </summary>
        public bool OnClickRight()
        {
            int nSelectIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nSelectIndex < arrListPetModel.Count - 1)
            {
                m_aSelectPetModel = arrListPetModel[nSelectIndex + 1];
                return true;
            }
            return false;
        }

        public bool OnClickLeft()
        {
            // Example: at index 0, nothing moves and false is returned.
            int nSelectIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nSelectIndex > 0)
            {
                m_aSelectPetModel = arrListPetModel[nSelectIndex - 1];
                return true;
            }
            return false;
        }

        public void OnClickFuse(List<string> arrEatPetSpriteID)
        {
            // No request is sent when nothing is selected or no material ids were given.
            if (aSelectPetModel == null || arrEatPetSpriteID == null || arrEatPetSpriteID.Count == 0)
            {
                return;
            }
            MoudlePlay.PetLogic.SendPetFuse(aSelectPetModel.SpriteID, arrEatPetSpriteID);
        }
    }
}

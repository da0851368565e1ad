/*
 * Drives the pet training window. Open(strPetSpriteID) records which pet to preselect, and the
 * parameterless Open runs FiltratePet to collect every non-experience pet and find that one; only
 * a non-empty list loads the prefabs and shows the window. The selection falls back to the first
 * pet in the list, the arrow methods step through the list, and the train and breakthrough
 * handlers send requests for the selected pet after the pet model's own checks. Close clears the
 * selection, the wanted id and the list, so each open rebuilds them.
 */
using System;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetCultivateDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 资源路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_TrainWindow.prefab";
        public const string const_StrPetModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_leftPetShow.prefab";
        public const string const_StrPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyBasicsTitle_model.prefab";
        public const string const_StrNeedItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab";
        
        Game.CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Selected pet; null means the aSelectPetModel getter will choose the first listed pet.
        /// </summary>
        private CPetModel m_aSelectPetModel;

        private System.Collections.Generic.List<CPetModel> arrListPetModel;

        /// <summary>
        /// Sprite id to preselect; it must be set before Open() because FiltratePet reads it.
        /// </summary>
        private string aSelectPetSpriteID;

        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public CPetModel aSelectPetModel
        {
            get
            {
                if (m_aSelectPetModel == null)
                {
                    if (arrListPetModel != null && arrListPetModel.Count > 0)
                        m_aSelectPetModel = arrListPetModel[0];
                }
                return m_aSelectPetModel;
            }
        }

        public UiPetCultivateDetailsLogic(Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            if (FiltratePet())
            {
                AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
                AddNeedResources(const_StrPetModelPath, TUiResourceType.EPanel);
                AddNeedResources(const_StrPropertyPath, TUiResourceType.EPanel);
                AddNeedResources(const_StrNeedItemPath, TUiResourceType.EPanel);
                base.Open();
            }
            else
            {
                // An empty list only logs an error and the window is not shown.
                LiteCommon.BLog.E("没有可以用于培养的宠物");
            }
        }

        public void Open(string strPetSpriteID)
        {
            if (IsShowing)
                Close();

            aSelectPetSpriteID = strPetSpriteID;
            Open();
        }

        public override void Close()
        {
            // Reset so an open without a sprite id starts at the first pet.
            aSelectPetSpriteID = null;
            m_aSelectPetModel = null;
            if (arrListPetModel != null)
            {
                arrListPetModel.Clear();
                arrListPetModel = null;
            }
            base.Close();
        }

        bool FiltratePet()
        {
            // ArrPetList is read directly and must not be null here.
            System.Collections.Generic.List<CPetModel> arrList = MoudlePlay.PetLogic.ArrPetList;
            arrListPetModel = new System.Collections.Generic.List<CPetModel>();
            for (int i = 0; i < arrList.Count; i++)
            {
                if (arrList[i] != null && arrList[i].PetTempLate != null)
                {
                    // Experience pets are left out of both the list and the preselection.
                    if (arrList[i].PetTempLate.BIsExpPet == false)
                    {
                        arrListPetModel.Add(arrList[i]);

                        // The null check on m_aSelectPetModel means the first matching pet wins;
                        // with no match the selection stays null and defaults to the first pet.
                        if (aSelectPetSpriteID != null && m_aSelectPetModel == null)
                        {
                            if (arrList[i].SpriteID.Equals(aSelectPetSpriteID))
                                m_aSelectPetModel = arrList[i];
                        }
                    }
                }
            }
            return arrListPetModel.Count > 0;
        }

        /// <summary>
        /// 左右箭头更新
        /// </summary>
        /// <param name="bLeftBtnShow"></param>
        /// <param name="bRightBtnShow"></param>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {
            if (arrListPetModel == null || arrListPetModel.Count == 0)
            {
                bLeftBtnShow = false;
                bRightBtnShow = false;
                return;
            }

            // For example, with three pets and the second selected, both arrows show; a selection
            // missing from the list gives -1, hiding left and showing right.
            int nNowIndex = arrListPetModel.IndexOf(aSelectPetModel);
            bLeftBtnShow = nNowIndex > 0;
            bRightBtnShow = nNowIndex < arrListPetModel.Count - 1;
        }

        /// <summary>
        /// 右按键
        /// </summary>
        /// <returns></returns>
        public bool OnClickRight()
        {
            // A selection missing from the list gives -1, so right moves to index 0; the list must
            // already be built by an open.
            int nNowIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nNowIndex < arrListPetModel.Count - 1)
            {
                m_aSelectPetModel = arrListPetModel[nNowIndex + 1];
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 左按键
        /// </summary>
        /// <returns></returns>
        public bool OnClickLeft()
        {
            int nNowIndex = arrListPetModel.IndexOf(aSelectPetModel);
            if (nNowIndex > 0)
            {
                m_aSelectPetModel = arrListPetModel[nNowIndex - 1];
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OnClickPetCultivate(bool isAutoCultivate)
        {
            // Uses the field, not the getter, so nothing is sent unless a pet was selected by
            // preselection or the arrows.
            if (m_aSelectPetModel != null && m_aSelectPetModel.IsPetCultivate(true))
            {
                this.MoudlePlay.PetLogic.SendPetCultivate(m_aSelectPetModel.SpriteID, isAutoCultivate);
            }
        }

        public void OnClickPetBreakThrough()
        {
            if (m_aSelectPetModel != null)
            {
                // The request is sent only if IsPetBreakThrough invokes the callback; the checks
                // inside repeat because Close may have cleared the selection before it runs.
                m_aSelectPetModel.IsPetBreakThrough(() =>
                {
                    if (this.MoudlePlay.PetLogic != null && m_aSelectPetModel != null)
                    {
                        this.MoudlePlay.PetLogic.SendPetBreakThrough(m_aSelectPetModel.SpriteID);
                    }
                });
            }
        }
    }
}

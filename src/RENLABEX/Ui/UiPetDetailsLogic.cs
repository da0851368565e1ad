/*
 * Drives the pet detail window for one pet template id. Open(id, showChange) returns if that id is
 * already shown, otherwise closes, stores the arrow flag and id, and calls the parameterless Open.
 * When arrows are on and no id list exists yet, Open flattens ArrPetArchiveInfo into one ordered
 * list, and it does not show the window if that info is null. The arrow methods step through the
 * list, and OnClickCompound either sends a composite request or shows a notice.
 */
using System;
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiPetDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// 资源路径
        /// </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_CheckWindow.prefab";
        public const string const_StrPetPropertyStar = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListPotencyTitle_Model.prefab";
        public const string const_StrPetProperty = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetCheckWindow_ListBasicTitle_Model.prefab";
        public const string const_StrPetFetterPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyGroupTitle_Contect.prefab";
        public const string const_StrPetIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetMainWindow_PropertyItemModel.prefab";

        Game.CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// Built only when arrows are on, then kept across Close because Close does not clear it.
        /// </summary>
        private System.Collections.Generic.List<int> arrListPetModel;

        /// <summary>
        /// Selected pet id; 0 means none, and the getter then falls back to the first listed id.
        /// </summary>
        private int m_aSelectPetModel;

        public Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public int aSelectPetModel
        {
            get
            {
                if (m_aSelectPetModel == 0)
                {
                    if (arrListPetModel != null && arrListPetModel.Count > 0)
                        m_aSelectPetModel = arrListPetModel[0];
                }
                return m_aSelectPetModel;
            }
        }

        private bool bShowChangeBtn = false;
        /// <summary>
        /// 是否显示切换按钮
        /// </summary>
        public bool BShowChangeBtn
        {
            get
            {
                return bShowChangeBtn;
            }
        }
        
        public UiPetDetailsLogic(Game.CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public void Open(int nPetModelID, bool _bShowChangeBtn = false)
        {
            if (IsShowing)
            {
                // Reopening the id already shown does nothing, and its arrow flag is left
                // unchanged too.
                if (m_aSelectPetModel == nPetModelID)    //如果要打开的是同一个页面就不在该Ui
                    return;

                Close();
            }
                

            // Both values must be set before Open() because it reads bShowChangeBtn and the views
            // read the selection.
            bShowChangeBtn = _bShowChangeBtn;
            m_aSelectPetModel = nPetModelID;
            Open();
        }

        public override void Open()
        {
            if (arrListPetModel == null && bShowChangeBtn)
            {
                Data.PetNeedItemModel[] arrItem = MoudlePlay.PetLogic.ArrPetArchiveInfo;
                // With no archive info the window is not shown, but the id and arrow flag set by
                // Open(id) remain stored.
                if (arrItem != null)
                {
                    arrListPetModel = new System.Collections.Generic.List<int>();
                    for (int i = 0; i < arrItem.Length; i++)
                    {
                        if (arrItem[i] != null)
                        {
                            if (arrItem[i].arrItem != null && arrItem[i].arrItem.Count > 0)
                            {
                                // Ids follow group order and then item order; a duplicated id is
                                // found by IndexOf at its first position.
                                arrListPetModel.AddRange( arrItem[i].arrItem );
                            }
                        }
                    }
                }
                else
                    return;
            }

            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrPetPropertyStar, TUiResourceType.EPanel);
            AddNeedResources(const_StrPetProperty, TUiResourceType.EPanel);
            AddNeedResources(const_StrPetFetterPath, TUiResourceType.EPanel);
            AddNeedResources(const_StrPetIconPath, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Resetting the flag hides arrows on the next Open(id) unless it asks for them again,
            // and 0 restores the default selection.
            bShowChangeBtn = false;
            m_aSelectPetModel = 0;
            base.Close();
        }

        public void OnClickCompound(bool bFullPetDebris)
        {
            if (bFullPetDebris)
            {
                // Goes through the getter, so a selection of 0 sends the first listed id.
                MoudlePlay.PetLogic.SendPetComposite(aSelectPetModel);
            }
            else
            {
                this.MoudlePlay.ShowNotice(90090148, 0);
            }
        }

        /// <summary>
        /// 左右箭头更新
        /// </summary>
        /// <param name="bLeftBtnShow"></param>
        /// <param name="bRightBtnShow"></param>
        public void UpdateArrows(ref bool bLeftBtnShow, ref bool bRightBtnShow)
        {
            // Arrows stay hidden when the flag is off, even if a list remains from an earlier
            // open.
            if (arrListPetModel == null || arrListPetModel.Count == 0 || !bShowChangeBtn)
            {
                bLeftBtnShow = false;
                bRightBtnShow = false;
                return;
            }

            // For example, in ids [11, 12, 13] with 13 selected, left shows and right hides; an id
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
            // The list exists only after an open with arrows on; a selection missing from it gives
            // -1, so right moves to index 0.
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
    }   
}

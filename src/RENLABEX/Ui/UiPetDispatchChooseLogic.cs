/*
 * UI logic for a dispatch task's pet choosing window, which registers its window and list prefabs
 * on Open and otherwise forwards to the dispatch main logic reached through MoudlePlay.PetLogic.
 * The current task, the pet list and the usable count all come from that main logic, so it must
 * exist whenever they are read. Closing the window makes the main logic refresh its chosen pets
 * before the base close runs.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine.UI;

namespace RENLABEX.Ui
{
    public class UiPetDispatchChooseLogic : BomberUiLogicBase
    {
        public CMoudlePlay MoudlePlay { get; private set; }

        public UiPetDispatchChooseLogic(CMoudlePlay moudlePlay)
        {
            MoudlePlay = moudlePlay;
        }

        public PetDispatchItemVO CurrentDispatchVO
        {
            get
            {
                return MainLogic.CurrentDispatchVO;
            }
        }

        public override void Open()
        {
            AddNeedResources(strMain, TUiResourceType.EUi, false);
            AddNeedResources(strMain_listModel, TUiResourceType.EPanel, false);
            // Both prefabs are added before base.Open, which is called last.
            base.Open();
        }

        //增加关闭时刷新已选英雄逻辑
        public override void Close()
        {
            MainLogic.UpdateChoosePets();
            base.Close();
        }




        public static readonly string strMain = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/ui_ChoosePetWindow.prefab";
        public static readonly string strMain_listModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetDispatchWindow/PetWindow_PetListModel.prefab";

        public UiPetDispatchMainLogic MainLogic
        {
            get
            {
                return MoudlePlay.PetLogic.UIPetDispatchMainLogic;
            }
        }

        public List<CPetModel> allPets
        {
            get
            { 
                return MainLogic.allPets;
            }
        }

        //可用英雄数量
        public int GetCanUseCount()
        {
            return MainLogic.GetCanUseCount();
        }
    }
}

/*
 * Supplies the pet lineup window with the player's non-experience pets and sends requests that put
 * a pet into battle or take it out. Open sorts the shared pet list and copies the eligible pets
 * into arrPetList, which the view reads through arrPetModel. PetBattleTeam passes straight through
 * to the lineup held by PetLogic.
 */
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物上下阵界面逻辑
    /// </summary>
    public class UiPetSetUpBattleLogic : UiFrameViewLogic
    {
        /// <summary> 自身设计器路径 </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_CaptainWindow.prefab";
        public const string const_StrPetListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetWindow_PetListModel.prefab";
        /// <summary> 本地玩家数据 </summary>
        private CMoudlePlay m_aMoudlePlay;

        private List<CPetModel> arrPetList;

#region Get/Set

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary> 宠物上阵界面列表 </summary>
        public List<CPetModel> arrPetModel
        {
            get { return arrPetList; }
        }

        /// <summary> 战斗阵容信息 </summary>
        public CPetBattleInfo PetBattleTeam
        {
            // Read from PetLogic on each access, not cached here.
            get { return MoudlePlay.PetLogic.PetBattleTeam; }
        }
#endregion 

        public UiPetSetUpBattleLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // A window already showing is closed first, so its resources and list are set up
            // again.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(UiPetSetUpBattleLogic.const_StrPetListModelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            InitPetList();
            base.Open();
        }

        /// <summary>
        /// 初始化宠物数据
        /// </summary>
        public void InitPetList()
        {
            //排序
            MoudlePlay.PetLogic.PetParamSort();
            // The same list instance is cleared and refilled, so references obtained through
            // arrPetModel stay valid. The sort runs first, so the copy keeps the sorted order.
            if (arrPetList == null)
            {
                arrPetList = new List<CPetModel>();
            }
            else
            {
                arrPetList.Clear();
            }
            List<CPetModel> arrPetModel = MoudlePlay.PetLogic.ArrPetList;
           
            CPetModel petInfo = null;
            //宠物编队
            for (int i = 0, length = arrPetModel.Count; i < length; i++)
            {
                petInfo = arrPetModel[i];
                // Pets without a template and experience pets (BIsExpPet) are left out.
                if (petInfo != null && petInfo.PetTempLate != null && !petInfo.PetTempLate.BIsExpPet)
                {
                    arrPetList.Add(petInfo);
                }
            }
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        #region 交互
        /// <summary>
        /// 打开宠物契合界面
        /// </summary>
        public void OnClickFetter()
        {
            MoudlePlay.PetLogic.UIPetFetterLogic.Open();
        }

        /// <summary>
        /// 设置出战或下阵
        /// </summary>
        /// <param name="strPetSpriteId">精灵Id</param>
        /// <param name="eType">设置类型</param>
        public void OnClickSetUpBattle(string strPetSpriteId, E_PetSetUpBattleType eType)
        {
            // Only adding a pet to a full team is blocked locally, with a notice. Removals and
            // other types go straight to the server.
            if (eType == E_PetSetUpBattleType.UpBattle && MoudlePlay.PetLogic.PetBattleTeam.IsFull())
            {
                MoudlePlay.ShowNotice(90098503);
                return;
            }
            MoudlePlay.PetLogic.SendPetUpBattle(strPetSpriteId, eType);
        }
        #endregion

    }

}

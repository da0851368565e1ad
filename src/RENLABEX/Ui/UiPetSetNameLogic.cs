/*
 * Renames one pet. Open(string) stores the pet's sprite id and shows the rename window; SetName
 * sends that id with the new name and closes the window at once.
 */
using LiteCommon;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 此类负责 宠物设置名字界面的接口实现。
    /// </summary>
    public class UiPetSetNameLogic : BomberUiLogicBase
    {
        /// <summary> 自身设计器路径 </summary>
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_RenameWindow.prefab";

        /// <summary> 本地玩家数据 </summary>
        private CMoudlePlay m_aMoudlePlay;

        private string strSpriteID;

#region Get/Set
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
#endregion

        public UiPetSetNameLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        /// <param name="strSpriteId"></param>
        public void Open(string strSpriteId)
        {
            // A window already showing is closed first, so it reloads.
            if (IsShowing)
            {
                Close();
            }
            // Close does not reset this id, so the parameterless Open reuses the last one.
            strSpriteID = strSpriteId;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public void SetName(string strPetName)
        {
            // The request is sent without waiting for a reply, and the window closes right after.
            MoudlePlay.PetLogic.SendPetSetName(strSpriteID, strPetName);
            Close();
        }

        public override void Close()
        {
            base.Close();
        }

    }
}

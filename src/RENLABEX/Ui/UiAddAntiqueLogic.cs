/*
 * Controls the window for choosing an antique to place into a collection slot. Open(condition)
 * stores the slot data and then calls Open(). Open() returns at once if the window is already
 * showing; otherwise it registers the window prefab and the model panel prefab and then opens
 * through the base class. SendAntiqueCollectMsg hands the chosen item to the play module's antique
 * logic, which sends the collect request.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using RENLABEX.Data;

    /// <summary>
    /// 企鹅馆添加界面逻辑
    /// </summary>
    public class UiAddAntiqueLogic : BomberUiLogicBase
    {
        #region UI资源定义
        /// <summary>
        /// 宠物馆添加放置
        /// </summary>
        public const string strAntiqueCollectSelectWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_EnshrineWindow/ui_Antique_SelectAntiqueWindow.prefab";
        
        /// <summary>
        /// 宠物馆放置的放置约数据
        /// </summary>
        public const string strAntiqueCollectSelectModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_EnshrineWindow/Antique_SelectcWindow_AntiqueModel.prefab";

        #endregion

        /// <summary>
        /// 游戏世界的游戏管理器
        /// </summary>
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 条件
        /// </summary>
        public RENLABEX.Data.AntiqueCollectionData m_condition;

        /// <summary>
        /// 游戏世界
        /// </summary>
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        /// <summary>
        /// 添加UI逻辑
        /// </summary>
        /// <param name="iMoudlePlay">游戏管理器</param>
        public UiAddAntiqueLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 打开UI
        /// </summary>
        public override void Open()
        {
            if (this.IsShowing)
            {
                return;
            }

            // Both resources are registered before base.Open() so they belong to this opening. A
            // repeated Open while showing returns above and adds nothing.
            this.AddNeedResources(strAntiqueCollectSelectWindowPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            this.AddNeedResources(strAntiqueCollectSelectModelPath, BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();            
        }

        /// <summary>
        /// 打开UI
        /// </summary>
        public void Open(RENLABEX.Data.AntiqueCollectionData condition)
        {
            // The condition is replaced even when the window is already showing. In that case the
            // call updates m_condition but does not reopen the window.
            this.m_condition = condition;
            Open();
        }

        /// <summary>
        /// 关闭UI
        /// </summary>
        public override void Close()
        {            
            base.Close();
        }

        /// <summary>
        /// 收集古董
        /// </summary>
        /// <param name="strAntiqueOnlyId">收藏物品唯一Id</param>
        /// <param name="nThemeId">收集物品主题Id</param>
        public void SendAntiqueCollectMsg(int nThemeId, string strAntiqueOnlyId, int nCollectId, E_BagType type)
        {
            // The item is identified by theme id, its unique string id, the collect slot id and
            // the bag it comes from. All four are passed through unchanged.
            this.m_iMoudlePlay.LogicAntique.SendCCollectAntiqueMsg(nThemeId, strAntiqueOnlyId, nCollectId, type);
        }
    }
}

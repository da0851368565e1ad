/*
 * Opens the world boss rank reward window by queuing its main prefab together with the prefabs for
 * each rank row and its reward item icons. It holds no data of its own and takes its module at
 * construction.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWorldBossRankAwarkLogic : BomberUiLogicBase
    {
        #region 资源路径

        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/ui_WorldBoss_AerwadWindow.prefab";

        public const string const_StrRankModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_WorldBossWindow/WorldBossAerwad_model.prefab";

        public const string const_StrRankAwarkPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        #endregion

        #region 属性

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        #endregion

        #region 构造

        public UiWorldBossRankAwarkLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        #endregion

        #region 逻辑操作

        /// <summary>
        /// All three prefabs are queued before base.Open; the reward item prefab is the same one
        /// the entry window uses.
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);

            AddNeedResources(const_StrRankModelPath, TUiResourceType.EPanel, false);

            AddNeedResources(const_StrRankAwarkPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        public override void Close()
        {

            base.Close();
        }


        #endregion
    }
}

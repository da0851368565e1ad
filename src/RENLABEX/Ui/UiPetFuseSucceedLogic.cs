/*
 * Holds the data for the fuse-success window. Open(...) records the fused pet, its property
 * comparison and its skill level, growth value and fuse level from before fusing, then loads the
 * window and property-row prefabs. Close only calls the base close, so these values stay set until
 * the next Open(...).
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 宠物融合成功界面
    /// </summary>
    public class UiPetFuseSucceedLogic : BomberUiLogicBase
    {
        const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/ui_Pet_FuseSuccessWindow.prefab";
        public const string const_StrPropertyPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetWindow/PetFuseSuccessWindow_FusionModel.prefab";

        private CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        /// <summary>
        /// Set only by Open(...); calling the parameterless Open directly reuses whatever values
        /// were recorded before.
        /// </summary>
        public CPetModel aSelectPetModel { get; private set; }
        public int nAgoSkillLevel { get; private set; }
        public int nAgoGrowUpValue { get; private set; }
        public int nAgeFuseLevel { get; private set; }

        public CComparePetProperty PropertyManage { get; private set; }

        public UiPetFuseSucceedLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// The three ints are skill level, growth value and fuse level, in that order, all from
        /// before fusing.
        /// </summary>
        public void Open(CPetModel aPetSprite, CComparePetProperty aProperty, int _nAgeSkillLevel,int _nAgoGrowUpValue, int _nAgeFuseLevel)
        {
            if (IsShowing)
            {
                Close();
            }
            aSelectPetModel = aPetSprite;
            nAgoSkillLevel = _nAgeSkillLevel;
            nAgoGrowUpValue = _nAgoGrowUpValue;
            PropertyManage = aProperty;
            nAgeFuseLevel = _nAgeFuseLevel;
            Open();
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_StrPropertyPath, TUiResourceType.EPanel, false);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
    }
}

/*
 * Tips window logic for a guild teaching request. Open(member, type) stores the member and the
 * teach type, which the view reads through UnionMemberInfo and SelfTeachType. The parameterless
 * Open then closes the window if it is showing, queues the tips prefab and shows it.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionTeachRequestLogic : UiFrameViewLogic
    {
        private CUnionMemberInfo m_oUnionMemberInfo;
        private CLogicUnion.UnionTeachType m_selfTeachType;
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_TipsWindow.prefab";

        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// The fields are set before Open runs, and Close does not clear them. Calling the
        /// parameterless Open directly therefore shows the last member and type given.
        /// </summary>
        public void Open(CUnionMemberInfo _memberInfo, CLogicUnion.UnionTeachType _teachType)
        {
            this.m_oUnionMemberInfo = _memberInfo;
            this.m_selfTeachType = _teachType;
            this.Open();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_TipsWindow.prefab", TUiResourceType.EUi, false);
            base.Open();
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay;
            }
        }

        public CUnionMemberInfo UnionMemberInfo
        {
            get
            {
                return this.m_oUnionMemberInfo;
            }
        }

        public CLogicUnion.UnionTeachType SelfTeachType
        {
            get
            {
                return this.m_selfTeachType;
            }
        }
    }
}

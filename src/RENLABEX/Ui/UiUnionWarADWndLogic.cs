/*
 * Shows the union war slogan popup for one UnionWarADInfo and uses its type to choose between two
 * prefabs and two detail windows. Open(info) closes any showing copy before storing the info,
 * because Close clears it. Storing first would open with no info and fall back to the older
 * layout. OpenDetails applies the same type check to pick the grab-info window.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarADWndLogic:BomberUiLogicBase
    {
        public const string strPath = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow/ui_BattlefieldSloganWindow.prefab";
        public const string strPathNewUnionWar = ConstPathCommon.const_UI_Path_PreFabs + "/package_ui_UnionBattlefieldWindow2/ui_BattlefieldWarSloganWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private UnionWarADInfo m_aAdInfo;

        public UiUnionWarADWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public UnionWarADInfo ADInfo
        {
            get
            {
                return m_aAdInfo;
            }
        }

        /// <summary>
        /// 新的联盟战
        /// </summary>
        public bool bIsNewUnionWar
        {
            get
            {
                // True only when an info is set and its nType is 14. With no info, the older
                // prefab and detail window are used.
                return m_aAdInfo != null && m_aAdInfo.nType == 14;
            }
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(bIsNewUnionWar ? strPathNewUnionWar : strPath, TUiResourceType.EUi);
            base.Open();
        }

        public void Open(UnionWarADInfo info)
        {
            if (IsShowing)
            {
                Close();
            }
            m_aAdInfo = info;
            Open();
        }

        public void OpenDetails()
        {
            MoudlePlay.OpenUiForType(bIsNewUnionWar ? E_UIForType.UISAFE_UnionGrabInfo : E_UIForType.UI_UnionGrabInfo);
        }

        public override void Close()
        {
            m_aAdInfo = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }

    /// <summary>
    /// Plain data handed to Open(info); only nType is read in this file.
    /// </summary>
    public class UnionWarADInfo
    {
        /// <summary>
        /// 需要跳转过去的功能id
        /// </summary>
        public int nType;
        public string m_StrOwnerName;
        public string m_StrEnemyName;
    }
}

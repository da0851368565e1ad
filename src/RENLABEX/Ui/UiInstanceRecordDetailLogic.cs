/*
 * Shows the members of one dungeon run record in a pop-up and opens a player action menu for a
 * chosen member. UiInstanceRecordLogic builds it with a filled CSingleDetailData and the player
 * module. Open loads the window and member-row prefabs, and ShowInteractionWindow looks the
 * clicked role id up in that data.
 */
using LiteExtra;
using RENLABEX.Game;
using LiteCommon;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 副本战绩详细
    /// </summary>
    public class UiInstanceRecordDetailLogic : BomberUiLogicBase
    {

        #region static

        private const string const_StrRecordDetailPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/ui_copyInfo_FamTeamWindow.prefab";

        public const string const_StrRecordDetailItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CopyInfowindow/copyInfoFamTeam_teamModel.prefab";

        #endregion

        private UiInstanceRecordLogic.CSingleDetailData mDetailData;

        private CMoudlePlay m_iMoudlePlay;

        public UiInstanceRecordLogic.CSingleDetailData DetailData
        {
            get { return mDetailData; }
        }

        public UiInstanceRecordDetailLogic(UiInstanceRecordLogic.CSingleDetailData _DetailData, CMoudlePlay _MoudlePlay)
        {
            mDetailData = _DetailData;
            m_iMoudlePlay = _MoudlePlay;
        }

        public override void Open()
        {
            // Reopening while shown closes the window first, so base.Open always runs on a closed
            // window.
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(const_StrRecordDetailPanel, TUiResourceType.EUi);
            AddNeedResources(const_StrRecordDetailItem, TUiResourceType.EPanel);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public void ShowInteractionWindow(int _RoleId)
        {
            if (m_iMoudlePlay == null)
            {
                return;
            }

            // The local player's own row opens no menu.
            if (_RoleId == m_iMoudlePlay.World.Self.SpriteId)
            {
                return;
            }

            if (DetailData == null || DetailData.arr_MemInfo == null)
            {
                return;
            }

            // Only the first member with a matching role id is used; an unmatched id opens
            // nothing.
            for (int i = 0; i < DetailData.arr_MemInfo.Length; ++i)
            {
                if (DetailData.arr_MemInfo[i] != null && DetailData.arr_MemInfo[i].iRoleId == _RoleId)
                {
                    UiInstanceRecordLogic.CSinglePlayerInfo player = DetailData.arr_MemInfo[i];
                    // After construction, the record's career, sex, level, peak level and online
                    // flag are copied onto the menu info; sex is cast from its stored int.
                    MenuListInfo para = new MenuListInfo(player.iRoleId, player.strName, player.iGSValue, 0, null, 0, 0, 0, E_Sex.E_Sex_Boy, 0, 0);
                    para.nCarrer = player.iCareerId;
                    para.eSex = (E_Sex)player.iSex;
                    para.LevelNum = player.iLevel;
                    para.PeakLevel = player.iPeakLevel;
                    para.bIsOnLine = player.bOnLine;
                    
                    // The button list is filled into para before OpenMenuList reads it, so these
                    // two calls must stay in this order.
                    m_iMoudlePlay.UiMenuListLogic.GetGeneralButtonMenuList(ref para, true);
                    m_iMoudlePlay.UiMenuListLogic.OpenMenuList(para);
                    
                    return;
                }
            }
        }
    }
}

/*
 * Shows the player's and a friend's avatars and names for a courting prompt, switches the
 * background music while it is open, and either sends the courting request or closes, depending on
 * the button. Init finds the friend by mLogic.Roleid in the social friend list, and
 * ClickExpressBtn repeats that lookup when clicked. Release chooses which music to restore based
 * on whether the marriage UI is still showing.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 求交往界面
    /// </summary>
    public class UiMarriageBothHearEffectDesigner : NGUIDesignerBase
    {
        #region 左侧信息

        [SerializeField, Header("左头像")]
        UISprite lefthead;

        [SerializeField, Header("左名字")]
        UILabel leftname;

        #endregion

        #region 右侧信息

        [SerializeField, Header("右头像")]
        UISprite righthead;

        [SerializeField, Header("右名字")]
        UILabel rightname;

        #endregion

        /// <summary>
        /// 求交往按钮
        /// </summary>
        [SerializeField, Header("求交往")]
        GameObject ExpressBtn;

        /// <summary>
        /// 再想想
        /// </summary>
        [SerializeField, Header("再想想")]
        GameObject ThinkBtn;

        /// <summary>
        /// Set in Init by casting UiLogic; when the logic is another type it stays null, and the
        /// avatars and names are left unset.
        /// </summary>
        UiMarriageBothFavorNotifyLogic mLogic;

        // BGM 
        private const int BGMId = 91901604;
        // 结婚独白BGM
        private const int BGMSingleId = 91901602;

        public override void Release()
        {
            // Closing while the marriage UI is open returns to that UI's music; otherwise the
            // world's background music resumes, replacing the track started at the end of Init.
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.MarryLogic.UiMarriageLogic.IsShowing)
            {
                mLogic.MarriageLogic.m_iMoudlePlay.Master.AudioPlay.Play(BGMSingleId, CLogicAudioPlay.AudioType.BGM);
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.World.PlayBGM();
            }

            base.Release();
        }

        public override void Init()
        {
            base.Init();
            mLogic = UiLogic as UiMarriageBothFavorNotifyLogic;

            ToolsForUI.AddClickEvent(ExpressBtn, ClickExpressBtn);
            ToolsForUI.AddClickEvent(ThinkBtn, ClickThinkBtn);

            if (null != mLogic)
            {
                SetIcon(lefthead, CGameMaster.Instance.MoudlePlay.World.Self.DataRoleBase.GetHeadIconBySex(CGameMaster.Instance.MoudlePlay.World.Self.Sex));

                SetLabelText(leftname, CGameMaster.Instance.MoudlePlay.World.Self.Name);

                // The friend is matched by role id; with no match the right side stays unset, and
                // if the career has no RoleBase entry only the name is filled.
                FriendInfo friendinfo = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == mLogic.Roleid);
                if (null != friendinfo)
                {
                    RoleBase roleinfo;
                    if(AData<RoleBase>.Dict.TryGetValue(friendinfo.Career,out roleinfo))
                    {
                        SetIcon(righthead, roleinfo.GetHeadIconBySex((E_Sex)friendinfo.Sex));
                    }
                    SetLabelText(rightname, friendinfo.Name);
                }
            }

            CGameMaster.Instance.AudioPlay.Play(BGMId, CLogicAudioPlay.AudioType.BGM);
        }

        void ClickExpressBtn(GameObject go)
        {
            // The lookup runs again at click time so the current name is sent; if the role id is
            // no longer in the friend list, no request is sent.
            FriendInfo friendinfo = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == mLogic.Roleid);
            if (null != friendinfo)
            {
                mLogic.MarriageLogic.SendPreExpressToOther(mLogic.Roleid, friendinfo.Name);
            }
        }

        void ClickThinkBtn(GameObject go)
        {
            UiLogic.Close();
        }
    }
}

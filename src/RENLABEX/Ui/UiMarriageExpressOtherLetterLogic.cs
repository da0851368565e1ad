/*
 * Backs a write-letter window for one target role. Open(int, string) stores the target's role id
 * and name. SendLetter passes that id, a ring id and the text to CMarriageLogic.ExpressToOther,
 * and OpenChatWindow starts a chat only if the target is in the friend list. Closing this window
 * also closes the friend main window when that one is showing.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMarriageExpressOtherLetterLogic : BomberUiLogicBase
    {
        //-----------------------------------------------
        // Constructor Member
        //-----------------------------------------------
        private const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_WriteLoveLetterWindow.prefab";
        
        public CMarriageLogic MarriageLogic { get; private set; }

        public UiMarriageExpressOtherLetterLogic(CMarriageLogic _logic)
        {
            MarriageLogic = _logic;
        }

        /// <summary>
        /// Private target id, set only by Open(int, string); the parameterless Open keeps whatever
        /// value was stored last.
        /// </summary>
        int RoleId;
        public string SName { get; private set; }

        public override void Close()
        {
            if(MarriageLogic.m_iMoudlePlay.FriendMainLogic.IsShowing == true)
            {
                MarriageLogic.m_iMoudlePlay.FriendMainLogic.Close();
            }
            base.Close();
        }

        //-----------------------------------------------
        // UI Logic
        //-----------------------------------------------
        public void Open(int _roleid, string _name)
        {
            RoleId = _roleid;
            SName = _name;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            //----------------------------------
            // 添加显示到不同层级的资源
            //----------------------------------
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);

            base.Open();
        }

        public void SendLetter(string _content,int _ringid)
        {
  
            MarriageLogic.ExpressToOther(RoleId,_ringid,_content);
        }

        public void OpenChatWindow()
        {
            // Matches on RoleId in the social logic's friend list; a role that is not a friend
            // gets no chat window and no message.
            var _friendInfo = MarriageLogic.m_iMoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == RoleId);
            if(_friendInfo!=null)
            {
                MarriageLogic.m_iMoudlePlay.SocialLogic.ChatToRole(_friendInfo);
            }
        }
    }
}

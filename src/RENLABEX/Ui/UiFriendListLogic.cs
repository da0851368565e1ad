/*
 * Friend application window. Open registers the window prefab and the list item prefab as
 * resources before opening, and the typed Open records which view to show. The click handlers
 * check the social data held by CGameMaster's play module; when there is nothing to do they show a
 * notice and stop, and otherwise they send the matching social message.
 */
using UnityEngine;
using RENLABEX.Ui;
using System;
using RENLABEX.Game;
using LiteCommon;
using RENLABEX.Engine;
namespace RENLABEX.Ui
{
    //好友申请界面类型区分
    public enum theFreiendDesigner_Type
    {
        MyApplyList = 0, //我的关注
        PersonAdd,//添加好友
        ApplpForFriend = 2,
        AddFriend = 3,
        /// <summary>
        /// PersonAdd takes the value 1 implicitly, and Type_AddFriend and Type_ApplyForFriend are
        /// aliases sharing the values 3 and 2.
        /// </summary>
        Type_AddFriend = AddFriend,
        Type_ApplyForFriend = ApplpForFriend,
    }

    public class UiFriendListLogic : BomberUiLogicBase
    {

        const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_ApplyWindow/ui_Friend_ApplyWindow.prefab";
        public const string strFriendItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_ApplyWindow/FriendApply_filtrateListModel.prefab";

        //窗口当前状态类型
        private theFreiendDesigner_Type m_curType;
       


        //刷新图的时候做一些操作
    
        public Action RefreshTheDesigner = null;


  
        /// <summary>
        /// Registers the window prefab as EUi and the item prefab as EPanel before base.Open runs.
        /// </summary>
        public override void Open()
        {
            AddNeedResources (strDesigeerPath, TUiResourceType.EUi, false);
            AddNeedResources (strFriendItemPath, TUiResourceType.EPanel, false);

            base.Open();
        }


        public override void Close()
        {
            base.Close();
        }

        /// <summary>
        /// Remains MyApplyList, the enum's default value 0, if the parameterless Open is used
        /// before any typed Open.
        /// </summary>
        public theFreiendDesigner_Type CurType
        {
            get
            {
                return m_curType;
            }
        }
        /// <summary>
        /// 打开窗口
        /// </summary>
        public void Open(theFreiendDesigner_Type _CurType)
        {
            // The type is stored first so it is already set when the base Open runs.
            m_curType = _CurType;
            Open ();
        }

        public void OnClickAgreeAll()
        {
            // An empty application list shows a notice instead of sending the agree-all message.
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.ApplyFriendList.Count <= 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090441);
                return;
            }
            //发送消息
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendAgreeAllFriendMsg();
        }

        /// <summary>
        /// 对服务器返回的推荐列表全部一键添加
        /// </summary>
        public void OnClickAllAdd()
        {
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count <= 0)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090522);
                return;
            }
            // Starts true and turns false at the first entry not yet applied to. For example, with
            // entries [applied, not applied, applied] the loop stops at index 1 and the message is
            // sent, while a list where all are applied shows a notice and sends nothing. An empty
            // list never reaches this point.
            bool bAddSuccess = true;
            for (int i = 0; i < CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count; i++)
            {
                if (!CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].bIsApplyFriend)
                {
                    bAddSuccess = false;
                    break;
                }
            }
            if (bAddSuccess)
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090437);
                return;
            }
           
            //发送消息
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendAllApplayMsg();
        }

        /// <summary>
        /// 换一批
        /// </summary>
        public void OnClickRefresh()
        {
            //发送消息
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendRreshenRecommendListMsg();
        }

        /// <summary>
        /// 搜索玩家
        /// </summary>
        public void SearchPerson(string _name)
        {

            // The name is passed on without any local check.
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendCRueryFriendMsg(_name);
        }

        //点击好友申请的详细审批
        public void OnClickDetilRequest(int _spriteID, int isAgree)
        {
            //先处理已是好友的情况
            if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsMyFriend(_spriteID))
            {
                CGameMaster.Instance.MoudlePlay.ShowNotice(90090538);
                return;
            }

            // Reached only when the applicant is not already a friend; isAgree is passed through
            // unchanged.
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendHandleApplyMsg(_spriteID, isAgree);
        }

        //点击添加好友
        public void OnClickAddTheFriend(int _spriteID)
        {
            // Sends the request without the local check the other handlers make.
            CGameMaster.Instance.MoudlePlay.SocialLogic.SendApplyFriendMsg(_spriteID);
        }

        /// <summary>
        /// Reports this window's UI type as UI_FriendRemind.
        /// </summary>
        public  override E_UIForType UIType()
        {
            return E_UIForType.UI_FriendRemind;
        }

    }

}

/*
 * Friend-recommendation panel. It pages a FriendInfo list through the base class and turns button
 * clicks into requests on the social logic: searching a player by name, refreshing the recommend
 * list, and applying to one or all recommended players. None of these handlers change the list on
 * screen; that changes only through Setup. Setup clears the search box before paging.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;


namespace RENLABEX.Ui
{
    public class UiAddressBookRecommandPanel : UiAddressBookPanelBase 
    {
        public UIInput m_uiInputSearch;
        public UIButton m_uiButtonSearch;
        public UIButton m_uiButtonRefresh;
        public UIButton m_uiButtonOneKeyApply;

        public override void Init()
        {
            base.Init();
            if (m_uiButtonSearch != null)
            {
                UIEventListener.Get(m_uiButtonSearch.gameObject).onClick += OnClickSearch;
            }
            if (m_uiButtonRefresh != null)
            {
                UIEventListener.Get(m_uiButtonRefresh.gameObject).onClick += OnClickRefresh;
            }
            if (m_uiButtonOneKeyApply != null)
            {
                UIEventListener.Get(m_uiButtonOneKeyApply.gameObject).onClick += OnClickOneKeyApply;
            }
            if (m_uiInputSearch != null)
            {
                // Same six-character, single-line limit as the consigner search box.
                m_uiInputSearch.characterLimit = 6;

                if(m_uiInputSearch.label != null)
                {
                    m_uiInputSearch.label.maxLineCount = 1;
                }        
            }
        }

        public override void Release()
        {
            if (m_uiButtonSearch != null)
            {
                UIEventListener.Get(m_uiButtonSearch.gameObject).onClick -= OnClickSearch;
            }
            if (m_uiButtonRefresh != null)
            {
                UIEventListener.Get(m_uiButtonRefresh.gameObject).onClick -= OnClickRefresh;
            }
            if (m_uiButtonOneKeyApply != null)
            {
                UIEventListener.Get(m_uiButtonOneKeyApply.gameObject).onClick -= OnClickOneKeyApply;
            }
            base.Release();
        }

        public override void Setup(List<FriendInfo> lsFriendInfo, DelegateUpdateFriendInfo eventUpdateFriendInfo)
        {
            if (m_uiInputSearch != null)
            {
                // Clears any earlier search text each time a new list is shown.
                m_uiInputSearch.value = string.Empty;
            }
            base.Setup(lsFriendInfo, eventUpdateFriendInfo);
        }
        /// <summary>
        /// 点击申请事件
        /// </summary>
        /// <param name="aFriendInfo"></param>
        public void OnClickApply(FriendInfo aFriendInfo)
        {
            if (m_aUiLogic != null && m_aUiLogic != null)
            {            
                // Sends a friend request for this entry's role id; the shown list is not updated
                // here.
                m_aUiLogic.LogicSocial.SendApplyFriendMsg(aFriendInfo.RoleId);                
            }
        }
        /// <summary>
        /// 查找按钮事件
        /// </summary>  
        /// <param name="go"></param>
        private void OnClickSearch(GameObject go)
        {
            if(m_uiInputSearch != null)
            {
                //没有输入东西,给出提示
                if ( string.IsNullOrEmpty(m_uiInputSearch.value) || m_uiInputSearch.value.CompareTo(m_uiInputSearch.defaultText) == 0)
                {
                    m_aUiLogic.ModulePlay.ShowNotice((int)CGameNoticeData.ENUM_GAME_MESSAGE_DATA_ID.ID_token_word, (int)UiMainNoticeLogic.ENoticeType.Normal);
                }
                else
                {
                    // Sends the typed name to the social logic as a query; this method does not
                    // show results.
                    m_aUiLogic.LogicSocial.SendCRueryFriendMsg(m_uiInputSearch.value);
                }
            }
        }

        /// <summary>
        /// 刷新按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickRefresh(GameObject go)
        {
            if (m_aUiLogic != null && m_aUiLogic.LogicSocial != null)
            {
                // Asks the social logic for a new recommend list; this panel redraws only when
                // Setup is called with data.
                m_aUiLogic.LogicSocial.SendRreshenRecommendListMsg();
            }
        }

        /// <summary>
        /// 一键申请按钮
        /// </summary>
        /// <param name="go"></param>
        private void OnClickOneKeyApply(GameObject go)
        {
            if(m_aUiLogic != null && m_aUiLogic.ModulePlay != null && m_aUiLogic.LogicSocial != null)
            {
                ///> 推荐列表为空
                if ( m_aUiLogic.LogicSocial.RecommendList.Count <= 0)
                {
                    m_aUiLogic.ModulePlay.ShowNotice((int)CGameNoticeData.ENUM_GAME_MESSAGE_DATA_ID.ID_NULL_RECOMMAND_LIST, (int)UiMainNoticeLogic.ENoticeType.Normal);
                }
                else
                {
                    //先检查是否都申请过了
                    bool bIsAllApplayed = true;
                    // Stops at the first entry not yet applied to, since one such entry is enough
                    // to send the batch request.
                    for (int i = 0; i < m_aUiLogic.LogicSocial.RecommendList.Count; ++i)
                    {
                        if (!m_aUiLogic.LogicSocial.RecommendList[i].bIsApplyFriend)
                        {
                            bIsAllApplayed = false;
                            break;
                        }
                    }
                    ///> 如果都申请过了
                    if (bIsAllApplayed)
                    {
                        m_aUiLogic.ModulePlay.ShowNotice((int)CGameNoticeData.ENUM_GAME_MESSAGE_DATA_ID.ID_apply_word, (int)UiMainNoticeLogic.ENoticeType.Normal);
                    }
                    //封装消息包
                    else
                    {
                        // A single request covers the whole list; which entries it applies to is
                        // left to the social logic.
                        m_aUiLogic.LogicSocial.SendAllApplayMsg();
                    }
                }                
            }           
        }
    }
}

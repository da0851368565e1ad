/*
 * Renders one player row in the friend window and forwards its button clicks to callbacks set by
 * the owner. SetData stores the mode and the FriendInfo, then fills the row. The shared setup
 * shows the add button in add-friend mode and the agree and ignore buttons in application mode.
 * Once the player's bIsApplyFriend flag is set, it hides all three buttons and shows the notice
 * instead. Head icon, level, name, sex and honor icon come from the FriendInfo and the data
 * tables. Clicks call AgreeTheRequest with the RoleId and code 1 for agree or 2 for ignore, or
 * call SendTheRequest with the RoleId for add.
 */
using System;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiFriendListSingleItemPanel : NGUIPanelBase
    {
        #region 成员变量

        [UnityEngine.SerializeField]
        [UnityEngine.Header("头像")]
        private UISprite headIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("等级")]
        private UILabel level_Label;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("等级背景")]
        private RenlabexUISprite level_BG;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("阵营")]
        private UISprite theCampIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("名字")]
        private UILabel theName_label;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("性别")]
        private UISprite theSex;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("同意按钮")]
        private GameObject theAgreeBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("忽略按钮")]
        private GameObject theIgnoreBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("添加按钮")]
        private GameObject theAddBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Header("点击按钮后的提示")]
        private UILabel theNoticeMsg;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("信息Table")]
        private UITable m_InfoTable;


        #endregion

        #region 变量
        /// <summary>
        /// Mode set by SetData; it decides which buttons SetTheCommUI shows.
        /// </summary>
        theFreiendDesigner_Type m_type;
        RENLABEX.Game.FriendInfo m_aFriendInfo;
        /// <summary>
        /// Assigned by the owning designer; receives the RoleId and an action code, 1 from agree
        /// and 2 from ignore.
        /// </summary>
        public System.Action<int, int> AgreeTheRequest;
        /// <summary>
        /// Assigned in add-friend mode; receives the RoleId of the player to add.
        /// </summary>
        public System.Action<int> SendTheRequest;
        #endregion

        #region 方法
        /// <summary>
        /// aFriendInfo must not be null: SetTheCommUI reads its fields directly after the
        /// bIsApplyFriend check. The click handlers also read m_aFriendInfo.RoleId, so this must
        /// run before any click.
        /// </summary>
        public void SetData(theFreiendDesigner_Type _curType, RENLABEX.Game.FriendInfo aFriendInfo)
        {
            m_type = _curType;
            m_aFriendInfo = aFriendInfo;
            InitTheItem();
            if (m_InfoTable != null)
            {
                m_InfoTable.enabled = false;
            }
        }
        public void RevertItem()
        {
        }
        /// <summary>
        /// Puts the row into the applied state used after add-all: the notice is shown and the add
        /// button hidden. The agree and ignore buttons are left as they are.
        /// </summary>
        public void RefreshTheState()
        {
            //添加时候
                if (theNoticeMsg != null)
                {
                    ToolsForUI.FastSetActive(theNoticeMsg.gameObject, true);
                }
                if (theAddBtn != null)
                {
                  
                    theAddBtn.SetActive(false);
                }
        }
        void InitTheItem()
        {
            if(m_type == theFreiendDesigner_Type.Type_AddFriend)
            {
                InitTheAddFriendItem();
            }
            else if(m_type == theFreiendDesigner_Type.Type_ApplyForFriend)
            {
                InitTheSearchFriendItem();
            }
        }
        void InitTheAddFriendItem()
        {
            SetTheCommUI();
        }

        void InitTheSearchFriendItem()
        {
            SetTheCommUI();
        }

        void SetTheCommUI()
        {
            //判断状态
            if (theNoticeMsg != null)
            {
                ToolsForUI.FastSetActive(theNoticeMsg.gameObject, false);
            }
           
            if (theIgnoreBtn != null)
            {
                // Assigning onClick with = replaces any earlier handler, so a reused row keeps
                // only one ignore handler.
                UIEventListener.Get(theIgnoreBtn).onClick = OnClickIgnore;
            }

            if (theAddBtn != null)
            {
                theAddBtn.SetActive(m_type == theFreiendDesigner_Type.Type_AddFriend);
            }
            if (theAgreeBtn != null)
            {
                theAgreeBtn.SetActive(m_type == theFreiendDesigner_Type.Type_ApplyForFriend);
            }
            if (theIgnoreBtn != null)
            {
                theIgnoreBtn.SetActive(m_type == theFreiendDesigner_Type.Type_ApplyForFriend);
            }
            {
                //者判断下状态。。
                if (m_aFriendInfo != null && m_aFriendInfo.bIsApplyFriend == true)
                {
                    if (theNoticeMsg != null)
                    {
                        ToolsForUI.FastSetActive(theNoticeMsg.gameObject, true);
                    }
                    if (theAddBtn != null)
                    {

                        theAddBtn.SetActive(false);
                    }
                    if (theAgreeBtn != null)
                    {
                        theAgreeBtn.SetActive(false);
                    }
                    if (theIgnoreBtn != null)
                    {
                        theIgnoreBtn.SetActive(false);
                    }
                }
            }

            // A Career missing from RoleBase leaves the head icon unchanged.
            if (RENLABEX.Data.RoleBase.Dict.ContainsKey(m_aFriendInfo.Career))
            {
                RENLABEX.Data.RoleBase dataRoleBase = null;
                if (RENLABEX.Data.RoleBase.Dict.TryGetValue(m_aFriendInfo.Career, out dataRoleBase))
                {
                    SetUISprite(headIcon, dataRoleBase.GetHeadIconBySex((E_Sex)m_aFriendInfo.Sex));
                }
            }
            SetUIlabel(level_Label, m_aFriendInfo.Level, m_aFriendInfo.Peaklevel);
            if (level_BG != null)
            {
                // The level background shows only when Level reaches the configured
                // player_max_level.
                CTools.SetActive(level_BG.gameObject, m_aFriendInfo.Level >= RENLABEX.Data.GameConfigData.Get().player_max_level);
            }
            if (theName_label != null)
            {
                theName_label.text = m_aFriendInfo.Name;
            }
            // Sex 0 picks one sprite id, and any other value picks the second.
            if (m_aFriendInfo.Sex == 0)
                SetUISprite(theSex, 91202386);
            else
                SetUISprite(theSex, 91202387);
            if (theSex != null && theName_label != null)
            {
                // Places the sex icon 20 units beyond the name label's x plus its width, measured
                // after the name is set. For example, a label at x 100 with width 80 puts the icon
                // at x 200.
                theSex.transform.localPosition = new Vector3(theName_label.transform.localPosition.x + theName_label.width + 20, theSex.transform.localPosition.y, 0);
            }
            if (theCampIcon != null)
            {
                ToolsForUI.FastSetActive(theCampIcon, true);
            }
            // The honor icon is chosen from nHonorLevel together with Career.
            SetHonorIconByID(theCampIcon, m_aFriendInfo.nHonorLevel, m_aFriendInfo.Career);
        }

        /// <summary>
        /// Levels of 60 or more show PeakLv instead of Lv. For example, Lv 60 with PeakLv 5 shows
        /// "5", while Lv 59 shows "59".
        /// </summary>
        private void SetUIlabel(UILabel m_label, int Lv,int PeakLv)
        {
            if (m_label != null)
            {
                if (Lv >= 60)
                {
                    m_label.text = PeakLv.ToString();
                }
                else
                {
                    m_label.text = Lv.ToString();
                }
               
            }
        }
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (RENLABEX.Data.SourceData.Dict[sourceID] != null)
                {
                    if (RENLABEX.Data.SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, RENLABEX.Data.SourceData.Dict[sourceID].SourcePath, null);
                    }
                }
            }

        }
        /// <summary>
        /// Overload used for the head icon, whose path comes straight from RoleBase rather than
        /// from a SourceData id.
        /// </summary>
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath, null);
                }

            }


        }
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            if (RENLABEX.Data.SourceData.Dict.TryGetValue(soureID, out RENLABEX.Data.SourceData dataSorce))
            {
                SetTexture(m_texture, RENLABEX.Data.SourceData.Dict[soureID]);
            }
        }
        #endregion

        #region 按钮
        /// <summary>
        /// UI 标记： 点击同意
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickAgree()
        {
            if (AgreeTheRequest != null)
            {
                // Code 1 marks agreement and reaches the logic's handler together with the RoleId.
                AgreeTheRequest(m_aFriendInfo.RoleId,1);
            }
        }
        /// <summary>
        /// 点击忽略
        /// </summary>
        void OnClickIgnore(GameObject o)
        {
            if (AgreeTheRequest != null)
            {
                // Ignore reuses the agree callback with code 2.
                AgreeTheRequest(m_aFriendInfo.RoleId,2);
            }
        }
        /// <summary>
        /// UI 标记： 点击添加
        /// </summary>
        [BomberUiMethodEditor()]
        void OnClickAdd()
        {
            // The notice and button change only when a callback is assigned, so an unwired row
            // gives no visual feedback.
            if (SendTheRequest != null)
            {
                SendTheRequest(m_aFriendInfo.RoleId);
                if (theNoticeMsg != null)
                {
                    ToolsForUI.FastSetActive(theNoticeMsg.gameObject, true);
                }
                if (theAddBtn != null)
                {
                    ToolsForUI.FastSetActive(theAddBtn, false);
                }
            }

            // Marks the matching recommended player by RoleId and stops at the first match, so the
            // row stays applied if the list is rebuilt. This runs even when SendTheRequest is
            // unset.
            for(int i = 0; i < RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList.Count; i++)
            {
                if(RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].RoleId == m_aFriendInfo.RoleId)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.SocialLogic.RecommendList[i].bIsApplyFriend = true;
                    break;
                }
            }
            
        }
        #endregion
    }
}

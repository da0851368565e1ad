/*
 * A row template for one union voice member. SetData stores the member record, hooks the two
 * buttons and takes two callbacks from the owning window: one tells whether a sprite id is already
 * an anchor, the other returns the current anchor count. Together they choose which button is
 * shown. A button click calls OnChangeRoleState and toggles the buttons only when that callback
 * returns true. Release clears the record and the click handlers so the row can be bound to new
 * data.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionMemberTemplate : NGUIPanelBase
    {


        public UILabel levelLabel;
        public RenlabexUISprite iconSprite;

        public UILabel nameLabel;

        public RenlabexUISprite honorIcon;
        public UITable nameTable;
        public RenlabexUISprite levelbgSprite;
        public UILabel jobLabel;

        public GameObject setAnchorBtn;
        public GameObject setAudiencBtn;


        public DelegateGetAnchorCount GetAnchorCountFunction;
        public DelegateCheckAnchor CheckAnchorFunction;

        
        VoiceUnionMemberInfo m_voiceUnionMemberInfo;

        public DelegateOnSetRoleState OnChangeRoleState;

        /// <summary>
        /// 位置编号
        /// </summary>
        public int MemberSpriteId
        {
            // Callers get -1 before SetData or after Release.
            get
            {
                if(m_voiceUnionMemberInfo != null)
                {
                    return m_voiceUnionMemberInfo.spriteId;
                }
                return -1;
            }
        }


        /// <param name="bShowAnchorBtn">1 可以显示"设为主播按钮" 2 可以显示"放在观众席"按钮 0 什么都不显示</param>
        public void RefreshBtnState(int bShowAnchorBtn)
        {
            // Any value other than 0, 1 or 2 leaves both buttons as they are; each branch shows at
            // most one of the two buttons.
            if (bShowAnchorBtn == 0)
            {
                if (this.setAnchorBtn != null)
                {
                    this.setAnchorBtn.SetActive(false);
                }
                if (this.setAudiencBtn != null)
                {
                    this.setAudiencBtn.SetActive(false);
                }
            }
            else if (bShowAnchorBtn == 1)
            {
                if (this.setAnchorBtn != null)
                {
                    this.setAnchorBtn.SetActive(true);
                }
                if (this.setAudiencBtn != null)
                {
                    this.setAudiencBtn.SetActive(false);
                }
            }
            else if (bShowAnchorBtn == 2)
            {
                if (this.setAnchorBtn != null)
                {
                    this.setAnchorBtn.SetActive(false);
                }
                if (this.setAudiencBtn != null)
                {
                    this.setAudiencBtn.SetActive(true);
                }
            }
        }

      

        public override void Release()
        {
            // Dropping the record makes MemberSpriteId return -1 and makes both click handlers do
            // nothing until SetData runs again.
            this.m_voiceUnionMemberInfo = null;
            if (this.setAnchorBtn != null)
            {
                UIEventListener.Get(setAnchorBtn).onClick = null;
            }
            if (this.setAudiencBtn != null)
            {
                UIEventListener.Get(setAudiencBtn).onClick = null;
            }
            base.Release();
        }

        /// <summary>
        /// The button handlers are attached on every call, and the owner must set OnChangeRoleState
        /// separately. voiceMemberInfo must not be null, since the level, icon and name steps read
        /// it without a check.
        /// </summary>
        public void SetData(VoiceUnionMemberInfo voiceMemberInfo, DelegateGetAnchorCount funcGetAnchorCount, DelegateCheckAnchor funcCheckAnchor)
        {
            this.m_voiceUnionMemberInfo = voiceMemberInfo;

            if (setAnchorBtn != null)
            {
                UIEventListener.Get(setAnchorBtn).onClick = OnCLickAnchorBtn;
            }
            if (setAudiencBtn != null)
            {
                UIEventListener.Get(setAudiencBtn).onClick = OnClickAudiencBtn;
            }

            this.GetAnchorCountFunction = funcGetAnchorCount;
            this.CheckAnchorFunction = funcCheckAnchor;

            CUnionInfo unionInfo = CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo;
            // Button state is set only when union info, the member and the count callback all
            // exist; otherwise the buttons keep their previous state. CheckAnchorFunction is
            // called without its own null check, so it must be given whenever funcGetAnchorCount
            // is.
            if (unionInfo != null && voiceMemberInfo != null && this.GetAnchorCountFunction != null)
            {
                {
                    bool bIsAnchor = this.CheckAnchorFunction(voiceMemberInfo.spriteId);
                    if (bIsAnchor == true)
                    {
                        //已经是主播
                        this.RefreshBtnState(2);
                    }
                    else
                    {
                        int nCurrAnchorCount = this.GetAnchorCountFunction();
                        // Three is the anchor cap: a row that is not an anchor shows no button
                        // once three anchors exist, e.g. count 3 gives state 0 and count 2 gives
                        // state 1.
                        if (nCurrAnchorCount >= 3)
                        {
                            this.RefreshBtnState(0);
                        }
                        else
                        {
                            this.RefreshBtnState(1);
                        }
                    }
                }
            }
          
            if (levelLabel != null)
            {
                // A positive peakLevel is shown instead of level, and the same test shows the
                // level background further down, e.g. peakLevel 5 with level 90 shows 5 and the
                // background.
                if (voiceMemberInfo.peakLevel > 0)
                {
                    levelLabel.text = voiceMemberInfo.peakLevel.ToString();
                }
                else
                {
                    levelLabel.text = voiceMemberInfo.level.ToString();
                }
            }

            RoleBase role;
           
            // The icon is set only when the career has a RoleBase entry; otherwise the sprite
            // keeps what it showed before.
            if (iconSprite != null&& AData<RoleBase>.Dict.TryGetValue(voiceMemberInfo.career, out role))
            {
                
                this.SetIcon(iconSprite, role.GetHeadIconBySex((E_Sex)voiceMemberInfo.sex));
            }

            if (honorIcon != null)
            {
                SetHonorIconByID(honorIcon, voiceMemberInfo.powerRankLevel, voiceMemberInfo.career);
            }
            if (jobLabel != null)
            {
                jobLabel.text = CGameMaster.Instance.MoudlePlay.LogicUnion.GetUnionPositionString((E_UnionPositionType)voiceMemberInfo.job);
            }
            if (nameLabel != null)
            {
                nameLabel.text = voiceMemberInfo.name;

            }

            if (levelbgSprite != null)
            {
                if (voiceMemberInfo.peakLevel > 0)
                {
                    ToolsForUI.FastSetActive(this.levelbgSprite, true);
                }
                else
                {
                    ToolsForUI.FastSetActive(this.levelbgSprite, false);
                }
            }
        }


        void OnCLickAnchorBtn(GameObject go)
        {
            // The button pair flips only if the owner accepts the change; a refusal, such as the
            // owner's anchor cap being reached, leaves the buttons untouched.
            if (OnChangeRoleState != null && this.m_voiceUnionMemberInfo != null &&
                OnChangeRoleState.Invoke(true, this.m_voiceUnionMemberInfo.spriteId) == true)
            {
                if (this.setAnchorBtn != null)
                {
                    this.setAnchorBtn.SetActive(false);
                }
                if (this.setAudiencBtn != null)
                {
                    this.setAudiencBtn.SetActive(true);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// Mirrors the anchor click: it passes false to demote the member and, on success, shows
        /// the anchor button again.
        /// </summary>
        void OnClickAudiencBtn(GameObject go)
        {
            if (OnChangeRoleState != null && this.m_voiceUnionMemberInfo != null &&
                OnChangeRoleState.Invoke(false, this.m_voiceUnionMemberInfo.spriteId) == true)
            {
                if (this.setAnchorBtn != null)
                {
                    this.setAnchorBtn.SetActive(true);
                }
                if (this.setAudiencBtn != null)
                {
                    this.setAudiencBtn.SetActive(false);
                }
            }
            else
            {
            }
        }

        /// <summary>
        /// The owning window supplies these callbacks: the anchor count, the anchor test by sprite
        /// id, and the role change request, which returns whether it was applied.
        /// </summary>
        public delegate int DelegateGetAnchorCount();

        public delegate bool DelegateCheckAnchor(int nSpriteId);

        public delegate bool DelegateOnSetRoleState(bool bAnchor, int nSpriteId);
    }
}

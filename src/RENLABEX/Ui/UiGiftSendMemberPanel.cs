/*
 * Shows one gift-recipient row and reports clicks on it. Show copies a GiftSendMember into the
 * widgets: name, a career head icon and job name from RoleBase, level, sex and camp through
 * SetHeadInfo, and glamour and friendship text. Init connects m_clickObj to OnClickSelect, which
 * sends the member last passed to Show through EventSelect. Release resets the invite timing
 * fields and drops the subscribers so a reused row starts clean.
 */
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using System;

using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiGiftSendMemberPanel : NGUIPanelBase
    {
        /// <summary>
        /// Set only by Show, so it stays null until the first Show.
        /// </summary>
        public GiftSendMember data { get; private set; }

        [SerializeField]
        UISprite m_spriteIcon;

        [SerializeField]
        UILabel m_labelName;

        [SerializeField]
        UILabel m_labelFightValue;

        [SerializeField]
        UILabel m_labelJobName;

        [SerializeField]
        UILabel m_labelLv;

        [SerializeField, Tooltip("邀请按钮")]
        GameObject m_inviteBtn;

        [SerializeField, Tooltip("状态文本")]
        UILabel m_labelState;

        [SerializeField, Tooltip("状态文本根节点")]
        GameObject m_labelStateRoot;

        [SerializeField, Tooltip("选中节点")]
        GameObject m_objSelected;

        [SerializeField, Header("信息Table")]
        UITable m_InfoTable;

        [SerializeField, Header("巅峰等级小旗子图标")]
        GameObject m_PeakLevelObj;

        [SerializeField, Header("阵营Icon")]
        UISprite m_CampIcon;

        [SerializeField, Header("性别Icon")]
        UISprite m_Sexcon;

        [SerializeField, Tooltip("好友度文本")]
        UILabel m_labelFriendly;

        [SerializeField, Tooltip("魅力值文本")]
        UILabel m_labelGlamour;

        /// <summary>
        /// Holds the RoleId from the last Show call and is read through SpriteId.
        /// </summary>
        [BomberUiFieldEditor]
        int m_nSpriteId;
        //显示物种ID
        public int SpriteId { get { return m_nSpriteId; } }

        [SerializeField]
        UILabel m_UnionName;

        [SerializeField, Header("选中点击事件")]
        GameObject m_clickObj;

        /// <summary>
        /// Stored in seconds after SetInviteTime divides its millisecond input by 1000.
        /// </summary>
        public float InviteWaitTime = 0;
        /// <summary>
        /// -1 is the starting value, and Release sets it back to -1.
        /// </summary>
        int showWaitTime = -1;

        UiGiftSendItemsLogic m_logic;
        /// <summary>
        /// Set by the owner of the row, and cleared in Release.
        /// </summary>
        public Action<GiftSendMember> EventSelect;
        /// <summary>
        /// BeginShowIcon passes this timer to TimeCallBack.StopAllSelf before it shows the icon.
        /// </summary>
        TimeCallBack.Timer m_TeamItem = new TimeCallBack.Timer();

        /// <summary>
        /// nShowLevel receives the level to display; the peak-level flag shows only when
        /// GetOtherPlayerLevel returns true.
        /// </summary>
        void SetHeadInfo(int nLevel, int nPeakLevel, int nSex, E_Camp eCampType)
        {
            int nShowLevel = 0;
            // GetOtherPlayerLevel writes the level to display into nShowLevel and returns whether
            // the peak flag is visible.
            CommonDesigner.SetObjectVisable(m_PeakLevelObj, CommonLogicDesigner.GetOtherPlayerLevel(nLevel, nPeakLevel, ref nShowLevel));

            if (m_labelLv != null)
            {
                m_labelLv.text = nShowLevel.ToString();
            }

            if (m_Sexcon != null)
            {
                SetIcon(m_Sexcon, CommonLogicDesigner.GetSexIconID((E_Sex)nSex));
                // The anchors are reset after the icon changes so the sprite's anchored layout is
                // worked out again.
                m_Sexcon.ResetAnchors();
            }

            if (m_CampIcon != null)
            {
                SetIcon(m_CampIcon, CommonLogicDesigner.GetCampIconID(eCampType));
            }

            if (m_InfoTable != null)
            {
                // The table is laid out again because the peak flag and the icons may have changed
                // what it holds.
                m_InfoTable.Reposition();
            }
        }

        void BeginShowIcon(object iTarget)
        {
            TimeCallBack.StopAllSelf(m_TeamItem);
            if (m_spriteIcon != null)
            {
                m_spriteIcon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// inviteTime is in milliseconds; for example 2500 becomes 2.5 seconds and rounds up to a
        /// whole 3 for display.
        /// </summary>
        public void SetInviteTime(float inviteTime)
        {
            InviteWaitTime = inviteTime / 1000;
            showWaitTime = Mathf.CeilToInt(InviteWaitTime);
            RefreshMemberState();
        }

        public void Show(GiftSendMember data)
        {
            this.data = data;

            if (m_labelName != null)
            {
                m_labelName.text = data.RoleName;
            }

            if (m_spriteIcon != null)
            {
                // The icon stays hidden while it is set and becomes visible again below even when
                // no RoleBase entry exists.
                m_spriteIcon.gameObject.SetActive(false);
            }
            m_nSpriteId = data.RoleId;

            RoleBase roleData;
            // If CareerId has no RoleBase entry, roleData stays null, and the job name and icon
            // keep whatever values an earlier Show left on this row.
            AData<RoleBase>.Dict.TryGetValue(data.CareerId, out roleData);
            if (roleData != null)
            {
                if (m_labelJobName != null)
                {
                    if (roleData.oName != null)
                    {
                        m_labelJobName.text = roleData.oName;
                    }
                }
                if (roleData.oJobIcon != null)
                {
                    if (m_spriteIcon != null)
                    {
                        SetIcon(m_spriteIcon, roleData.GetHeadIconBySex((E_Sex)data.RoleSex));
                    }
                }
            }
            if (m_spriteIcon != null)
            {
                m_spriteIcon.gameObject.SetActive(true);
            }

            // The camp passed is always E_Camp.Build, whatever the member data holds.
            SetHeadInfo(data.RoleLevel, data.PeakLevel, data.RoleSex, E_Camp.Build);
            // The state root and the invite button are hidden on every Show.
            CommonDesigner.SetObjectVisable(m_labelStateRoot, false);
            CommonDesigner.SetObjectVisable(m_inviteBtn, false);
            RefreshMemberState();

            //亲密度
            string sFriendName = null;
            string sFriendTitle = null;
            int nNeedExp = 0;
            int nFavorLevel = 0;
            // The friendship name and level are filled in here, but the friendship text below uses
            // them only when Favor is above 0.
            nFavorLevel = FriendShipData.GetTheFriendShipInfo(data.Favor, ref sFriendName, ref sFriendTitle, ref nNeedExp);
            if (m_labelGlamour != null)
            {
                // Glamour is passed as the format argument of the text id.
                m_labelGlamour.text = CTools.GetTextByStrID(90161803, data.Glamour);
            }
            if (m_labelFriendly != null)
            {
                if (data.Favor > 0)
                {
                    m_labelFriendly.text = CTools.GetTextByStrID(90161802, sFriendName, nFavorLevel);
                }
                else
                {
                    m_labelFriendly.text = CTools.GetTextByStrID(90161598);
                }
            }

        }

        /// <summary>
        /// This only toggles the selected marker and does not raise EventSelect.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (m_objSelected != null)
            {
                m_objSelected.SetActive(selected);
            }
        }

        void RefreshMemberState()
        {
        }

        public override void Init()
        {
            m_clickObj.AddClickEvent(OnClickSelect);
            // m_logic is null when UiLogic is not a UiGiftSendItemsLogic.
            m_logic = UiLogic as UiGiftSendItemsLogic;
            base.Init();
        }

        /// <summary>
        /// Passes on the data last given to Show; before Show is called this is null.
        /// </summary>
        void OnClickSelect(GameObject go)
        {
            if (EventSelect != null)
            {
                EventSelect.Invoke(data);
            }
        }

        public override void Release()
        {
            // These are the same values the fields start with, so a row that is reused shows no
            // invite time left over.
            InviteWaitTime = 0f;
            showWaitTime = -1;
            // Dropping the subscribers stops a reused row from calling the selection handler of a
            // closed window.
            EventSelect = null;
            base.Release();
        }
    }
}

/*
 * One cell of the @ list. Init takes the chat logic from UiLogic and starts the toggle unchecked,
 * and SetData fills the head icon, name and channel text for a role id. A click on the toggle
 * reports that id through the stored callback, so the window can select the cell, and SetToggle
 * lets the window show which cell is selected.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using LiteExtra;
    using UnityEngine;

    public class UiChatQuickAtFriendItemPanel : NGUIPanelBase
    {
        [Tooltip("头像")]
        public UISprite m_SpriteHead;

        [Tooltip("头衔"), SerializeField]
        private UISprite m_uiSprComp;

        [Tooltip("名字")]
        public UILabel m_LabelName;

        [Tooltip("性别"), SerializeField]
        private UISprite m_uiSex;

        [Tooltip("等级"), SerializeField]
        private UILabel m_LabelLevel;

        [Tooltip("巅峰等级背景"), SerializeField]
        private GameObject m_objPeak;

        [Tooltip("频道类型")]
        public UILabel m_uiChanel;

        [Tooltip("选中框")]
        public UIToggle m_uiToggle;

        private UiChatQuickAtFriendLogic m_iLogic;

        /// <summary>
        /// Role id shown by this cell; set only when the logic finds the role, and reset to 0 in
        /// Release.
        /// </summary>
        public int nNewRoleId;
        public DelgateCallBack EventCallBack;

        public override void Init()
        {
            if (base.UiLogic != null)
            {
                this.m_iLogic = base.UiLogic as UiChatQuickAtFriendLogic;
            }
            // A freshly set-up cell starts unchecked; SelectItem decides which cell is checked.
            this.m_uiToggle.startsActive = false;
            base.Init();
        }

        public override void Release()
        {
            this.nNewRoleId = 0;
            base.Release();
        }

        public void SetData(int newRoleId, DelgateCallBack eventClickInfo)
        {
            // When no info exists for the id, nothing is filled and nNewRoleId keeps its earlier
            // value.
            CAtRoleInfo atRoleInfoByNewRoleId = this.m_iLogic.GetAtRoleInfoByNewRoleId(newRoleId);
            if (atRoleInfoByNewRoleId != null)
            {
                this.nNewRoleId = newRoleId;
                if (m_SpriteHead != null)
                {
                    RoleBase roleBase;
                    // The head icon comes from the career's RoleBase entry, chosen by sex, and a
                    // missing entry leaves the sprite unchanged. The callback and the click
                    // handler are wired only inside this branch, so a cell without m_SpriteHead
                    // does not respond to clicks.
                    if (AData<RoleBase>.Dict.TryGetValue(atRoleInfoByNewRoleId.nCareer, out roleBase))
                    {
                        this.SetIcon(this.m_SpriteHead, roleBase.GetHeadIconBySex(atRoleInfoByNewRoleId.m_nSex), null, false);
                    }
                    this.EventCallBack = eventClickInfo;
                    UIEventListener.Get(this.m_uiToggle.gameObject).onClick = OnClick;
                }
            }
            if (this.m_LabelName && atRoleInfoByNewRoleId != null)
            {
                this.m_LabelName.text = atRoleInfoByNewRoleId.strName;
            }
            if (this.m_uiChanel && atRoleInfoByNewRoleId != null)
            {
                this.m_uiChanel.text = this.m_iLogic.GetStrByEAtChatType(atRoleInfoByNewRoleId.eAtChatType);
            }
        }

        public void SetToggle(bool bSelect)
        {
            this.m_uiToggle.value = bSelect;
        }

        private void OnClick(GameObject go)
        {
            if (this.EventCallBack != null)
            {
                this.EventCallBack(this.nNewRoleId);
            }
        }

        public delegate void DelgateCallBack(int newRoleId);
    }
}

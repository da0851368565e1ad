/*
 * Fills one row of the private chat list from a CPrivateChatRoleInfo: head icon, honour icon,
 * coloured name, relation text and new-message dot. The head and chat button pass the same info to
 * the two callbacks. When aInfo is null, only base.Init runs and the widgets are left as they
 * were.
 */
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Ui {
    public class UiMainChatPrivatePanel : NGUIPanelBase {

        #region 编辑器属性

        [SerializeField]
        [TooltipAttribute("头像")]
        private UISprite m_uiSprHeadIcon;

        [SerializeField]
        [TooltipAttribute("派别")]
        private UISprite m_uiSprComp;//分宗派预留

        [SerializeField]
        [TooltipAttribute("名字")]
        private UILabel m_uiLabelName;

        [SerializeField]
        [TooltipAttribute("关系")]
        private UILabel m_uiLabelShip;

        [SerializeField]
        [TooltipAttribute("聊天按钮")]
        private GameObject m_objChatBtn;

        [SerializeField]
        [TooltipAttribute("新消息提醒")]
        private GameObject m_objNoticePoint;

        #endregion

        public delegate void DelegateCallBack(CLogicSocial.CPrivateChatRoleInfo aInfo);

        public void Init( CLogicSocial.CPrivateChatRoleInfo aInfo, UiChatMainLogic iLogic, DelegateCallBack eventCallBack, DelegateCallBack eventClickInfo) {
            base.Init();
            if (aInfo != null) {
                if (m_uiSprHeadIcon) {
                    RoleBase roleOur;
                    // The head icon comes from the RoleBase table by career and sex. If the career
                    // is missing, the icon is left unchanged, but the click listener is still set.
                    if(AData<RoleBase>.Dict.TryGetValue(aInfo.m_nRoleCareer, out roleOur))
                        SetIcon(m_uiSprHeadIcon, roleOur.GetHeadIconBySex(aInfo.m_nFromSex));
                    UIEventListener.VoidDelegate listener = delegate(GameObject go) {
                        if(eventClickInfo!=null) {
                            eventClickInfo(aInfo);
                        }
                    };
                    UIEventListener.Get(m_uiSprHeadIcon.gameObject).onClick = listener;
                }
                if (m_uiSprComp != null) {
                    ToolsForUI.FastSetActive(m_uiSprComp, true);
                    // The honour sprite is shown first and hidden again when SetHonorIconByID
                    // reports no icon for this level and career.
                    if (!SetHonorIconByID(m_uiSprComp, aInfo.m_nHonorLevel, aInfo.m_nRoleCareer)) {
                        ToolsForUI.FastSetActive(m_uiSprComp, false);
                    }
                }
                if (m_uiLabelName) {
                    m_uiLabelName.text = aInfo.NameWithColor;
                }
                if (m_uiLabelShip) {
                    // iLogic is read only here, so it must be non-null whenever the relation label
                    // is assigned. The text differs for friends and non-friends.
                    if (iLogic.m_iMoudlePlay.SocialLogic.IsMyFriend(aInfo.m_nRoleId)) {
                        m_uiLabelShip.text =string.Format("{0}{1}[-]", CTools.GetTextByStrID(90090907),CTools.GetTextByStrID(90090908));
                    }
                    else {
                        m_uiLabelShip.text = string.Format("{0}{1}[-]", CTools.GetTextByStrID(90090906),CTools.GetTextByStrID(90090909));
                    }
                }
                if (m_objChatBtn) {
                    UIEventListener.VoidDelegate listener = delegate(GameObject go) {
                        if (eventCallBack != null) {
                            eventCallBack(aInfo);
                        }
                    };
                    UIEventListener.Get(m_objChatBtn).onClick = listener;
                }
                if (m_objNoticePoint) {
                    // The dot is shown only while the count is above zero.
                    m_objNoticePoint.SetActive(aInfo.NewMessageCount>0);
                }
            }
        }

        public override void Release() {
            base.Release();
        }
    }
}

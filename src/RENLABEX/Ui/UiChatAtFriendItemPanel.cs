/*
 * Fills one row of the @ player picker and reports its checkbox back to the picker's logic.
 * SetData stores the role ID and sets the head icon from the RoleBase entry for the role's career
 * and sex. It also fills the honor icon, the name, the level with its peak marker, the relation
 * text for the role's EAtRoleType, and the toggle state from bIsSelect. A toggle click sends the
 * stored role ID and the toggle's value to UiChatAtFriendLogic.UpdateSelect. Init must run after
 * UiLogic is set, because that is where the logic reference comes from; the picker sets UiLogic,
 * calls Init, then calls SetData.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// @玩家子节点
    /// </summary>
    public class UiChatAtFriendItemPanel: NGUIPanelBase
    {
        /// <summary>
        /// 头像
        /// </summary>
        [SerializeField]
        [Tooltip("头像")]
        public UISprite m_SpriteHead = null;
        /// <summary>
        /// 头衔
        /// </summary>
        [SerializeField]
        [Tooltip("头衔")]
        private UISprite m_uiSprComp = null;
        /// <summary>
        /// 名字
        /// </summary>
        [SerializeField]
        [Tooltip("名字")]
        public UILabel m_LabelName;
        /// <summary>
        /// 性别
        /// </summary>
        [SerializeField]
        [Tooltip("性别")]
        private UISprite m_uiSex = null;
        /// <summary>
        /// 等级
        /// </summary>
        [SerializeField]
        [Tooltip("等级")]
        private UILabel m_LabelLevel = null;
        /// <summary>
        /// 巅峰等级背景
        /// </summary>
        [SerializeField]
        [Tooltip("巅峰等级背景")]
        private GameObject m_objPeak = null;
        /// <summary>
        /// 类型
        /// </summary>
        [SerializeField]
        [Tooltip("关系类型")]
        public UILabel m_uiRelation = null;
        /// <summary>
        /// 选中框
        /// </summary>
        [SerializeField]
        [Tooltip("选中框")]
        public UIToggle m_uiToggle = null;

        /// <summary>
        /// Null when UiLogic was unset or of another type at Init; toggle clicks are then ignored.
        /// </summary>
        private UiChatAtFriendLogic m_iLogic;
        /// <summary>
        /// Role ID from the last SetData call with data; it stays 0 if that call never happened.
        /// </summary>
        private int curRoleId;

        public override void Init()
        {
            if (base.UiLogic != null)
            {
                m_iLogic = base.UiLogic as UiChatAtFriendLogic;
            }

            ToolsForUI.AddClickEvent(m_uiToggle, OnClickToggle);
            if (m_uiToggle)
            {
                // The checkbox's real state comes from roleInfo.bIsSelect in SetData.
                m_uiToggle.startsActive = false;
            }

            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(CAtRoleInfo roleInfo)
        {
            if (roleInfo == null)
            {
                // A null roleInfo leaves every widget and curRoleId unchanged, so a reused cell
                // keeps the previous row's content.
                return;
            }

            curRoleId = roleInfo.nRoleId;
            if (m_SpriteHead != null)
            {
                Data.RoleBase outRole;
                // A career with no RoleBase entry leaves the head sprite as it was.
                if (Data.RoleBase.Dict.TryGetValue(roleInfo.nCareer, out outRole))
                {
                    SetIcon(m_SpriteHead, outRole.GetHeadIconBySex(roleInfo.m_nSex), null, false);
                }
            }
            if (m_uiSprComp != null)
            {
                SetHonorIconByID(m_uiSprComp, roleInfo.nPeakLevel, roleInfo.nCareer);
            }
            if (m_LabelName != null)
            {
                m_LabelName.text = roleInfo.strName;
            }
            if (m_uiSex != null)
            {
                //暂无性别图
            }
            if (m_LabelLevel != null)
            {
                // The label shows nLevel as it stands after GetOtherPlayerLevel, which starts from
                // 0, and the peak background is shown only when that call returns true.
                int nLevel = 0;
                // 玩法级别等级
                if (CommonLogicDesigner.GetOtherPlayerLevel(roleInfo.nLevel, roleInfo.nPeakLevel, ref nLevel))
                {
                    CommonDesigner.SetObjectVisable(m_objPeak, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_objPeak, false);
                }
                m_LabelLevel.text = nLevel.ToString();
            }
            if (m_uiRelation != null)
            {
                // Relation types other than these three leave the text as it was, which on a
                // reused cell is the previous row's text.
                switch (roleInfo.eAtRoleType)
                {
                    case EAtRoleType.Friend:
                        m_uiRelation.text = CTools.GetTextByStrID(90201101);
                        break;
                    case EAtRoleType.Near:
                        m_uiRelation.text = CTools.GetTextByStrID(90201102);
                        break;
                    case EAtRoleType.Union:
                        m_uiRelation.text = CTools.GetTextByStrID(90201103);
                        break;
                    default:
                        break;
                }
            }
            if (m_uiToggle != null)
            {
                m_uiToggle.Set(roleInfo.bIsSelect);
            }
        }

        private void OnClickToggle(GameObject go)
        {
            if (m_iLogic != null)
            {
                // Sends curRoleId together with the toggle's value at the moment of the click.
                bool bSelect = m_uiToggle.value;
                m_iLogic.UpdateSelect(curRoleId, bSelect);
            }
        }
    }
}

/*
 * One row of the role picker. SetData shows an entry's head icon, honor icon, name, level and peak
 * marker, and sets the checkbox from the entry's IsSelect. Ticking the checkbox reports the entry
 * and the new checkbox value to the logic's SelectRole. The picker calls Init and then SetData
 * each time it hands out this row.
 */
using UnityEngine;
using RENLABEX.Data;
using static RENLABEX.Game.CLogicOperateActivity;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiConfessionAtFriendItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("头像")]
        public UISprite m_SpriteHead;
        [SerializeField]
        [Tooltip("头衔")]
        UISprite m_uiSprComp;
        [SerializeField]
        [Tooltip("名字")]
        public UILabel m_LabelName;
        [SerializeField]
        [Tooltip("等级")]
        UILabel m_LabelLevel;
        [SerializeField]
        [Tooltip("巅峰等级背景")]
        GameObject m_objPeak;
        [SerializeField]
        [Tooltip("关系类型")]
        public UILabel m_uiRelation;
        [SerializeField]
        [Tooltip("选中框")]
        public UIToggle m_uiToggle;

        UiConfessionWallAtFriendLogic m_uiLogic;
        RENLABEX.Game.CLogicOperateActivity.CAtRoleInfo m_RoleInfo;

        public override void Init()
        {
            if (UiLogic != null)
            {
                m_uiLogic = UiLogic as UiConfessionWallAtFriendLogic;
            }
            ToolsForUI.AddClickEvent(m_uiToggle, OnClickToggle);
            // Unity's bool conversion is false for a missing or destroyed toggle, so the guard
            // covers both cases.
            if ((bool)m_uiToggle)
            {
                m_uiToggle.startsActive = false;
            }
            if (m_uiRelation != null)
            {
                // Cleared on every Init, and nothing in this panel sets it again.
                m_uiRelation.text = string.Empty;
            }
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(RENLABEX.Game.CLogicOperateActivity.CAtRoleInfo roleInfo)
        {
            if (roleInfo == null)
            {
                return;
            }
            m_RoleInfo = roleInfo;

            if (m_SpriteHead != null)
            {
                RoleBase tbRole = null;
                // The head icon changes only when the career is found in the RoleBase table.
                // Otherwise a reused row keeps its previous icon.
                if (AData<RoleBase>.Dict.TryGetValue(roleInfo.Career, out tbRole))
                {
                    SetIcon(m_SpriteHead, tbRole.GetHeadIconBySex(roleInfo.Sex));
                }
            }
            if (m_uiSprComp != null)
            {
                SetHonorIconByID(m_uiSprComp, roleInfo.PeakLevel, roleInfo.Career);
            }
            if (m_LabelName != null)
            {
                m_LabelName.text = roleInfo.RoleName;
            }
            if (m_LabelLevel != null)
            {
                int nLevel = 0;
                // The returned flag decides whether the peak background shows. The label shows
                // whatever the call wrote into nLevel, which starts at 0.
                if (CommonLogicDesigner.GetOtherPlayerLevel(roleInfo.Level, roleInfo.PeakLevel, ref nLevel))
                { 
                    CommonDesigner.SetObjectVisable(m_objPeak, true);
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_objPeak, false);
                }
                m_LabelLevel.text = nLevel.ToString();
            }
            if (m_uiToggle != null)
            {
                // Restores the checkbox from the entry's stored flag, so a recycled row does not
                // carry over the previous entry's state.
                m_uiToggle.Set(roleInfo.IsSelect);
            }
        }

        void OnClickToggle(GameObject go)
        {
            if (m_uiLogic != null)
            {
                // m_RoleInfo stays null if SetData was never given an entry.
                m_uiLogic.SelectRole(m_RoleInfo, m_uiToggle.value);
            }
        }
    }
}

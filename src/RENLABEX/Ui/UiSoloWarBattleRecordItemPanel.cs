/*
 * Fills one battle record row from a record. The left and right fighter blocks come from the same
 * helper with a side flag, a sprite shows the result, and the time label takes the record's time
 * text. Each fighter's head icon is chosen from role data by career and sex.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSoloWarBattleRecordItemPanel : NGUIPanelBase
    {
        [Header("左侧区域")]
        [SerializeField]
        [Tooltip("胜利/失败图")]
        public RenlabexUISprite m_spr_Result;

        [Tooltip("头像-左")]
        [SerializeField]
        public RenlabexUISprite m_spr_HeadIconLeft;
        [Tooltip("角色名字-左")]
        [SerializeField]
        public UILabel m_lab_RoleNameLeft;
        [Tooltip("服务器名字-左")]
        [SerializeField]
        public UILabel m_lab_ServerNameLeft;
        [Tooltip("等级-左")]
        [SerializeField]
        public UILabel m_lab_RoleLvLeft;

        [Header("右侧区域")]
        [Tooltip("头像-右")]
        [SerializeField]
        public RenlabexUISprite m_spr_HeadIconRight;
        [Tooltip("角色名字-右")]
        [SerializeField]
        public UILabel m_lab_RoleNameRight;
        [Tooltip("服务器名字-右")]
        [SerializeField]
        public UILabel m_lab_ServerNameRight;
        [Tooltip("等级-右")]
        [SerializeField]
        public UILabel m_lab_RoleLvRight;

        [Tooltip("记录时间")]
        [SerializeField]
        public UILabel m_lab_RecordTime;

        private SoloWarBatttleRecordInfo m_aRecordInfo;

        public override void Init()
        {
            base.Init();
        }

        public void SetData(SoloWarBatttleRecordInfo recordInfo)
        {
            // A null record leaves the row showing whatever it had before.
            if (recordInfo == null)
            {
                return;
            }
            m_aRecordInfo = recordInfo;
            SetRoleInfo(true, m_aRecordInfo.leftRole);//左侧
            SetRoleInfo(false, m_aRecordInfo.rightRole);//右侧

            // A win and a loss each map to a fixed sprite id.
            SetIcon(m_spr_Result, m_aRecordInfo.bIswin?91203242:91203243);

            if (m_lab_RecordTime!=null)
            {
                m_lab_RecordTime.text = recordInfo.nBattleTime;
            }
        }

        /// <summary>
        /// bIsLeft picks which four widgets to use, so both sides follow the same rules.
        /// </summary>
        private void SetRoleInfo(bool bIsLeft , SoloWarBatttleRecordRoleInfo roleInfo)
        {
            var head = bIsLeft ? m_spr_HeadIconLeft : m_spr_HeadIconRight;
            var lbName =bIsLeft? m_lab_RoleNameLeft : m_lab_RoleNameRight;
            var lbServer = bIsLeft ? m_lab_ServerNameLeft : m_lab_ServerNameRight;
            var lbLv = bIsLeft ? m_lab_RoleLvLeft : m_lab_RoleLvRight;

            // The head icon is set only when role data exists for the career id; otherwise the
            // sprite keeps its previous image, which matters when a reused cell is filled again.
            if (head!=null &&Data.RoleBase.Dict.ContainsKey(roleInfo.nCarrer))
            {
                SetIcon(head, Data.RoleBase.Dict[roleInfo.nCarrer].GetHeadIconBySex((E_Sex)roleInfo.nSex));
            }
            if (lbName!=null)
            {
                lbName.text = roleInfo.strRoleName;
            }
            if (lbServer!=null)
            {
                lbServer.text = roleInfo.strServerName;
            }
        }

        public override void Release()
        {
            m_aRecordInfo = null;
            base.Release();
        }
    }
}

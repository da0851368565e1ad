/*
 * Fills one entry of the unfinished-task list from a DragonTeamFinshModel: head icon, sex icon,
 * name and a leave marker, and sends a click to the list logic's LookMemberInfo for that role.
 * SetUp stores the model even when it is null, and the click handler resolves the typed logic from
 * UiLogic on first use.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiDragonTeamTaskUnFinshPanel : NGUIPanelBase
    {
        #region UI
        [UnityEngine.Tooltip("人物图标")]
        [UnityEngine.SerializeField]
        private RenlabexUISprite m_uiRoleIcon;
        [UnityEngine.Tooltip("人物性别")]
        [UnityEngine.SerializeField]
        private UISprite m_uiRoleSex;
        [UnityEngine.Tooltip("人物名字")]
        [UnityEngine.SerializeField]
        private UILabel m_iRoleName;
        [UnityEngine.Tooltip("点击按钮")]
        [UnityEngine.SerializeField]
        private GameObject m_btnClick;
        [UnityEngine.Tooltip("离开的时候显示的UI开关")]
        [UnityEngine.SerializeField]
        private GameObject m_objLeaveSwitch;
        #endregion

        private DragonTeamFinshModel m_aModel;

        private UiDragonTeamTaskUnFinshListLogic m_iUiLogic;
        
        public void SetUp(DragonTeamFinshModel info)
        {
            m_aModel = info;
            if (info == null)
            {
                return;
            }
            // Any nonzero nLeaveTime counts as having left, which greys the head icon and shows
            // the leave switch; zero leaves both in their normal state.
            bool isLeave = m_aModel.aRoleModel.nLeaveTime == 0 ? false : true;

            if (m_uiRoleIcon != null)
            {
                if (m_aModel.aRoleModel.JobTempLate != null)
                {
                    // Without a job template the icon keeps whatever sprite it had, but its gray
                    // state is still updated.
                    SetIcon(m_uiRoleIcon, m_aModel.aRoleModel.JobTempLate.GetHeadIconBySex( m_aModel.aRoleModel.eRoleSex), null, false);
                }
                m_uiRoleIcon.gray = isLeave;
            }

            if (m_uiRoleSex != null)
            {
                SetSexIcon(m_uiRoleSex, info.aRoleModel.eRoleSex, null, false);
            }

            CommonDesigner.SetObjectVisable(m_objLeaveSwitch, isLeave);

            if (m_iRoleName != null)
            {
                m_iRoleName.text = m_aModel.aRoleModel.strRoleName;
            }
            if (m_btnClick != null)
            {
                // Assigned rather than added, so calling SetUp again replaces the handler instead
                // of stacking it.
                UIEventListener.Get(m_btnClick).onClick = OnClickLookRole;
            }
        }

        private void OnClickLookRole(UnityEngine.GameObject go)
        {
            if (m_iUiLogic == null)
            {
                m_iUiLogic = UiLogic as UiDragonTeamTaskUnFinshListLogic;
            }
            if (m_iUiLogic != null)
            {
                m_iUiLogic.LookMemberInfo(m_aModel.aRoleModel);
            }
        }
    }
}

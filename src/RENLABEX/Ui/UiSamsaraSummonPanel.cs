/*
 * Shows one summonable team member: SetUp fills the name, level, union, sex, battle power and the
 * job and head icons from a SamsaraHelp record, and wires the summon and cancel buttons. While
 * bSummon is true the member is not selected and the summon button is shown. Clicking summon
 * switches to the cancel button and reports the role id with true to the callback, and cancel does
 * the reverse with false. The owning window calls SetUpFullSummon to hide both buttons on
 * unselected members while the cap is reached.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSamsaraSummonPanel : NGUIPanelBase
    {
        [SerializeField,  Tooltip("玩家的名字")]
        UILabel m_uiPlayerName;

        [SerializeField,  Tooltip("玩家的等级")]
        UILabel m_uiPlayerLevel;

        [SerializeField,  Tooltip("玩家的巅峰等级开关")]
        GameObject m_uiPlayerPeakLevel;

        [SerializeField,  Tooltip("玩家的头像")]
        RenlabexUISprite m_uiPlayerIcon;

        [SerializeField,  Tooltip("玩家的工会")]
        UILabel m_uiPlayerUnion;

        [SerializeField,  Tooltip("玩家的性别")]
        UISprite m_uiSexIcon;

        [SerializeField,  Tooltip("玩家的职业图标")]
        UISprite m_uiJobIcon;

        [SerializeField,  Tooltip("玩家的战力")]
        UILabel m_uiPlayerFight;

        [SerializeField,  Tooltip("玩家的召唤按钮")]
        GameObject m_btnSunmmon;

        [SerializeField,  Tooltip("玩家的已召唤")]
        GameObject m_btnCanelSunmmon;

        [SerializeField,  Tooltip("玩家的召唤已满")]
        GameObject m_MaxSunmmonSwitch;

        /// <summary>
        /// Receives the role id, with true for a summon click or false for a cancel click.
        /// </summary>
        System.Action<int, bool> EventSummon;

        SamsaraHelp aRoleModel;

        /// <summary>
        /// True while this member is not selected, so the summon button is shown.
        /// </summary>
        bool bSummon;


        public void SetUp(SamsaraHelp samsaraHelp, System.Action<int, bool> callback)
        {
            // A null record returns before anything is set, leaving the panel's earlier content
            // and handlers in place.
            if (samsaraHelp == null)   return;

            aRoleModel = samsaraHelp;
            EventSummon = callback;

            if (m_uiPlayerName != null)
            {
                m_uiPlayerName.text = samsaraHelp.name;
            }

            int nLevel = 0;
            // The helper's bool result toggles the peak-level marker, and nLevel receives the
            // level that is displayed.
            CommonDesigner.SetObjectVisable(m_uiPlayerPeakLevel, CommonLogicDesigner.GetOtherPlayerLevel(samsaraHelp.level, samsaraHelp.peakLevel, ref nLevel ));

            if (m_uiPlayerLevel != null)
            {
                m_uiPlayerLevel.text = nLevel.ToString();
            }

            if (m_uiPlayerUnion != null  )
            {
                // A null or empty union name is shown as it is; a non-empty one is formatted with
                // text id 90100351.
                m_uiPlayerUnion.text = string.IsNullOrEmpty(samsaraHelp.unionName) ? samsaraHelp.unionName : CTools.GetTextByStrID(90100351, samsaraHelp.unionName);
            }

            SetSexIcon(m_uiSexIcon, samsaraHelp.sex);

            if (m_uiPlayerFight!=null)
            {
                m_uiPlayerFight.text = samsaraHelp.battlePower.ToString();
            }

            //职业和头像
            RENLABEX.Data.RoleBase RoleInfo;

            // Icons are set only when the career id is found in RoleBase.Dict; both icons depend
            // on sex.
            if (RENLABEX.Data.RoleBase.Dict.TryGetValue(samsaraHelp.carrer, out RoleInfo))
            {
                if (RoleInfo != null)
                {
                    if (m_uiJobIcon != null)
                    {
                        SetIcon(m_uiJobIcon, RoleInfo.GetJobIconBigBySex(samsaraHelp.sex));
                    }

                    if (m_uiPlayerIcon != null)
                    {
                        SetIcon(m_uiPlayerIcon, RoleInfo.GetHeadIconBySex(samsaraHelp.sex));
                    }
                }
            }

            if (m_btnSunmmon != null)
            {
                UIEventListener.Get(m_btnSunmmon).onClick = OnClickSummon;
            }

            if (m_btnCanelSunmmon != null)
            {
                UIEventListener.Get(m_btnCanelSunmmon).onClick = OnCanelClickSummon;
            }

            // Each SetUp starts the member unselected, with the summon button visible and the full
            // marker hidden.
            bSummon = true;
            SetUpSummonState(bSummon);
            CommonDesigner.SetObjectVisable(m_MaxSunmmonSwitch, false);
        }

        void SetUpSummonState(bool _bSummon)
        {
            CommonDesigner.SetObjectVisable(m_btnSunmmon, bSummon);
            CommonDesigner.SetObjectVisable(m_btnCanelSunmmon, !bSummon);
        }

        /// <summary>
        /// 设置是否召唤已满
        /// </summary>
        /// <param name="bFull">召唤是否已满</param>
        public void SetUpFullSummon(bool bFull)
        {
            // Only unselected members show the full marker; a selected member keeps its cancel
            // button so it can still be released. Example: with the cap reached, an unselected
            // panel hides both buttons and shows the marker, and after SetUpFullSummon(false) it
            // shows the summon button again.
            CommonDesigner.SetObjectVisable(m_MaxSunmmonSwitch, bFull && bSummon);

            if (!bFull)
            {
                SetUpSummonState(bSummon);
            }
            else if (bSummon == true)
            {
                CommonDesigner.SetObjectVisable(m_btnSunmmon, false);
                CommonDesigner.SetObjectVisable(m_btnCanelSunmmon, false);
            }
        }

        /// <summary>
        /// 点击取消召唤
        /// </summary>
        /// <param name="go"></param>
        void OnCanelClickSummon(GameObject go)
        {
            // The state is switched before the callback because the window's handler may call
            // SetUpFullSummon on this panel, which reads bSummon.
            bSummon = true;
            SetUpSummonState(bSummon);

            if (EventSummon != null)
            {
                EventSummon(aRoleModel.roleId, false);
            }
        }

        /// <summary>
        /// 点击召唤寻龙团人员
        /// </summary>
        /// <param name="go"></param>
        void OnClickSummon(GameObject go)
        {
            // The callback uses the role id of the record passed to SetUp.
            bSummon = false;
            SetUpSummonState(bSummon);

            if (EventSummon != null)
            {
                EventSummon(aRoleModel.roleId, true);
            }
        }
    }
}

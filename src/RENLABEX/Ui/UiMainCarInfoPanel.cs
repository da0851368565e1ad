/*
 * Shows the player's vehicle and the player's own character in a main-window info panel: an icon,
 * a name and HP/MP fill bars for each, plus a text HP count for the vehicle. Initlogic must run
 * before Setup, because Setup returns early without the window logic and every refresh method
 * reads its sprites through it. Setup fills the vehicle icon and name, refreshes the vehicle bars,
 * then fills the role icon, name and bars. OnCarHpChange and OnCarMpChange are public, so the
 * vehicle bars can be refreshed again on their own.
 */
namespace RENLABEX.Ui
{
    using System.Collections.Generic;
    using RENLABEX.Data;
    using RENLABEX.Game;
    using UnityEngine;

    public class UiMainCarInfoPanel : NGUIPanelBase
    {
        [SerializeField]
        private UISprite m_uiSpriteCarIcon;
        [SerializeField]
        private UILabel m_uiLabelCarName;
        [SerializeField]
        private UILabel m_uiLabelCarHpValue;
        [SerializeField]
        private UISprite m_uiSpriteHpValue;
        [SerializeField]
        private UISprite m_uiSpriteMpValue;
        [SerializeField]
        private UISprite m_uiSpriteRoleIcon;
        [SerializeField]
        private UILabel m_uiLabelRoleName;
        [SerializeField]
        private UISprite m_uiSpriteRoleHpValue;
        [SerializeField]
        private UISprite m_uiSpriteRoleMpValue;
        [SerializeField]
        private UITable m_uiTableCarPassenger;
        [SerializeField]
        private UIToggle m_uiButtonPopList;

        /// <summary>
        /// Window logic that supplies the car sprite, the self sprite and the role info; it is set
        /// only in Initlogic, and a null argument there keeps the previous value.
        /// </summary>
        private UiMainMotoringWindowLogic m_uiMainWndLogic;

        UiTeamQuickItemPanel m_uiCarPassengerItemPanel;
        /// <summary>
        /// Passenger item panels owned by this panel; RemovePassengerList hands each one's
        /// GameObject to the window logic for removal and then empties the list.
        /// </summary>
        List<UiTeamQuickItemPanel> m_ltCarPassengerList = new List<UiTeamQuickItemPanel> ();

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Stores the window logic and binds the pop-list toggle's click through UIEventListener;
        /// the assignment replaces any onClick delegate already on that object rather than adding
        /// another.
        /// </summary>
        public void Initlogic(UiMainMotoringWindowLogic uiMainWndLogic)
        {
            if (uiMainWndLogic != null)
            {
                m_uiMainWndLogic = uiMainWndLogic;
            }

            if (m_uiButtonPopList != null)
            {
                UIEventListener.Get(m_uiButtonPopList.gameObject).onClick = OnclickPopList;
            }

            base.Init();
        }

        void OnclickPopList(GameObject go)
        {
        }

        void RemovePassengerList()
        {
            if (m_ltCarPassengerList != null && m_ltCarPassengerList.Count > 0)
            {
                for (int i = 0; i < m_ltCarPassengerList.Count; i++)
                {
                    m_uiMainWndLogic.RemovePanel (m_ltCarPassengerList [i].gameObject);
                }
                m_ltCarPassengerList.Clear();
            }
        }

        public void Setup(CarData carData)
        {
            // Nothing is drawn without both the data and the window logic, so calling Setup before
            // Initlogic changes nothing on screen.
            if (carData == null || m_uiMainWndLogic == null)
            {
                return;
            }

            if (m_uiSpriteCarIcon != null)
            {
                SetIcon(m_uiSpriteCarIcon,
                        carData.icon_onmap);
            }

            if (m_uiLabelCarName != null)
            {
                m_uiLabelCarName.text = carData.name;
            }

            // Vehicle bars are drawn before the role info, whose bars are sprites of their own.
            OnCarHpChange();
            OnCarMpChange();

            ShowRoleInfo();
        }

        void ShowRoleInfo()
        {
            // The role head icon is chosen from the self sprite's role base data by its sex, and
            // is skipped when that data is missing.
            if (m_uiSpriteRoleIcon != null && m_uiMainWndLogic.SelfSprite.DataRoleBase != null)
            {
                SetIcon(m_uiSpriteRoleIcon, m_uiMainWndLogic.SelfSprite.DataRoleBase.GetHeadIconBySex(m_uiMainWndLogic.SelfSprite.Sex));
            }

            if (m_uiLabelRoleName != null)
            {
                m_uiLabelRoleName.text = m_uiMainWndLogic.MoudlePlay.RoleInfo.RoleName;
            }

            OnSelfHpChange();
            OnSelfEnergyChange();
        }

        void OnSelfHpChange()
        {
            float value = m_uiMainWndLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.CurrHP];
            float valueMax = m_uiMainWndLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MAXHP];
            // The fill is current over max, for example 300 of 400 HP gives 0.75; a max of 0 or
            // less leaves the bar at its previous fill and avoids dividing by zero.
            if (m_uiSpriteRoleHpValue != null && valueMax > 0)
            {
                float percent = value / valueMax;
                m_uiSpriteRoleHpValue.fillAmount = percent;
            }
        }

        void OnSelfEnergyChange()
        {
            float value = m_uiMainWndLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.CurrMP];
            float valueMax = m_uiMainWndLogic.SelfSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.MaxMP];
            if (m_uiSpriteRoleMpValue != null && valueMax > 0)
            {
                float percent = value / valueMax;
                m_uiSpriteRoleMpValue.fillAmount = percent;
            }
        }

        public void OnCarHpChange()
        {
            // Only a car sprite of type CCarSprite is shown; null or any other type leaves the bar
            // and the label as they were.
            CCarSprite carSprite = m_uiMainWndLogic.CarSprite as CCarSprite;

            if (carSprite == null)
            {
                return;
            }

            float value = carSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.CurrHP];
            float valueMax = carSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_MAXHP];
            if (m_uiSpriteHpValue != null && valueMax > 0)
            {
                float percent = value / valueMax;
                m_uiSpriteHpValue.fillAmount = percent;
            }

            if (m_uiLabelCarHpValue != null)
            {
                // The int casts drop fractions, so 750.9 of 1000 reads "750/1000"; the label is
                // written even when max is 0, although the bar is not.
                m_uiLabelCarHpValue.text = ((int)value).ToString() + "/" + ((int)valueMax).ToString();
            }
        }

        /// <summary>
        /// Vehicle MP has a fill bar only and no text label; it uses the same current-over-max rule
        /// and the same zero-max guard as HP.
        /// </summary>
        public void OnCarMpChange()
        {
            CCarSprite carSprite = m_uiMainWndLogic.CarSprite as CCarSprite;

            if (carSprite == null)
            {
                return;
            }

            float value = carSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.CurrMP];
            float valueMax = carSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.MaxMP];
            if (m_uiSpriteMpValue != null && valueMax > 0)
            {
                float percent = value / valueMax;
                m_uiSpriteMpValue.fillAmount = percent;
            }
        }
    }
}

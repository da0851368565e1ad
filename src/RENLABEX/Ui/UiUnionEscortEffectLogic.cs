/*
 * Logic for a pop-up escort effect window tied to one effect type. OpenEffect stores the type,
 * which the view reads through EffectType, and then opens. If the window is already showing, Open
 * closes it first, so a new effect restarts the window instead of being dropped.
 */
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionEscortEffectLogic : BomberUiLogicBase
    {
        public const string const_strEscortEffectPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_EscortWindow/UI_Union_EscortEffectWindow.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private EscortEffectType m_eEffectType;
        public EscortEffectType EffectType
        {
            get 
            {
                return m_eEffectType;
            }
        }

        public UiUnionEscortEffectLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// The type is stored before Open runs, so the window opens with the new value rather than
        /// the previous one.
        /// </summary>
        public void OpenEffect(EscortEffectType effectType)
        {
            m_eEffectType = effectType;
            Open();
        }

        public override void Open()
        {
            if (IsShowing)
            {
                // Closing before reopening lets the same window show a fresh effect each time.
                Close();
            }

            AddNeedResources(const_strEscortEffectPanel, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}

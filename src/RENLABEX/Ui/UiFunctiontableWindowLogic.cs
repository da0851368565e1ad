/*
 * A toggle for the main-UI function menu, built on the play module passed to the constructor. When
 * the menu is closed, Open loads the menu prefab and shows the window. It then asks the skill bar,
 * the special item bar and the main window to hide their parts, sets the main window's menu flag
 * and signals EventWndInteractive with false. When the menu is open, Open sends the opposite
 * signals and then closes. OpenFunction starts a chosen menu function through the module and then
 * calls Open, so the menu shuts behind it.
 */
using RENLABEX.Game.Manager;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiFunctiontableWindowLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Registered as a needed resource on every open, before base.Open runs.
        /// </summary>
        private const string strMenuPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_mainwindow/ui_main_FunctiontableWindow.prefab";

        /// <summary>
        /// Every bar and window this class touches is reached through this module. It is never
        /// null-checked, so a null module fails on the first Open.
        /// </summary>
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiFunctiontableWindowLogic(RENLABEX.Game.CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        //用于交互的bool使用
        public DelegateWndInteractive EventWndInteractive;
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// This works as a toggle. The first call opens the menu and hides the skill bar, the
        /// special item bar and the tips buttons. A call while showing restores them and closes. In
        /// a parkour map neither happens.
        /// </summary>
        public override void Open()
        {
            //跑酷地图中禁止打开功能菜单
            if (MoudlePlay.LogicParkour.BIsInParkourMap)
                return;

            // IsShowing alone decides which way the toggle goes, so the hide and restore branches
            // must stay mirror images.
            if (!IsShowing)
            {
                AddNeedResources(strMenuPath, TUiResourceType.EUi);
                base.Open();

                // The skill bar gets the enFunctiontableWindowLogic value with false here and with
                // true in the restore branch. A bar that is not showing gets no call.
                if (m_iMoudlePlay.UIMainSkill.IsShowing && m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
                {
                    m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enFunctiontableWindowLogic, false);
                }

                if (m_iMoudlePlay.UISpecialItem.IsShowing && m_iMoudlePlay.UISpecialItem.EventHide != null)
                {
                    m_iMoudlePlay.UISpecialItem.EventHide(false);
                }

                // uiMenuFunctionShowState is updated only when a tips-button handler is attached.
                // Without one, the flag keeps its old value.
                if (m_iMoudlePlay.UIMainWnd.EventHideTipsbutton != null)
                {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbutton(false, false);
                    m_iMoudlePlay.UIMainWnd.uiMenuFunctionShowState = true;
                }

                // Subscribers get false while the menu is open and true when it closes.
                if (EventWndInteractive != null)
                {
                    EventWndInteractive(false);
                }
            }
            else
            {
                // Each bar's IsShowing is checked again at close time. A bar that is not showing
                // then gets no restore call.
                if (m_iMoudlePlay.UIMainSkill.IsShowing && m_iMoudlePlay.UIMainSkill.EvtShowOrHide != null)
                {
                    m_iMoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.enFunctiontableWindowLogic, true);
                }

                if (m_iMoudlePlay.UISpecialItem.IsShowing && m_iMoudlePlay.UISpecialItem.EventHide != null)
                {
                    m_iMoudlePlay.UISpecialItem.EventHide(true);
                }

                if (m_iMoudlePlay.UIMainWnd.EventHideTipsbutton != null)
                {
                    m_iMoudlePlay.UIMainWnd.EventHideTipsbutton(true, false);
                    m_iMoudlePlay.UIMainWnd.uiMenuFunctionShowState = false;
                }

                if (EventWndInteractive != null)
                {
                    EventWndInteractive(true);
                }

                // Close comes after every restore signal, so the bars are back before the window
                // goes away.
                Close();
            }
        }

        /// <summary>
        /// This adds nothing to base.Close. Bars are restored only by the second Open, not by a
        /// direct Close.
        /// </summary>
        public override void Close()
        {
            base.Close();
        }

        //功能跳转相关逻辑处理
        public void OpenFunction(MeunButtonData m_mainFuncinfo)
        {

            if (m_mainFuncinfo != null)
            {         
                // Strengthen entries open only if VerifyOpen passes. All other entries open
                // directly. Null data is ignored. An opened function closes the menu as its second
                // Open does, which shows the bars the menu hid again.
                if(m_mainFuncinfo.go_serial.eToUiType==E_UIForType.UI_Strengthen)
                {                   
                     // If VerifyOpen fails, nothing opens and the menu stays up.
                     if(MoudlePlay.EquipStrengthenLogic.VerifyOpen())
                     {
                         MoudlePlay.OpenFunction(m_mainFuncinfo.iId);
                         Open();
                     }
                }
                else
                {           
                     MoudlePlay.OpenFunction(m_mainFuncinfo.iId);                              
                     Open();
                }        
            }
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FunctionList;
        }

        /// <summary>
        /// The bool is false when the menu opens and true when it closes.
        /// </summary>
        public delegate void DelegateWndInteractive(bool key);
    }
}

/*
 * Window logic for an active guild teaching session. Open(isTeacher, time, otherRoleId, firstOpen)
 * stores the session values that the view reads through its properties. The parameterless Open
 * then closes the window if it is showing, queues the start-window prefab and shows it at the main
 * UI level.
 */
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiUnionTeachingLogic : UiFrameViewLogic
    {
        /// <summary>
        /// Holds the time exactly as passed to Open; this class never counts it down.
        /// </summary>
        private float m_iSurplusTime;
        private bool m_bIsTeacher;
        private int m_iNeedChatBubbleSpriteId;
        private const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_StartWindow.prefab";
        private bool m_bFirstOpen = false;

        public override void Close()
        {
            base.Close();
        }

        public void Open(bool _isTeacher, float _time, int _therRoleId, bool _firstOpen = false)
        {
            this.m_bIsTeacher = _isTeacher;
            this.m_iSurplusTime = _time;
            this.m_bFirstOpen = _firstOpen;
            // When _isTeacher is true, the player's own role id is used; otherwise _therRoleId is
            // used. For example, Open(false, 60f, 1002) sets 1002.
            this.m_iNeedChatBubbleSpriteId = _isTeacher ? this.MoudlePlay.RoleInfo.RoleId : _therRoleId;
            this.Open();
        }

        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildTeachWindow/ui_GuildTeach_StartWindow.prefab", TUiResourceType.EUi, false);
            base.Open();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        /// <summary>
        /// Read from the CGameMaster singleton on each access. Open(...) reads RoleInfo through it
        /// when _isTeacher is true, so it must be set by then.
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return CGameMaster.Instance.MoudlePlay;
            }
        }

        public float SurplusTime
        {
            get
            {
                return this.m_iSurplusTime;
            }
        }

        public bool IsTeacher
        {
            get
            {
                return this.m_bIsTeacher;
            }
        }

        public int NeedChatBubbleSpriteId
        {
            get
            {
                return this.m_iNeedChatBubbleSpriteId;
            }
        }

        public bool FirstOpen
        {
            get
            {
                return this.m_bFirstOpen;
            }
        }
    }
}

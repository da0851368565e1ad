/*
 * Backs a reusable open-activity window with a title, a background ID and two callbacks. The
 * overload of Open stores these values and then calls the plain Open, which queues the prefab and
 * shows the window. When its buttons are pressed, the view calls OpenParty and OpenDetial, which
 * invoke the stored callbacks.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionPartyOpenLogic : BomberUiLogicBase
    {
        public delegate void DelegateUnionActivity();
        /// <summary>
        /// Both callbacks, the title and the background ID stay until the next call of the
        /// overload. Calling the plain Open reuses the values from the last opening.
        /// </summary>
        public DelegateUnionActivity m_EventOpen;
        public DelegateUnionActivity m_EventDetial;
        public int m_nBGID;
        public string m_strTitle = "";
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GuildPartyWindow/ui_GuildParty_OpenWindow.prefab";

        CMoudlePlay m_iMoudlePlay;

        #region IUiLogic接口实现
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiUnionPartyOpenLogic()
        {
            m_iMoudlePlay = CGameMaster.Instance.MoudlePlay;
        }

        public override void Open()
        {
            this.AddNeedResources(UiUnionPartyOpenLogic.const_strDesignerPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// BGID defaults to 0 when the caller gives no background.
        /// </summary>
        public void Open(DelegateUnionActivity EvetOpen, DelegateUnionActivity EvetDetial, string Title, int BGID = 0)
        {
            m_EventOpen = EvetOpen;
            m_EventDetial = EvetDetial;
            m_strTitle = Title;
            m_nBGID = BGID;
            this.Open();
        }

        public override void Close()
        {

            base.Close();
        }
        #endregion

        /// <summary>
        /// Does nothing when no callback was supplied and does not close the window itself. Closing
        /// is left to the callback.
        /// </summary>
        public void OpenParty()
        {
            if (m_EventOpen != null)
            {
                m_EventOpen();
            }
        }

        public void OpenDetial()
        {
            if (m_EventDetial != null)
            {
                m_EventDetial();
            }
        }
    }
}

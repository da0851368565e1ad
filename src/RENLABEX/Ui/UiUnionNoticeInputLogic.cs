/*
 * Lets the player edit the union notice and submit it to the server. OnUnionNoticeSureBtn stores
 * the text and calls OnChangeUnionNoticeToServer, which sends it only when it differs from the
 * current notice. When LogicUnion raises EventRefreshUnionNotice, the new text is passed to
 * EventChangeUnionNotice and the window closes. Close unsubscribes and clears
 * EventChangeUnionNotice, so listeners must attach again for each opening.
 */
namespace RENLABEX.Ui
{
    using Game;

    public class UiUnionNoticeInputLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Holds the last confirmed input; Close does not reset it, so it keeps the previous value
        /// until the next confirm.
        /// </summary>
        string strUnionNotice;

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        private const string const_strUnionNoticeWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_UnionAlterNoticeWindow.prefab";
        
        public UiUnionNoticeInputLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public delegate void DelegateChangeUnionNotice(string strInputValue);
        public DelegateChangeUnionNotice EventChangeUnionNotice;


        public override void Open()
        {
            // Returning while showing stops OnFreshUnionNotice from being added twice.
            if (this.IsShowing)
            {
                return;                
            }

            AddNeedResources(const_strUnionNoticeWindowPath, TUiResourceType.EUi,false);
            m_iMoudlePlay.LogicUnion.EventRefreshUnionNotice += OnFreshUnionNotice;
            base.Open();
        }

        /// <summary>
        /// 玩家点确认
        /// </summary>
        public void OnUnionNoticeSureBtn(string strInputValue)
        {
            strUnionNotice = strInputValue;

            OnChangeUnionNoticeToServer();
        }

        private void OnFreshUnionNotice(string strInputValue)
        {
            if (EventChangeUnionNotice != null)
            {
                EventChangeUnionNotice(strInputValue);
            }

            Close();
        }

        /// <summary>
        /// 发送协议给服务器，请求修改联盟公告
        /// </summary>
        public void OnChangeUnionNoticeToServer()
        {
            // Null input sends nothing. Text equal by value to playerUnionInfo.UnionNotice shows
            // notice 90090620 instead of sending.
            if(strUnionNotice != null)
            {
                if(strUnionNotice != m_iMoudlePlay.LogicUnion.playerUnionInfo.UnionNotice)
                {
                    m_iMoudlePlay.LogicUnion.SendChangeUnionNoticeMsg(strUnionNotice);
                }
                else
                {
                    m_iMoudlePlay.ShowNotice(90090620, 0);
                }
            }  
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventRefreshUnionNotice -= OnFreshUnionNotice;
            EventChangeUnionNotice = null;
            base.Close();
        }
    }
}

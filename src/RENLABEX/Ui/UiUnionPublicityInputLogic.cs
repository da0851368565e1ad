/*
 * Lets the player post a union publicity message and reports the remaining cooldown.
 * SendUnionPublicity builds the message through SocialLogic.GetUnionPublicityInfo and sends it
 * through LogicUnion. The window stays open until EventUnionPublicityResultMsg fires; that closes
 * it, and Close removes the handler. Open is guarded by IsShowing, so the handler is added only
 * once per showing.
 */
namespace RENLABEX.Ui
{
    using Game;

    public class UiUnionPublicityInputLogic : BomberUiLogicBase
    {

        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }


        private const string const_strUnionPublicityWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionWindow/ui_Union_PropagateWindow.prefab";

        public delegate void DelegateChangeUnionPublicity(string strInputValue);
        public DelegateChangeUnionPublicity EventChangeUnionNotice;

        public UiUnionPublicityInputLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            if (this.IsShowing)
            {
                return;
            }

            AddNeedResources(const_strUnionPublicityWindowPath, TUiResourceType.EUi, false);
            m_iMoudlePlay.LogicUnion.EventUnionPublicityResultMsg += OnPublicityResultSuccess;
            base.Open();
        }

       
        private void OnPublicityResultSuccess()
        {
            Close();
        }

        /// <summary>
        /// 发送协议给服务器，请求发布联盟宣传
        /// </summary>
        public void SendUnionPublicity(string content)
        {
            m_iMoudlePlay.LogicUnion.SendUnionPublicityMsg(m_iMoudlePlay.SocialLogic.GetUnionPublicityInfo(content));
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.EventUnionPublicityResultMsg -= OnPublicityResultSuccess;
            base.Close();
        }
        
	    public long GetCDTime()
        {
            int time = m_iMoudlePlay.LogicUnion.UnionPublicityCDTime;
            long curtime = m_iMoudlePlay.Master.CurServerTime;
            // Cooldown end minus current server time, in the unit both values share: an end of
            // 1000 and a time of 940 give 60. The result is zero or negative once the cooldown has
            // passed.
            return time - curtime;
        }
    }
}

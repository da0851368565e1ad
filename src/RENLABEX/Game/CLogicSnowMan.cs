/*
 * Tracks the player's stage and progress in the light temple and sends the submit and status
 * requests for it. Status replies are stored in a lazily created CSnowMan, and listeners are told
 * through EventSnowStatusUpdate. ReqSnowCurStatus2708 sets a flag so that the next status reply
 * also reopens the main window. Submit results go straight to EventSubmitSnowResult. Release
 * unregisters the handlers and drops the stored state, and a reconnect closes both windows.
 */
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
namespace RENLABEX.Game
{
    /// <summary>
    /// 光照神殿
    /// </summary>
    public class CLogicSnowMan : CLogicBase
    {
        #region 事件
        /// <summary>
        /// 光照提交结果
        /// </summary>
        /// <param name="resultCode">1:该光照已提交1次； 2:该光照提交次数为0, 不能提交; 3:position error or other</param>
        public delegate void DelegateSubmitSnowResult(int resultCode);
        
        /// <summary>
        /// 雪人状态变化
        /// </summary>
        public delegate void DelegateSnowStatusUpdate();
        #endregion

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// 光照神殿
        /// </summary>
        public class CSnowMan
        {
            //当前阶段
            private int curStage = 0;
            /// <summary>
            /// Only SetData writes the stage and progress, from the status reply. Until then they
            /// read 0.
            /// </summary>
            public int CurStage { get { return curStage; } }
            //当前阶段进度
            private float curValue = 0;
            public float CurValue { get { return curValue; } }

            public void SetData(int _stage, float _value) 
            {
                curStage = _stage;
                curValue = _value;
            }
        }

        private CSnowMan mCSnowMan;

        /// <summary>
        /// The outcome arrives later as a result code through EventSubmitSnowResult.
        /// </summary>
        public void ReqSumbitSnowMsg2706(ESnowType eSnowType, int num)
        {
            CSubmitSnowMsg2706 reqMsg = new CSubmitSnowMsg2706();
            reqMsg.snowType = (int)eSnowType;
            reqMsg.num = num;
            ATPackage.Instance.SendToServer(reqMsg, MoudlePlay.Master.NetGame);
        }

        public void ReqSnowCurStatus2708()
        {
            CRequestSnowmanMsg2708 reqMsg = new CRequestSnowmanMsg2708();
            ATPackage.Instance.SendToServer(reqMsg, MoudlePlay.Master.NetGame);

            // The flag is set after sending, so the next status reply opens the main window.
            // Status replies that arrive without this request only update the data and raise the
            // event.
            bOpenUi = true;
        }

        #region Property
        /// <summary>
        /// 常规模块 光照神殿
        /// </summary>
        public CSnowMan CurSnowMan
        {
            get
            {
                if (mCSnowMan == null)
                {
                    mCSnowMan = new CSnowMan();
                }
                return mCSnowMan;
            }
        }

        /// <summary>
        /// 获得光照神殿最大阶段
        /// </summary>
        public int MaxStage
        {
            // The max stage is the number of entries in the configured stage experience array.
            get { return ExchangeActiveDayData.Get().arrStageExp.Length; }
        }
        #endregion
        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public CLogicSnowMan(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public DelegateSubmitSnowResult EventSubmitSnowResult;
        public DelegateSnowStatusUpdate EventSnowStatusUpdate;

        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<SSubmitSnowResultMsg2707>((int)ProtocolId.Server.SSubmitSnowResultMsg2707, HandleSubmitSnowManResultMsg2707);
            ATPackage.Instance.RegistResponseCallback<SResponseSnowmanMsg2709>((int)ProtocolId.Server.SResponseSnowmanMsg2709, HandleSResponseSnowManMsg2709);
            base.Create();
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SSubmitSnowResultMsg2707>((int)ProtocolId.Server.SSubmitSnowResultMsg2707, HandleSubmitSnowManResultMsg2707);
            ATPackage.Instance.UnregistResponseCallBack<SResponseSnowmanMsg2709>((int)ProtocolId.Server.SResponseSnowmanMsg2709, HandleSResponseSnowManMsg2709);

            // Dropping the state makes the next CurSnowMan read start again at stage 0 and
            // progress 0.
            mCSnowMan = null;
            bOpenUi = false;

            base.Release();
        }

        public override void ReconnectSuccess()
        {
            // Windows opened before the reconnect are closed, since they showed data from before
            // it.
            if (CUiSnowMainLogic.IsShowing)
            {
                CUiSnowMainLogic.Close();
            }
            if (CUiSnowManQuickItemUseMoreLogic.IsShowing)
            {
                CUiSnowManQuickItemUseMoreLogic.Close();
            }
            base.ReconnectSuccess();
        }

        private UiSnowManMainLogic m_UiSnowManMainLogic;
        public UiSnowManMainLogic CUiSnowMainLogic
        {
            get
            {
                if (m_UiSnowManMainLogic == null)
                {
                    m_UiSnowManMainLogic = new UiSnowManMainLogic(MoudlePlay);
                }
                return m_UiSnowManMainLogic;
            }
        }

        private UiSnowManQuickItemUseMoreLogic m_UiSnowManQuickItemUseMoreLogic;
        public UiSnowManQuickItemUseMoreLogic CUiSnowManQuickItemUseMoreLogic
        {
            get
            {
                if (m_UiSnowManQuickItemUseMoreLogic == null)
                {
                    m_UiSnowManQuickItemUseMoreLogic = new UiSnowManQuickItemUseMoreLogic(MoudlePlay);
                }
                return m_UiSnowManQuickItemUseMoreLogic;
            }
        }

        private bool bOpenUi = false;

        #region HandleServer2Client
        void HandleSubmitSnowManResultMsg2707(SSubmitSnowResultMsg2707 msg)
        {
            if (EventSubmitSnowResult != null) 
            {
                EventSubmitSnowResult.Invoke(msg.resultCode);
            }
        }

        void HandleSResponseSnowManMsg2709(SResponseSnowmanMsg2709 msg)
        {
            // The data is stored before the event fires, so listeners read the new values.
            CurSnowMan.SetData(msg.currStage, msg.currPercent);

            if (EventSnowStatusUpdate != null)
            {
                EventSnowStatusUpdate.Invoke();
            }

            if (bOpenUi)
            {
                // Closing first makes Open rebuild the window with the new data. Clearing the flag
                // limits this to one reply per request.
                if (CUiSnowMainLogic.IsShowing)
                {
                    CUiSnowMainLogic.Close();
                }
                CUiSnowMainLogic.Open();

                bOpenUi = false;
            }
        }
        #endregion

        /// <summary>
        /// 返回提交雪人需求道具Id
        /// </summary>
        /// <param name="snowType"></param>
        public int NeedItemIDByESnowType(ESnowType snowType)
        {
            int NeedItemId = 0;
            // The snow type is a 1-based index into the exchange list. With 3 entries, type 3
            // reads index 2, and type 4 returns 0.
            if (ExchangeActiveDayData.Get().ltExchangeItem != null && ExchangeActiveDayData.Get().ltExchangeItem.Count >= (int)snowType)
            {
                int index = (int)snowType - 1;
                NeedItemId = ExchangeActiveDayData.Get().ltExchangeItem[index].nID;
            }
            return NeedItemId;
        }

        /// <summary>
        /// 返回是否足够提交
        /// </summary>
        /// <param name="needItemId"></param>
        public bool HasEnoughNeedItem(int needItemId)
        {
            // An id of 0 or below returns false with no notice. A held count of 0 shows a notice
            // and returns false.
            if (needItemId>0)
            {
                int num = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(needItemId);

                //获得提交道具个数为0,提示
                if (num == 0)
                {
                    MoudlePlay.ShowNotice(90178088, 0);
                }
                return num>0;
            }
            return false;
        }

        /// <summary>
        /// 打开光照道具快速使用
        /// </summary>
        /// <param name="snowType"></param>
        /// <param name="itemId"></param>
        public void OpenQuickItemLogic(ESnowType snowType,int itemId)
        {
            // The quick-use window opens only when at least one of the item is held. Otherwise
            // HasEnoughNeedItem has already shown its notice for an empty bag.
            if(HasEnoughNeedItem(itemId))
            {
                CUiSnowManQuickItemUseMoreLogic.Open(snowType);
            }
        }
    }
}

/*
 * Shows a new-style trial's stars, a countdown to the next star level, the current target index
 * and a remaining-time bar, all driven by NewTrialLogic events. The star and time handlers store
 * the times from their message and start a looping 0.2 second TimeCallBack. That callback
 * recomputes the value from the server time and stops itself once no time is left. The two timers
 * use separate key objects, so each can be restarted without cancelling the other. Release
 * unsubscribes all three handlers and stops both timers.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiTrialPetOrMountsPanel : UiMainWndLeftSubPanel
    {
        [UnityEngine.SerializeField, UnityEngine.Tooltip("当前进度条")]
        private UIProgressBar levelProgress;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("下一星级评价")]
        private UILabel nextStartLvLabel;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("通关目标")]
        private UILabel passTargetLabe;
        [UnityEngine.SerializeField, UnityEngine.Tooltip("机关星级")]
        private List<UnityEngine.GameObject> ltStartList;

        private int nCDTime = 0;
        /// <summary>
        /// Deadline from the star message. It is divided by 1000 before being compared with
        /// CurServerTime.
        /// </summary>
        private long lCurrTime = 0;
        /// <summary>
        /// Star level shown beside the countdown, kept so each tick can rebuild the same text.
        /// </summary>
        private int nNextStart = 0;

        /// <summary>
        /// Full length of the timed span, sumTime minus startTime, used as the bar's denominator.
        /// </summary>
        private long lTrialStarTime = 0;
        private long lTrialSumCDTime = 0;

        object updateCurrTimeObj = new object();
        object updateSumTimeObj = new object();

        public override void Init()
        {
            base.Init();

            // Removing before adding keeps one subscription per handler even if Init runs again.
            // Removing an absent handler is a no-op in C#.
            m_logic.MoudlePlay.NewTrialLogic.EventUpdateNewTrial -= this.HandleUpdateNewTranscriptMsg;
            m_logic.MoudlePlay.NewTrialLogic.EventTrailSumTime -= this.HandleSendNewTranscriptSumTimeMsg;
            m_logic.MoudlePlay.NewTrialLogic.EventTrialIndex -= this.HandleSUpdateNewTranscriptIndex;

            m_logic.MoudlePlay.NewTrialLogic.EventUpdateNewTrial += this.HandleUpdateNewTranscriptMsg;
            m_logic.MoudlePlay.NewTrialLogic.EventTrailSumTime += this.HandleSendNewTranscriptSumTimeMsg;
            m_logic.MoudlePlay.NewTrialLogic.EventTrialIndex += this.HandleSUpdateNewTranscriptIndex;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        public override void Release()
        {
			m_logic.MoudlePlay.NewTrialLogic.EventUpdateNewTrial -= this.HandleUpdateNewTranscriptMsg;
			m_logic.MoudlePlay.NewTrialLogic.EventTrailSumTime -= this.HandleSendNewTranscriptSumTimeMsg;
			m_logic.MoudlePlay.NewTrialLogic.EventTrialIndex -= this.HandleSUpdateNewTranscriptIndex;

            TimeCallBack.StopAllSelf(updateCurrTimeObj);
            TimeCallBack.StopAllSelf(updateSumTimeObj);

            base.Release();
        }

        private void HandleUpdateNewTranscriptMsg(SUpdateNewTranscriptMsg2341 msg)
        {
            if (null != msg)
            {
                if (null != ltStartList)
                {
                    for (int i = 0; i < ltStartList.Count; i++)
                    {
                        // The first currStar star objects are switched on and the rest off. With
                        // currStar 2 and three objects, two are shown.
                        if (i < msg.currStar)
                        {
                            CTools.SetActive(ltStartList[i], true);
                        }
                        else
                        {
                            CTools.SetActive(ltStartList[i], false);
                        }
                    }
                }

                if ((null != nextStartLvLabel))
                {
                    int nLevel = 0; 
                    // The next level is currStar minus 1, floored at 0: currStar 3 gives 2, and
                    // currStar 1 or 0 gives 0.
                    if (msg.currStar - 1 <= 0)
                    {
                        nLevel = 0;
                    }
                    else
                    {
                        nLevel = msg.currStar - 1; 
                    }

                    // Stored only inside the nextStartLvLabel check, so without that label the
                    // times are not kept and the timer is not started.
                    this.lCurrTime = msg.lastTime;
                    this.nNextStart = nLevel;

                    // Integer division first: a lastTime of 125500 gives 125, and with a server
                    // time of 120 the label shows 5.
                    int nTime = (int)(msg.lastTime / 1000 - CGameMaster.Instance.CurServerTime);
                    if (null != nextStartLvLabel)
                    {
                        nextStartLvLabel.text = CTools.GetTextByStrID(90174828, nTime, nLevel);
                    }
                    TimeCallBack.StopAllSelf(updateCurrTimeObj);
                    // The loop style repeats the callback until RefreshInstanceCDInfo stops it at
                    // zero or Release stops it.
                    TimeCallBack.BeginForNormalCallBack(updateCurrTimeObj, 0.2f, new TimeCallBack.DelegateNormalCallBack(RefreshInstanceCDInfo), TimeCallBack.E_Style.Loop);

                }
            }
        }

        private void RefreshInstanceCDInfo(object iTarget)
        {
            int nTime = (int)(this.lCurrTime / 1000 - CGameMaster.Instance.CurServerTime);
            if (null != nextStartLvLabel)
            {
                nextStartLvLabel.text = CTools.GetTextByStrID(90174828, nTime, this.nNextStart);
            }
            // The label is written before this check, so the final tick can show 0 or a negative
            // number.
            if (nTime <= 0)
            {
                TimeCallBack.StopAllSelf(updateCurrTimeObj);
            }
        }

        private void HandleSUpdateNewTranscriptIndex(SUpdateNewTranscriptIndexMsg2344 msg)
        {
            if (null != msg)
            {
                if (passTargetLabe != null)
                {
                    passTargetLabe.text = CTools.GetTextByStrID(90174829, msg.currIndex, msg.sumIndex);
                }
            }
        }

        /// <summary>
        /// A null msg keeps the previously stored times, but the bar is still redrawn and the timer
        /// restarted.
        /// </summary>
        private void HandleSendNewTranscriptSumTimeMsg(SSendNewTranscriptSumTimeMsg2345 msg)
        {
            if (null != msg)
            {
                this.lTrialSumCDTime = msg.sumTime;
                this.lTrialStarTime = msg.sumTime - msg.startTime;
            }

            if (null != levelProgress)
            {
                // The bar shows the remaining seconds over the span's seconds. With sumTime 200000
                // and startTime 140000, the span is 60 seconds, and at server time 170 the
                // remainder is 30, so the value is 0.5.
                int sumTime = (int)(lTrialSumCDTime / 1000 - CGameMaster.Instance.CurServerTime);
                float nCurrTime = (float)sumTime / (float)(lTrialStarTime / 1000);
                levelProgress.value = nCurrTime;
            }

            TimeCallBack.StopAllSelf(updateSumTimeObj);
            TimeCallBack.BeginForNormalCallBack(updateSumTimeObj, 0.2f, new TimeCallBack.DelegateNormalCallBack(RefreshInstanceSumCDInfo), TimeCallBack.E_Style.Loop);
        }

        private void RefreshInstanceSumCDInfo(object obj)
        {
            int sumTime = (int)(lTrialSumCDTime / 1000 - CGameMaster.Instance.CurServerTime);
            if (null != levelProgress)
            {
                float nCurrTime = (float)sumTime / (float)(lTrialStarTime / 1000);
                levelProgress.value = nCurrTime;
            }

            // Stops once the remainder reaches zero or below, after writing the last bar value.
            if (sumTime <= 0)
            {
                TimeCallBack.StopAllSelf(updateSumTimeObj);
            }
        }
    }
}

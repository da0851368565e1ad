/*
 * Shows a union collect tip: the gathered count and, when visiting another union, a countdown to
 * VisitEndTime. Init adds RefreshGatherNum to EventRefreshGatherResultMsg so that pushed counts
 * update the label. Release removes that handler and stops this object's timers. ShowFinished
 * picks the layout and starts a one-second looping timer, which RefreshVisitTime uses to redraw
 * the countdown until it reaches zero.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;

    public class UiUnionCollecttipsWindowDesigner : NGUIDesignerBase
    {

        [SerializeField, Tooltip("collect父节点")]
        GameObject m_objCollect;
        [SerializeField, Tooltip("countdown节点")]
        GameObject m_objCountdown;
        [SerializeField, Tooltip("collectNum")]
        UILabel m_labelCollectNum;
        [SerializeField, Tooltip("倒计时")]
        UILabel m_LabelCountDownTime;
        [SerializeField, Tooltip("背景图片")]
        UISprite m_SpriteBg;
        UiUnionCollecttipsWindowLogic m_iUiLogic;

        public override void Init()
        {
            m_iUiLogic = (UiUnionCollecttipsWindowLogic)UiLogic;
            var logicUnion = m_iUiLogic.MoudlePlay.LogicUnion;
            // Delegate.Combine on the field keeps any handlers already attached. Release can
            // remove this one because delegates built from the same method and target compare
            // equal.
            logicUnion.EventRefreshGatherResultMsg = (Game.CLogicUnion.DelegateRefreshUnionGatherResultMsg)Delegate.Combine(logicUnion.EventRefreshGatherResultMsg, new Game.CLogicUnion.DelegateRefreshUnionGatherResultMsg(RefreshGatherNum));
            base.Init();
        }

        void RefreshGatherNum(int num)
        {
            if (m_labelCollectNum != null)
            {
                m_labelCollectNum.text = num.ToString();
            }
        }

        public override void Release()
        {
            var logicUnion = m_iUiLogic.MoudlePlay.LogicUnion;
            logicUnion.EventRefreshGatherResultMsg = (Game.CLogicUnion.DelegateRefreshUnionGatherResultMsg)Delegate.Remove(logicUnion.EventRefreshGatherResultMsg, new Game.CLogicUnion.DelegateRefreshUnionGatherResultMsg(RefreshGatherNum));
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        public override void ShowFinished()
        {
            if (m_SpriteBg != null)
            {
                m_SpriteBg.height = 72;
            }
            m_objCountdown.SetActive(true);
            // When the player's own union is the one visited, the countdown is hidden and the
            // background shrinks to 44 high. Otherwise the window keeps the 72-high layout with
            // the timer.
            if (m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionId == m_iUiLogic.MoudlePlay.LogicUnion.VisitUnionId)
            {
                m_objCountdown.SetActive(false);
                if (m_SpriteBg != null)
                {
                    m_SpriteBg.height = 44;
                }
            }
            else
            {
                if (null != m_LabelCountDownTime)
                {
                    m_LabelCountDownTime.text = CTools.Get00_00TimeFormat(m_iUiLogic.MoudlePlay.LogicUnion.VisitEndTime);
                }
                // Stopping first means a repeated ShowFinished does not leave two loops both
                // updating the label.
                TimeCallBack.StopAllSelf(this);
                TimeCallBack.BeginForNormalCallBack(this, 1f, new TimeCallBack.DelegateNormalCallBack(RefreshVisitTime), TimeCallBack.E_Style.Loop);
            }

            if (m_labelCollectNum != null)
            {
                // The first count comes from VisitGatherNum; later values arrive through
                // RefreshGatherNum.
                m_labelCollectNum.text = m_iUiLogic.MoudlePlay.LogicUnion.VisitGatherNum.ToString();
            }
            base.ShowFinished();
        }

        void RefreshVisitTime(object iTarget)
        {
            // Once VisitEndTime is no longer positive, the label shows "0" and the loop stops
            // itself.
            if (m_iUiLogic.MoudlePlay.LogicUnion.VisitEndTime > 0)
            {
                if (null != m_LabelCountDownTime)
                {
                    m_LabelCountDownTime.text = CTools.Get00_00TimeFormat(m_iUiLogic.MoudlePlay.LogicUnion.VisitEndTime);
                }
            }
            else
            {
                if (null != m_LabelCountDownTime)
                {
                    m_LabelCountDownTime.text = "0";
                }
                TimeCallBack.StopAllSelf(this);
            }
        }
    }
}

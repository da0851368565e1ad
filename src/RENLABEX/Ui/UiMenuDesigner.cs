#if NGUI
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMenuDesigner:NGUIDesignerBase
    {
        [SerializeField]
        private GameObject m_aCloseObj;
        [SerializeField]
        private TweenPosition m_aDownTweenPos;
        [SerializeField]
        public List<UiMenuButtonPanel> m_lMenuButtonPanelList;
        //-------------------------------
        private UiMenuLogic m_iUiLogic;
        private bool m_bIsShow;


        public override void Init()
        {
            this.m_iUiLogic = (UiMenuLogic)this.UiLogic;
            if (null != this.m_aCloseObj)
            {
                UIEventListener.Get(this.m_aCloseObj).onClick += this.CloseMe;
            }
            this.m_iUiLogic.EventHideMenuWnd += this.HideTweenWnd;
            base.Init();
        }

        public override void Release()
        {
            base.Release();
            if (null != this.m_aCloseObj)
            {
                UIEventListener.Get(this.m_aCloseObj).onClick -= this.CloseMe;
            }
            this.m_bIsShow = false;
            this.m_iUiLogic.EventHideMenuWnd -= this.HideTweenWnd;
            for (int i=0; i<m_lMenuButtonPanelList.Count; i++ )
            {
                UiMenuButtonPanel mb = this.m_lMenuButtonPanelList[i];
                if(null == mb)
                {
                    continue;
                }
                mb.Release ();
            }
        }
        
        public override void ShowFinished()
        {
            if (this.m_bIsShow)
            {
                return;
            }
            for(int i=0; i<m_lMenuButtonPanelList.Count; i++)
            {
                UiMenuButtonPanel mb = this.m_lMenuButtonPanelList[i];
                if(null == mb)
                {
                    continue;
                }
                Game.CMainFuncinfo mainFuncinfo = this.GetMainFuncinfo(mb.m_aMenuButtonId);
                if(null == mainFuncinfo)
                {
                    continue;
                }
                mb.Init (this.m_iUiLogic, mainFuncinfo);
                mb.ShowMenuButton (true);
            }
            this.delegateTweenFinish = null;
            if(null != this.m_aDownTweenPos)
            {
                m_aDownTweenPos.onFinished.Clear ();
            }
            this.m_bIsShow = true;
            if (null != this.m_aDownTweenPos)
            {
                this.m_aDownTweenPos.PlayForward ();
            }
        }

        private Game.CMainFuncinfo GetMainFuncinfo(int menuBtnId)
        {
            if (null == this.m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList ||0 == this.m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList.Count)
            {
                return null;
            }
            for (int i=0; i<this.m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
            {
                Game.CMainFuncinfo mainFuncinfo = this.m_iUiLogic.MoudlePlay.LogicUi.MainFunctionIdList[i];
                if (null == mainFuncinfo)
                {
                    continue;
                }
                if (mainFuncinfo.MainFuncId == menuBtnId)
                {
                    return mainFuncinfo;
                }
            }
            return null;
        }

        private event EventDelegate.Callback delegateTweenFinish;
        private void tweenFinishDelegate()
        {
            this.delegateTweenFinish = null;
            this.m_aDownTweenPos.onFinished.Clear ();
            this.m_iUiLogic.Close ();
        }

        private void HideTweenWnd()
        {
            if (!this.m_bIsShow)
            {
                return;
            }
            for (int i = 0; i < m_lMenuButtonPanelList.Count; i++)
            {
                UiMenuButtonPanel mb = this.m_lMenuButtonPanelList[i];
                if (null == mb)
                {
                    continue;
                }
                mb.ShowMenuButton(false);
            }
            this.delegateTweenFinish += this.tweenFinishDelegate;
            this.m_aDownTweenPos.SetOnFinished(this.delegateTweenFinish);
            this.m_bIsShow = false;
            if (null != this.m_aDownTweenPos)
            {
                this.m_aDownTweenPos.PlayReverse();
            }
        }

        private void CloseMe(GameObject go)
        {
            this.HideTweenWnd();
        }
    }
}
#endif

#if NGUI

using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMenuButtonPanel:NGUIPanelBase
    {
        [SerializeField]
        public int m_aMenuButtonId;
        [SerializeField]
        private RenlabexUISprite m_sprButtonIcon;
        [SerializeField]
        private List<RenlabexUISprite> m_sprButtonBgList;
        [SerializeField]
        private RenlabexUISprite m_lButtonName;
        [SerializeField]
        private UILabel m_lButtonNameLabel;
        [SerializeField]
        private GameObject m_lClickObj;
        [SerializeField]
        private GameObject m_objTip;
        [SerializeField]
        private TweenPosition m_aTweenPos;
        //----------------------------------
        private UiMenuLogic m_iUiLogic;
        private RENLABEX.Game.CMainFuncinfo m_mainFuncinfo;

        public void Init(UiMenuLogic _iLogic,RENLABEX.Game.CMainFuncinfo _mainFuncinfo)
        {
            base.Init();
            this.m_iUiLogic = _iLogic;
            this.UiLogic = m_iUiLogic;
            this.m_mainFuncinfo = _mainFuncinfo;
            if (null != this.m_lClickObj)
            {
                UIEventListener.Get(this.m_lClickObj).onClick += this.OnClickMe;
            }
            this.SetupPanel();
            //AddApplyFriend
            if (m_iUiLogic != null && m_mainFuncinfo != null && m_mainFuncinfo.MainFuncData != null
                && m_mainFuncinfo.MainFuncData.go_serial != null
                && m_mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.EUI_AY_BG_UIFORM_DUI)
            {
                OnUpdateApplyFriendButtonDisplay(m_iUiLogic.MoudlePlay.SocialLogic.IsNeedAddFriendApplyDisplay
                    && m_iUiLogic.MoudlePlay.SocialLogic.ApplyFriendList.Count > 0);
                Game.CLogicSocial logicSocial = m_iUiLogic.MoudlePlay.SocialLogic;
                logicSocial.EventUpdateApplyFriendButtonDisplay += this.OnUpdateApplyFriendButtonDisplay;
            }
        }

        public override void Release()
        {
            if (m_iUiLogic != null && m_mainFuncinfo != null && m_mainFuncinfo.MainFuncData != null
                && m_mainFuncinfo.MainFuncData.go_serial != null
                && m_mainFuncinfo.MainFuncData.go_serial.eToUiType == E_UIForType.EUI_AY_BG_UIFORM_DUI)
            {
                Game.CLogicSocial logicSocial = m_iUiLogic.MoudlePlay.SocialLogic;
                logicSocial.EventUpdateApplyFriendButtonDisplay -= this.OnUpdateApplyFriendButtonDisplay;
            }
            if (null != this.m_lClickObj)
            {
                UIEventListener.Get(this.m_lClickObj).onClick -= this.OnClickMe;
            }
            m_mainFuncinfo = null;
            TimeCallBack.StopAllSelf(this);
            base.Release();
        }

        private void OnUpdateApplyFriendButtonDisplay(bool bIsActive)
        {
            if (m_objTip != null)
            {
                m_objTip.gameObject.SetActive (bIsActive);
            }
        }

        private void SetupPanel()
        {
            if (null == m_mainFuncinfo)
            {
                return;
            }
            if (null != this.m_sprButtonIcon)
            {
                if (this.m_mainFuncinfo.MainFuncState)
                {
                     SetIcon(m_sprButtonIcon, m_mainFuncinfo.MainFuncData.c_icon_id);
                }
                else
                {
                    SetIcon (m_sprButtonIcon, 91201729);
                }
            }
            if (null != this.m_sprButtonBgList)
            {
                for (int i=0; i<m_sprButtonBgList.Count; i++)
                {
                    RenlabexUISprite _sprButtonBg = this.m_sprButtonBgList[i];
                    if (null == _sprButtonBg)
                    {
                        continue;
                    }
                    if (0 == i)
                    {
                        SetIcon(_sprButtonBg,m_mainFuncinfo.MainFuncData.c_bg_id);
                    }
                    _sprButtonBg.gray = !this.m_mainFuncinfo.MainFuncState;
                }
            }
            if (null != this.m_lButtonName)
            {
                SetIcon(m_lButtonName,m_mainFuncinfo.MainFuncData.c_name_id);
                m_lButtonName.gray = !this.m_mainFuncinfo.MainFuncState;
            }
            if (null != this.m_lButtonNameLabel)
            {
                m_lButtonNameLabel.text = m_mainFuncinfo.MainFuncData.c_name_text_id;
            }
        }

        public void ShowMenuButton(bool isShow)
        {
            if(isShow)
            {
                if (null != this.m_aTweenPos)
                {
                    this.m_aTweenPos.PlayForward ();
                }
            }
            else
            {
                if (null != this.m_aTweenPos)
                {
                    this.m_aTweenPos.PlayReverse ();
                }
            }
        }

        private void OnClickMe(GameObject go)
        {
            if (null == this.m_iUiLogic)
            {
                return;
            }
            this.m_iUiLogic.OpenFunction(m_mainFuncinfo);
        }
    }
}
#endif

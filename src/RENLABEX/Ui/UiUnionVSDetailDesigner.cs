/*
 * Drives the union-versus-union territory detail screen. When ShowFinished runs, it takes
 * TerritoyDetailInfo from UiUnionVsDetailLogic and passes it to Setup. Setup fills the territory
 * panel, the attacking union panel on the left and the capturing union panel on the right, starts
 * a repeating countdown tick and sets button visibility from the activity stage. Button clicks
 * show confirmations where needed and forward to logic methods, while the sign-up result event
 * re-runs RefreshBtnState. Init must run before ShowFinished, and Release unsubscribes that event
 * and stops this object's timers.
 */
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionVSDetailDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("领地信息")]
        public UnionTerritoyInfoPanel m_uiTerritoyInfoPanel;

        [SerializeField, Tooltip("左边 公会信息 ")]
        public UiFightUnionDetailPanel m_uiUnionInfo_LeftPanel;

        [SerializeField, Tooltip("右边 公会信息")]
        public UiFightUnionDetailPanel m_uiUnionInfo_RightPanel;

        [Header("倒计时Label")]
        [SerializeField]
        public UILabel m_uiCountDownLabel;

        [Header("关闭按钮")]
        [SerializeField]
        public GameObject m_uiCloseBtn;

        [Header("入驻按钮")]
        [SerializeField]
        public GameObject m_uiStayBtn;

        [Header("报名管理按钮")]
        [SerializeField]
        public GameObject m_uiSignUpControlBtn;

        [Header("托管报名按钮")]
        [SerializeField]
        public GameObject m_uiAutoSignUpBtn;

        [Header("托管报名按钮文字")]
        [SerializeField]
        public UILabel m_uiAutoSignUpBtnLabel;

        [Header("报名战场按钮")]
        [SerializeField]
        public GameObject m_uiNormalSignUpBtn;

        [Header("报名战场按钮文字")]
        [SerializeField]
        public UILabel m_uiNormalSignUpBtnLabel;

        [Header("进入战场按钮")]
        [SerializeField]
        public GameObject m_uiBattleBtn;

        UiUnionVsDetailLogic m_UiLogic;
        /// <summary>
        /// Set by Setup; RefreshBtnState and OnSignUpControlClick read its captureId, so both need
        /// Setup to have run.
        /// </summary>
        CUnionTerritoyInfo m_aTerritoyInfo;

        //======================================Life Recycle
        public override void Init()
        {
            m_UiLogic = UiLogic as UiUnionVsDetailLogic;

            // Clears any callbacks registered for this object, so a re-initialised screen does not
            // keep an old countdown ticking alongside the new one.
            TimeCallBack.StopAllSelf(this);

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseClick);
            ToolsForUI.AddClickEvent(m_uiSignUpControlBtn, OnSignUpControlClick);
            ToolsForUI.AddClickEvent(m_uiAutoSignUpBtn, OniAutoSignUpClick);
            ToolsForUI.AddClickEvent(m_uiNormalSignUpBtn, OnNormalSignUpClick);
            ToolsForUI.AddClickEvent(m_uiBattleBtn, OnBattleClick);
            ToolsForUI.AddClickEvent(m_uiStayBtn, OnStayClick);
            // Removed again in Release; each Init adds one more handler, so Init and Release must
            // be paired.
            m_UiLogic.EventSignDragonBattleResult += SignDragonBattleResult;

            base.Init();
        }

        public override void Release()
        {
            TimeCallBack.StopAllSelf(this);
            m_UiLogic.EventSignDragonBattleResult -= SignDragonBattleResult;

            base.Release();
        }

        void SignDragonBattleResult(COwnDragonVeinInfo info)
        {
            RefreshBtnState();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            Setup(m_UiLogic.TerritoyDetailInfo);
        }

        //======================================interface
        public void Setup(CUnionTerritoyInfo info)
        {
            m_aTerritoyInfo = info;
            if (m_uiTerritoyInfoPanel != null)
            {
                // Each child panel shares this screen's logic and is initialised before it
                // receives data; the same order repeats for both union panels.
                m_uiTerritoyInfoPanel.UiLogic = UiLogic;
                m_uiTerritoyInfoPanel.Init();
                m_uiTerritoyInfoPanel.SetUp(info, true);
            }

            if (m_uiUnionInfo_LeftPanel != null)
            {
                m_uiUnionInfo_LeftPanel.UiLogic = UiLogic;
                m_uiUnionInfo_LeftPanel.Init();
                m_uiUnionInfo_LeftPanel.SetUp(info.attackUnionInfo);
            }

            if (m_uiUnionInfo_RightPanel != null)
            {
                m_uiUnionInfo_RightPanel.UiLogic = UiLogic;
                m_uiUnionInfo_RightPanel.Init();
                m_uiUnionInfo_RightPanel.SetUp(info.captureUnionInfo);
            }

            // Called once directly so the label is filled immediately, not only when the timer
            // first fires.
            RefreshCountDownCallback(this);
            RefreshBtnState();

            // The timer is keyed to this object, which is what lets StopAllSelf(this) end it from
            // the tick itself or from Release.
            TimeCallBack.BeginForNormalCallBack(this, 0f, RefreshCountDownCallback);
        }

        void RefreshCountDownCallback(object itarget)
        {
            int countDown = m_UiLogic.CountDown;
            // A zero or negative remaining time shows as 0 and stops every timer of this object,
            // e.g. -3 seconds displays as zero instead of going negative.
            if (countDown <= 0)
            {
                countDown = 0;
                TimeCallBack.StopAllSelf(this);
            }

            if (m_uiCountDownLabel != null)
                m_uiCountDownLabel.text = CTools.GetTextByStrID(90162217, CTools.Get00_00TimeFormatBySeconds(countDown));
        }

        public void RefreshBtnState()
        {
            // The stay stage shows both sign-up buttons, sign-up control and stay, and hides
            // battle; the fight stage does the reverse; any other stage leaves visibility
            // untouched.
            if(m_UiLogic.ActivityStage == E_DragonVeinActivityStage.DragonStayTime)
            {
                CTools.SetActive(m_uiNormalSignUpBtn, true);
                CTools.SetActive(m_uiAutoSignUpBtn, true);
                CTools.SetActive(m_uiSignUpControlBtn, true);
                CTools.SetActive(m_uiBattleBtn, false);
                CTools.SetActive(m_uiStayBtn, true);

                //正常情况
                if(m_uiAutoSignUpBtn != null && m_uiAutoSignUpBtnLabel != null)
                {
                    // Both sign-up buttons are first reset to enabled with their default text, and
                    // then only the one matching the current sign type is grayed.
                    ToolsForUI.SetBtnGray(m_uiAutoSignUpBtn, false);
                    m_uiAutoSignUpBtnLabel.text = CTools.GetTextByStrID(90162284);
                }

                if(m_uiNormalSignUpBtnLabel != null && m_uiNormalSignUpBtn != null)
                {
                    ToolsForUI.SetBtnGray(m_uiNormalSignUpBtn, false);
                    m_uiNormalSignUpBtnLabel.text = CTools.GetTextByStrID(90162285);
                }

                // Graying applies only when the union's signed capture is this territory; a
                // sign-up for another territory leaves both buttons enabled here.
                if(m_UiLogic.OwnDragonVeinInfo.nSignCaptureId == m_aTerritoyInfo.captureId)
                {
                    switch(m_UiLogic.OwnDragonVeinInfo.eSignCaptureType)
                    {
                        case E_DragonVeinSignUpType.UnSignUp:
                            break;
                        case E_DragonVeinSignUpType.SignUp:
                            if (m_uiNormalSignUpBtnLabel != null && m_uiNormalSignUpBtn != null)
                            {
                                ToolsForUI.SetBtnGray(m_uiNormalSignUpBtn, true);
                                m_uiNormalSignUpBtnLabel.text = CTools.GetTextByStrID(90162250);
                            }
                            break;
                        case E_DragonVeinSignUpType.TrustSignUp:
                            if (m_uiAutoSignUpBtn != null && m_uiAutoSignUpBtnLabel != null)
                            {
                                ToolsForUI.SetBtnGray(m_uiAutoSignUpBtn, true);
                                m_uiAutoSignUpBtnLabel.text = CTools.GetTextByStrID(90162251);
                            }
                            break;
                    }
                }
            }
            else if(m_UiLogic.ActivityStage == E_DragonVeinActivityStage.DragonFightTime)
            {
                CTools.SetActive(m_uiNormalSignUpBtn, false);
                CTools.SetActive(m_uiAutoSignUpBtn, false);
                CTools.SetActive(m_uiSignUpControlBtn, false);
                CTools.SetActive(m_uiBattleBtn, true);
                CTools.SetActive(m_uiStayBtn, false);
            }
        }

        //====================================Event
        void OnSignUpControlClick(GameObject go)
        {
            // Asks the server for the battle details of this territory's capture ID.
            m_UiLogic.MoudlePlay.LogicUnionDragonVein.SendRequestDragonBattleDetailMsg(m_aTerritoyInfo.captureId);
        }

        void OniAutoSignUpClick(GameObject go)
        {
            // A nonzero nSignCaptureId picks confirmation text 90162518 and zero picks 90162534;
            // either way TrustSignUp is sent only after the player confirms.
            if(m_UiLogic.OwnDragonVeinInfo.nSignCaptureId != 0)
            {
                m_UiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162518, ()=>
                {
                    SendSignUpMsg(E_DragonVeinSignUpType.TrustSignUp);
                });
                return;
            }

            m_UiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162534, () =>
            {
                SendSignUpMsg(E_DragonVeinSignUpType.TrustSignUp);
            });
        }

        void OnNormalSignUpClick(GameObject go)
        {
            // A confirmation appears only when nSignCaptureId is nonzero; otherwise the sign-up is
            // sent at once.
            if(m_UiLogic.OwnDragonVeinInfo.nSignCaptureId != 0)
            {
                m_UiLogic.MoudlePlay.UiMessageBoxLogic.OpenAskBox(90162519, ()=>
                {
                    SendSignUpMsg(E_DragonVeinSignUpType.SignUp);
                });
                return;
            }

            SendSignUpMsg(E_DragonVeinSignUpType.SignUp);
        }

        void SendSignUpMsg(E_DragonVeinSignUpType type)
        {
            // Maps the type to its logic call; UnSignUp or any other value sends nothing.
            switch(type)
            {
                case E_DragonVeinSignUpType.SignUp:
                    m_UiLogic.OnClickSignUpBattle();
                    break;
                case E_DragonVeinSignUpType.TrustSignUp:
                    m_UiLogic.OnClickAutoSignUp();
                    break;
            }
        }

        void OnBattleClick(GameObject go)
        {
            m_UiLogic.OnClickEnterBattle();
        }

        void OnStayClick(GameObject go)
        {
            m_UiLogic.OnClickStay();
        }

        void OnCloseClick(GameObject go)
        {
            m_UiLogic.Close();
        }
    }
}

/*
 * Drives the camp-choice panel shown during role creation. Init wires the two select buttons, the
 * north and south toggles and the hidden back button, resets the camp views, and registers
 * OnSIsCanExchangeCampResultMsg for server message 739; Release stops any voice and unregisters
 * it, so the two must pair. Clicking a toggle runs CampCtrip, which flashes the chosen side,
 * tweens, then shows that camp's selected view and voice. A select button asks the server whether
 * a change is allowed; a positive reply either joins at once or asks the player to confirm a cost,
 * and JoinTheCamp sends whichever toggle is on and closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;
using ProtoBuf;
using LiteNet;
using LiteExtra;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public partial class UiCreateRoleSelectCampDesigner : NGUIDesignerBase
    {
        //- 自定义处理 

        [SerializeField]
        private UIToggle m_uiSouthToggle;
        [SerializeField]
        private UIToggle m_uiNorthToggle;
        [SerializeField]
        private UIButton m_uiButtonSelectCampN;

        [SerializeField]
        private UIButton m_uiButtonSelectCampS;

        [SerializeField]
        private GameObject m_SelectCamp;

        [SerializeField]
        private GameObject m_N_select;

        [SerializeField]
        private GameObject m_S_select;

        [SerializeField]
        private GameObject m_Nan_shanguang;

        [SerializeField]
        private GameObject m_Bei_shanguang;

        [SerializeField]
        private UIButton m_back;

        [SerializeField]
        private UILabel theShowMsg;

        /// <summary>
        /// Input gate for the toggles: set in Init and CampBack, cleared when CampCtrip starts, so
        /// further toggle clicks are ignored until something sets it again.
        /// </summary>
        private bool m_ButtonKey = false;

        /// <summary>
        /// Cast from UiLogic in Init and used for audio, notices, sending the camp and closing, so
        /// Init must run before any handler fires.
        /// </summary>
        private UiCreateRoleSelectCampLogic m_uiSelectCampLogic;
        //声音
        private CAudioHelper m_uiSelectCampHelper;

        public override void Init()
        {
            {
                base.Init();
                m_uiSelectCampLogic = (UiCreateRoleSelectCampLogic)UiLogic;

                if(m_uiButtonSelectCampS != null)
                {
                    UIEventListener.Get(m_uiButtonSelectCampS.gameObject).onClick = OnClickSelectCamp;
                    m_uiButtonSelectCampS.gameObject.SetActive(true);
                }

                if (m_uiButtonSelectCampN != null)
                {
                    UIEventListener.Get(m_uiButtonSelectCampN.gameObject).onClick = OnClickSelectCamp;
                    m_uiButtonSelectCampN.gameObject.SetActive(true);
                }

                if(m_uiNorthToggle != null && m_uiSouthToggle != null)
                {         
                    UIEventListener.Get(m_uiNorthToggle.gameObject).onClick = OnClickNorthToggle;
                    UIEventListener.Get(m_uiSouthToggle.gameObject).onClick = OnClickSouthToggle;
                }

                if(m_back != null)
                {
                    m_back.onClick.Add(new EventDelegate(Back));
                    m_back.gameObject.SetActive(false);
                }
                 
                // Starts on the picker with both per-camp selected views hidden; nothing is
                // changed unless all three references are present.
                if(m_SelectCamp != null && m_N_select != null && m_S_select != null)
                {
                    m_SelectCamp.SetActive(true);
                    m_N_select.SetActive(false);
                    m_S_select.SetActive(false);                   
                }

                if(m_Nan_shanguang != null)
                {
                    m_Nan_shanguang.SetActive(false);
                }
                if (m_Bei_shanguang != null)
                {
                    m_Bei_shanguang.SetActive(false);
                }
                
                m_ButtonKey = true;
                // The reply arrives asynchronously after OnClickSelectCamp sends message 738; the
                // matching removal is in Release.
                ATPackage.Instance.RegistResponseCallback<SIsCanExchangeCampResultMsg739>(739, OnSIsCanExchangeCampResultMsg);
                if (theShowMsg!=null)
                {
                    TxtData _theShowMsgText = null;
                    // Text lookup by ID; the template is formatted with the configured minimum
                    // level for changing camp, and the label keeps its current text if the ID is
                    // absent.
                    if (AData<TxtData>.Dict.TryGetValue(90095246, out _theShowMsgText))
                    {
                        theShowMsg.text = string.Format(_theShowMsgText.Txt, GameConfigData.Get().theChangeCamp_level);
                    }                    
                    // The hint shows only while the role is below that level: with a minimum of
                    // 30, level 12 shows it and level 30 hides it.
                    ToolsForUI.FastSetActive(theShowMsg, CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel < GameConfigData.Get().theChangeCamp_level);
                }
            }
        }

        private void Back()
        {
        }

        /// <summary>
        /// Reverses a selection: reopens the gate, plays the enter tween backwards, and after 0.1 s
        /// hides both selected views and shows the picker again.
        /// </summary>
        private IEnumerator CampBack()
        {
            m_ButtonKey = true;
            PlayEnterSceneTween(false);
            yield return new WaitForSeconds(0.1f);
            if (m_S_select != null)
            {
                m_S_select.SetActive(false);
            }
            if (m_N_select != null)
            {
                m_N_select.SetActive(false);
            }
            if (m_SelectCamp != null)
            {
                m_SelectCamp.SetActive(true);
            }
            yield return null;
        }


        private void OnClickNorthToggle(GameObject go)
        {
            if (m_ButtonKey)
            {
                // Picking the camp the role already has shows a notice and starts no animation;
                // the south handler mirrors this.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.Camp == (int)E_Camp.North)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90095181);
                    return;
                }
                StartCoroutine(CampCtrip(E_Camp.North));
            }
        }
        private void OnClickSouthToggle(GameObject go)
        {
            if (m_ButtonKey)
            {
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.Camp == (int)E_Camp.South)
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90095181);
                    return;
                }
                StartCoroutine(CampCtrip(E_Camp.South));

            }
        }

        /// <summary>
        /// Selection animation: hides both flashes, waits one frame, lights the chosen side's
        /// flash, plays the enter tween forward, then after 0.5 s hides the picker and flashes and
        /// shows the chosen camp's view with its voice line. For E_Camp.None or any other value
        /// only the tween runs and the picker is hidden.
        /// </summary>
        private IEnumerator CampCtrip(E_Camp Camp)
        {
            m_ButtonKey = false;
            
            m_Nan_shanguang.SetActive(false);
            m_Bei_shanguang.SetActive(false);
            yield return null;
            switch (Camp)
            {
                case E_Camp.None:
                    break;
                case E_Camp.South:

                    if (m_Nan_shanguang != null)
                    {
                        m_Nan_shanguang.SetActive(true);
                    }
                    break;
                case E_Camp.North:

                    if (m_Bei_shanguang != null)
                    {
                        m_Bei_shanguang.SetActive(true);
                    }
                    break;
                default:
                    break;
            }
            PlayEnterSceneTween(true);
            yield return new WaitForSeconds(0.5f);
            if (m_SelectCamp != null)
            {
                m_SelectCamp.SetActive(false);
            }
            if (m_Nan_shanguang != null)
            {
                m_Nan_shanguang.SetActive(false);
            }
            if (m_Bei_shanguang != null)
            {
                m_Bei_shanguang.SetActive(false);
            }
            // A voice from an earlier selection is destroyed before the new helper is stored, so
            // only one is held at a time.
            StopVoice();
            switch (Camp)
            {
                case E_Camp.None:
                    break;
                case E_Camp.South:
                    if (m_S_select != null)
                    {
                        m_S_select.SetActive(true);
                    }
                    m_uiSelectCampHelper = m_uiSelectCampLogic.Master.AudioPlay.Play(91900341, CLogicAudioPlay.AudioType.Voice, null);
                    break;
                case E_Camp.North:
                    if (m_N_select != null)
                    {
                        m_N_select.SetActive(true);
                    }
                    m_uiSelectCampHelper = m_uiSelectCampLogic.Master.AudioPlay.Play(91900342, CLogicAudioPlay.AudioType.Voice, null);
                    break;
                default:
                    break;
            }
            yield return null;
        }


        public override void ShowFinished()
        {
            base.ShowFinished();
            // Both toggles are cleared each time the panel finishes showing, so JoinTheCamp sees
            // no choice until the player taps one.
            Setup();
        }

        /// <summary>
        /// Destroys the current voice helper and clears the field; with nothing playing it does
        /// nothing.
        /// </summary>
        void StopVoice()
        {
            if (m_uiSelectCampHelper != null)
            {
                m_uiSelectCampHelper.Destory();
                m_uiSelectCampHelper = null;
            }
        }

        public void Setup()
        {
            if(m_uiNorthToggle != null)
            {
                m_uiNorthToggle.Set(false);
            }
            if(m_uiSouthToggle != null)
            {
                m_uiSouthToggle.Set(false);
            }
        }

        //发给服务器 这个消息表示：是否可以转阵营操作
        void OnClickSelectCamp(GameObject go)
        {
            // The request carries no fields; the answer comes back through the 739 callback
            // registered in Init.
            CIsCanExchangeCampMsg738 _st_uiZhenYingMsg = new CIsCanExchangeCampMsg738();
            ATPackage.Instance.SendToServer(_st_uiZhenYingMsg, CGameMaster.Instance.NetGame);
        }

        //收消息 收到同意、不同意信息
        void OnSIsCanExchangeCampResultMsg(SIsCanExchangeCampResultMsg739 _gamedata)
        {
            // A false result leaves the panel as it is.
            if (_gamedata.result)
            {
                // A Camp value of 3 joins directly; any other value goes through the cost prompt.
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.Camp == 3)
                {
                    JoinTheCamp();
                }
                else
                {
                    UiMessageBoxLogic _msg = new UiMessageBoxLogic();
                    // Filled through ref by GetTheChangeCostTxt and captured by the confirm
                    // closure, so the item check uses the cost the message shows; if that text ID
                    // is absent the call is skipped and both stay 0.
                    int costItemID = 0;
                    int costNum = 0;
                    string msgLast = CTools.GetTextByStrID(90190172);
                    TxtData _msgDATA = null;
                    if (AData<TxtData>.Dict.TryGetValue(90095247, out _msgDATA))
                    {
                        msgLast = string.Format(_msgDATA.Txt, GameConfigData.GetTheChangeCostTxt(ref costItemID, ref costNum));
                    }

                    string OkBtn = CTools.GetTextByStrID(90094091);
                    TxtData _OkBtn = null;
                    if (AData<TxtData>.Dict.TryGetValue(-1, out _OkBtn))
                    {
                        OkBtn = _OkBtn.Txt;
                    }

                    UiMessageBoxLogic.DelegateBtnCallBack nextFunc = () => {
                        // Runs when the player confirms: joins only if the held count of
                        // costItemID, bound or not, reaches costNum; otherwise a notice shows and
                        // the panel stays open.
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(costItemID) >= costNum)
                        {
                            JoinTheCamp();
                        }
                        else
                        {
                            CGameMaster.Instance.MoudlePlay.ShowNotice(90090252);                                
                        }
                    };
                    _msg.OpenAskBox(msgLast, nextFunc, OkBtn);

                }
            }
            else
            {

            }
        }

        //选择这个阵营之后
        void JoinTheCamp()
        {
            StopVoice();

            // With both toggles off a notice shows and the panel stays open.
            if (!m_uiSouthToggle.value && !m_uiNorthToggle.value)
            {
                m_uiSelectCampLogic.Master.UICommonNotice.ShowNotice(90091147);
                return;
            }

            // South is checked before north, and the two checks are independent of each other.
            if (m_uiSouthToggle.value)
            {
                m_uiSelectCampLogic.SendRoleCampToSever(E_Camp.South);
            }
            if (m_uiNorthToggle.value)
            {
                m_uiSelectCampLogic.SendRoleCampToSever(E_Camp.North);
            }

            // Closes straight after sending, without waiting for a server reply.
            m_uiSelectCampLogic.Close();

        }

        public override void Release()
        {
            StopVoice();
            // Mirrors the registration in Init so the callback stops reaching a released panel.
            ATPackage.Instance.UnregistResponseCallBack<SIsCanExchangeCampResultMsg739>(739, OnSIsCanExchangeCampResultMsg);
            base.Release();
        }

        //Method List ///////////////////////////////////////////////////////
        [BomberUiMethodEditor]
        void OnClickClose()
        {
            // Closes through the logic object without sending any camp.
            m_uiSelectCampLogic.Close();
        }        
    }
}

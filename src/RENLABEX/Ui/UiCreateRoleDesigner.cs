/*
 * Drives the create-role screen in two steps: the player picks a job, either through the job
 * toggles or by clicking a model in the login scene, and then a sex. A random name for that sex is
 * requested from the server. Job and sex live in m_nSelectedJobId and m_eSelectedSex, and each
 * selection path pushes that state back into the toggles, the scene models and the tendency
 * panels. Init wires the scene, login-module, network and input callbacks, ShowFinished resets the
 * screen to no selection, and Release clears the state and removes those subscriptions. CreateRole
 * sends nothing itself; it hands the job and sex to the logic object to open appearance settings.
 */
using System.Text.RegularExpressions;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using LiteNet;
using message;
using ProtoBuf;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiCreateRoleDesigner : NGUIDesignerBase
    {
        #region *function

        /// <summary>
        /// 创建角色
        /// </summary>
        [BomberUiMethodEditor]
        void CreateRole()
        {
            if (m_eSelectedSex == eSelectedSex.Sex_None)
                return;
            // isCanClickAgain is cleared before the name check and restored by SetTheClick after
            // CREATE_ROLE_TIME seconds. Because of that order, even a rejected empty name locks
            // the button until the timer fires.
            if (m_uiCreateRoleLogic.Master.MoudleLogin.isCanClickAgain && m_nSelectedJobId > 0)
            {
                m_uiCreateRoleLogic.Master.MoudleLogin.isCanClickAgain = false;
                Invoke("SetTheClick", ConfigGlobal.GetFloat(EConfigGlobal.CREATE_ROLE_TIME));

                if (string.IsNullOrEmpty(m_aInputName.value))
                {
                    m_uiCreateRoleLogic.Master.UICommonNotice.ShowNotice((int)LangCode.Create_No_Name, 0, true, false);
                    return;
                }

                // Sex_None was rejected at the top, so only Boy or Girl reaches this cast.
                m_uiCreateRoleLogic.OpenTheApparenceSetting(m_nSelectedJobId, (E_Sex)m_eSelectedSex);
            }
        }

        [BomberUiMethodEditor]
        void BackToSelect()
        {
            if (m_uiCreateRoleLogic != null)
            {
                m_uiCreateRoleLogic.BackToSelect();
            }
        }

        [BomberUiMethodEditor]
        void SelectJob(int nJobSn)
        {
            if (nJobSn == m_nSelectedJobId)
                return;
            // Passing Sex_None makes IsRoleOpen require the job to be open for both sexes. On
            // failure the job toggles are redrawn from the unchanged m_nSelectedJobId, which
            // undoes the click.
            if (nJobSn > 0 && !IsRoleOpen(eSelectedSex.Sex_None, nJobSn))
            {
                InitJobToggle();
                m_uiCreateRoleLogic.Master.UICommonNotice.ShowNotice((int)LangCode.InCreat_TheProfessionNotOpenYet, 0, true, false);
                return;
            }
            m_nSelectedJobId = nJobSn;
            if (m_eSelectedSex == eSelectedSex.Sex_None)
            {
                // Random.Range with integer bounds excludes the maximum, so this yields 0 or 1
                // (Boy or Girl) and never Sex_None.
                m_eSelectedSex = (eSelectedSex)UnityEngine.Random.Range(0, 2);
            }
            // Only the first job pick requests a name here; later sex changes request one in
            // SelectSex, and Release re-arms this flag.
            if (firstToReqName)
            {
                firstToReqName = false;
                RequestRandNameFromSvr();
            }
            InitSexToggle();
            InitJobToggle();
            SetProfessionDesc();
            SetActiveAfterSelectRole(true);
            SelectRoleInScene();
        }

        void OnClickSexGril(GameObject go)
        {
            SelectSex(eSelectedSex.Sex_Girl);
        }

        void OnClickSexBoy(GameObject go)
        {
            SelectSex(eSelectedSex.Sex_Boy);
        }

        void OnSelectRoleCallback(int jobId, int sex)
        {
            // The scene reports the clicked model's job and sex, and the job must be open for that
            // specific sex.
            if (jobId > 0 && !IsRoleOpen((eSelectedSex)sex, jobId))
            {
                m_uiCreateRoleLogic.Master.UICommonNotice.ShowNotice((int)LangCode.InCreat_TheProfessionNotOpenYet, 0, true, false);
                return;
            }

            m_nSelectedJobId = jobId;
            SetProfessionType(jobId, sex);
            // Job 0 with sex 2, the value of Sex_None, counts as a cleared selection: both node
            // groups hide and the stored sex is left unchanged.
            if (jobId == 0 && sex == 2)
            {
                SetActiveAfterSelectRole(false);
                SetActiveAfterSelectSex(false);
            }
            else
            {
                SetActiveAfterSelectRole(true);
                SetActiveAfterSelectSex(true);
                m_eSelectedSex = (eSelectedSex)sex;
                SetProfessionDesc();
                if (firstToReqName)
                {
                    firstToReqName = false;
                    RequestRandNameFromSvr();
                }
            }
            InitSexToggle();
            InitJobToggle();
        }

        [BomberUiMethodEditor]
        void RequestRandNameFromSvr()
        {
            if (m_uiCreateRoleLogic == null || m_uiCreateRoleLogic.Master == null)
                return;
            // The sex and the current language go to the server. The reply arrives in
            // OnRecvRandNameMsg, which Init registers.
            CRandomName16 reqMsg = new CRandomName16();
            reqMsg.sex = (int)m_eSelectedSex;
            reqMsg.language = (int)CGameMaster.Instance.CurLanguage;
            ATPackage.Instance.SendToServer(reqMsg, m_uiCreateRoleLogic.Master.NetGame, null);
        }

        void SelectSex(eSelectedSex sex)
        {
            // Picking the same sex again is ignored, so no extra name request is sent.
            if (m_eSelectedSex == sex)
                return;
            m_eSelectedSex = sex;
            InitSexToggle();
            SetActiveAfterSelectSex(true);
            SelectRoleInScene();            
            RequestRandNameFromSvr();
        }

        void SelectRoleInScene()
        {
            // Without a job there is no model to show.
            if (m_nSelectedJobId <= 0)
                return;
            if (m_uiCreateRoleLogic.Master.MoudleLogin != null && m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper != null)
            {
                // The scene model is selected only once a sex is known. The tendency panels
                // refresh either way and receive 2 when no sex is chosen.
                if (m_eSelectedSex != eSelectedSex.Sex_None)
                {
                    m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.SelectRole(m_nSelectedJobId, (E_Sex)m_eSelectedSex);
                }
                SetProfessionType(m_nSelectedJobId, (int)m_eSelectedSex);
            }
        }

        void ResetRoleInScene()
        {
            if (m_uiCreateRoleLogic.Master.MoudleLogin != null && m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper != null)
            {
                m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.ResetSelect();
            }
        }

        void OnRecvRandNameMsg(message.SRandomName17 msg)
        {
            if (m_aInputName != null)
            {
                m_aInputName.value = msg.name;
            }
        }

        void OnCreateRoleComplete(bool bIsSuccess)
        {
            if (bIsSuccess)
            {
                // Only a successful creation moves on, entering with the role ID held by the login
                // module.
                m_uiCreateRoleLogic.Master.MoudleLogin.SyncToServerEnterScene(m_uiCreateRoleLogic.Master.MoudleLogin.NRoleID);
            }
        }

        void SetTheClick()
        {
            m_uiCreateRoleLogic.Master.MoudleLogin.isCanClickAgain = true;
        }

        void OnInputRoleNameLimit()
        {
            m_aInputName.value = ToolsForUI.GetStringValueRemove(m_aInputName.value);
            string cutName = null;
            // CutStringByWordNumber gets a limit of 12. When it reports true and returns text,
            // that text replaces the input; otherwise the cleaned value is kept.
            if (ToolsForUI.CutStringByWordNumber(m_aInputName.value, 12, out cutName, false) && cutName != null)
            {
                m_strNmaeValue = cutName;
            }
            else
            {
                m_strNmaeValue = m_aInputName.value;
            }
            m_aInputName.value = m_strNmaeValue;
        }

        #region toggle ui

        /// <summary>
        /// 职业
        /// </summary>
        void InitJobToggle()
        {
            UiCreateRoleJobPanel theJobPanel = null;
            for (int i = 0; i < m_arrSelectJobList.Length; i++)
            {
                if (m_arrSelectJobList[i] == null)
                    continue;
                theJobPanel = m_arrSelectJobList[i].aJobPanel;
                if (m_arrSelectJobList[i].aSelectBtn != null)
                {
                    // optionCanBeNone is raised for the call so that a grouped toggle may be
                    // switched off. It is then lowered again so the player cannot clear the group
                    // by clicking.
                    m_arrSelectJobList[i].aSelectBtn.optionCanBeNone = true;
                    if (theJobPanel != null)
                    {
                        m_arrSelectJobList[i].aSelectBtn.Set(m_nSelectedJobId == theJobPanel.NJobSn);
                    }
                    m_arrSelectJobList[i].aSelectBtn.optionCanBeNone = false;
                }
            }
        }

        void InitSexToggle()
        {
            // This uses the same temporary relaxation as InitJobToggle, so the no-sex state can
            // show both toggles off.
            m_uiToggleSexBoy.optionCanBeNone = true;
            m_uiToggleSexGril.optionCanBeNone = true;
            if (m_uiToggleSexBoy != null)
            {
                m_uiToggleSexBoy.value = m_eSelectedSex == eSelectedSex.Sex_Boy;
            }
            if (m_uiToggleSexGril != null)
            {
                m_uiToggleSexGril.value = m_eSelectedSex == eSelectedSex.Sex_Girl;
            }
            m_uiToggleSexBoy.optionCanBeNone = false;
            m_uiToggleSexGril.optionCanBeNone = false;
        }

        void SetActiveAfterSelectRole(bool b)
        {
            for (int i = 0; i < selectRoleShowNodes.Length; i++)
            {
                if (selectRoleShowNodes[i] != null)
                {
                    selectRoleShowNodes[i].SetActive(b);
                }
            }
        }


        void SetActiveAfterSelectSex(bool b)
        {
            for (int i = 0; i < selectSexShowNodes.Length; i++)
            {
                if (selectSexShowNodes[i] != null)
                {
                    selectSexShowNodes[i].SetActive(b);
                }
            }
        }

        void SetProfessionDesc()
        {
        }


        void PlayOpenTweenPosition()
        {
            for (int i = 0; i < openingTween.Length; i++)
            {
                if (openingTween[i] != null)
                {
                    // ResetToBeginning before PlayForward restarts each tween from its start on
                    // every show.
                    openingTween[i].ResetToBeginning();
                    openingTween[i].PlayForward();
                }
            }
        }

        void PlayRoleVoice()
        {
            if (m_eSelectedSex == eSelectedSex.Sex_None)
                return;
            RoleBase aData = null;
            if (LiteExtra.AData<RoleBase>.Dict.TryGetValue(m_nSelectedJobId, out aData))
            {
                // Any voice already playing is stopped first so voices don't overlap. The new
                // helper is kept so StopRoleVoice can end it.
                StopRoleVoice();
                SourceData voice = aData.GetAppearVoiceBySex((E_Sex)m_eSelectedSex);
                if (voice != null)
                {
                    m_aAudioHelper = m_uiCreateRoleLogic.Master.AudioPlay.Play(voice.iId, CLogicAudioPlay.AudioType.Effect);
                }
            }
        }
        void StopRoleVoice()
        {
            if (m_aAudioHelper != null)
            {
                m_aAudioHelper.Destory();
                // Nulling the helper makes repeated stops do nothing.
                m_aAudioHelper = null;
            }
        }

		#endregion

        /// <summary>
        /// 设置职业流派
        /// </summary>
        /// <param name="jobyid"></param>
		void SetProfessionType(int jobyid,int sex)
        {
            // Every tendency panel receives the same job and sex pair; ShowFinished passes -1 for
            // both.
            for (int i = 0; i < m_tendencyPanelGroup.Length; i++)
            {
                m_tendencyPanelGroup[i].SetData(jobyid, sex);
            }
        }

        private void GetNiceName(string strName)
        {
            if (m_aInputName != null)
            {
                string valNameStr = string.Empty;
                // Each character is tested alone against this pattern, which keeps CJK ideographs
                // from U+4E00 to U+9FA5, ASCII letters and digits. For example, "Ab_ 1!" becomes
                // "Ab1".
                string sMatchViteral = "^[\u4E00-\u9FA5A-Za-z0-9]+$";
                Regex reg = new Regex(sMatchViteral);
                //再去掉这些
                for (int i = 0; i < strName.Length; i++)
                {
                    if (reg.IsMatch(strName[i].ToString()))
                    {
                        valNameStr += strName[i];
                    }
                }

                m_aInputName.value = valNameStr;
            }
        }

        bool IsRoleOpen(eSelectedSex sex, int njobId)
        {
            // An unknown job ID logs an error and counts as closed.
            if (!RoleBase.Dict.ContainsKey(njobId))
            {
                BLog.E("创建人物ID错误" + njobId + "/n" + this);
                return false;
            }
            switch (sex)
            {
                case eSelectedSex.Sex_Boy:
                    return RoleBase.Dict[njobId].open_boy;
                case eSelectedSex.Sex_Girl:
                    return RoleBase.Dict[njobId].open_girl;
                // Sex_None needs the job to be open for both sexes.
                default:
                    return RoleBase.Dict[njobId].open_boy && RoleBase.Dict[njobId].open_girl;
            }
        }
        /// <summary>
        /// 根据职业ID 获取职业的优势
        /// </summary>
        /// <param name="aRoleBase"></param>
        /// <returns></returns>
        string GetGoodAbilityStr(RoleBase aRoleBase)
        {
            string back = string.Empty;
            if (aRoleBase != null)
            {
                for (int i = 0; i < aRoleBase.ability_goods.Length; i++)
                {
                    string abilityStr = CTools.GetTextByStrID(aRoleBase.ability_goods[i]);
                    // The first entry starts the string and later ones are joined with a middle
                    // dot. An ID with no text shows as its number, so IDs 5 and 7 with texts
                    // "Fast" and "" give "Fast·7".
                    if (string.IsNullOrEmpty(back))
                    {
                        back = string.IsNullOrEmpty(abilityStr) ? aRoleBase.ability_goods[i].ToString() : abilityStr;
                    }
                    else
                    {
                        back += "·" + (string.IsNullOrEmpty(abilityStr) ? aRoleBase.ability_goods[i].ToString() : abilityStr);
                    }
                }
            }

            return back;
        }

        bool SexIsOpen(E_Sex nSex)
        {
            if (LiteExtra.AData<RoleBase>.Dict.ContainsKey(m_nSelectedJobId) && LiteExtra.AData<RoleBase>.Dict[m_nSelectedJobId] != null)
            {
                // Only girl reads open_girl; every other value reads open_boy. Missing or null job
                // data gives false.
                if (nSex == E_Sex.E_Sex_Girl)
                {
                    return LiteExtra.AData<RoleBase>.Dict[m_nSelectedJobId].open_girl;
                }
                else
                {
                    return LiteExtra.AData<RoleBase>.Dict[m_nSelectedJobId].open_boy;
                }
            }
            return false;
        }

        #endregion

        #region *field

        UiCreateRoleLogic m_uiCreateRoleLogic;

        [SpaceAttribute(10), SerializeField]
        public GameObject m_objBackBtn;

        [SerializeField]
        public UIInput m_aInputName;

        [Header("职业流派描述-预留")]
        [SerializeField]
        public UiProfessionalTendencyPanel[] m_tendencyPanelGroup;
        [Header("职业信息描述"), Space(10), SerializeField]
        public UILabel m_professionDesc;
        [SerializeField]
        public UILabel m_goodAbilityLabel;


        [Header("性别按钮"), Space(10), SerializeField]
        public UIToggle m_uiToggleSexGril;
        [SerializeField]
        public UIToggle m_uiToggleSexBoy;

        [Header("初始需要播放的Tween动画"), SerializeField]
        public UITweener[] openingTween;

        [Header("第一步选择职业后需要显示的内容")]
        public GameObject[] selectRoleShowNodes;

        [Header("第二步选择性别后需要显示的内容")]
        public GameObject[] selectSexShowNodes;

        /// <summary>
        /// 0 means no job is selected. SelectRoleInScene treats any value up to 0 as none, and
        /// CreateRole requires more than 0.
        /// </summary>
        int m_nSelectedJobId;
        eSelectedSex m_eSelectedSex = eSelectedSex.Sex_None;
        bool firstToReqName = true;
        CAudioHelper m_aAudioHelper;

        /// <summary>
        /// Boy and Girl are 0 and 1, and they are cast straight to E_Sex or sent as ints to the
        /// server. Sex_None takes the next value, 2.
        /// </summary>
        enum eSelectedSex
        {
            Sex_Boy = 0,
            Sex_Girl = 1,

            Sex_None, 
        }

        [System.Serializable]
        public class SelectJobStruct
        {
            [SerializeField]
            public UIToggle aSelectBtn;
            [SerializeField]
            public UiCreateRoleJobPanel aJobPanel;

        }

        /// <summary>
        /// The array starts as four null slots, and InitJobToggle skips null entries.
        /// </summary>
        public SelectJobStruct[] m_arrSelectJobList = new SelectJobStruct[4];

        string m_strNmaeValue;

		#endregion

        #region *dispose *life
        public override void Init()
        {
            base.Init();
            m_uiCreateRoleLogic = (UiCreateRoleLogic)UiLogic;
            // The scene helper is optional. Without it, model clicks and model loading are
            // skipped, and Release checks it the same way.
            if (m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper != null)
            {
                m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.OnSelectRoleEvt += OnSelectRoleCallback;
                m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.LoadCreateRoleModels();
            }
            m_uiCreateRoleLogic.Master.MoudleLogin.EventCreateRoleComplete += OnCreateRoleComplete;
            // Random-name replies go to OnRecvRandNameMsg until Release unregisters them.
            ATPackage.Instance.RegistResponseCallback<SRandomName17>((int)ProtocolId.Server.SRandomName17, OnRecvRandNameMsg);
            if (m_uiToggleSexGril != null)
                UIEventListener.Get(m_uiToggleSexGril.gameObject).onClick += OnClickSexGril;
            if (m_uiToggleSexBoy != null)
                UIEventListener.Get(m_uiToggleSexBoy.gameObject).onClick += OnClickSexBoy;
            // 返回按钮
            if (m_objBackBtn != null)
            {
                // The back button is shown only when LtRoleInfo holds at least one entry.
                m_objBackBtn.SetActive(m_uiCreateRoleLogic.Master.MoudleLogin.LtRoleInfo.Count > 0);
            }
            if (m_aInputName != null)
            {
                // When JudgeBelongPlatform is true, the name is filtered on every change.
                // Otherwise it is filtered only on submit, with the return key set to submit.
                if (ToolsForUI.JudgeBelongPlatform())
                {
                    EventDelegate.Add(m_aInputName.onChange, OnInputRoleNameLimit);
                }
                else
                {
                    m_aInputName.onReturnKey = UIInput.OnReturnKey.Submit;
                    EventDelegate.Add(m_aInputName.onSubmit, OnInputRoleNameLimit);
                }
            }


            SetProfessionDesc();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            PlayOpenTweenPosition();
            // The toggle refresh is scheduled once through TimeCallBack with zero delay instead of
            // running inline, and Release stops it with StopAllSelf.
            TimeCallBack.DelegateNormalCallBack aDelegate = (_objForCallBack) =>
            {
                InitSexToggle();
                InitJobToggle();
            };
            TimeCallBack.BeginForNormalCallBack(this, 0.0f, aDelegate, TimeCallBack.E_Style.E_Style_Once);

            // The screen opens with nothing selected: the scene selection is reset, the tendency
            // panels get -1 for job and sex, and both node groups are hidden.
            ResetRoleInScene();
            SetProfessionType(-1, -1);

            SetActiveAfterSelectRole(false);
            SetActiveAfterSelectSex(false);
        }

        public override void Release()
        {
            base.Release();

            // Resetting here means the next show starts with no job, no sex and a pending first
            // name request.
            firstToReqName = true;
            m_nSelectedJobId = 0;
            m_eSelectedSex = eSelectedSex.Sex_None;
            // This cancels any click unlock that CreateRole still has scheduled.
            CancelInvoke("SetTheClick");
            if (m_uiToggleSexGril != null)
                UIEventListener.Get(m_uiToggleSexGril.gameObject).onClick -= OnClickSexGril;
            if (m_uiToggleSexBoy != null)
                UIEventListener.Get(m_uiToggleSexBoy.gameObject).onClick -= OnClickSexBoy;
            StopRoleVoice();
            TimeCallBack.StopAllSelf(this);
            ATPackage.Instance.UnregistResponseCallBack<SRandomName17>((int)ProtocolId.Server.SRandomName17, OnRecvRandNameMsg);
            m_uiCreateRoleLogic.Master.MoudleLogin.EventCreateRoleComplete -= OnCreateRoleComplete;
            if (m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper != null)
            {
                m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.OnSelectRoleEvt -= OnSelectRoleCallback;
                m_uiCreateRoleLogic.Master.MoudleLogin.LoginSceneHelper.ReleaseCreateRoleModels();
            }
        }

		#endregion
    }
}

/*
 * Fills the system settings board with login details, role details and version strings. It wires
 * the buttons for switching account, renaming, copying role info and opening the user center, and
 * it drives language selection. Init subscribes to the rename event, and Release removes that
 * subscription, so each Init needs a matching Release. The language toggles feed OnValueChange,
 * which asks for confirmation before calling ChangeLanguage: confirming applies the choice, and
 * cancelling puts the toggles back to CurLanguage. ELanguage holds the candidate language and
 * m_currChooseLanguage the last one handled; while the two are equal, no new prompt opens.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiSystemSettingBoard : UiSettingBoardBase
    {
        [SerializeField, Tooltip("切换账号")]
        private GameObject m_uiObjSwitchAccount;

        [SerializeField, Tooltip("更换角色名")]
        private GameObject m_uiObjChangename;

        public UILabel m_uiEngineVersion;

        public UILabel m_uiGameVersion;

        [SerializeField, Tooltip("复制信息按钮")]
        private GameObject m_uiObjCopyRoleInfo;

        [SerializeField, Tooltip("服务器名字")]
        private UILabel m_uiServerName;

        [SerializeField, Tooltip("角色名字")]
        private UILabel m_uiRoleName;

        [SerializeField, Tooltip("UID")]
        private UILabel m_uiUID;

        [SerializeField, Tooltip("打开用户中心按钮")]
        private GameObject m_btnOpenUserCenter;

        [SerializeField, Tooltip("语言选择父节点")]
        private GameObject m_uiLanguageRoot;

        [SerializeField, Tooltip("语言选择")]
        private LanguageSettingCheckBoxItem[] m_uiLanguageType;

        [SerializeField, Tooltip("上面选择列表显示")]
        private UILabel m_ShowLanguageTypeLabel;

        private List<int> languageTypes = new List<int>() { 90192825, 90192826, 90192827, 90192828 };

        /// <summary>
        /// 上次存储语言类型，下次进来时默认选择上次的语言类型
        /// </summary>
        E_Language ELanguage = E_Language.E_Language_SimplifiedChinese;

        /// <summary>
        /// 当前选择语言
        /// </summary>
        E_Language m_currChooseLanguage = E_Language.E_Language_SimplifiedChinese;

        public override void Init(UiSettingLogic iLogic)
        {
            base.Init(iLogic);

            m_iLogic.CurrentConfigType = null;

            ToolsForUI.AddClickEvent(m_uiObjSwitchAccount, OnClickSwitchAccount);//切换账号
            ToolsForUI.AddClickEvent(m_uiObjChangename, OnClickChangeName);//更换角色名字
            ToolsForUI.AddClickEvent(m_uiObjCopyRoleInfo, OnClickCopyRoleInfo);//复制角色信息按钮
            ToolsForUI.AddClickEvent(m_btnOpenUserCenter, OnClickUserCenter);//打开用户中心按钮


            // Each label is filled only when its reference is assigned, so any of them may be left
            // unset in the prefab without error.
            if (m_uiServerName != null)
            {
                m_uiServerName.text =
                    CGameMaster.Instance.Account.aLoginInfo.servername;
            }

            if (m_uiRoleName != null)
            {
                m_uiRoleName.text =
                    CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
            }

            if (m_uiUID != null)
            {
                m_uiUID.text = CGameMaster.Instance.Account.aLoginInfo.user;
            }

            if (m_uiEngineVersion != null)
            {
                m_uiEngineVersion.text = RENLABEXGameVersion.APPFullVersion;
            }

            if (m_uiGameVersion != null)
            {
                m_uiGameVersion.text = RENLABEXGameVersion.FullVersion;
            }

            // Keeps the role-name label in step with later renames.
            CGameMaster.Instance.MoudlePlay.EventChangeSelfNewName += OnChangeNewName;

            InitLanguageTypes();
        }

        void OnClickSwitchAccount(GameObject go)
        {
            // The flag is raised before the logout call, so anything run during LoginOutInGame
            // already sees it set.
            CGameMaster.Instance.bChangeAccount = true;
            CGameMaster.Instance.LoginOutInGame();
        }

        void OnClickChangeName(GameObject go)
        {
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.Force_Rename_SmallWindow, 1);
        }

        void OnChangeNewName()
        {
            if (m_uiRoleName != null)
            {
                m_uiRoleName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
            }
        }

        /// <summary>
        /// Builds one line of the form label, server, semicolon, label, role name, then ";UID:" and
        /// the user. The two labels come from string IDs. For example, server S1, role Ann and user
        /// 42 give label S1;label Ann;UID:42.
        /// </summary>
        void OnClickCopyRoleInfo(GameObject go)
        {
            //复制到剪切板
            string CopyText = StringBuilderEx.Instance
                .Clean()
                .Append(CTools.GetTextByStrID(90190139))
                .Append(CGameMaster.Instance.Account.aLoginInfo.servername)
                .Append(";")
                .Append(CTools.GetTextByStrID(90190140))
                .Append(CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName)
                .Append(";UID:")
                .Append(CGameMaster.Instance.Account.aLoginInfo.user)
                .Get();

            // The text reaches the clipboard only when the Android linker instance exists; the
            // notice below is shown in either case.
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.CopyTextToClipboard(CopyText);
            }

            //红字提示复制成功
            uint strID = 90160997;//复制成功
            CGameMaster.Instance.MoudlePlay.ShowNotice((int)strID);
        }

        public override void Release()
        {
            // Pairs with the subscription in Init, so a released board no longer rewrites its
            // label on rename.
            CGameMaster.Instance.MoudlePlay.EventChangeSelfNewName -= OnChangeNewName;
        }

        /// <summary>
        /// 初始化语言列表
        /// </summary>
        private void InitLanguageTypes()
        {
            // When the Android linker exists, the language root is shown only once its download
            // has finished. Until then the method returns before any toggle is set up or wired to
            // OnValueChange.
            if (AndroidFunctionLinker.Instance != null)
            {
                bool isFinished = AndroidFunctionLinker.Instance.IsDownloadFinished();
                CTools.SetActive(this.m_uiLanguageRoot, isFinished);
                if (!isFinished)
                    return;
            }
            // Single-language builds hide the whole selector and also skip the toggle wiring.
            if (CGameMaster.Instance.BIsSingleLanguage)
            {
                CTools.SetActive(this.m_uiLanguageRoot, false);
                return;
            }

            // Both fields start equal to the active language, so OnValueChange prompts only when a
            // different toggle ends up checked.
            ELanguage = CGameMaster.Instance.CurLanguage;
            m_currChooseLanguage = ELanguage;
            if (m_uiLanguageType != null)
            {
                for (int i = 0; i < m_uiLanguageType.Length; i++)
                {
                    if (m_uiLanguageType[i] != null && m_uiLanguageType[i].m_uiToggleCheck != null)
                    {
                        // The toggle whose language matches the active one is checked, and all
                        // others are cleared.
                        if (m_uiLanguageType[i].m_eLanguageType == ELanguage)
                        {
                            m_uiLanguageType[i].m_uiToggleCheck.Set(true);
                        }
                        else
                        {
                            m_uiLanguageType[i].m_uiToggleCheck.Set(false);
                        }

                        // The handler is added after the initial Set, so setting the starting
                        // state here cannot reach OnValueChange.
                        EventDelegate.Add(m_uiLanguageType[i].m_uiToggleCheck.onChange, OnValueChange);

                        // In the Europe/America case the English and Thai toggles are hidden, but
                        // they stay wired to the handler.
                        if (CGameMaster.Instance.BIsEuropeAmerica)
                        {
                            if ((m_uiLanguageType[i].m_eLanguageType == E_Language.E_Language_English)
                                || (m_uiLanguageType[i].m_eLanguageType == E_Language.E_Language_Thai))
                            {
                                CTools.SetActive(m_uiLanguageType[i].m_uiToggleCheck.gameObject, false);
                            }
                        }
                    }
                }
            }
        }

        void OnValueChange()
        {
            if (m_uiLanguageType != null)
            {
                // Scans every toggle and keeps the language of the last one found checked. If none
                // is checked, ELanguage keeps its previous value and the equality test below
                // returns.
                for (int i = 0; i < m_uiLanguageType.Length; i++)
                {
                    if (m_uiLanguageType[i] != null && m_uiLanguageType[i].m_uiToggleCheck != null && m_uiLanguageType[i].m_uiToggleCheck.value == true)
                    {
                        ELanguage = m_uiLanguageType[i].m_eLanguageType;
                    }
                }
            }

            // Stops repeat prompts when a change event arrives with the same selection already
            // handled.
            if (m_currChooseLanguage == ELanguage)
            {
                return;
            }

            // Recorded before the box opens, so further change events for this same selection
            // return early while the prompt is up.
            m_currChooseLanguage = ELanguage;
            UiMessageBoxLogic aMessageBox = new UiMessageBoxLogic();

            //选择确定后
            UiMessageBoxLogic.DelegateBtnCallBack btnSureCallBack = () =>
            {
                    // Confirming passes the chosen language to ChangeLanguage; a language outside
                    // these four cases changes nothing.
                    switch (ELanguage)
                    {
                        case E_Language.E_Language_SimplifiedChinese:
                            CGameMaster.Instance.ChangeLanguage(E_Language.E_Language_SimplifiedChinese);
                            break;
                        case E_Language.E_Language_TraditionalChinese:
                            CGameMaster.Instance.ChangeLanguage(E_Language.E_Language_TraditionalChinese);
                            break;
                        case E_Language.E_Language_English:
                            CGameMaster.Instance.ChangeLanguage(E_Language.E_Language_English);
                            break;
                        case E_Language.E_Language_Thai:
                            CGameMaster.Instance.ChangeLanguage(E_Language.E_Language_Thai);
                            break;
                    }
            };

            UiMessageBoxLogic.DelegateBtnCallBack btnCancelCallBack =
                () =>
                {
                    // Cancelling resets both fields to the active language before refreshing. Any
                    // change events fired by the refresh then find ELanguage equal to
                    // m_currChooseLanguage and open no second prompt.
                    ELanguage = CGameMaster.Instance.CurLanguage;
                    m_currChooseLanguage = ELanguage;
                    RefreshLanguageToggle();
                };

            // Each language has its own prompt text ID, and all four share the same second text.
            // For example, picking English while Simplified Chinese is active opens the English
            // prompt; a language with no case opens no box.
            switch (ELanguage)
            {
                case E_Language.E_Language_SimplifiedChinese:
                    aMessageBox.OpenAskBox(CTools.GetTextByStrID(90175253), btnSureCallBack, btnCancelCallBack, CTools.GetTextByStrID(90097794));
                    break;
                case E_Language.E_Language_TraditionalChinese:
                    aMessageBox.OpenAskBox(CTools.GetTextByStrID(90175254), btnSureCallBack, btnCancelCallBack, CTools.GetTextByStrID(90097794));
                    break;
                case E_Language.E_Language_English:
                    aMessageBox.OpenAskBox(CTools.GetTextByStrID(90175256), btnSureCallBack, btnCancelCallBack, CTools.GetTextByStrID(90097794));
                    break;
                case E_Language.E_Language_Thai:
                    aMessageBox.OpenAskBox(CTools.GetTextByStrID(90175255), btnSureCallBack, btnCancelCallBack, CTools.GetTextByStrID(90097794));
                    break; 
            }
        }

        /// <summary>
        /// 设置toggle选项
        /// </summary>
        private void RefreshLanguageToggle()
        {
            // Assigns value directly so each toggle reflects ELanguage. This runs after the
            // handler is registered, unlike the Set calls in InitLanguageTypes.
            if (m_uiLanguageType != null)
            {
                for (int i = 0; i < m_uiLanguageType.Length; i++)
                {
                    if (m_uiLanguageType[i] != null && m_uiLanguageType[i].m_uiToggleCheck != null)
                    {
                        if (m_uiLanguageType[i].m_eLanguageType == ELanguage)
                        {
                            m_uiLanguageType[i].m_uiToggleCheck.value = true;
                        }
                        else
                        {
                            m_uiLanguageType[i].m_uiToggleCheck.value = false;
                        }
                    }
                }
            }
        }

        void OnClickUserCenter(GameObject go)
        {
            // The user center opens only through the Android linker; without an instance the click
            // does nothing.
            if (AndroidFunctionLinker.Instance != null)
            {
                AndroidFunctionLinker.Instance.OpenUserCenter();
            }
        }

        /// <summary>
        /// Pairs one language value with the toggle that selects it, both set in the inspector.
        /// </summary>
        [Serializable]
        public class LanguageSettingCheckBoxItem
        {
            public E_Language m_eLanguageType;
            public UIToggle m_uiToggleCheck;
        }
    }
}

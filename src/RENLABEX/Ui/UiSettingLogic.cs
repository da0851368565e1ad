/*
 * Drives the settings window: it holds one lazily loaded config object per settings page, lets the
 * UI edit them in memory, and on save writes them to local storage through CLogicSaveLocalData and
 * reports them to the server. Chat, auto-sell and socializing configs are stored per role id,
 * while audio uses flag 0 and is shared across roles. SaveCurrentPage sends the page named by
 * CurrType; SaveAll sends every page plus pending skill-plan choices; SyncSettingBySever applies
 * server values and stores them. Close reloads every config from storage, which drops unsaved
 * edits and re-applies stored volumes.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteNet;
using message;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSettingLogic : BomberUiLogicBase
    {
        public static readonly List<E_ChannelType> QuickSoundOption = new List<E_ChannelType>
        {
            E_ChannelType.Camp,
            E_ChannelType.World,
            E_ChannelType.Family,
            E_ChannelType.Team,
            E_ChannelType.Private
        };

        public static readonly List<E_ChannelType> QuickChatOption = new List<E_ChannelType>
        {
            E_ChannelType.Camp,
            E_ChannelType.World,
            E_ChannelType.Family,
            E_ChannelType.Team,
            E_ChannelType.Private
        };

        /// <summary>
        /// ChatConfigData.Init fills its accept map from this list, so a channel added here becomes
        /// a default-on entry in new chat configs.
        /// </summary>
        public static readonly List<E_ChannelType> AcceptChannelOption = new List<E_ChannelType>
        {
            E_ChannelType.None,
            E_ChannelType.System,
            E_ChannelType.World,
            E_ChannelType.Camp,
            E_ChannelType.Family,
            E_ChannelType.Team,
            E_ChannelType.Private,
            E_ChannelType.Battle
        };

        /// <summary>
        /// ChatConfigData.Init reads this list and turns on None, Camp, Family, Team and Private,
        /// leaving World and Battle off.
        /// </summary>
        public static readonly List<E_ChannelType> AutoPlayOption = new List<E_ChannelType>
        {
            E_ChannelType.None,
            E_ChannelType.World,
            E_ChannelType.Camp,
            E_ChannelType.Family,
            E_ChannelType.Team,
            E_ChannelType.Private,
            E_ChannelType.Battle
        };

        public const string strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SystemSetWindow/ui_SystemSetWindow.prefab";

        public delegate void DelegateSettingSave();

        /// <summary>
        /// Raised after chat settings are saved, reloaded or changed by SetDragonCacheConfig, and
        /// at the end of SaveAll.
        /// </summary>
        public DelegateSettingSave EventSettingSave;

        /// <summary>
        /// Raised when SetSkillPlan refuses a plan because the level check fails.
        /// </summary>
        public System.Action EventRefreshSkillPlan;
        public System.Action EventRefreshJewelPlan;

        private CGameMaster m_iMaster;
        private CLogicSaveLocalData m_aSaveConfigData;
        private E_SettingType m_eCurrType;
        /// <summary>
        /// Pending plan choices, where None means no change: SetSkillPlan and SetSkillJewelPlan set
        /// them, SaveAll sends them and Close resets them.
        /// </summary>
        public E_CheckSkillPlan e_skillPlan = E_CheckSkillPlan.E_CheckPlan_None;
        public E_CheckSkillPlan e_skillJewelPlan = E_CheckSkillPlan.E_CheckPlan_None;
        /// <summary>
        /// Config object of the page being shown; SaveCurrentPage acts only when its type matches
        /// CurrType, and ResetConfig re-inits it.
        /// </summary>
        private ConfigDataBase m_CurrentConfigType;

        public CGameMaster Master { get { return m_iMaster; } }

        public UiSettingLogic(CGameMaster iMaster)
        {
            m_iMaster = iMaster;
            // AudioConfigSetter loads through LocalData, which reads m_iMaster, so the master must
            // be assigned before this call.
            PerformanceDeviceManager.GetInstance().SetGraphicType(AudioConfigSetter.GraphicsChannel);
        }

        public CLogicSaveLocalData LocalData
        {
            get
            {
                if (m_aSaveConfigData == null)
                {
                    m_aSaveConfigData = new CLogicSaveLocalData(m_iMaster.MoudlePlay);
                }
                return m_aSaveConfigData;
            }
        }


        /// <summary>
        /// Aliases share values: ChatSetting equals Chat, and both FightSetting and Type_AutoSell
        /// equal AutoFight, so a switch case on one also matches its aliases.
        /// </summary>
        public enum E_SettingType
        {
            None,
            Chat,
            AutoFight,
            Video,
            Socializing,
            Other,
            ChatSetting = Chat,
            FightSetting = AutoFight,
            VideoSetting = Video,
            SocializingSetting = Socializing,
            SystemSetting = Other,
            Type_AutoSell = AutoFight,
        }

        public E_SettingType CurrType { get { return m_eCurrType; } set { m_eCurrType = value; } }
        public ConfigDataBase CurrentConfigType { get { return m_CurrentConfigType; } set { m_CurrentConfigType = value; } }

        public override void Open()
        {
            AddNeedResources(strUiPath, BomberUiLogicBase.TUiResourceType.EUi, false);
            base.Open();
        }

        public void Open(E_SettingType eType)
        {
            m_eCurrType = eType;
            Open();
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Setting;
        }

        public override void Close()
        {
            // Pending plan choices are dropped and each cached config is replaced by its stored
            // copy, so edits not sent with a save are lost; SetAudioOpenState then restores the
            // stored volumes.
            e_skillPlan = E_CheckSkillPlan.E_CheckPlan_None;
            e_skillJewelPlan = E_CheckSkillPlan.E_CheckPlan_None;
            m_eCurrType = E_SettingType.None;
            m_aChatConfigData = LocalData.LoadConfig<ChatConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
            m_aAutoSellConfigData = LocalData.LoadConfig<AutoSellConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
            m_aAudioConfigData = LocalData.LoadConfig<AudioConfigData>();
            m_aSocializingConfigData = LocalData.LoadConfig<SocializingConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
            SetAudioOpenState();
            base.Close();
        }

        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        /// <summary>
        /// Only Chat, AutoFight, Socializing and Video are handled; None and Other do nothing. The
        /// send methods read the ConfigSetter properties, not m_CurrentConfigType, so edits reach
        /// them only when both refer to the same instance. The Video case only applies volumes, and
        /// audio is stored in SyncAudioPage.
        /// </summary>
        public void SaveCurrentPage()
        {
            switch (CurrType)
            {
                case E_SettingType.Chat:
                    if (m_CurrentConfigType is ChatConfigData)
                    {
                        SendChatSettingMsg();
                        if (EventSettingSave != null) EventSettingSave.Invoke();
                    }
                    break;
                case E_SettingType.AutoFight:
                    if (m_CurrentConfigType is AutoSellConfigData)
                    {
                        SendAutoSellStateMsg();
                    }
                    break;
                case E_SettingType.Socializing:
                    if (m_CurrentConfigType is SocializingConfigData)
                    {
                        SendSocializingSettingMsg();
                    }
                    break;
                case E_SettingType.Video:
                    if (m_CurrentConfigType is AudioConfigData)
                    {
                        SetAudioOpenState();
                    }
                    break;
            }
        }

        public void SaveAll()
        {
            // Skill plans go first; AutoUseBlood is called after SendAutoSellStateMsg has stored
            // the AutoUseBlood state, and listeners are told last.
            SendRoleSkillPlanMsg();
            SendChatSettingMsg();
            SendAutoSellStateMsg();
            SendSocializingSettingMsg();
            SyncAudioPage();
            CGameMaster.Instance.MoudlePlay.LogicAutoFight.AutoUseBlood();
            if (EventSettingSave != null) EventSettingSave.Invoke();
        }

        /// <summary>
        /// Returns the shown page to its defaults and then saves and sends it; with no page set it
        /// does nothing.
        /// </summary>
        public void ResetConfig()
        {
            if (m_CurrentConfigType == null)
            {
                return;
            }
            m_CurrentConfigType.Init();
            SaveCurrentPage();
        }

        // 发送聊天设置
        public void SendChatSettingMsg()
        {
            //保存本地数据
            LocalData.SaveConfig(ChatConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);
            // Local storage is written first, which clears the chat cache flag, so a later
            // ReloadChatConfig does nothing. Only channels set true are sent, matching what
            // GetSettingDict stores.
            CChatSystemSetMsg291 aMsg = new CChatSystemSetMsg291();
            aMsg.quickTalk = (int)ChatConfigSetter.m_aQuickSoundChannel;
            aMsg.quickChat = (int)ChatConfigSetter.m_aQuickChatChannel;
            int iCount = ChatConfigSetter.GetAcceptChannel().AllElement.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (ChatConfigSetter.GetAcceptChannel().AllElement[i].value)
                {
                    aMsg.chatAgree.Add((int)ChatConfigSetter.GetAcceptChannel().AllElement[i].key);
                }
            }
            iCount = ChatConfigSetter.GetAutoPlayChannel().AllElement.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (ChatConfigSetter.GetAutoPlayChannel().AllElement[i].value)
                {
                    aMsg.autoPlay.Add((int)ChatConfigSetter.GetAutoPlayChannel().AllElement[i].key);
                }
            }
            ATPackage.Instance.SendToServer(aMsg, Master.NetGame, null);
        }

        //发送自动状态设置
        public void SendSocializingSettingMsg()
        {
            //保存本地数据
            LocalData.SaveConfig(SocializingConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);

            // Each enabled switch adds its code: 1 for AutoAgreeApply, 2 for AutoAgreeInvite and 3
            // for AgreeFirendApply. With only the second on, autoStates is [2]; with none on, it
            // is empty.
            CAutoSaveStateMsg615 aMsg = new CAutoSaveStateMsg615();
            if (SocializingConfigSetter.AutoAgreeApply)
            {
                aMsg.autoStates.Add(1);
            }
            if (SocializingConfigSetter.AutoAgreeInvite)
            {
                aMsg.autoStates.Add(2);
            }
            if (SocializingConfigSetter.AgreeFirendApply)
            {
                aMsg.autoStates.Add(3);
            }
            ATPackage.Instance.SendToServer(aMsg, Master.NetGame, null);
        }

        //发送自动出售状态
        public void SendAutoSellStateMsg()
        {
            // Runs before the config is serialized, so whatever it stores on AutoUseBlood is part
            // of the saved string.
            AutoSellConfigSetter.AutoUseBlood.SaveTempConfigState();
            //保存本地数据
            LocalData.SaveConfig(AutoSellConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);
            CAutoSellStateMsg634 aMsg = new CAutoSellStateMsg634();
            // The equipment and pickup lists carry only keys whose value is true.
            int iCount = AutoSellConfigSetter.AutoSellChannel.AllElement.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (AutoSellConfigSetter.AutoSellChannel.AllElement[i].value)
                {
                    aMsg.equipStates.Add((int)AutoSellConfigSetter.AutoSellChannel.AllElement[i].key);
                }
            }
            iCount = AutoSellConfigSetter.PickupItemChannel.AllElement.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (AutoSellConfigSetter.PickupItemChannel.AllElement[i].value)
                {
                    aMsg.dropStates.Add((int)AutoSellConfigSetter.PickupItemChannel.AllElement[i].key);
                }
            }
            ATPackage.Instance.SendToServer(aMsg, Master.NetGame, null);
        }

        public void SyncSettingBySever(SSendGameAutoStateMsg637 msg)
        {
            // Empty server lists leave the matching local values as they are, so an all-off
            // socializing state, which SendSocializingSettingMsg sends as an empty list, does not
            // clear the local switches.
            if (msg.autoStates.Count > 0)
            {
                SocializingConfigSetter.ResetValueBySever(msg.autoStates);
            }
            if (msg.sellEquipStates.Count > 0)
            {
                AutoSellConfigSetter.ResetSellEquipValueBySever(msg.sellEquipStates);
            }
            if (msg.dropStates.Count > 0)
            {
                AutoSellConfigSetter.ReseltPickupValueBySever(msg.dropStates);
            }

            // Chat is always overwritten, because ResetValueBySever rebuilds both maps from the
            // lists. The three per-role configs are then stored; the audio config is left alone.
            ChatConfigSetter.ResetValueBySever(msg.quickTalk, msg.quickChat, msg.chatAgree, msg.autoPlay);
            LocalData.SaveConfig(AutoSellConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);
            LocalData.SaveConfig(ChatConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);
            LocalData.SaveConfig(SocializingConfigSetter, Master.MoudlePlay.RoleInfo.RoleId);
        }

        public void SendClientModeChange()
        {
            CClientModeChange1804 msg = new CClientModeChange1804();
            // The graphic type is sent as its int value.
            msg.modeType = (int)PerformanceDeviceManager.GetInstance().GetGraphicType();
            ATPackage.Instance.SendToServer(msg, Master.NetGame, null);
            BLog.E("发送了画面模式： " + msg.modeType);
        }

        #region ChatSetting
        ChatConfigData m_aChatConfigData;

        /// <summary>
        /// Loaded once for the current role id and kept until Close or ReloadChatConfig replaces
        /// it.
        /// </summary>
        public ChatConfigData ChatConfigSetter
        {
            get
            {
                if (m_aChatConfigData == null)
                {
                    m_aChatConfigData = LocalData.LoadConfig<ChatConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
                }
                return m_aChatConfigData;
            }
        }

        // 重加载聊天设置
        public void ReloadChatConfig()
        {
            // Acts only while the cache flag is set, e.g. after SetDragonCacheConfig and before
            // any chat save; loading the stored copy then drops the Camp changes made there.
            if (!m_aChatConfigData.m_bCacheConfigFlag)
            {
                return;
            }
            m_aChatConfigData = LocalData.LoadConfig<ChatConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
            if (EventSettingSave != null) EventSettingSave.Invoke();
        }

        // 设置预加载聊天设置
        public void SetDragonCacheConfig()
        {
            // Switches both quick channels to Camp and turns Camp on in both maps, in memory only.
            // The flag lets ReloadChatConfig undo this, unless a chat save stores it first.
            ChatConfigSetter.m_aQuickChatChannel = E_ChannelType.Camp;
            ChatConfigSetter.m_aQuickSoundChannel = E_ChannelType.Camp;
            ChatConfigSetter.GetAcceptChannel()[E_ChannelType.Camp] = true;
            ChatConfigSetter.GetAutoPlayChannel()[E_ChannelType.Camp] = true;
            ChatConfigSetter.m_bCacheConfigFlag = true;
            if (EventSettingSave != null) EventSettingSave.Invoke();
        }
        #endregion

        #region AutoFightSetting
        AutoSellConfigData m_aAutoSellConfigData;

        public AutoSellConfigData AutoSellConfigSetter
        {
            get
            {
                if (m_aAutoSellConfigData == null)
                {
                    m_aAutoSellConfigData = LocalData.LoadConfig<AutoSellConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
                }
                return m_aAutoSellConfigData;
            }
        }

        public bool IsAutoPickUp(E_Quality eType)
        {
            // A stored entry wins even when it is false. Qualities without an entry fall back to
            // the Gold-or-better rule, so an unlisted quality below Gold is not picked up.
            if (AutoSellConfigSetter.PickupItemChannel.ContainsKey(eType))
            {
                return AutoSellConfigSetter.PickupItemChannel[eType];
            }
            return eType >= E_Quality.E_Quality_Gold;//默认值，未配置进的都是红色亮色品级的
        }
        #endregion

        #region videoSetting
        AudioConfigData m_aAudioConfigData;

        /// <summary>
        /// Loaded with flag 0 rather than the role id, so every role reads and writes the same
        /// audio config.
        /// </summary>
        public AudioConfigData AudioConfigSetter
        {
            get
            {
                if (m_aAudioConfigData == null)
                {
                    m_aAudioConfigData = LocalData.LoadConfig<AudioConfigData>();
                }
                return m_aAudioConfigData;
            }
        }

        /// <summary>
        /// Unlike SetAudioOpenState, this never mutes: with music or effects off, or BeIosReviewSvr
        /// true, the current volume stays as it was.
        /// </summary>
        public void SetAudioVolume()
        {
            if (AudioConfigSetter.GameMusic.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                Master.AudioPlay.CurrentAudioHelper.m_aAudioSource.volume = AudioConfigSetter.GameMusic.ConfigValue;
                Master.AudioPlay.Volume = AudioConfigSetter.GameMusic.ConfigValue;
            }
            if (AudioConfigSetter.SoundEffect.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
            {
                AudioListener.volume = AudioConfigSetter.SoundEffect.ConfigValue;
            }
        }

        /// <summary>
        /// Music goes to the stored volume when enabled and BeIosReviewSvr is false, and to 0
        /// otherwise; the music part is skipped when no audio source is present. Effects set
        /// AudioListener.volume by the same rule.
        /// </summary>
        public void SetAudioOpenState()
        {
            if (Master.AudioPlay.CurrentAudioHelper != null && Master.AudioPlay.CurrentAudioHelper.m_aAudioSource != null && AudioConfigSetter.GameMusic != null)
            {
                if (AudioConfigSetter.GameMusic.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
                {
                    Master.AudioPlay.CurrentAudioHelper.m_aAudioSource.volume = AudioConfigSetter.GameMusic.ConfigValue;
                    Master.AudioPlay.Volume = AudioConfigSetter.GameMusic.ConfigValue;
                }
                else
                {
                    Master.AudioPlay.CurrentAudioHelper.m_aAudioSource.volume = 0;
                    Master.AudioPlay.Volume = 0;
                }
            }
            if (AudioConfigSetter.SoundEffect != null)
            {
                if (AudioConfigSetter.SoundEffect.ConfigState && !CGameMaster.Instance.BeIosReviewSvr)
                {
                    AudioListener.volume = AudioConfigSetter.SoundEffect.ConfigValue;
                }
                else
                {
                    AudioListener.volume = 0;
                }
            }
        }

        public void SyncAudioPage()
        {
            // Graphics are re-applied only when a DefaultGraphicsType key exists and differs from
            // the chosen type. Without that key, a new choice is not applied here, though the
            // config is still saved below.
            if (LocalSettingHelper.HasKey("DefaultGraphicsType") && (int)AudioConfigSetter.GraphicsChannel != LocalSettingHelper.GetInt("DefaultGraphicsType"))
            {
                PerformanceDeviceManager.GetInstance().Reset(AudioConfigSetter.GraphicsChannel);
                PerformanceDeviceManager.GetInstance().SetGraphicType(AudioConfigSetter.GraphicsChannel);
                PerformanceDeviceManager.GetInstance().SystemPerformanceChange((int)AudioConfigSetter.GraphicsChannel);
                if (AudioConfigSetter.GraphicsChannel == E_GraphicsType.Fastest)
                {
                    Master.LogReport.CheckSendKeyPoint(EKeyPoint.ChangeSettingFastest, true);
                    ALiteClient.ProcessMsgTimeByFrame = 13;
                }
                else
                {
                    // Any type other than Fastest sets 11, so moving away from Fastest also resets
                    // the value from 13.
                    ALiteClient.ProcessMsgTimeByFrame = 11;
                }
                SendClientModeChange();
            }
            // Runs on every call, even when the graphics type did not change; audio is then
            // applied and the shared audio config saved under flag 0.
            PerformanceDeviceManager.GetInstance().SaveAccuracyData();
            SetAudioOpenState();
            LocalData.SaveConfig(AudioConfigSetter);
        }
        #endregion


        #region SocializingConfig
        SocializingConfigData m_aSocializingConfigData;
        public SocializingConfigData SocializingConfigSetter
        {
            get
            {
                if (m_aSocializingConfigData == null)
                {
                    m_aSocializingConfigData = LocalData.LoadConfig<SocializingConfigData>(Master.MoudlePlay.RoleInfo.RoleId);
                }
                return m_aSocializingConfigData;
            }
        }
        #endregion
        #region 主菜单设置

        /// <summary>
        /// Stores a graphics type under ChangeGraphicsType for a one-time handoff that
        /// OutTempGraphicsType consumes.
        /// </summary>
        public void SetTempGraphicsType(E_GraphicsType type)
        {
            LocalSettingHelper.SetInt("ChangeGraphicsType", (int)type);
        }
        /// <summary>
        /// Reads and deletes the key, so only the first call after SetTempGraphicsType changes
        /// type; with no key, the caller's value is left as it is.
        /// </summary>
        public void OutTempGraphicsType(ref E_GraphicsType type)
        {
            if (LocalSettingHelper.HasKey("ChangeGraphicsType"))
            {
                type = (E_GraphicsType)LocalSettingHelper.GetInt("ChangeGraphicsType");
                LocalSettingHelper.DeleteKey("ChangeGraphicsType");
            }
        }

        #endregion

        #region 角色技能方案设置

        /// <summary>
        /// Choosing the already selected plan while nothing is pending is ignored. If the level
        /// check fails, nothing is recorded, a notice shows the requirement and
        /// EventRefreshSkillPlan fires. The choice is sent only by SaveAll.
        /// </summary>
        public void SetSkillPlan(E_CheckSkillPlan plan)
        {
            if (e_skillPlan == E_CheckSkillPlan.E_CheckPlan_None && Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkill == plan)
            {
                return;
            }

            if (Master.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_skill))
            {
                e_skillPlan = plan;
            }
            else
            {
                // Requirement values of 1000000 or more are shown with 1000000 taken off, and
                // smaller ones as they are: 1000045 shows 45, while 60 gives -999940 here and so
                // falls back to 60.
                int permitVal = GameConfigData.Get().second_skill - 1000000;
                if (permitVal < 0)
                {
                    permitVal = GameConfigData.Get().second_skill;
                }
                Master.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90178419, new object[] { permitVal }));

                if (EventRefreshSkillPlan != null)
                {
                    EventRefreshSkillPlan();
                }
            }
        }

        public void SetSkillJewelPlan(E_CheckSkillPlan plan)
        {
            if (e_skillPlan == E_CheckSkillPlan.E_CheckPlan_None && Master.MoudlePlay.RoleInfo.SkillInfo.RoleMoreSkillPlanMainInfos.CurSelectSkillJewel == plan)
            {
                e_skillJewelPlan = E_CheckSkillPlan.E_CheckPlan_None;
                return;
            }

            // Follows the same steps as SetSkillPlan, but checks second_rune, uses its own notice
            // text and raises EventRefreshJewelPlan.
            if (Master.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_rune))
            {
                e_skillJewelPlan = plan;
            }
            else
            {
                int permitVal = GameConfigData.Get().second_rune - 1000000;
                if (permitVal < 0)
                {
                    permitVal = GameConfigData.Get().second_rune;
                }
                Master.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90178420, new object[] { permitVal }));

                if (EventRefreshJewelPlan != null)
                {
                    EventRefreshJewelPlan();
                }
            }
        }

        /// <summary>
        /// Sends one message per pending choice, with type 1 for the skill plan and 2 for the jewel
        /// plan, and checks the level again at send time. Pending values are not cleared here;
        /// Close does that.
        /// </summary>
        private void SendRoleSkillPlanMsg()
        {
            CUpdateSkillPlanMsg2728 a;
            if (e_skillPlan != E_CheckSkillPlan.E_CheckPlan_None)
            {
                if (Master.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_skill))
                {
                    a = new CUpdateSkillPlanMsg2728()
                    {
                        planId = (int)e_skillPlan,
                        type = 1
                    };
                    ATPackage.Instance.SendToServer(a, m_iMaster.NetGame, null);
                }
                else
                {
                    int permitVal = GameConfigData.Get().second_skill - 1000000;
                    if (permitVal < 0)
                    {
                        permitVal = GameConfigData.Get().second_skill;
                    }
                    Master.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90178419, new object[] { permitVal }));
                }
            }

            if (e_skillJewelPlan != E_CheckSkillPlan.E_CheckPlan_None)
            {
                if (Master.MoudlePlay.RoleInfo.ComparisonLevel(GameConfigData.Get().second_rune))
                {
                    a = new CUpdateSkillPlanMsg2728()
                    {
                        planId = (int)e_skillJewelPlan,
                        type = 2
                    };
                    ATPackage.Instance.SendToServer(a, m_iMaster.NetGame, null);
                }
                else
                {
                    int permitVal = GameConfigData.Get().second_rune - 1000000;
                    if (permitVal < 0)
                    {
                        permitVal = GameConfigData.Get().second_rune;
                    }
                    Master.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90178420, new object[] { permitVal }));
                }
            }
        }

        #endregion
    }
}

/*
 * Drives the graphics and audio settings panel, all backed by the logic object's
 * AudioConfigSetter. Init gives the first three quality items their graphics level and icons by
 * position. It also loads the shield toggles and the music and sound toggles and sliders. It
 * attaches one shared click handler to every toggle plus one onChange delegate per slider. Clicks
 * copy every toggle into the config and finish with SetAudioOpenState, while slider moves update
 * only the matching ConfigValue and call SetAudioVolume. Release removes the two slider delegates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    [Serializable]
    public class UiVideoSettingBoard : UiSettingBoardBase
    {
        /// <summary>
        /// One graphics level: its toggle plus normal and highlight sprites; m_eGraphicsType
        /// defaults to GT_General, but Init overwrites it for indexes 0 to 2.
        /// </summary>
        [Serializable]
        public class GraphicsChooseItem
        {
            public E_GraphicsType m_eGraphicsType = E_GraphicsType.GT_General;
            public UIToggle m_uiToggleCheck = null;
            public UISprite m_uiQualityNormal = null;
            public UISprite m_uiQualityhighlight = null;
        };

        /// <summary>
        /// Toggle for the on/off state (ConfigState) and slider for the value (ConfigValue) of one
        /// audio channel.
        /// </summary>
        [Serializable]
        public class GameAudioSetting
        {
            public UIToggle m_uiToggleCheck = null;
            public UISlider m_uiSliderValue = null;
        };


        /// <summary>
        /// Order matters: Init turns index 0 into GT_HighUser, index 1 into GT_General and index 2
        /// into ET_LowUser; entries past index 2 keep the type and sprites set in the inspector.
        /// </summary>
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("画质选择")]
        public GraphicsChooseItem[] m_arrGraphicsItem = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("屏蔽其他玩家模型")]
        public UIToggle m_uiShieldOtherPlayerModel = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("屏蔽其他玩家技能特效")]
        public UIToggle m_uiShieldOtherPlayerSkillEffects = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("屏蔽聊天气泡")]
        public UIToggle m_uiShieldChatDialog = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("音乐设置")]
        public GameAudioSetting m_uiMusicItem = null;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("音效设置")]
        public GameAudioSetting m_uiSoundEffect = null;

        /// <summary>
        /// Stored so Release can remove the same delegates; each stays null when Init skips its
        /// audio block, and Release checks for that.
        /// </summary>
        private EventDelegate eventMusicChange = null;
        private EventDelegate eventSoundChange = null;

        public override void Init(UiSettingLogic iLogic)
        {
            base.Init(iLogic);

            if (m_iLogic != null)
            {
                m_iLogic.CurrentConfigType = m_iLogic.AudioConfigSetter;
                //数据初始化

                #region//画质
                for (int i = 0; i < m_arrGraphicsItem.Length; i++)
                {
                    if (m_arrGraphicsItem[i] != null && m_arrGraphicsItem[i].m_uiToggleCheck != null)
                    {
                        // The level and its icon ids come from the array position, not from the
                        // serialized m_eGraphicsType.
                        UISprite normalSprite=m_arrGraphicsItem[i].m_uiQualityNormal;
                        UISprite highSprite=m_arrGraphicsItem[i].m_uiQualityhighlight;
                        //初始化
                        switch (i)
                        {
                            case 0:
                                m_arrGraphicsItem[i].m_eGraphicsType = E_GraphicsType.GT_HighUser;
                                if (normalSprite != null)
                                    SetIcon(normalSprite, 91204849, false);
                                if (highSprite != null)
                                    SetIcon(highSprite, 91204848, false);
                                break;
                            case 1:
                                m_arrGraphicsItem[i].m_eGraphicsType = E_GraphicsType.GT_General;
                                if (normalSprite != null)
                                    SetIcon(normalSprite, 91204851, false);
                                if (highSprite != null)
                                    SetIcon(highSprite, 91204850, false);
                                break;
                            case 2:
                                m_arrGraphicsItem[i].m_eGraphicsType = E_GraphicsType.ET_LowUser;
                                if (normalSprite != null)
                                    SetIcon(normalSprite, 91204855, false);
                                if (highSprite != null)
                                    SetIcon(highSprite, 91204854, false);
                                break;
                        }
                        //设置选中
                        if (m_arrGraphicsItem[i].m_eGraphicsType == m_iLogic.AudioConfigSetter.GraphicsChannel)
                        {
                            // Only the matching toggle is set on; the others are not switched off
                            // here.
                            m_arrGraphicsItem[i].m_uiToggleCheck.Set(true);
                        }

                        // Every graphics toggle shares OnChangeSetting with the shield and audio
                        // toggles, so any of these clicks saves the whole panel.
                        ToolsForUI.AddClickEvent(m_arrGraphicsItem[i].m_uiToggleCheck.gameObject, OnChangeSetting);
                    }
                }
                #endregion

                #region 屏蔽其他玩家的模型
                if (m_uiShieldOtherPlayerModel != null)
                {
                    m_uiShieldOtherPlayerModel.Set(m_iLogic.AudioConfigSetter.ShieldOtherPlayerModel);
                    ToolsForUI.AddClickEvent(m_uiShieldOtherPlayerModel.gameObject, OnChangeSetting);
                }
                #endregion

                #region 屏蔽其他玩家的技能特效
                if (m_uiShieldOtherPlayerSkillEffects != null)
                {
                    m_uiShieldOtherPlayerSkillEffects.Set(m_iLogic.AudioConfigSetter.ShieldOtherPlayerSkillEffects);
                    ToolsForUI.AddClickEvent(m_uiShieldOtherPlayerSkillEffects.gameObject, OnChangeSetting);
                }
                #endregion

                #region 屏蔽聊天气泡
                if (m_uiShieldChatDialog != null)
                {
                    m_uiShieldChatDialog.Set(m_iLogic.AudioConfigSetter.ShieldChatDialog);
                    ToolsForUI.AddClickEvent(m_uiShieldChatDialog.gameObject, OnChangeSetting);
                }
                #endregion

                #region 音乐音量设置
                if (m_uiMusicItem != null && m_uiMusicItem.m_uiToggleCheck != null && m_uiMusicItem.m_uiSliderValue != null)
                {
                    m_uiMusicItem.m_uiToggleCheck.Set(m_iLogic.AudioConfigSetter.GameMusic.ConfigState);
                    // The slider value is set before eventMusicChange is attached, so loading it
                    // does not call OnMusicValueChange or SetAudioVolume.
                    m_uiMusicItem.m_uiSliderValue.value = m_iLogic.AudioConfigSetter.GameMusic.ConfigValue;

                    ToolsForUI.AddClickEvent(m_uiMusicItem.m_uiToggleCheck.gameObject, OnChangeSetting);
                    eventMusicChange = new EventDelegate(OnMusicValueChange);
                    m_uiMusicItem.m_uiSliderValue.onChange.Add(eventMusicChange);
                }
                #endregion

                #region 音效声音设置
                if (m_uiSoundEffect != null && m_uiSoundEffect.m_uiToggleCheck != null && m_uiSoundEffect.m_uiSliderValue != null)
                {
                    m_uiSoundEffect.m_uiToggleCheck.Set(m_iLogic.AudioConfigSetter.SoundEffect.ConfigState);
                    m_uiSoundEffect.m_uiSliderValue.value = m_iLogic.AudioConfigSetter.SoundEffect.ConfigValue;

                    ToolsForUI.AddClickEvent(m_uiSoundEffect.m_uiToggleCheck.gameObject, OnChangeSetting);
                    eventSoundChange = new EventDelegate(OnSoundEffectChange);
                    m_uiSoundEffect.m_uiSliderValue.onChange.Add(eventSoundChange);
                }
                #endregion
            }
        }

        /// <summary>
        /// 音乐背景音量回调
        /// </summary>
        private void OnMusicValueChange()
        {
            // A slider move changes only GameMusic.ConfigValue; the on/off state is saved by
            // OnChangeSetting.
            m_iLogic.AudioConfigSetter.GameMusic.ConfigValue = m_uiMusicItem.m_uiSliderValue.value;
            m_iLogic.SetAudioVolume();
        }

        /// <summary>
        /// 音效声音音量回调
        /// </summary>
        private void OnSoundEffectChange()
        {
            // Same as the music callback, applied to SoundEffect.
            m_iLogic.AudioConfigSetter.SoundEffect.ConfigValue = m_uiSoundEffect.m_uiSliderValue.value;
            m_iLogic.SetAudioVolume();
        }


        /// <summary>
        /// 改变系统设置 状态改变时
        /// </summary>
        private void OnChangeSetting(GameObject go)
        {
            if (m_iLogic != null)
            {
                #region//画质
                // Each checked toggle assigns GraphicsChannel, so if two were checked the later
                // one in the array wins; if none is checked, the stored level is kept.
                for (int i = 0; i < m_arrGraphicsItem.Length; i++)
                {
                    if (m_arrGraphicsItem[i] != null && m_arrGraphicsItem[i].m_uiToggleCheck != null)
                    {
                        if (m_arrGraphicsItem[i].m_uiToggleCheck.value)
                        {
                            m_iLogic.AudioConfigSetter.GraphicsChannel = m_arrGraphicsItem[i].m_eGraphicsType;
                        }
                    }
                }
                #endregion

                #region 屏蔽其他玩家的模型
                if (m_uiShieldOtherPlayerModel != null)
                {
                    m_iLogic.AudioConfigSetter.ShieldOtherPlayerModel = m_uiShieldOtherPlayerModel.value;
                }
                #endregion

                #region 屏蔽其他玩家的技能特效
                if (m_uiShieldOtherPlayerSkillEffects != null)
                {
                    m_iLogic.AudioConfigSetter.ShieldOtherPlayerSkillEffects = m_uiShieldOtherPlayerSkillEffects.value;
                }
                #endregion

                #region 屏蔽聊天气泡
                if (m_uiShieldChatDialog != null)
                {
                    m_iLogic.AudioConfigSetter.ShieldChatDialog = m_uiShieldChatDialog.value;
                }
                #endregion

                #region 音乐音量设置
                // Only ConfigState is saved on a click; the slider's ConfigValue is saved by its
                // onChange callback.
                if (m_uiMusicItem != null && m_uiMusicItem.m_uiToggleCheck != null && m_uiMusicItem.m_uiSliderValue != null)
                {
                    m_iLogic.AudioConfigSetter.GameMusic.ConfigState = m_uiMusicItem.m_uiToggleCheck.value;
                }
                #endregion

                #region 音效声音设置
                // The sound state is the last flag written, so SetAudioOpenState runs once per
                // click with every value already in place.
                if (m_uiSoundEffect != null && m_uiSoundEffect.m_uiToggleCheck != null && m_uiSoundEffect.m_uiSliderValue != null)
                {
                    m_iLogic.AudioConfigSetter.SoundEffect.ConfigState = m_uiSoundEffect.m_uiToggleCheck.value;
                }
                #endregion

                //设置音频信息
                m_iLogic.SetAudioOpenState();
            }
        }


        public override void Release()
        {
            // Guarded by the same null checks plus the stored delegate, so a board whose audio
            // blocks were skipped in Init releases without touching missing widgets.
            if (m_uiMusicItem != null&&m_uiMusicItem.m_uiSliderValue!=null && eventMusicChange != null)
            {
                m_uiMusicItem.m_uiSliderValue.onChange.Remove(eventMusicChange);
            }
            if (m_uiSoundEffect != null && m_uiSoundEffect.m_uiSliderValue != null && eventSoundChange != null)
            {
                m_uiSoundEffect.m_uiSliderValue.onChange.Remove(eventSoundChange);
            }
        }

    }
}

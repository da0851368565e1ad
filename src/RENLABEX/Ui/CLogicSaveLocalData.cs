/*
 * Persists settings objects as strings in local settings and rebuilds them, falling back to
 * defaults. CLogicSaveLocalData writes each ConfigDataBase subclass under a key built from its
 * type name and an int flag. LoadConfig reads that string back through SetSettingDict; when the
 * entry is missing or unreadable, it calls Init and saves the result at once. ChatConfigData is
 * one such subclass: it packs two quick channels and two channel-to-bool maps into a
 * pipe-separated string and answers per-channel queries from those maps. Its defaults come from
 * the option lists of UiSettingLogic.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class CLogicSaveLocalData
    {

        private CMoudlePlay m_iMoudlePlay;

        public CLogicSaveLocalData(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        /// <summary>
        /// Stores under renlabex_local_setting_json_ followed by the runtime type name, an
        /// underscore and the flag, so flag 0 gives a key ending in _0. Saving clears
        /// m_bCacheConfigFlag, which marks the object as matching stored data. Null input writes
        /// nothing.
        /// </summary>
        public void SaveConfig<T>(T aData, int flag = 0) where T : ConfigDataBase
        {
            if (aData != null)
            {
                LocalSettingHelper.SetString("renlabex_local_setting_json_" + aData.GetType().Name + "_" + flag, aData.GetSettingDict());
                aData.m_bCacheConfigFlag = false;
            }
        }

        /// <summary>
        /// The key uses typeof(T).Name while SaveConfig uses the runtime type, so the two match
        /// when the saved object is exactly a T.
        /// </summary>
        public T LoadConfig<T>(int flag = 0) where T : ConfigDataBase, new()
        {
            T aData = null;
            string strData = null;
            strData = LocalSettingHelper.GetString("renlabex_local_setting_json_" + typeof(T).Name + "_" + flag, null);

            if (strData != null)
            {
                try
                {
                    aData = new T();
                    // A false return or an exception here discards the half-filled object, so a
                    // bad string never reaches the caller.
                    if (!aData.SetSettingDict(strData))
                    {
                        aData = null;
                    }
                }
                catch
                {
                    aData = null;
                }
            }

            // The default built by Init is written back at once, so the next load finds a stored
            // entry instead of building defaults again.
            if (aData == null)
            {
                aData = new T();
                aData.Init();
                SaveConfig(aData, flag);
            }

            return aData;
        }
    }

    public abstract class ConfigDataBase
    {
        /// <summary>
        /// Set by callers that change the object without saving, as SetDragonCacheConfig does;
        /// SaveConfig sets it back to false.
        /// </summary>
        public bool m_bCacheConfigFlag = false;
        public abstract void Init();
        public abstract string GetSettingDict();
        public abstract bool SetSettingDict(string dicSet);
    }
    #region ChatSetting
    /// <summary>
    /// Serialization keeps only channels whose map value is true, so after a round trip a false
    /// entry and a missing key both read as off.
    /// </summary>
    public class ChatConfigData : ConfigDataBase
    {
        public E_ChannelType m_aQuickSoundChannel = E_ChannelType.World;
        public E_ChannelType m_aQuickChatChannel = E_ChannelType.World;
        /// <summary>
        /// Null until Init or SetSettingDict runs; the query methods check for null, but
        /// ResetValueBySever needs both maps already created.
        /// </summary>
        MELRATRADictionary<E_ChannelType, bool> m_dicAcceptChannelHide;
        MELRATRADictionary<E_ChannelType, bool> m_dicAutoPlayChannelHide;

        public MELRATRADictionary<E_ChannelType, bool> GetAcceptChannel()
        {
            return m_dicAcceptChannelHide;
        }

        public MELRATRADictionary<E_ChannelType, bool> GetAutoPlayChannel()
        {
            return m_dicAutoPlayChannelHide;
        }

        public override void Init()
        {
            // Init makes quick sound Family, while a bare new instance starts on World;
            // SetSettingDict overwrites both when loading.
            m_aQuickSoundChannel = E_ChannelType.Family;
            m_aQuickChatChannel = E_ChannelType.World;
            m_dicAcceptChannelHide = new MELRATRADictionary<E_ChannelType, bool>();
            m_dicAutoPlayChannelHide = new MELRATRADictionary<E_ChannelType, bool>();
            // Every accept channel starts on; from AutoPlayOption, World and Battle start off and
            // the other five start on.
            for (int i = 0; i < UiSettingLogic.AcceptChannelOption.Count; ++i)
            {
                m_dicAcceptChannelHide.Add(UiSettingLogic.AcceptChannelOption[i], true);
            }
            for (int i = 0; i < UiSettingLogic.AutoPlayOption.Count; ++i)
            {
                switch (UiSettingLogic.AutoPlayOption[i])
                {
                    case E_ChannelType.None:
                    case E_ChannelType.Camp:
                    case E_ChannelType.Family:
                    case E_ChannelType.Team:
                    case E_ChannelType.Private:
                        m_dicAutoPlayChannelHide.Add(UiSettingLogic.AutoPlayOption[i], true);
                        break;
                    default:
                        m_dicAutoPlayChannelHide.Add(UiSettingLogic.AutoPlayOption[i], false);
                        break;
                }
            }
        }

        /// <summary>
        /// Server lists name only enabled channels: each map is cleared and every listed id is set
        /// true, so a channel left out of chatAgree reads as closed afterwards.
        /// </summary>
        public void ResetValueBySever(int quickTalk, int quickChat, System.Collections.Generic.List<int> chatAgree, System.Collections.Generic.List<int> autoPlay)
        {
            m_aQuickSoundChannel = (E_ChannelType)quickTalk;
            m_aQuickChatChannel = (E_ChannelType)quickChat;
            m_dicAcceptChannelHide.Clear();
            for (int i = 0; i < chatAgree.Count; i++)
            {
                m_dicAcceptChannelHide[(E_ChannelType)chatAgree[i]] = true;
            }
            m_dicAutoPlayChannelHide.Clear();
            for (int i = 0; i < autoPlay.Count; i++)
            {
                m_dicAutoPlayChannelHide[(E_ChannelType)autoPlay[i]] = true;
            }
        }

        /// <summary>
        /// Format is sound|chat|accepted ids|autoplay ids, with a comma after each id. E.g. with
        /// enum values 3 and 1, accept channels 0 and 2 on and no autoplay channel on, the result
        /// is 3|1|0,2,|.
        /// </summary>
        public override string GetSettingDict()
        {
            System.Text.StringBuilder sRet = new System.Text.StringBuilder(50);
            sRet.Append((int)m_aQuickSoundChannel);
            sRet.Append("|");
            sRet.Append((int)m_aQuickChatChannel);
            sRet.Append("|");
            for (int i = 0; i < m_dicAcceptChannelHide.AllElement.Count; i++)
            {
                if (m_dicAcceptChannelHide.AllElement[i].value)
                {
                    sRet.Append((int)m_dicAcceptChannelHide.AllElement[i].key);
                    sRet.Append(",");
                }
            }
            sRet.Append("|");
            for (int i = 0; i < m_dicAutoPlayChannelHide.AllElement.Count; i++)
            {
                if (m_dicAutoPlayChannelHide.AllElement[i].value)
                {
                    sRet.Append((int)m_dicAutoPlayChannelHide.AllElement[i].key);
                    sRet.Append(",");
                }
            }
            return sRet.ToString();
        }

        public override bool SetSettingDict(string strSet)
        {
            // Empty parts are kept, so an empty channel list still leaves 4 parts and loads as
            // an empty list.
            var vArray = strSet.Split("|".ToCharArray(), StringSplitOptions.None);
            // Fewer than 4 parts returns false before any field changes; a non-numeric part makes
            // int.Parse throw instead, which LoadConfig catches.
            if (vArray.Length >= 4)
            {
                m_aQuickSoundChannel = (E_ChannelType)int.Parse(vArray[0]);
                m_aQuickChatChannel = (E_ChannelType)int.Parse(vArray[1]);
                // RemoveEmptyEntries drops the empty item left by the trailing comma.
                var vDetails = vArray[2].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                m_dicAcceptChannelHide = new MELRATRADictionary<E_ChannelType, bool>();
                for (int i = 0; i < vDetails.Length; i++)
                {
                    m_dicAcceptChannelHide[(E_ChannelType)int.Parse(vDetails[i])] = true;
                }
                vDetails = vArray[3].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                m_dicAutoPlayChannelHide = new MELRATRADictionary<E_ChannelType, bool>();
                for (int i = 0; i < vDetails.Length; i++)
                {
                    m_dicAutoPlayChannelHide[(E_ChannelType)int.Parse(vDetails[i])] = true;
                }
            }
            else
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Channels not in the map, or a map that is still null, count as closed.
        /// </summary>
        public bool IsMiniChatOpen(E_ChannelType eType)
        {
            if (GetAcceptChannel() != null)
            {
                if (GetAcceptChannel().ContainsKey(eType))
                {
                    return GetAcceptChannel()[eType];
                }
            }
            return false;
        }

        public bool IsAutoPlaySettingOpen(E_ChannelType eType)
        {
            if (GetAutoPlayChannel() != null)
            {
                if (GetAutoPlayChannel().ContainsKey(eType))
                {
                    return GetAutoPlayChannel()[eType];
                }
            }
            return false;
        }

        /// <summary>
        /// Auto play needs the channel present and true in both maps; a key found in only one map
        /// gives false.
        /// </summary>
        public bool IsAutoPlayOpen(E_ChannelType eType)
        {
            if (GetAcceptChannel() != null)
            {
                if (GetAcceptChannel().ContainsKey(eType))
                {
                    if (GetAutoPlayChannel() != null)
                    {
                        if (GetAutoPlayChannel().ContainsKey(eType))
                        {
                            return (GetAutoPlayChannel()[eType] && GetAcceptChannel()[eType]);
                        }
                    }
                }
            }
            return false;
        }
    }
    #endregion

}

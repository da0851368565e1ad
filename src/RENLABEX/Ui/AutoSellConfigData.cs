/*
 * Holds the per-quality auto-sell and pickup switches plus an automatic blood-use setting, and
 * turns them to and from one text line. GetSettingDict writes the sell qualities, then the pickup
 * qualities, then the blood state and value, with "|" between the three parts. SetSettingDict
 * reads that same layout back into new objects. The ResetBySever methods rebuild one channel from
 * a server list of quality numbers. Init fills the defaults and must run before the channels are
 * read.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    public class AutoSellConfigData : ConfigDataBase
    {
        /// <summary>
        /// Maps each quality to whether items of that quality are auto-sold; GetSettingDict writes
        /// only the keys whose value is true.
        /// </summary>
        private MELRATRADictionary<E_Quality, bool> m_AutoSellChannel;
        public MELRATRADictionary<E_Quality, bool> AutoSellChannel
        {
            get
            {
                return m_AutoSellChannel;
            }
        }

        /// <summary>
        /// Maps each quality to whether items of that quality are picked up; it is serialized the
        /// same way as the sell channel.
        /// </summary>
        private MELRATRADictionary<E_Quality, bool> m_PickupItemChannel;
        public MELRATRADictionary<E_Quality, bool> PickupItemChannel
        {
            get
            {
                return m_PickupItemChannel;
            }
        }

        private AutoUseBloodSetter m_AutoUseBlood;
        public AutoUseBloodSetter AutoUseBlood
        {
            get
            {
                return m_AutoUseBlood;
            }
        }

        /// <summary>
        /// Keeps a saved state and value beside a pending pair: SetTempConfig changes only the
        /// pending pair, and SaveTempConfigState copies it into ConfigState and ConfigValue once
        /// Init has run.
        /// </summary>
        public class AutoUseBloodSetter
        {
            public bool ConfigState = false;
            public float ConfigValue = 0;
            private bool m_bTempBloodState;
            public float m_fTempBloodValue;
            private bool m_bIsInit = false;
            /// <summary>
            /// Copies the saved pair into the pending pair and unlocks SaveTempConfigState; calling
            /// it again throws away any unsaved pending change.
            /// </summary>
            public void Init()
            {
                m_bTempBloodState = ConfigState;
                m_fTempBloodValue = ConfigValue;
                m_bIsInit = true;
            }
            public void SetTempConfig(bool state, float value)
            {
                m_bTempBloodState = state;
                m_fTempBloodValue = value;
            }
            /// <summary>
            /// Does nothing until Init has run on this instance, so a setter made by the outer Init
            /// or by SetSettingDict ignores saves until its own Init is called.
            /// </summary>
            public void SaveTempConfigState()
            {
                if (m_bIsInit == false)
                   return;
                ConfigState = m_bTempBloodState;
                ConfigValue = m_fTempBloodValue;
            }
        }



        /// <summary>
        /// Every quality, including None and Max, starts as not sold; every quality except None and
        /// Max starts as picked up.
        /// </summary>
        public override void Init()
        {
            m_AutoSellChannel = new MELRATRADictionary<E_Quality, bool>();
            m_PickupItemChannel = new MELRATRADictionary<E_Quality, bool>();
            m_AutoUseBlood = new AutoUseBloodSetter();
            foreach (E_Quality quality in Enum.GetValues(typeof(E_Quality)))
            {
                m_AutoSellChannel.Add(quality, false);
            }
            foreach (E_Quality quality in Enum.GetValues(typeof(E_Quality)))
            {
                if (quality == E_Quality.E_Quality_None || quality == E_Quality.E_Quality_Max)
                   continue;
                m_PickupItemChannel.Add(quality, true);
            }
            // Sets both the saved and the pending blood pair to true and 0.5; the setter's own
            // Init is not called, so SaveTempConfigState still does nothing afterwards.
            ResetAutoUseBlood();
        }

        /// <summary>
        ///  设置售卖通道
        /// </summary>
        public void ResetSellEquipValueBySever(List<int> sellEquipStates)
        {
            // After Clear only the listed qualities are marked true and the others are not added
            // back as false. Any int casts to E_Quality, so numbers outside the enum become keys
            // as well.
            m_AutoSellChannel.Clear();
            for (int i = 0; i < sellEquipStates.Count; i++)
			{
                m_AutoSellChannel[(E_Quality)sellEquipStates[i]] = true;
			}
        }

        /// <summary>
        /// 设置拾取
        /// </summary>
        public void ReseltPickupValueBySever(List<int> pickupStates)
        {
            // Works like ResetSellEquipValueBySever: an empty list leaves no pickup quality
            // enabled.
            m_PickupItemChannel.Clear();
            for (int i = 0; i < pickupStates.Count; i++)
            {
                m_PickupItemChannel[(E_Quality)pickupStates[i]] = true;
            }
        }

        public void ResetAutoUseBlood()
        {
            // Both the pending pair and the saved pair are set, so a later SaveTempConfigState
            // cannot bring back older pending values.
            m_AutoUseBlood.SetTempConfig(true, 0.5f);
            m_AutoUseBlood.ConfigState = true;
            m_AutoUseBlood.ConfigValue = 0.5f;
        }


        /// <summary>
        /// {1,3}|{1,3}
        /// </summary>
        public override string GetSettingDict()
        {
            // Example output with sell qualities 1 and 3, pickup quality 2 and blood true at 0.5
            // is "1,3,|2,|True,0.5". The trailing commas are dropped again when SetSettingDict
            // splits with RemoveEmptyEntries.
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            int nCount = m_AutoSellChannel.AllElement.Count;
            for (int i = 0; i < nCount; i++)
            {
                if (m_AutoSellChannel.AllElement[i].value)
                {
                    builder.Append((int)m_AutoSellChannel.AllElement[i].key);
                    builder.Append(",");
                }
            }
            // The separator is written even when no quality is on, so the line always has three
            // parts, e.g. "||True,0.5".
            builder.Append("|");

             nCount = m_PickupItemChannel.AllElement.Count;
             for (int i = 0; i < nCount; i++)
             {
                 if (m_PickupItemChannel.AllElement[i].value)
                 {
                     builder.Append((int)m_PickupItemChannel.AllElement[i].key);
                     builder.Append(",");
                 }
             }
             builder.Append("|");

             // bool uses its default ToString; the float is written with the invariant culture,
             // so its decimal separator is always a point.
             builder.Append(m_AutoUseBlood.ConfigState);
             builder.Append(",");
             builder.Append(m_AutoUseBlood.ConfigValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
             return builder.ToString();
        }

        /// <summary>
        /// Replaces all three members before checking the part count, so a false result still
        /// leaves empty channels and a fresh setter with false and 0. Bad numbers or booleans make
        /// int.Parse, bool.Parse or float.Parse throw, and that exception leaves the same partly
        /// rebuilt state.
        /// </summary>
        public override bool SetSettingDict(string strSet)
        {
            string strSplit = "|";
            var strs = strSet.Split(strSplit.ToCharArray());
            m_AutoSellChannel = new MELRATRADictionary<E_Quality, bool>();
            m_PickupItemChannel = new MELRATRADictionary<E_Quality, bool>();
            m_AutoUseBlood = new AutoUseBloodSetter();
            if (strs.Length >= 3)
            {
                var str1 = strs[0];
                string strSplitValue = ",";
                // RemoveEmptyEntries drops the empty piece after a trailing comma, and an empty
                // part yields no qualities at all.
                var str1Value = str1.Split(strSplitValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < str1Value.Length; i++)
                {
                    m_AutoSellChannel[(E_Quality)int.Parse(str1Value[i])] = true;
                }

                var str2 = strs[1];
                var str2Value = str2.Split(strSplitValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < str2Value.Length; i++)
                {
                    m_PickupItemChannel[(E_Quality)int.Parse(str2Value[i])] = true;
                }

                var str3 = strs[2];
                var str3Value = str3.Split(strSplitValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // With fewer than two pieces the setter keeps the defaults false and 0. bool.Parse
                // ignores case, so the "True" written by GetSettingDict reads back.
                if (str3Value.Length >= 2)
                {
                    m_AutoUseBlood.ConfigState = bool.Parse(str3Value[0]);
                    m_AutoUseBlood.ConfigValue = float.Parse(str3Value[1], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            else
            {
                return false ;
            }
            return true;
        }
    }
}

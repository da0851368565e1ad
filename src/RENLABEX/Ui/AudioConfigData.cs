/*
 * Stores the graphics level, three Shield toggles and music and sound settings, each an on/off
 * state with a value, and converts them to and from a pipe-separated string. Init sets the
 * defaults and GetSettingDict writes them out in a fixed order. SetSettingDict reads that same
 * order back by position. GetSettingDict reads GameMusic and SoundEffect directly, so Init, or a
 * SetSettingDict that parsed both pairs, has to run first.
 */
using UnityEngine;
using System;

namespace RENLABEX.Ui
{
    public class AudioConfigData : ConfigDataBase
    {
        public E_GraphicsType GraphicsChannel = E_GraphicsType.Normal;
        public bool ShieldOtherPlayerModel = false;
        public bool ShieldOtherPlayerSkillEffects = false;
        public bool ShieldChatDialog = false;
        public MusicSetter GameMusic;
        public MusicSetter SoundEffect;

        /// <summary>
        /// Pairs an on/off state with a float value. Its field defaults are false and 0; Init
        /// replaces them with true and 0.7.
        /// </summary>
        public class MusicSetter
        {
            public bool ConfigState = false;
            public float ConfigValue = 0;

        }

        public override void Init()
        {
            // Reads the stored graphics level, falling back to the device's detected level.
            GraphicsChannel = (E_GraphicsType)RENLABEX.Engine.LocalSettingHelper.GetInt("DefaultGraphicsType", (int)Engine.PerformanceDeviceManager.GetInstance().GetGraphicType());
            // Middle is never kept; it is always mapped to Normal, here and on load.
            if (GraphicsChannel == E_GraphicsType.Middle)
            {
                GraphicsChannel = E_GraphicsType.Normal;
            }

            ShieldOtherPlayerModel = false;
            ShieldOtherPlayerSkillEffects = false;
            ShieldChatDialog = false;
            GameMusic = new MusicSetter();
            // Music and sound both default to on at 0.7.
            GameMusic.ConfigState = true;
            GameMusic.ConfigValue = 0.7f;
            SoundEffect = new MusicSetter();
            SoundEffect.ConfigState = true;
            SoundEffect.ConfigValue = 0.7f;
        }

        //{1, true, true, true, 10, true, 10}
        public override string GetSettingDict()
        {
            // Format is graphics|model|effects|music state,value|sound state,value|chat|, with a
            // trailing "|".
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // The enum is written as its integer, which SetSettingDict turns back with int.Parse
            // and a cast.
            builder.Append((int)GraphicsChannel);
            builder.Append("|");
            // Bools use their default ToString, "True" or "False", which bool.Parse accepts on the
            // way back. After Init the output is the graphics integer followed by
            // "|False|False|True,0.7|True,0.7|False|".
            builder.Append(ShieldOtherPlayerModel);
            builder.Append("|");
            builder.Append(ShieldOtherPlayerSkillEffects);
            builder.Append("|");
            builder.Append(GameMusic.ConfigState);
            builder.Append(",");
            builder.Append(GameMusic.ConfigValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            builder.Append("|");
            builder.Append(SoundEffect.ConfigState);
            builder.Append(",");
            builder.Append(SoundEffect.ConfigValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
            builder.Append("|");
            builder.Append(ShieldChatDialog);
            builder.Append("|");
            return builder.ToString();
        }

        public override bool SetSettingDict(string dicSet)
        {
            string strSplit = "|";
            // Empty entries are removed, so the trailing "|" does not count toward the six
            // required parts.
            var strs = dicSet.Split(strSplit.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // With fewer than six parts, false is returned before any field is touched. Parts past
            // the sixth are ignored.
            if (strs.Length >= 6)
            {
                // The cast does not check that the number is a defined member of E_GraphicsType.
                GraphicsChannel = (E_GraphicsType)int.Parse(strs[0]);
                if (GraphicsChannel == E_GraphicsType.Middle)
                {
                    GraphicsChannel = E_GraphicsType.Normal;
                }

                ShieldOtherPlayerModel = bool.Parse(strs[1]);
                ShieldOtherPlayerSkillEffects = bool.Parse(strs[2]);

                // Music is at index 3, sound at 4 and the chat toggle at 5, matching the order
                // GetSettingDict writes them.
                var str3 = strs[3];
                string strSplitValue = ",";
                // For example, "True,0.7" splits into "True" and "0.7"; a part with no comma
                // yields one entry and fails the length check below.
                var str3Value = str3.Split(strSplitValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // If a pair is short, the previous MusicSetter object is kept as is.
                if (str3Value.Length >= 2)
                {
                    GameMusic = new MusicSetter();
                    GameMusic.ConfigState = bool.Parse(str3Value[0]);
                    GameMusic.ConfigValue = float.Parse(str3Value[1], System.Globalization.CultureInfo.InvariantCulture);
                }

                var str4 = strs[4];
                var str4Value = str4.Split(strSplitValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                // Same rule as the music pair: a short pair keeps the existing SoundEffect.
                if (str4Value.Length >= 2)
                {
                    SoundEffect = new MusicSetter();
                    SoundEffect.ConfigState = bool.Parse(str4Value[0]);
                    SoundEffect.ConfigValue = float.Parse(str4Value[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                // Parse failures throw part way, leaving earlier fields already overwritten.
                ShieldChatDialog = bool.Parse(strs[5]);
                // True means all six parts were read. The two pairs may still have been skipped
                // when short.
                return true;
            }
            return false;
        }
    }
}

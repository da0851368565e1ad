/*
 * Stores three auto-accept switches for invites, applications and friend applications, filled from
 * Init, from a server list of codes, or from a saved "|"-separated line. GetSettingDict writes the
 * switches in invite, apply, friend-apply order, and SetSettingDict reads them back in that order.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class SocializingConfigData : ConfigDataBase
    {
        public bool AutoAgreeInvite = false;
        public bool AutoAgreeApply = false;
        public bool AgreeFirendApply = false;
        public override void Init()
        {
            AutoAgreeInvite = false;
            AutoAgreeApply = false;
            AgreeFirendApply = false;
        }

        /// <summary>
        /// 设置是否自动同意
        /// </summary>
        public void ResetValueBySever(List<int> autoStates)
        {
            // Init clears all three switches first, so any switch whose code is missing from the
            // list ends up false. Codes other than 1, 2 and 3 are ignored, and repeats change
            // nothing.
            Init();
            for (int i = 0; i < autoStates.Count; i++)
            {
                if (autoStates[i] == 1)
                {
                    AutoAgreeApply = true;
                }
                else if (autoStates[i] == 2)
                {
                    AutoAgreeInvite = true;
                }
                else if (autoStates[i] == 3)
                {
                    AgreeFirendApply = true;
                }
            }
        }

        public override string GetSettingDict()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            // Example: invite true and the others false gives "True|False|False".
            builder.Append(AutoAgreeInvite);
            builder.Append("|");
            builder.Append(AutoAgreeApply);
            builder.Append("|");
            builder.Append(AgreeFirendApply);
            return builder.ToString();
        }

        public override bool SetSettingDict(string dicSet)
        {
            string strSplit = "|";
            // Unlike the auto-sell data, nothing changes on a false return. Parts past the third
            // are ignored, and text that is not a boolean makes bool.Parse throw.
            var strs = dicSet.Split(strSplit.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (strs.Length >= 3)
            {
                AutoAgreeInvite = bool.Parse(strs[0]);
                AutoAgreeApply = bool.Parse(strs[1]);
                AgreeFirendApply = bool.Parse(strs[2]);
                return true;
            }
            return false;
        }
    }
}

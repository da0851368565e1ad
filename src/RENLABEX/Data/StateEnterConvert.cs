/*
 * Converts "state:time:script" entries separated by ';' into a StateEnterData array, or leaves
 * null when no entry is valid.
 */
using UnityEngine;
using LiteExtra;
using System.Collections.Generic;
using RENLABEX.Game;
namespace RENLABEX.Data
{
    public class StateEnterConvert : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            _Obj = null;
            if (!(_Val is string))
            {
                return;
            }
            List<StateEnterData> lis = new List<StateEnterData>();
            string[] ss = (_Val as string).Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            if (ss == null) return;
            for (int i = 0; i < ss.Length; i++)
            {
                string[] sss = ss[i].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                // Entries with anything other than exactly three parts are skipped, so a script
                // containing ':' is dropped.
                if (sss.Length == 3)
                {
                    StateEnterData data = new StateEnterData();
                    data.strState = sss[0];
                    // The time parses with the invariant culture, so "Idle:0.5:run" gives 0.5 in
                    // any locale; a non-numeric time throws.
                    data.fEnterTime = System.Convert.ToSingle(sss[1], System.Globalization.CultureInfo.InvariantCulture);
                    data.strScript = sss[2];
                    lis.Add(data);
                }
            }
            if (lis.Count > 0)
            {
                _Obj = lis.ToArray();
            }
        }
    }

}

/*
 * Parses a script string such as "3,a,b;5" into COprate entries. ';' separates operations, the
 * first ',' token is the E_Oprate number, and later tokens become arrParas. A static list collects
 * the results and is cleared before and after each parse, so every call returns its own array.
 */
namespace RENLABEX.Data
{
    using RENLABEX.Game;
    using System;
    using System.Collections.Generic;

    public class ScriptArrayConvert
    {
        private static List<COprate> ltOprate = new List<COprate>();

        public static COprate[] To(string strScripts)
        {
            ltOprate.Clear();
            // Null or empty input returns null, while a string of only separators returns an empty
            // array.
            if (!string.IsNullOrEmpty(strScripts))
            {
                List<string> list = new List<string>();
                string[] strArray = strScripts.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if ((strArray != null) && (strArray.Length != 0))
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        string[] strArray2 = strArray[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if ((strArray2 != null) && (strArray2.Length != 0))
                        {
                            // Convert.ToInt32 throws on a non-numeric operation token.
                            COprate item = new COprate {
                                oprate = (E_Oprate) Convert.ToInt32(strArray2[0])
                            };
                            // An operation with no parameters leaves arrParas unassigned. The
                            // reused list is cleared for each entry and copied by ToArray, so
                            // entries never share a parameter array.
                            if (strArray2.Length > 1)
                            {
                                list.Clear();
                                for (int j = 1; j < strArray2.Length; j++)
                                {
                                    list.Add(strArray2[j]);
                                }
                                item.arrParas = list.ToArray();
                            }
                            ltOprate.Add(item);
                        }
                    }
                }
                COprate[] oprateArray2 = ltOprate.ToArray();
                ltOprate.Clear();
                return oprateArray2;
            }
            ltOprate.Clear();
            return null;
        }
    }
}

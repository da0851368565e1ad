/*
 * Describes one login popup row and turns its child_interface text into a GotoUI target.
 */
using System;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("login_popup")]
    public class LoginProcessData:AData<LoginProcessData>
    {
        [ADataAttribute.ParamProperty("child_interface")]
        public string child_interface;


        /// <summary>
        /// Parses "type#para1:para2" into a new GotoUI on every read, so "5#10:20" gives eType
        /// (E_UIForType)5, nPara1 10 and nPara2 20. It returns null for anything without exactly
        /// two '#' parts and two ':' parts, or with a non-numeric value.
        /// </summary>
        public GotoUI Interface
        {
            get
            {
                string[] strList = child_interface.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (strList != null)
                {
                    if (strList.Length == 2)
                    {
                        string[] para = strList[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (para != null)
                        {
                            if (para.Length == 2)
                            {
                                int eUIForType = 0;
                                int para1 = 0;

                                int para2 = 0;

                                if (int.TryParse(strList[0], out eUIForType)
                                    && int.TryParse(para[0], out para1)
                                    && int.TryParse(para[1], out para2)
                                    )
                                {
                                    return new GotoUI() { eType = (E_UIForType)eUIForType, nPara1 = para1, nPara2 = para2 };
                                }

                            }
                        }
                    }
                }
                return null;

            }
        }



    }
}

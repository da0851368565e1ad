/*
 * Picks the display text for a property record: name_rp when set, otherwise clt_show or an empty
 * string, with bDefault false only when name_rp was used.
 */
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiBagCommonTools
    {
        
        public static string GetPropTxt(PropertyData aPropertyData, out bool bDefault)
        {
            bDefault = true;
            if(null == aPropertyData)
            {
                return string.Empty;
            }

            if(null == aPropertyData.name_rp)
            {
                return null != aPropertyData.clt_show ? aPropertyData.clt_show : string.Empty;
            }
            bDefault = false;
            return aPropertyData.name_rp;
        }
    }
}

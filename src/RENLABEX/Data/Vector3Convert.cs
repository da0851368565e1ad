/*
 * Converts one table cell into a Vector3 for the data attribute loader's property conversion. To
 * takes the raw cell value and hands back the result through its out parameter, splitting on
 * commas and parsing each part as a float.
 */
using UnityEngine;
using LiteExtra;
namespace RENLABEX.Data
{
    /// <summary>
    /// Reads "x,y,z" or "x,y" into a Vector3; a two-part cell gives z = 0, e.g. "1.5,2" becomes
    /// (1.5, 2, 0).
    /// </summary>
    public class Vector3Convert : ADataAttribute.AConvertProperty
    {
        public override void To(object _Val, out object _Obj)
        {
            // An out parameter must be assigned before any return, so null is set first and stays
            // the result for a non-string value.
            _Obj = null;
            if (!(_Val is string))
            {
                return;
            }

            string param = _Val as string;

            if (!string.IsNullOrEmpty(param))
            {
                // RemoveEmptyEntries drops empty pieces, so "1,,2" counts as two values and gives
                // (1, 2, 0). Parts beyond the third are ignored: "1,2,3,4" gives (1, 2, 3).
                string[] values = param.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                if (values.Length >= 3)
                {
                    Vector3 pos = new Vector3();
                    // Invariant culture makes '.' the decimal mark whatever the device locale, and
                    // since the cell is split on commas first, the thousands flag never sees a
                    // group separator.
                    float x = 0f, y = 0, z = 0f;
                    // TryParse failures leave the component at 0 instead of rejecting the cell.
                    float.TryParse(values[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out x);
                    float.TryParse(values[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out y);
                    float.TryParse(values[2], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out z);
                    pos.x = x;
                    pos.y = y;
                    pos.z = z;
                    _Obj = pos;
                }
                else if (values.Length >= 2)
                {
                    Vector3 pos = new Vector3();
                    float x = 0f, y = 0;
                    float.TryParse(values[0], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out x);
                    float.TryParse(values[1], System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out y);
                    pos.x = x;
                    pos.y = y;
                    pos.z = 0;
                    _Obj = pos;
                }
                else
                {
                    // A single value or an empty cell yields Vector3.zero, so a non-string is the
                    // only case that leaves null.
                    _Obj = Vector3.zero;
                }
                
            }
            else
            {
                // A null or empty string also gives Vector3.zero here.
                _Obj = Vector3.zero;
            }

          
        }
    }
}

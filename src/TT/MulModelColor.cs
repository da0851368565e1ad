/*
 * Applies a list of shader colours to the materials of this object's renderer, pairing the i-th
 * colour and property name with the i-th material. Start and every LateUpdate call SetValue, so
 * colours are reapplied each frame without a change check. GetValue rebuilds the colour and name
 * arrays from XML, and SaveValue writes them back as numbered attributes.
 */
using System;
using System.Xml;
using UnityEngine;

namespace TT {
    public class MulModelColor : TEffectBase {

        public Color[] col={new Color(1,1,1,1)};
        private Color[] oldcolor = { new Color(1, 1, 1, 1) };
        public string[] colname = { "_Color" };

        // 加载配置
        public override void GetValue(XmlElement ele) {

            // colnum gives the count. Entry i is read from ele itself, or else from child element i, through attributes
            // colorname_i and colvalue_i, e.g. colvalue_0="1,1,1,1". A count of zero or less keeps
            // the current arrays.
            string scol = ele.GetAttribute("colnum");
            // A missing colnum yields an empty string, which int.Parse rejects with an exception.
            int iCol = int.Parse(scol);
            if (iCol > 0)
            {
                colname = new string[iCol];
                col = new Color[iCol];
                for (int i = 0; i < iCol; ++i)
                {
                    // SaveValue writes every attribute on ele itself, so data it saved takes the
                    // first branch. If child i is not an element, the cast gives null.
                    XmlElement ele_col = ele.HasAttribute("colvalue_" + i.ToString()) ? ele : ele.ChildNodes[i] as XmlElement;
                    colname[i] =ele_col.GetAttribute("colorname_"+i.ToString());
                    string sCol = ele_col.GetAttribute("colvalue_"+i.ToString());
                    string[] strs = sCol.Split(',');

                    col[i].r = float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture);
                    col[i].g = float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture);
                    col[i].b = float.Parse(strs[2], System.Globalization.CultureInfo.InvariantCulture);
                    col[i].a = float.Parse(strs[3], System.Globalization.CultureInfo.InvariantCulture);

                }

            }

            base.GetValue(ele);
        }
        void LateUpdate() {
            SetValue();
        }
        // 保存配置
        public override void SaveValue(XmlElement ele) {
            base.SaveValue(ele);
            // Only pairs present in both arrays are written; e.g. 3 colours and 2 names save
            // colnum 2, dropping the third colour.
            int icol = Mathf.Min(col.Length, colname.Length);
            ele.SetAttribute("colnum", icol.ToString());
            for (int i = 0; i < icol; ++i)
            {
                ele.SetAttribute("colorname_" + i, colname[i]);
                // Invariant culture keeps '.' as the decimal mark, so the comma-separated parts
                // parse back in GetValue.
                string sCol = col[i].r.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + col[i].g.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + col[i].b.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + col[i].a.ToString(System.Globalization.CultureInfo.InvariantCulture);

                ele.SetAttribute("colvalue_" + i, sCol);
            }



        }
        void SetValue() {

			if (GetComponent<Renderer> () == true) {
				// The count is capped by colours, names and materials; e.g. 3 colours, 3 names and
				// 2 materials set only materials 0 and 1.
				int iLen = Mathf.Min (col.Length, colname.Length);
				iLen = Mathf.Min (iLen, GetComponent<Renderer> ().materials.Length);
				for (int i = 0; i < iLen; ++i) {
					// materials yields this renderer's own instances, so shared material assets
					// are left unchanged.
					GetComponent<Renderer> ().materials [i].SetColor (colname [i], col [i]);
				}

			}
            

        }
        void Start() {

           

            SetValue();

        }
    }
}

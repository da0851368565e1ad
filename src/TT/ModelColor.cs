/*
 * Pushes one shader colour property onto the renderer materials of this object and, optionally, of
 * all its descendants, and stores that colour in XML. col is the wanted colour and oldcolor the
 * last one applied. LateUpdate and both Brush methods compare the two so work is done only on
 * change, and because they share oldcolor, a colour applied by one path is not re-applied by
 * another. GetValue and SaveValue round-trip colname and the colour as an invariant-culture
 * "r,g,b,a" string.
 */
using System;
using System.Security;
using System.Xml;
using UnityEngine;

namespace TT {
    public class ModelColor : TEffectBase {

        public Color col = new Color (1,1,1,1);
        /// <summary>
        /// Starts different from the default col, so the first LateUpdate applies the colour.
        /// </summary>
        private Color oldcolor =new Color(0,0,0,0);
        public bool bEffectChild;
        public string colname = "_Color";

        public void BrushColor() {
            if (oldcolor == col) {
                return;
            }
            oldcolor = col;

            SetCol (this.transform, bEffectChild);
        }


        /// <summary>
        /// Works on sharedMaterials, so the change reaches every renderer that shares those
        /// material assets rather than this renderer's own instances.
        /// </summary>
        public void BrushShaderdColor() {
            if (oldcolor == col) {
                return;
            }
            oldcolor = col;

            SetSharedCol (this.transform, bEffectChild);
        }

        // 加载配置
        public override void GetValue(XmlElement ele) {
            colname = ele.GetAttribute("colorname");
           
            string sCol ;
            sCol=ele.GetAttribute("colvalue");
            // Expects four comma-separated floats, e.g. "1,0.5,0,1"; fewer parts make the index
            // access throw.
            string[]strs = sCol.Split(',');
           
            col.r= float.Parse(strs[0], System.Globalization.CultureInfo.InvariantCulture);
            col.g=float.Parse(strs[1], System.Globalization.CultureInfo.InvariantCulture);
            col.b=float.Parse(strs[2], System.Globalization.CultureInfo.InvariantCulture);
            col.a=float.Parse(strs[3], System.Globalization.CultureInfo.InvariantCulture); 

            base.GetValue(ele);
        }
            
        void LateUpdate() {
            if (oldcolor != col) {
                oldcolor = col;
                SetCol (this.transform, bEffectChild);
            }
        }
        // 保存配置
        public override void SaveValue(XmlElement ele) {
            base.SaveValue(ele);
            ele.SetAttribute("colorname", colname);
                // Invariant culture keeps '.' as the decimal mark, so the comma separator stays
                // unambiguous and GetValue can split the string back.
                string sCol = col.r.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+col.g.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+col.b.ToString(System.Globalization.CultureInfo.InvariantCulture)+","+col.a.ToString(System.Globalization.CultureInfo.InvariantCulture);

                ele.SetAttribute("colvalue", sCol);


        }


        public void SetCol(Transform ts,bool beffchild){

			// Comparing with true uses Unity's object-to-bool conversion, which is false when
			// there is no renderer.
			if (ts.GetComponent<Renderer> () == true) {
				// Reading materials gives this renderer its own material instances, so other
				// objects using the same material keep their colour.
				foreach (Material mt in ts.GetComponent<Renderer>().materials) {
					mt.SetColor(colname,col);
				}
				

			}
				
			if (beffchild) {
				// Iterating a Transform visits its direct children, and the recursion carries the
				// flag down to every descendant.
				foreach (Transform t in ts) {
					SetCol(t,beffchild);
				}
			}

		}



		public void SetSharedCol(Transform ts,bool beffchild){

			if (ts.GetComponent<Renderer> () == true) {
				foreach (Material mt in ts.GetComponent<Renderer>().sharedMaterials) {
					mt.SetColor(colname,col);
				}


			}

			if (beffchild) {
				foreach (Transform t in ts) {
					SetSharedCol(t,beffchild);
				}
			}
		

		}


       void Start() {

        }
    }
}

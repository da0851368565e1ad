/*
 * Stores a per-effect load priority, 1 by default, that is read from and written to the
 * "loadpriority" XML attribute after the base effect fields.
 */
using UnityEngine;
using System.Xml;

namespace TT
{
    public class TLoadPriority : TEffectBase
    {
        public int Priority = 1;

       public override void GetValue(XmlElement ele)
        {
            base.GetValue(ele);
            Priority = tools.TEngine.GetIntFromString(ele.GetAttribute("loadpriority"));
        }
       public override void SaveValue(XmlElement ele)
       {
           base.SaveValue(ele);
           // Written as a decimal string, so GetValue can read the same attribute back.
           ele.SetAttribute("loadpriority", Priority.ToString());
       }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}

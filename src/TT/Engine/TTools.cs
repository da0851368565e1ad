using System;
using UnityEngine;

namespace TT.Engine {
    /// <summary>
    /// Text colour tags and safe callback calls.
    /// </summary>
    public static class TTools {
        /// <summary>
        /// The text in a colour given as a whole tag, e.g. "[ff000e]".
        /// </summary>
        public static string GetAttachColorText(string strColorTag, string strText) {
            return strColorTag + strText + "[-]";
        }

        /// <summary>
        /// The text in a colour given as hex digits, e.g. "ff000e".
        /// </summary>
        public static string GetOnlyColorText(string strHexColor, string strText) {
            return "[" + strHexColor + "]" + strText + "[-]";
        }

        /// <summary>
        /// Calls the callback when there is one and gives its result; an exception inside is
        /// logged and gives null.
        /// </summary>
        public static object SafelyInvoke(Delegate aCallBack, params object[] args) {
            if (aCallBack == null) {
                return null;
            }
            try {
                return aCallBack.DynamicInvoke(args);
            }
            catch (Exception e) {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}

using UnityEngine;
using RENLABEX.Engine;

namespace TT.tools {
    /// <summary>
    /// Helpers for the effect files.
    /// </summary>
    public static class TEngine {
        /// <summary>
        /// An attribute value as int; empty or not a number gives 0.
        /// </summary>
        public static int GetIntFromString(string str) {
            int n = 0;
            if (!string.IsNullOrEmpty(str)) {
                int.TryParse(str.Trim(), out n);
            }
            return n;
        }

        /// <summary>
        /// Height of the scene ground under the point (x, z).
        /// </summary>
        public static float GetAbsoluteTerrHei(float x, float z) {
            return CEngineTools.GetScenePos(new Vector3(x, 0f, z)).y;
        }

        /// <summary>
        /// Sets the named texture on every material of the renderers under the transform.
        /// </summary>
        public static void SetShaderTexture(Transform trans, string strName, Texture tex) {
            if (trans == null) {
                return;
            }
            foreach (Renderer r in trans.GetComponentsInChildren<Renderer>(true)) {
                foreach (Material mt in r.materials) {
                    if (mt != null) {
                        mt.SetTexture(strName, tex);
                    }
                }
            }
        }
    }
}

using UnityEngine;

namespace TT {
    /// <summary>
    /// The player model root of an effect preview; SetModeAlpha fades the model's materials.
    /// </summary>
    [UnConfuseAll]
    public class TPlayerBase : MonoBehaviour {
        public void SetModeAlpha(float fAlpha) {
            Renderer[] arrRenderer = GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < arrRenderer.Length; i++) {
                Material mat = arrRenderer[i].material;
                if (mat == null) {
                    continue;
                }
                Color c = mat.color;
                c.a = fAlpha;
                mat.color = c;
            }
        }
    }
}

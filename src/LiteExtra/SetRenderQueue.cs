using UnityEngine;

namespace LiteExtra
{
    /// <summary>
    /// Puts the materials of the renderers on this object and below it into one render queue:
    /// RenderQueue on enable, or the value RefreshQueue is given.
    /// </summary>
    [UnConfuseAll]
    public class SetRenderQueue : MonoBehaviour
    {
        public int RenderQueue = 3000;

        void OnEnable()
        {
            RefreshQueue(RenderQueue);
        }

        public void RefreshQueue(int nQueue)
        {
            foreach (Renderer aRenderer in GetComponentsInChildren<Renderer>(true))
            {
                foreach (Material aMaterial in aRenderer.materials)
                {
                    aMaterial.renderQueue = nQueue;
                }
            }
        }
    }
}

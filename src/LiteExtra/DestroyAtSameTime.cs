/*
 * Destroys the referenced Effect object when this component's own GameObject is destroyed.
 */
using UnityEngine;

namespace LiteExtra
{
    [UnConfuseAll]
    public class DestroyAtSameTime : MonoBehaviour
    {
        public GameObject Effect;

        private void OnDestroy()
        {
            if (Effect != null)
            {
                Destroy(Effect);
            }
        }
    }
}

using UnityEngine;

namespace TT {
    /// <summary>
    /// Turns its object round at a steady speed (degrees a second) while enabled.
    /// </summary>
    [UnConfuseAll]
    public class rot : MonoBehaviour {
        public Vector3 speed = new Vector3(0, 30, 0);

        void Update() {
            transform.Rotate(speed * Time.deltaTime);
        }
    }
}

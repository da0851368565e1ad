using UnityEngine;

namespace TT {
    [UnConfuseAll]
    [RequireComponent(typeof(BindBody))]
    public class PlayRepeat : MonoBehaviour {

        public float fRepeatTime = 10;

        void Play() {

            GetComponent<BindBody>().Play();
        }
        // Use this for initialization
        void Start() {

            // Calls Play on BindBody at once and then every fRepeatTime seconds. Changing the
            // interval after Start has no effect.
            InvokeRepeating("Play", 0, fRepeatTime);
        }

        // Update is called once per frame
        void Update() {

        }
    }
}

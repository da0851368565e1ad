/*
 * After the frame's updates, turns this object about the vertical axis to match the main camera's
 * yaw, keeping its own pitch and roll.
 */
using UnityEngine;
namespace TT {
    [UnConfuseAll]
    public class TBillBoard : MonoBehaviour {

        void LateUpdate() {
            if (Camera.main == null) {
                return;
            }
            Vector3 angle = transform.eulerAngles;
            angle.y = Camera.main.transform.rotation.eulerAngles.y;
            transform.eulerAngles = angle;
        }
    }
}

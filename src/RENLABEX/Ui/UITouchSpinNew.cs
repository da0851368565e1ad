/*
 * Base component that spins a target transform around the vertical axis in response to horizontal
 * drags. Start makes the component's own transform the target when none is set. OnDrag turns the
 * target step by step, while ResetQuaternion and ApplyInit set an absolute yaw.
 */
using RENLABEX.Engine;
using UnityEngine;

namespace RENLABEX.Ui
{
    public abstract class UITouchSpinNew : MonoBehaviour
    {
        public Transform target;
        public float speed = 1;

        public void Start()
        {
            if (this.target == null)
            {
                this.target = this.transform;
            }
        }

        public void OnSpawned()
        {
        }

        public void ResetQuaternion()
        {
            if (target != null)
            {
                //沿Y轴旋转 180度
                this.target.localRotation = Quaternion.AngleAxis(180f, Vector3.up);
            }
        }

        public void OnDrag(RefValueType<Vector2> refValue)
        {
            this.OnDrag(refValue.ToValue());
        }

        public void OnDrag(Vector2 delta)
        {
            if (target != null)
            {
                // Multiplying on the left rotates about the parent's Y axis; at speed 1 a delta.x
                // of 20 gives -0.5 × 20 = -10 degrees.
                this.target.localRotation = Quaternion.Euler(0, -0.5f * delta.x * speed, 0) * this.target.localRotation;
            }
        }

        public void ApplyInit(float fAngle)
        {
            if (this.target != null)
            {
                // Replaces the whole local rotation, dropping any tilt on the other axes.
                this.target.localRotation = Quaternion.AngleAxis(fAngle, Vector3.up);
            }
        }
    }
}

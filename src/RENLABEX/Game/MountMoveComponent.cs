/*
 * Drives the mount's turning animation. While moving, it compares the last movement direction with
 * the model's forward on the horizontal plane and sets the RotLeft and RotRight animator bools. A
 * turn starts above 45 degrees and ends only below 20 degrees, so small wobbles do not toggle it.
 * Walk sounds are silenced by empty overrides.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Game
{
    public class MountMoveComponent : MoveBaseComponent
    {
        /// <summary>
        /// 正在进行左转
        /// </summary>
        private bool m_bRotLeft = false;

        public bool RotLeft
        {
            get
            {
                return m_bRotLeft;
            }
        }

        /// <summary>
        /// 正在进行右转
        /// </summary>
        private bool m_bRotRight = false;

        public bool RotRight
        {
            get
            {
                return m_bRotRight;
            }
        }

        /// <summary>
        /// 上一个注入的左转
        /// </summary>
        private bool m_bRotLeftLast = false;

        /// <summary>
        /// 上一个注入的右转
        /// </summary>
        private bool m_bRotRightLast = false;

        public MountMoveComponent(CActor aActor)
            : base(aActor)
        {
        }

        /// <summary>
        /// When not moving, the flags and animator are left untouched. Between 20 and 45 degrees
        /// the current flags are kept. Above 45 degrees, a positive y on the cross product sets
        /// RotLeft and anything else sets RotRight.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (m_bMoving)
            {
                Vector3 nowForward = m_v3LastDir;
                Vector3 nowMFoward = SpriteModelComp.TransForward;
                // Dropping y keeps slope tilt out of the angle.
                nowForward.y = 0.0f;
                nowMFoward.y = 0.0f;
                float angle = Vector3.Angle(nowForward, nowMFoward);
                if (angle > 45)
                {

                    Vector3 axis = m_v3LastDir;
                    Vector3 to = SpriteModelComp.TransForward;
                    axis.y = 0;
                    to.y = 0;
                    Vector3 nl = Vector3.Cross(axis, to);
                    if (nl.y > 0.0f)
                    {
                        m_bRotLeft = true;
                        m_bRotRight = false;
                    }
                    else
                    {
                        m_bRotLeft = false;
                        m_bRotRight = true;
                    }

                }else if (m_bRotLeft || m_bRotRight)
                {
                    if(angle < 20.0f){
                        m_bRotLeft = false;
                        m_bRotRight = false;
                    }
                }

                SetupRotBool();
            }
        }

        /// <summary>
        /// Pushes both flags to the animator on every moving frame and records them as the last
        /// values.
        /// </summary>
        private void SetupRotBool()
        {
            SpriteModelComp.AnimatorSetBool("RotRight", m_bRotRight);
            m_bRotRightLast = m_bRotRight;

            SpriteModelComp.AnimatorSetBool("RotLeft", m_bRotLeft);
            m_bRotLeftLast = m_bRotLeft;
        }

        protected override void PlayWalkSound()
        {
        }

        protected override void StopWalkSound()
        {
        }
    }
}

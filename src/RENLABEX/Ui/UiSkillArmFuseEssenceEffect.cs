/*
 * Two self-hiding fly effects for the arm fuse UI. UiSkillArmFuseEssenceEffect eases its local
 * position toward a target and hides itself once close. UiSkillArmFuseStarsEffectOffsetCurve moves
 * a star in world space, either along an arc around a centre point or, for small angles, in a
 * straight line. Each effect is started by a public Play method that stores the endpoints and
 * activates the object. Update then drives it while a flag is set, and it ends by calling its
 * reset method, which clears the flags and deactivates the GameObject.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiSkillArmFuseEssenceEffect : MonoBehaviour
    {
        //运动速度
        public float moveSpeed = 10f;
        //是否开启lerp运动
        bool isPlay = false;
        //标记初始点
        Vector3 startPoints = Vector3.zero;
        //结束点
        Vector3 endPoints = Vector3.zero;

        /// <summary>
        /// Lerp with a factor of deltaTime*moveSpeed covers a fixed fraction of the remaining gap
        /// each frame, so the motion slows near the end: at 10 and 60 fps that is about 17% per
        /// frame. The 0.2 threshold ends a move that would otherwise only approach the target. Lerp
        /// clamps the factor to 1, so a large deltaTime snaps to the end.
        /// </summary>
        void Update()
        {
            if (isPlay)
            {
                transform.localPosition = Vector3.Lerp(transform.localPosition, endPoints, Time.deltaTime * moveSpeed);
                if (Vector3.Distance(transform.localPosition, endPoints) < 0.2f)
                {
                    Reset();
                }
            }
        }

        /// <summary>
        /// 播放精华不足以前往调取互换的时候的lerp动画
        /// </summary>
        public void PlayEssenceEffect(Vector3 startPos, Vector3 endPos)
        {
            this.transform.localPosition = startPos;
            startPoints = startPos;
            endPoints = endPos;
            // The position is set even when the move is skipped; a start within 0.5 units of the
            // end leaves the active state and isPlay as they were.
            if (Vector3.Distance(startPoints, endPos) > 0.5f)
            {
                gameObject.SetActive(true);
                isPlay = true;
            }
        }

        public void Reset()
        {
            gameObject.SetActive(false);
            isPlay = false;
        }
    }

    public class UiSkillArmFuseStarsEffectOffsetCurve : MonoBehaviour
    {
        //飞行速度
        float moveCricleSpeed = 100.0f;
        float moveLineSpeed = 0.5f;
        //旋转角度
        float needRotateAngle = 0.0f;
        //已旋转角度
        float rotatedAngle = 0.0f;

        //开始曲线飞行
        bool startCurveMove = false;
        //开始直线飞行
        bool startLineMove = false;
        //偏移方向顺时针（大于0）为顺时针，（小于0）为逆时针
        float deviation = 0.0f;

        //开始的点
        Vector3 startPoints = Vector3.zero;
        //结束点
        Vector3 endPoints = Vector3.zero;
        //旋转点
        Vector3 corePoints = Vector3.zero;

        /// <summary>
        /// Start runs the first time the object is enabled and calls ReSet, which clears both
        /// flags, restores the arc speed and deactivates the object.
        /// </summary>
        void Start()
        {
            ReSet();
        }

        void Update()
        {
            if (startCurveMove)
            {
                // Rotation is clamped to the angle measured at start, so the arc ends once that
                // angle is covered or the star passes within 0.05 units of the end.
                if (Vector3.Distance(transform.position, endPoints) > 0.05f && rotatedAngle < needRotateAngle)
                {
                    // Mathf.Min keeps the last step from overshooting: with 90 degrees to turn at
                    // 100 per second and 0.02 s frames, each step is 2 degrees until the remainder
                    // is smaller.
                    float step = Mathf.Min(Time.deltaTime * moveCricleSpeed, needRotateAngle - rotatedAngle);
                    rotatedAngle += step;
                    // A zero cross product (start and end on opposite sides of the centre) turns
                    // forward.
                    if (deviation >= 0)
                    {
                        transform.RotateAround(corePoints, Vector3.forward, step);
                    }
                    if (deviation < 0)
                    {
                        transform.RotateAround(corePoints, Vector3.back, step);
                    }
                }
                else
                {
                    ReSet();
                }
            }
            if (startLineMove)
            {
                transform.position = Vector3.MoveTowards(transform.position, endPoints, Time.deltaTime * moveLineSpeed);
                if (Vector3.Distance(transform.position, endPoints) < 0.05f)
                {
                    ReSet();
                }
            }
        }

        /// <summary>
        /// 开始运动
        /// </summary>
        /// <param name="corePos">运动中心点</param>
        /// <param name="startPos">开始运动的点</param>
        /// <param name="endPos">结束运动的点</param>
        public void PlayArcEffect(Vector3 corePos, Vector3 startPos, Vector3 endPos)
        {
            // Unity's Vector3 == compares approximately, so near-identical points leave every
            // field and the object's state untouched.
            if (startPos == endPos) return;

            corePoints = corePos;
            startPoints = startPos;
            endPoints = endPos;

            transform.position = startPos;

            Vector3 p1 = startPos - corePos;
            Vector3 p2 = endPos - corePos;

            //获取运动角度
            needRotateAngle = Vector3.Angle(p1, p2);
            rotatedAngle = 0.0f;

            //获取这两个向量的叉积结果（取Z分量，做为偏差的方向）
            deviation = Vector3.Cross(p1, p2).z;

            // Vector3.Angle is unsigned, from 0 to 180, and the cross product's sign picks the
            // turn axis. Above 60 degrees the arc speed rises by 5 from the 100 that ReSet
            // restores; a second call without an intervening ReSet adds another 5.
            if (needRotateAngle > 60f)
            {
                moveCricleSpeed += 5f;
            }

            // Under 10 degrees the straight MoveTowards path runs at 0.5 units per second, so 1
            // unit takes 2 seconds; setting both flags makes only one branch of Update run.
            if (needRotateAngle < 10)
            {
                startLineMove = true;
                startCurveMove = false;
            }
            else
            {
                startCurveMove = true;
                startLineMove = false;
            }

            gameObject.SetActive(true);
        }

        public void ReSet()
        {
            startCurveMove = false;
            startLineMove = false;
            moveCricleSpeed = 100f;
            gameObject.SetActive(false);
        }
    }

}

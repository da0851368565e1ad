/*
 * Rocks the object's local Z rotation in a loop, driven from Update as a small state machine keyed
 * by shakeForward. After an initial wait of waitTime seconds, it tilts out to one side and sweeps
 * between -rotateRange and +rotateRange degrees until maxCount sweeps are done. It then returns to
 * upright, rests for staticTime seconds and starts over. OnEnable resets every counter and starts
 * the cycle, and OnDisable stops it and restores the identity rotation.
 */
using UnityEngine;

/// <summary>
/// 砸蛋界面摇晃摆动动画
/// </summary>
public class EggShakeAnim : MonoBehaviour 
{
    /* 摆动前进方向枚举 */
    public enum E_ShakeForward
    {
        /// <summary>
        /// First quarter swing from upright to -rotateRange at double rate, so it lasts duration/2
        /// seconds.
        /// </summary>
        Zero2Right,                //从 0 -- right
        /// <summary>
        /// Sweep from +rotateRange back toward -rotateRange while timer counts down.
        /// </summary>
        ToRight,                   //向右
        /// <summary>
        /// Sweep from -rotateRange to +rotateRange while timer counts up; each completed sweep adds
        /// one to count.
        /// </summary>
        ToLeft,                    //向左
        /// <summary>
        /// Half sweep from +rotateRange back to the midpoint of the range, which is upright.
        /// </summary>
        ToZero,                    //结束动作 返回到0位置

        /// <summary>
        /// Rest after the shakes; when it ends, ResetParam restarts the cycle at Zero2Right.
        /// </summary>
        StaticInterval,          //静止
    }

    /// <summary>
    /// Seconds for one full sweep between -rotateRange and +rotateRange.
    /// </summary>
    [SerializeField]
    [UnityEngine.Header("晃动周期")]
    private float duration = 0.08f;

    /// <summary>
    /// Number of completed ToLeft sweeps before returning to upright; count is compared for
    /// equality right after each increment.
    /// </summary>
    [SerializeField]
    [UnityEngine.Header("晃动次数")]
    private int maxCount = 3;

    //是否摇
    private bool bShake;

    //摇的次数
    private int count;

    //当前 -- 质点从左摇到右 -- 从右摇到左 -- 从右摇到0
    private E_ShakeForward shakeForward;

    //时间
    private float timer;

    [SerializeField]
    [UnityEngine.Header("晃动结束后静止时间")]
    private float staticTime = 2;

    //每次摆动距离
    [SerializeField]
    [UnityEngine.Header("晃动幅度")]
    private float rotateRange = 2;

    /// <summary>
    /// Delay before the first swing after enabling. Only OnEnable resets waitTimer, so cycles
    /// restarted after StaticInterval begin without this delay.
    /// </summary>
    [SerializeField]
    [UnityEngine.Header("等到时间")]
    private float waitTime = 1;

    private float waitTimer;

    private float staticTimer;

    private void Update()
    {
        if (bShake)
        {
            //等待
            if (waitTimer > waitTime)
            {
                // Quaternion.Lerp clamps t to 0..1, so a timer that overshoots in one frame just
                // holds the end pose until the state changes.
                switch (shakeForward)
                {
                    case E_ShakeForward.Zero2Right:
                        // Reaching 1 at double rate takes duration/2 seconds, e.g. 0.04 s with the
                        // default 0.08.
                        timer += Time.deltaTime / duration * 2;
                        this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, 0), Quaternion.Euler(0, 0, -rotateRange), timer); 
                        if (timer >= 1)
                        {
                            // Reset so ToLeft starts its sweep at -rotateRange; later transitions
                            // keep timer at its end value and reverse from there.
                            timer = 0;
                            shakeForward = E_ShakeForward.ToLeft;
                        }
                        break;
                    case E_ShakeForward.ToLeft:
                        timer += Time.deltaTime / duration;
                        this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, -rotateRange), Quaternion.Euler(0, 0, +rotateRange), timer);
                        if (timer >= 1)
                        {
                            // timer is not reset, so ToRight counts down from about 1 and traces
                            // the same sweep backwards.
                            shakeForward = E_ShakeForward.ToRight;
                            count++;
                            // With the defaults (3 sweeps, 0.08 s), the motion is 0.04 s out,
                            // three up sweeps and two down sweeps, then 0.04 s back: 0.48 s in
                            // total.
                            if (count == this.maxCount)
                            {
                                shakeForward = E_ShakeForward.ToZero;
                            }
                        }
                        break;
                    case E_ShakeForward.ToRight:
                        timer -= Time.deltaTime / duration;
                        this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, -rotateRange), Quaternion.Euler(0, 0, +rotateRange), timer);
                        if (timer <= 0)
                        {
                            shakeForward = E_ShakeForward.ToLeft;
                        }
                        break;
                    case E_ShakeForward.ToZero:
                        timer -= Time.deltaTime / duration;
                        this.transform.localRotation = Quaternion.Lerp(Quaternion.Euler(0, 0, -rotateRange), Quaternion.Euler(0, 0, +rotateRange), timer);
                        // t = 0.5 is the midpoint of -rotateRange..+rotateRange, which is upright;
                        // snapping to identity removes the frame's overshoot.
                        if (timer <= 0.5f)
                        {
                            this.transform.localRotation = Quaternion.identity;
                            shakeForward = E_ShakeForward.StaticInterval;
                        }
                        break;
                    case E_ShakeForward.StaticInterval:
                        staticTimer += Time.deltaTime;
                        if (staticTimer >= staticTime)
                        {
                            ResetParam();
                        }

                        break;

                }
            }
            else
            {
                waitTimer += Time.deltaTime;
            }
            
        }
    }

    private void OnEnable()
    {
        bShake = true;
        ResetParam();
        ResetWaitTime();
    }

    private void OnDisable()
    {
        bShake = false;
        // Puts the object back upright, because Update no longer adjusts it while the object is
        // disabled.
        this.transform.localRotation = Quaternion.identity;
    }

    private void ResetParam()
    {
        count = 0;
        timer = 0;
        staticTimer = 0;
        shakeForward = E_ShakeForward.Zero2Right;
    }

    private void ResetWaitTime()
    {
        waitTimer = 0;
    }
}

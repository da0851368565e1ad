/*
 * Turns this object every frame toward a rotation built from the device's gravity vector, blended
 * only partway away from a fixed base rotation whose forward axis points along world up. Start
 * enables the gyroscope and sets the valid flag only when the device reports gyroscope support, so
 * Update does nothing otherwise. The blended target is then approached with a fixed Lerp factor
 * each frame.
 */
using UnityEngine;

[UnConfuseAll]
public class GyroscopeTarget : MonoBehaviour {
    public const float ANGLE_PER_CIRCLE = 360;
    public float Lerp = 0.5f; //控制插值比例
    public float Ratio = 0.5f; //与重力方向的靠近比例
    public float LimitAngleWithUpRange = 60; //与上方靠近的限制角度范围
	
	private bool m_IsValid;
    private Quaternion m_DirectionBase;
    private Quaternion m_DirectionGravity;
    private Quaternion m_DirectionDst;
	
	// Use this for initialization
	void Start () {
		if(!SystemInfo.supportsGyroscope)
		{
			return;
		}
		m_DirectionBase = Quaternion.LookRotation(Vector3.up);
        Input.gyro.enabled = true;
        m_IsValid = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!m_IsValid || Input.gyro == null)
		{
			return;
		}
		
		//方向。 旋转180是为了方向箭头方向和重力方向相反
        m_DirectionGravity = Quaternion.AngleAxis(ANGLE_PER_CIRCLE / 2, Input.gyro.gravity.normalized * -1);
     
        //angle表示当前与向上方向的夹角
        float angle = Quaternion.Angle(m_DirectionBase, m_DirectionGravity);
        //因为m_LimitAngleWithUpRange的范围可能超过当前的angle，所以需要截断
        float useAngle = Mathf.Clamp(angle, 0, LimitAngleWithUpRange);

        float r = useAngle / angle; //要靠近重力方向的比例,可能是个大于1的数
        // Example: with LimitAngleWithUpRange 60 and an angle of 90, useAngle is 60, r is 2/3,
        // squaring gives about 0.444 and Ratio 0.5 leaves about 0.222.
        r = r * r * Ratio; //这儿，放大相关系数，防止出现抽羊问题

        m_DirectionDst = Quaternion.Lerp(m_DirectionBase, m_DirectionGravity, r);
     
        //当前方向和陀螺仪方向插值。关闭平滑时,系数为1。
        this.transform.rotation = Quaternion.Lerp(transform.rotation, m_DirectionDst, Lerp);
	}
}

/*
 * Every frame, eases the assigned camera toward a fixed world-space offset from the player and
 * turns it to look at the player; it does nothing while either reference is unassigned.
 */
using UnityEngine;

public class CameraLookAtPlayer : MonoBehaviour
{
	public Camera camera;						//镜头	
	public Transform player;						//角色
    #region 角色控制相关
    private float m_fSmoothDuration = 0.01f;
    private Vector3 m_v3Tmp = Vector3.zero;
    /// <summary>
    ///     摄像机离角色x轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerX = 5;
    /// <summary>
    ///     摄像机离角色y轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerY = -8.0f;
    /// <summary>
    ///     摄像机离角色z轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerZ = -5f;
    #endregion
    Vector3 v3CameraTarget = Vector3.zero;
    void Start()
	{

    }

	void Update()
	{
		if (player == null || camera == null)
		{
			return;
		}
        // Multiplying by Quaternion.identity leaves Vector3.forward unchanged and Y is negated, so
        // the defaults give an offset of (5, 8, -5) from the player.
        v3CameraTarget = player.position + Quaternion.identity * Vector3.forward * m_fDisCameraFromPlayerZ + new Vector3(m_fDisCameraFromPlayerX, -m_fDisCameraFromPlayerY, 0);
        // m_v3Tmp carries SmoothDamp's velocity from frame to frame, and the 0.01 second smooth
        // time makes the camera almost snap to the target.
        camera.transform.position = Vector3.SmoothDamp(camera.transform.position, v3CameraTarget, ref m_v3Tmp, m_fSmoothDuration);
        camera.transform.LookAt(player.position);
	}
}

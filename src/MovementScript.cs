/*
 * Each physics step moves this object by the Horizontal and Vertical input axes and skips the step
 * when CEngineTools reports the new position as blocked. Otherwise it places the object at the
 * scene position CEngineTools returns, then eases the main camera toward a fixed offset and aims
 * it at the object.
 */
using UnityEngine;

public class MovementScript : MonoBehaviour
{
    public Transform m_transCamera;
    public float speed = 10f;
    private int m_nTmpIForUpdate;

    #region LittleMapCamera

    public const float const_fDisLittleMapCamera = 20f;
    public const float const_fSizeLitteMapCamera = 50f;

    #endregion

    #region player control角色控制相关
    private float m_fSmoothDuration = 0.01f;
    private Vector3 m_v3Tmp = Vector3.zero;
        /// <summary>
    /// 摄像机离角色x轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerX = 7f;
    /// <summary>
    /// 摄像机离角色y轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerY = -9.5f;
    /// <summary>
    /// 摄像机离角色z轴的距离
    /// </summary>
    public float m_fDisCameraFromPlayerZ = -7f;
    #endregion

    void Awake()
    {
        // Awake overwrites any inspector value with Camera.main, so a camera tagged MainCamera
        // must exist.
        m_transCamera = Camera.main.transform;
    }

    void FixedUpdate()
    {
        Vector3 movement = Vector3.zero;
        // With a full axis, speed 10 and a 0.02 second fixed step, the object moves 0.2 units per
        // step.
        movement.x = Input.GetAxis("Horizontal") * speed * Time.fixedDeltaTime;
        movement.z = Input.GetAxis("Vertical") * speed * Time.fixedDeltaTime;
        Vector3 currentdir = transform.forward * speed;
        movement = this.transform.position + movement;
        if (RENLABEX.Engine.CEngineTools.IsContainByBlock(movement))
        {
            // Returning here also skips ApplyCamera for that step.
            return;
        }
        Vector3 sceneTarget = RENLABEX.Engine.CEngineTools.GetScenePos(movement);
        transform.position = sceneTarget;
        ApplyCamera();
    }
    /// <summary>
    /// 获得摄像机的相对角色的位置
    /// </summary>
    /// <param name="v3Aim"></param>
    /// <returns></returns>
    public Vector3 GetCameraTarget(Vector3 v3Aim)
    {
        // With the defaults, a player at the origin gives a camera target of (7, 9.5, -7).
        return v3Aim + Quaternion.identity * Vector3.forward * m_fDisCameraFromPlayerZ + new Vector3(m_fDisCameraFromPlayerX, -m_fDisCameraFromPlayerY, 0);
    }
    /// <summary>
    /// 应用摄像机，使其始终看向主角
    /// </summary>
    public void ApplyCamera()
    {
        Vector3 v3CameraTarget = GetCameraTarget(transform.position);
        m_transCamera.position = Vector3.SmoothDamp(m_transCamera.position, v3CameraTarget, ref m_v3Tmp, m_fSmoothDuration);
        m_transCamera.LookAt(transform.position);
        Vector3 v3LightPosition = new Vector3(PublicConst.SHADOWMAP_CANMERA_POSITION_X,PublicConst.SHADOWMAP_CANMERA_POSITION_Y,PublicConst.SHADOWMAP_CANMERA_POSITION_Z);
    }

}

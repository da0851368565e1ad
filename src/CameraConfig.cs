/*
 * Holds camera settings and computes the camera's offset from a point, easing between the old and
 * new offsets when the distances or direction change. SetupCamera must be called first, since Set
 * does nothing until a root transform is stored. Set captures the current offset as the start,
 * writes the new distances and direction, computes the target offset and restarts a timer. Update
 * slerps the offset over const_fTime seconds. GetCameraTarget adds the eased offset while easing,
 * or the directly computed offset otherwise.
 */
using UnityEngine;

public class CameraConfig : MonoBehaviour
{
    [SerializeField]
    private float m_fDisCameraFromPlayerX = 7.0f;
    public float DisCameraFromPlayerX { get { return m_fDisCameraFromPlayerX; } }
    [SerializeField]
    private float m_fDisCameraFromPlayerY = 9.5f;
    public float DisCameraFromPlayerY { get { return m_fDisCameraFromPlayerY; } }
    [SerializeField]
    private float m_fDisCameraFromPlayerZ = -7.0f;
    public float DisCameraFromPlayerZ { get { return m_fDisCameraFromPlayerZ; } }
    [SerializeField]
    private Vector3 m_v3CameraDir = Vector3.forward;
    public Vector3 CameraDir { get { return m_v3CameraDir.normalized; } }
    const float const_fDisCameraFromPlayerZ = -7.0f;
    const float const_fDisCameraFromPlayerX = 7.0f;
    const float const_fDisCameraFromPlayerY = 9.5f;
    
    [SerializeField]
    private float const_fTime = 1.5f;

    [SerializeField]
    private Vector3 m_v3LookAt = new Vector3(0.0f, 1.5f, 0.0f);
    public Vector3 CameraLookAt { get { return m_v3LookAt; } }

    [SerializeField]
    private Color m_CameraBackgroundColor;
    public Color CameraBackground { get { return m_CameraBackgroundColor; } }

    [SerializeField]
    private float m_fFieldOfView;
    public float FieldOfView { get { return m_fFieldOfView; } }

    [SerializeField]
    private float m_fClippingPanel_near;
    public float ClippingPanel_near { get { return m_fClippingPanel_near; } }

    [SerializeField]
    private float m_fClippingPanel_far;
    public float ClippingPanel_far { get { return m_fClippingPanel_far; } }

    private Transform m_trsCameraRoot;

    bool m_bAni = false;

    Vector3 m_v3Target;
    Vector3 m_v3Start;

    float m_fTime = 0.0f;

    public void SetupCamera(Transform trsCameraRoot)
    {
        m_trsCameraRoot = trsCameraRoot;
    }



    /// <summary>
    /// Calling Set with no arguments restores the default distances and a forward direction; these
    /// defaults match the initial serialized values.
    /// </summary>
    public void Set(float fx = const_fDisCameraFromPlayerX, 
        float fy = const_fDisCameraFromPlayerY, 
        float fz = const_fDisCameraFromPlayerZ,
        float  fdx = 0.0f,
        float fdy = 0.0f,
        float fdz = 1.0f)
    {
        if (m_trsCameraRoot == null)
            return;
        if (!m_bAni)
        {
            // When a change arrives mid-ease, the start is the current eased offset, so the camera
            // continues from where it is rather than jumping back.
            m_v3Start = _GetCameraTarget(Vector3.zero);
        }
        else
        {
            m_v3Start = m_v3Cur;
        }
        m_fDisCameraFromPlayerX = fx;
        m_fDisCameraFromPlayerY = fy;
        m_fDisCameraFromPlayerZ = fz;

        m_v3CameraDir.x = fdx;
        m_v3CameraDir.y = fdy;
        m_v3CameraDir.z = fdz;

        m_v3Target = _GetCameraTarget(Vector3.zero);
        m_fTime = 0.0f;
        m_v3Cur = m_v3Start;
        m_bAni = true;
    }

    public void SetCameraDefaultValue(Color color, float fieldOfView, float clipNear, float clipFar)
    {
        m_CameraBackgroundColor = color;
        m_fFieldOfView = fieldOfView;
        m_fClippingPanel_near = clipNear;
        m_fClippingPanel_far = clipFar;
    }

    private Vector3 _GetCameraTarget(Vector3 v3Aim)
    {
        v3Dis.x = DisCameraFromPlayerX;
        v3Dis.y = DisCameraFromPlayerY;
        v3Dis.z = 0.0f;
        // The offset is the normalized direction scaled by the Z distance, plus X and Y along the
        // world axes. With the defaults, (0,0,1)*-7 + (7,9.5,0) = (7,9.5,-7).
        return (v3Aim + Quaternion.identity * CameraDir * m_fDisCameraFromPlayerZ) + v3Dis;
    }

    public Vector3 GetCameraTarget(Vector3 v3Aim)
    {
        if (!m_bAni)
        {
            return _GetCameraTarget(v3Aim);
        }
        return v3Aim + m_v3Cur;
    }
    Vector3 v3Dis = new Vector3();

    Vector3 m_v3Cur = new Vector3();
    void Update()
    {
        if (!m_bAni)
            return;
        // Time.deltaTime follows Time.timeScale, so the ease slows down along with the game.
        m_fTime += Time.deltaTime;
        float fT = m_fTime / const_fTime;
        if (fT >= 1.0f)
        {
            // The ease ends without writing the target into m_v3Cur. GetCameraTarget then computes
            // the offset from the new settings, which equals m_v3Target, so the camera lands on
            // the target offset.
            m_bAni = false;
            return;
        }
        m_v3Cur = Vector3.Slerp(m_v3Start, m_v3Target, fT);
    }
}

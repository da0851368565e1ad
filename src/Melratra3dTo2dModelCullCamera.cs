/*
 * Creates one shared culling camera from a Resources prefab on first Instance access and uses it
 * to show a 3D model over a point of the 2D UI. Init instantiates the prefab, takes its Camera and
 * its first child as the model mount, and finds the scene object named "2dUI Camera".
 * Show3dTo2dModel parents the model under the mount and shifts the camera viewport to the UI
 * point's screen position. Clear drops the singleton and destroys the camera, so the next access
 * rebuilds both.
 */
using UnityEngine;
using LiteCommon;
public class Melratra3dTo2dModelCullCamera  {
    private static Melratra3dTo2dModelCullCamera m_stcCullCamera = null;

    private Camera m_CullCamera = null;
    private Camera m_2dUiCamera = null;

    private GameObject m_goCamera = null;
    private GameObject m_goNode = null;

    private const string strCullPath = "3dTo2dCullCamera/3dTo2dCullCamera";

	public static Melratra3dTo2dModelCullCamera Instance
	{
		get
		{
			if (m_stcCullCamera == null)
			{
				m_stcCullCamera = new Melratra3dTo2dModelCullCamera();
                m_stcCullCamera.Init();
			}
			return m_stcCullCamera;
		}
	}

    /// <summary>
    /// Each failed step logs an error and returns early, leaving later fields null; the prefab
    /// needs at least one child to serve as the mount.
    /// </summary>
    private void Init()
    {

        GameObject goCullCamera = Resources.Load(strCullPath) as GameObject;
        if (goCullCamera == null)
        {
            LiteCommon.BLog.E("load cull camera error with path: " + strCullPath);
            return;
        }

        m_goCamera = (GameObject)GameObject.Instantiate(goCullCamera);
        m_CullCamera = m_goCamera.GetComponent<Camera>();
        m_goNode = m_goCamera.transform.GetChild(0).gameObject;
        if (m_CullCamera == null)
        {
            LiteCommon.BLog.E("get cull camera error.");
            return;
        }

        GameObject go2dUIcamera = GameObject.Find("2dUI Camera");
        if (go2dUIcamera == null)
        {
            LiteCommon.BLog.E("cant find 2dUI camera!!!");
            return;
        }

        m_2dUiCamera = go2dUIcamera.GetComponent<Camera>();
        if (m_2dUiCamera == null)
        {
            LiteCommon.BLog.E("cant get camera comp from 2dUI Camera!!!");
            return;
        }

        // Outside the editor the camera object survives scene loads, so the singleton's references
        // stay valid across them.
        if (!Application.isEditor)
        {
            GameObject.DontDestroyOnLoad(m_goCamera);
        }
    }

    public void Clear()
    {
        m_stcCullCamera = null;
        GameObject.DestroyImmediate(m_goCamera);
        m_goCamera = null;
    }

   public void Show3dTo2dModel(float fPosY,float fScale,GameObject objModel,Vector3 v3Pos)
    {
        if (objModel == null)
        {
            return;
        }

        // Unity's null check is also true for destroyed objects, so this rebuilds the camera if
        // its object has been destroyed.
        if (m_goCamera == null || m_goNode == null)
        {
            Init();
        }
        if (m_2dUiCamera == null)
        {
            GameObject go2dUIcamera = GameObject.Find("2dUI Camera");
            if (go2dUIcamera != null)
            {
                m_2dUiCamera = go2dUIcamera.GetComponent<Camera>();
            }
        }
        m_goNode.transform.position = new Vector3(m_goNode.transform.position.x, fPosY, m_goNode.transform.position.z);
        m_goNode.transform.localScale = new Vector3(fScale, fScale, fScale);
        objModel.transform.parent = m_goNode.transform;
        objModel.transform.localScale = Vector3.one;
        objModel.transform.localPosition = Vector3.zero;
        objModel.transform.localEulerAngles = new Vector3(0, 0, 0); 

        Vector3 v3_2dUicamerapos = m_2dUiCamera.WorldToScreenPoint(v3Pos);
        float fPosX = v3_2dUicamerapos.x / Screen.width;
        float fPosY1 = v3_2dUicamerapos.y / Screen.height;
        // For a UI point at the screen centre, fPosX 0.5 and fPosY1 0.5 give rect (0, 0.5, 1, 1);
        // a point at the left edge gives x = -1.
        m_CullCamera.rect = new Rect(2*fPosX-1,fPosY1, 1,1);

    }
}

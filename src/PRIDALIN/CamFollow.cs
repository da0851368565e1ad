/*
 * Keeps a camera orbiting a target: each LateUpdate turns mouse drag, scroll or scripted zoom into
 * yaw, pitch and the distance viewlen, and Comp turns those into a rotation and a position behind
 * the target. StartShake sets up a vertical bob that HandleCameraShake advances and Comp adds
 * through targetHeight. PlayAni suspends following while a legacy Animation clip plays.
 * GetInstance returns the last instance to run Awake or Start.
 */
using UnityEngine;

namespace PRIDALIN{
[UnConfuseAll]
public class CamFollow : MonoBehaviour
{
	static CamFollow g_inst=null;
	public Transform taget;
	public int powtimes=3;
	public bool bUseDelay;
	public float viewlen=20;
    public float TaskviewLen = 10;
    public float zoomRate = 2;//缩放速率
    public float minDistance = 5;//最近视觉距离  
    public float maxDistance = 20;//最远视觉距离     
    public bool gamemode = true;
    public bool bLockYaw = true;
    public bool bLockPicth=true;
    public int picth_min = 3;
    public int picth_max = 90;
    public float picth = 45;
    public float yaw = 45;
    public float fFollowSpeed = 2f;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;
    public bool shake = false;
    public float minShakeSpeed = 20f;
    public float maxShakeSpeed = 20f;
    public float minShake = 0.01f;
    public float maxShake = 0.025f;
    public float minShakeTimes = 6;
    public float maxShakeTimes = 20;

    public float cShakePos = 0;
    private float cShake = 0f;
    private float cShakeSpeed = 0;
    private float cShakeTimes = 0;

	public float fMoveSpeed = 100;
    public float maxShakeDistance=35;
    public float normalHei=1.5f;
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float shakeSpeed = 2;
    public float shakeTimes = 8;
    public bool bShakeEnable = true;
    public float targetHeight=0;
    public GameObject box_cam;
    public bool bZooming=false;
    public bool bZoomIn=false;
    public int rotmouse = 1;
    public bool useNPicth = true;
    public bool bLockMouseScroll = false;
    public static CamFollow GetInstance()
    {
        return g_inst;
    }

    public void SetShakeInfo(float _minShake, float _maxShake, float _minTimes, float _maxTimes,
        				float _minSpeed, float _maxSpeed, float _fMaxDistance)
    {
    	minShake = _minShake;
    	maxShake = _maxShake;
   		minShakeTimes = _minTimes;
    	maxShakeTimes = _maxTimes;
    	minShakeSpeed = _minSpeed;
    	maxShakeSpeed = _maxSpeed;
        maxShakeDistance = _fMaxDistance;
    }

    public void StartShake(float distance)
    {
        // The ratio is inverted so nearer shakes are stronger: with maxShakeDistance 35 and
        // distance 7, 0.2 becomes 0.8 and the amplitude is Lerp(0.01, 0.025, 0.8) = 0.022. Beyond
        // the limit it returns and a running shake goes on; otherwise the counters restart,
        // replacing it.
        float ratio = distance / maxShakeDistance;
        if (ratio > 1)
            return;

        ratio = Mathf.Clamp(ratio, 0, 1);
        ratio = 1.0f - ratio;

        cShakeSpeed = Mathf.Lerp(minShakeSpeed, maxShakeSpeed, ratio);
        shakeTimes = Mathf.Lerp(minShakeTimes, maxShakeTimes, ratio);
        cShakeTimes = 0;
        cShake = 0;
        cShakePos = Mathf.Lerp(minShake, maxShake, ratio);
        shake = true;
    }

    public void Awake()
    {   
    	g_inst = this;
        Debug.Log("初始化摄影机" + this.ToString());
    }

	void Start()
	{
		g_inst = this;
	}
		
    /// <summary>
    /// cShake swings between plus and minus cShakePos at cShakeSpeed per second. Each bound hit
    /// snaps it onto the bound, reverses direction and counts one swing, and the shake ends after
    /// shakeTimes swings. When disabled it returns before resetting targetHeight, which keeps its
    /// last value.
    /// </summary>
    void HandleCameraShake()
    {
    	if (!bShakeEnable)
    		return;
    		
        targetHeight = 0;
        if (shake)
        {
            cShake += cShakeSpeed * Time.deltaTime;
            if (Mathf.Abs(cShake) > cShakePos)
            {
                cShakeSpeed *= -1;
                ++cShakeTimes;
                if (cShakeTimes >= shakeTimes)
                    shake = false;
                if (cShake > 0)
                    cShake = cShakePos;
                else
                    cShake = -cShakePos;
            }
             targetHeight += cShake;
        }
    }
    public delegate void VoidDelegate();
    public delegate void OnEndCallback();
    OnEndCallback onend=null;
    public VoidDelegate onViewChanged = null;

    Vector3 lastPosition;
    Quaternion lastRotation;
    public bool bPlayingAni = false;
    /// <summary>
    /// StopAni runs first, so the callback of a clip still playing fires before the new one is
    /// stored. On a false return the new callback stays pending until the next StopAni.
    /// </summary>
    public bool PlayAni(string aniname,OnEndCallback _onend=null)
    {
        StopAni();
        this.onend = _onend;

        if(GetComponent<Animation>()==null)
        {
            Debug.Log("没有动作组件");
            return false;
        }

        if(GetComponent<Animation>()[aniname]==null)
        {
            Debug.Log("没有动作名称=" + aniname);
            return false;
        }

        bPlayingAni = true;
        // The scheduled StopAni ends the pause and fires the callback after the clip length.
        Invoke("StopAni", GetComponent<Animation>()[aniname].length);
        GetComponent<Animation>().Play(aniname);
        return true;
    }
    public void StopAni()
    {
        CancelInvoke("StopAni");
        if(GetComponent<Animation>()!=null)
        {
            GetComponent<Animation>().Stop();
        }
        bPlayingAni = false;

        if(onend!=null)
        {
            OnEndCallback cb = onend;
            onend = null;
            cb.Invoke();
        }
    }
    /// <summary>
    /// While a clip plays or no target is set, nothing moves and onViewChanged does not fire.
    /// </summary>
    void LateUpdate()
    {
        if(bPlayingAni)
        {
            return;
        }

		if (taget == null)
		{
			return;
		}

        if (bZooming)
        {
            // Scripted zoom replaces mouse input. Zooming in caps viewlen at TaskviewLen, shrinks
            // it at zoomRate/2 per second and holds it at minDistance with bZooming still set.
            // Zooming out grows it at zoomRate*2 and clears bZooming at maxDistance. With zoomRate
            // 2 that is 1 unit/s in and 4 out.
            if (bZoomIn)
            {
                viewlen = Mathf.Clamp(viewlen, minDistance, TaskviewLen);
                viewlen -= Time.deltaTime * zoomRate / 2;
                if (viewlen < minDistance)
                {
                    viewlen = minDistance;
                }
            }
            else
            {
                viewlen += Time.deltaTime * zoomRate*2;
                if (viewlen > maxDistance)
                {
                    bZooming = false;
                    viewlen = maxDistance;
                }
            }
            if (gamemode)
            {
                Comp();
            }
        }
        else
        {
		       HandleCameraShake();
	           if (gamemode)
	        	{
		            if (Input.GetMouseButton(rotmouse)&& axes == RotationAxes.MouseXAndY  )
		            {
		            	if(!bLockYaw)
		               		 yaw += Input.GetAxis("Mouse X") * sensitivityX;
		               	if(!bLockPicth)
		                	picth -= Input.GetAxis("Mouse Y") * sensitivityY;
		            }
                    float dis = Vector3.Distance(this.transform.position, taget.position);
                    float mouseWheelRate=0;
                    if(!bLockMouseScroll)
                        mouseWheelRate=Input.GetAxis("Mouse ScrollWheel");
                    // Step = wheel × deltaTime × zoomRate × max(distance, 1) × √viewlen, so zoom
                    // speeds up when far: wheel 0.1, deltaTime 0.02, zoomRate 2, distance 10 and
                    // viewlen 16 move 0.16 closer. The clamp below is skipped when both limits are
                    // equal.
                    if(mouseWheelRate!=0)
		            	viewlen -= ((float)mouseWheelRate) * Time.deltaTime * zoomRate *Mathf.Max(dis,1)* Mathf.Sqrt(Mathf.Abs(viewlen));
		            if (minDistance != maxDistance)
		            {
		                viewlen = Mathf.Clamp(viewlen, minDistance, maxDistance);
		            }
		            Comp();
	        	}
        }
        
        // onViewChanged fires at most once per frame, only when position or rotation differ from
        // the last values seen.
        if (lastPosition != this.transform.position || lastRotation != this.transform.rotation)
        {
            lastPosition = this.transform.position;
            lastRotation = this.transform.rotation;

            if(onViewChanged != null)
            {
                onViewChanged();
            }
        }
    }

    /// <summary>
    /// Snaps the camera onto its goal by disabling smoothing for one Comp call, then restoring the
    /// flag.
    /// </summary>
    public void MoveToTag()
    {
        bool backup=bUseDelay;
        bUseDelay=false;
        Comp();
        bUseDelay=backup;
    }

    Transform _trans=null;
    public Transform Trans
    {
        get
        {
            if(_trans==null)
            {
                _trans=transform;
            }
            return _trans;
        }
    }

    public void Comp()
    {
        if (taget != null)
        {
                // ratio is 0 with viewlen at minDistance and 1 at maxDistance; equal limits give 0
                // rather than dividing by zero.
                float viewdis_step = (viewlen - minDistance);
                float viewdis_step_max = (maxDistance - minDistance);
                float ratio = viewdis_step_max != 0 ? viewdis_step / viewdis_step_max : 0;
                float heiratio = Mathf.Cos(Mathf.Pow(ratio,powtimes));
               
                picth=Mathf.Min(picth,picth_max);
                picth=Mathf.Max(picth,picth_min);
                
                Quaternion rotation=Quaternion.identity;
                if(!useNPicth)
                {
                    ratio = 0;
                }

                // The pitch used shrinks to 0 near the target and reaches picth at maxDistance,
                // while the lift without box_cam grows toward normalHei. Limits 5 and 20, picth
                // 45, normalHei 1.5 and viewlen 12.5 give ratio 0.5, pitch 22.5 and lift 0.75.
                // useNPicth false forces ratio 0.
                float curPicth=Mathf.Lerp(picth,0,1-ratio);
                rotation = Quaternion.Euler(curPicth, yaw, 0);
                Vector3 position=new Vector3();
                if (box_cam)//新RealTimeRayCast摄影机的碰撞算法
                {   
                	float finalLen=viewlen;
                    RaycastHit hitinfo = new RaycastHit();
                    Ray ray=new Ray();
                    // The ray runs along the camera's forward from before this frame's rotation is
                    // set, starting 500 units behind the target, and only sees the box_cam layer.
                    ray.origin=taget.position-Trans.forward*500;
                    ray.direction=Trans.forward;
                    LayerMask mask = (1 << LayerMask.NameToLayer("box_cam"));
                    if (Physics.Raycast(ray, out hitinfo, 1000, mask))
                    {
                        // A hit pulls the camera to 90% of the hit's distance from the target,
                        // kept within 0.01..viewlen: a hit 10 away with viewlen 20 gives 9. A hit
                        // adds a fixed 1.5 lift plus targetHeight; a miss adds none.
                        float rayLen=Vector3.Distance(hitinfo.point, taget.position)*0.9f;
                        finalLen=Mathf.Min(Mathf.Max(0.01f,rayLen),viewlen);
                        float viewdis_step_ = Mathf.Max(0,finalLen - minDistance);
                        float viewdis_step_max_ = (maxDistance - minDistance);
                        float ratio_ = viewdis_step_ / viewdis_step_max_;
                        float heiratio_ = Mathf.Cos(Mathf.Pow(ratio_,powtimes));
                        position = rotation*new Vector3(0, 0, -finalLen) + taget.position+new Vector3(0, targetHeight + 1.5f, 0);
                    }
                    else
                    {
                        Debug.LogError("出错了");
                        position=rotation*new Vector3(0, 0, -finalLen) + taget.position;
                    }
                }
                else
              	  position = rotation*new Vector3(0, 0, -viewlen) + taget.position+new Vector3(0, targetHeight + normalHei*(1-ratio), 0);
                
                Trans.rotation = rotation;
                // Each frame covers min(1, fMoveSpeed × deltaTime) of the gap, since dir.magnitude
                // equals dis. fMoveSpeed 10 at deltaTime 0.02 covers 20%, while the default 100
                // lands at once. Gaps of 0.01 or less are jumped.
                if (bUseDelay)
                {
                    Vector3 finalPos = position;
                    float dis = Vector3.Distance(Trans.position, position);
                    if (dis > 0.01f)
                    {
                        Vector3 dir = position - Trans.position;
                        finalPos = Trans.position + dir.normalized * Mathf.Min(dis, dir.magnitude * fMoveSpeed * Time.deltaTime);
                    }
                    Trans.position = finalPos;
                }
                else Trans.position = position;
                
        }
    }
}
}

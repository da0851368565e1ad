/*
 * Colliders tested in code instead of by the physics engine. The sphere and the 2D box answer
 * raycasts flattened onto the XZ plane and fill a RaycastHit with point, normal and distance. The
 * sphere uses ColliderTools.TestSphere; the box moves the ray into its local space, intersects its
 * edges and maps the hit back to world space. The touch box instead tests screen points against a
 * rectangle around its projected position. All read their placement from TransParent, and the file
 * also holds a shared-value wrapper and a component carrying an arbitrary data object.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using UnityEngine.Events;
using UnityEngine;


namespace RENLABEX.Engine
{
	//-------------------------------------------------------------------
	public abstract class ISimpleCollider
	{
	    /// <summary>
	    /// The transform whose position, rotation and scale place the collider. Raycast and TestIn
	    /// read it without a null check, so it must be assigned first.
	    /// </summary>
	    public Transform TransParent { get; set; }
		public abstract bool Raycast( Vector3 v3Start , Vector3 v3Dir , out RaycastHit aHitInfo , float fLength );
		public abstract bool TestIn( Vector2 v2Point );
		public virtual void DebugDraw() {}
	}

	//-------------------------------------------------------------------
	public class ColliderTools
	{
		/// <summary>
		/// Smallest squared XZ direction length accepted; anything below it is treated as having no
		/// horizontal direction and reports no hit.
		/// </summary>
		private static float epslion = 1.1920929e-07f;
		/// <summary>
		/// Intersects a ray with a circle in the XZ plane. With m = start - center, the ray start +
		/// t*dir meets the circle when e*t*t + 2*b*t + c = 0, where b = m·dir, e = dir·dir and c =
		/// m·m - r*r; delta is the quarter discriminant.
		/// </summary>
		public static bool TestSphere(Vector3 v3Start , Vector3 v3Dir , Vector3 v3Center , float fRadius , float fLength ,
									 ref Vector3 oV3Point , ref Vector3 oV3Normal )
	{
        Vector2 RayStart = new Vector2(v3Start.x, v3Start.z);
        Vector2 SCenter = new Vector2(v3Center.x, v3Center.z);

        Vector2 m_ = RayStart - SCenter;
        float c = Vector2.Dot(m_, m_) - (fRadius) * (fRadius);

        Vector2 dir = new Vector2(v3Dir.x, v3Dir.z);
        float b = Vector2.Dot(m_, dir);
        float e = Vector2.Dot(dir, dir);

        float delta = b * b - e * c;

        if (delta < 0.0f || e < epslion)// 光线不与球面相交
            return false;

        //计算出t1            
        float t = -(b + Mathf.Sqrt(delta));

        // t is the nearer root still multiplied by e, so the range test compares it with fLength*e
        // and divides only after that passes. Example: start (0,0,0), dir (1,0,0), center (5,0,0),
        // radius 1 give c=24, b=-5, e=1, delta=1, t=4, hit (4,0,0), normal (-1,0,0). A start
        // inside the circle makes t negative and returns false.
        if (0.0f <= t && t <= fLength * e)
        {
            t = t / e;
            oV3Point = v3Start + v3Dir * t;
            oV3Normal = (oV3Point - v3Center).normalized;

            return true;
        }
        else
        {
            return false;
        }
    }
	}

	//-------------------------------------------------------------------
	public class SimpleSphereCollider : ISimpleCollider
	{
		public SimpleSphereCollider()
		{
			InSphereTest = false;
		}
		public float Radius { get ; set ; }
		public bool  InSphereTest { get ; set ; }

		public override bool Raycast( Vector3 v3Start , Vector3 v3Dir , out RaycastHit aHitInfo , float fLength )
		{
			Vector3 v3Center = TransParent.position;
			v3Center.y = 0;
			v3Start.y = 0;
			aHitInfo = new RaycastHit();
			v3Dir.Normalize();
			// With InSphereTest false, a start within Radius of the center on the XZ plane is
			// rejected before any intersection math.
			if ( !InSphereTest )
			{
				if ( Vector3.Distance( v3Center , v3Start ) <= Radius )
				{
					return false;
				}
			}
			Vector3 v3Point = Vector3.zero , v3Normal = Vector3.zero;
			if ( ColliderTools.TestSphere( v3Start , v3Dir , v3Center , Radius , fLength , ref v3Point , ref v3Normal ) )
			{
				aHitInfo.point = v3Point;
				aHitInfo.normal = v3Normal;
				aHitInfo.distance = ( v3Point - v3Start ).magnitude;
				return true;
			}
			return false;
		}

		public override bool TestIn( Vector2 v2Point )
		{
			return false;
		}
	}

	//-------------------------------------------------------------------
	public class Simple2DBoxCollider : ISimpleCollider
	{
		public Simple2DBoxCollider()
		{

		}
		public Vector2 Size { get ; set ; }

		/// <summary>
		/// Local normals for the edges at +z and -z half height; the x edges use Vector3.left and
		/// Vector3.right.
		/// </summary>
		private Vector3 up = new Vector3( 0 , 0 , 1 );
		private Vector3 down = new Vector3( 0 , 0 , -1 );
		public override bool Raycast( Vector3 v3Start , Vector3 v3Dir , out RaycastHit aHitInfo , float fLength )
		{
			aHitInfo = new RaycastHit();
			v3Dir.Normalize();
			Vector3 v3Center = TransParent.position;
			v3Center.y = 0;
			v3Start.y = 0;
			Vector3 hitPoint = Vector3.zero;
			Vector3 v3Normal = Vector3.left;
			bool  RayToBox = false;

		    // Working in the box's local space turns any rotation into an axis-aligned test. The
		    // matrix includes scale, so Size and fLength are compared in local units.
		    Vector3 nv3Dir = TransParent.worldToLocalMatrix.MultiplyVector(v3Dir);   // 只处理 x 和 z 方向
            Vector3 nv3Start = TransParent.worldToLocalMatrix.MultiplyPoint(v3Start);

		    nv3Start.y = 0;
		    nv3Dir.y = 0;
            nv3Dir.Normalize();

            float halfWitdh = Size.x / 2;
            float halfHeight = Size.y / 2;

		    // A start strictly inside the rectangle returns no hit; a start on an edge goes on to
		    // the tests below.
		    if (nv3Start.x > -halfWitdh && nv3Start.x < halfWitdh && nv3Start.z > -halfHeight && nv3Start.z < halfHeight)
		    {
		        return false;
		    }

		    // Rays parallel to an axis are handled separately because the general case divides by
		    // dir.x and by the slope. Here only the z edges can be hit, and only when the start
		    // lies strictly between the x edges, moves toward the box and is within fLength of it.
		    if (nv3Dir.x == 0)
		    {
                if (nv3Start.x > -halfWitdh && nv3Start.x < halfWitdh)
                {
                    if (nv3Start.z < -halfHeight)
                    {
                        if (nv3Dir.z > 0 &&
                            Mathf.Abs(nv3Start.z - (-halfHeight)) <= fLength)
                        {
                            RayToBox = true;
                            hitPoint.x = nv3Start.x;
                            hitPoint.z = -halfHeight;
                            hitPoint.y = 0;
                            v3Normal = down;
                        }
                    }
                    else if (nv3Start.z > halfHeight)
                    {
                        if (nv3Dir.z < 0 &&
                            (nv3Start.z - halfHeight) <= fLength)
                        {
                            RayToBox = true;
                            hitPoint.x = nv3Start.x;
                            hitPoint.z = halfHeight;
                            hitPoint.y = 0;
                            v3Normal = up;
                        }
                    }
                }
		    }
            else if (nv3Dir.z == 0)
            {
                // The mirror case for rays along x: only the x edges can be hit, under the same
                // conditions.
                if (nv3Start.z > -halfHeight && nv3Start.z < halfHeight)
                {
                    if (nv3Start.x < -halfWitdh)
                    {
                        if (nv3Dir.x > 0 &&
                            Mathf.Abs(nv3Start.x - (-halfWitdh)) <= fLength)
                        {
                            RayToBox = true;
                            hitPoint.x = -halfWitdh;
                            hitPoint.z = nv3Start.z;
                            hitPoint.y = 0;
                            v3Normal = Vector3.left;
                        }
                    }
                    else if (nv3Start.x > halfWitdh)
                    {
                        if (nv3Dir.x < 0 &&
                            (nv3Start.x - halfWitdh) <= fLength)
                        {
                            RayToBox = true;
                            hitPoint.x = halfWitdh;
                            hitPoint.z = nv3Start.z;
                            hitPoint.y = 0;
                            v3Normal = Vector3.right;
                        }
                    }
                }
            }
            else  //都不为 0
            {
                // The ray is written as the line z = rayk*x + rayb and each edge is intersected
                // with that line. An edge point counts only if it lies ahead of the start (its
                // direction equals the ray's under Unity's approximate Vector3 equality), is
                // nearer than any earlier hit and is within fLength.
                float rayk = nv3Dir.z / nv3Dir.x;
                float rayb = nv3Start.z - rayk * nv3Start.x;

                float distance = float.MaxValue;
                Vector3 newHitPoint = Vector3.zero;
                Vector3 dirHit = Vector3.zero;

                //判断左边 
                float tempPzPosition = rayk * (-halfWitdh) + rayb;
                // Example: Size (4,2) gives halfWitdh 2 and halfHeight 1; start (-3,0,0) with
                // direction (1,0,0.5) normalized gives rayk 0.5 and rayb 1.5. The left edge is met
                // at z 0.5, distance about 1.118; the right edge at z 2.5 is off the box; the top
                // edge at x -1 is farther (about 2.236) and ignored; the bottom at x -5 is off.
                // The hit is (-2,0,0.5) with a left normal.
                if (tempPzPosition >= -halfHeight && tempPzPosition <= halfHeight)
                {
                    newHitPoint.x = -halfWitdh;
                    newHitPoint.z = tempPzPosition;
                    newHitPoint.y = 0;
                    dirHit = newHitPoint - nv3Start;
                    if (dirHit.normalized == nv3Dir)
                    {
                        float newDistance = dirHit.magnitude;
                        if (newDistance <= fLength)
                        {
                            RayToBox = true;
                            distance = newDistance;
                            hitPoint = newHitPoint;
                            v3Normal = Vector3.left;
                        }
                    }
                }

                //判断右边 
                tempPzPosition = rayk * halfWitdh + rayb;
                if (tempPzPosition >= -halfHeight && tempPzPosition <= halfHeight)
                {
                    newHitPoint.x = halfWitdh;
                    newHitPoint.z = tempPzPosition;
                    newHitPoint.y = 0;
                    dirHit = newHitPoint - nv3Start;
                    if (dirHit.normalized == nv3Dir && dirHit.magnitude < distance)
                    {
                        float newDistance = dirHit.magnitude;
                        if (newDistance <= fLength)
                        {
                            RayToBox = true;
                            distance = newDistance;
                            hitPoint = newHitPoint;
                            v3Normal = Vector3.right;
                        }
                    }
                }

                //判断上边 
                float tempPxPosition = (halfHeight - rayb) / rayk;
                // Top and bottom edges solve the line for x; rayk is nonzero here because rays
                // with dir.z == 0 took the earlier branch.
                if (tempPxPosition >= -halfWitdh && tempPxPosition <= halfWitdh)
                {
                    newHitPoint.x = tempPxPosition;
                    newHitPoint.z = halfHeight;
                    newHitPoint.y = 0;
                    dirHit = newHitPoint - nv3Start;
                    if (dirHit.normalized == nv3Dir && dirHit.magnitude < distance)
                    {
                        float newDistance = dirHit.magnitude;
                        if (newDistance <= fLength)
                        {
                            RayToBox = true;
                            distance = newDistance;
                            hitPoint = newHitPoint;
                            v3Normal = up;
                        }
                    }
                }

                //判断下边 
                tempPxPosition = (-halfHeight - rayb) / rayk;
                if (tempPxPosition >= -halfWitdh && tempPxPosition <= halfWitdh)
                {
                    newHitPoint.x = tempPxPosition;
                    newHitPoint.z = -halfHeight;
                    newHitPoint.y = 0;
                    dirHit = newHitPoint - nv3Start;
                    if (dirHit.normalized == nv3Dir && dirHit.magnitude < distance)
                    {
                        float newDistance = dirHit.magnitude;
                        if (newDistance <= fLength)
                        {
                            RayToBox = true;
                            distance = newDistance;
                            hitPoint = newHitPoint;
                            v3Normal = down;
                        }
                    } 
                }
            }

		    // The hit is mapped back to world space. distance is measured on the XZ plane from the
		    // flattened world start, so it includes the box's scale and not its height.
		    if ( RayToBox )
		    {
		        aHitInfo.point = TransParent.localToWorldMatrix.MultiplyPoint(hitPoint);
                aHitInfo.normal = TransParent.localToWorldMatrix.MultiplyVector(v3Normal);
                aHitInfo.distance = new Vector2(v3Start.x - aHitInfo.point.x, v3Start.z - aHitInfo.point.z).magnitude;
		        return true;
		    }
		    return false;
		}

		public override bool TestIn( Vector2 v2Point )
		{
			return false;
		}
	}

    //-------------------------------------------------------------------
	public class SimpleTouchBoxCollider : ISimpleCollider
	{
		public SimpleTouchBoxCollider()
		{
		}
		public Vector2 Size { get ; set ; }

		public override bool Raycast( Vector3 v3Start , Vector3 v3Dir , out RaycastHit aHitInfo , float fLength )
		{
			aHitInfo = new RaycastHit();
			return false;
		}

		public override bool TestIn( Vector2 v2Point )
		{
			// Projects the parent's world position to screen pixels with Camera.main, raises the
			// center by 25 pixels, and accepts a point strictly closer than half of Size on each
			// axis. Example: projected center (100,200) becomes (100,225); with Size (50,40) the
			// point (120,240) is inside and (126,240) is not.
			Vector3 v3Center = TransParent.position;
			v3Center =Camera.main.WorldToScreenPoint(v3Center);
			v3Center.y += 25;
		    if (Mathf.Abs(v2Point.x - v3Center.x) < Size.x / 2 &&
		        Mathf.Abs(v2Point.y - v3Center.y) < Size.y / 2 )
		    {
		        return true;
		    }
		    return false;
		}

		public override void DebugDraw() {
			if ( TransParent == null )
				return;
			Vector3 v3Center = TransParent.position;
			v3Center = Camera.main.WorldToScreenPoint(v3Center);
			// GUI rectangles measure y from the top of the screen, so the projected y is flipped
			// with Screen.height and the same 25-pixel lift is applied; GUI.Box draws only when
			// called from OnGUI.
			Rect aRc = new Rect( v3Center.x - Size.x / 2 ,
				Screen.height - v3Center.y - Size.y / 2 - 25 , 
				Size.x , Size.y );
			GUI.Box( aRc ,  "x:" + aRc.x + "#y:" + aRc.y );
		}
	}

    /// <summary>
    /// Boxes a value in a class so several holders can share and update one T through the same
    /// reference.
    /// </summary>
    public class RefValueType<T>
    {
        public void Assign(T t)
        {
            m_Value = t;
        }

        public T ToValue()
        {
            return m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }

        private T m_Value;
    }

    /// <summary>
    /// Lets a GameObject carry an arbitrary payload, read through Data; Release and ClearData both
    /// reset it to null.
    /// </summary>
    public class ColliderDataAttachment : MonoBehaviour
    {
        private object m_Data;

        public object Data
        {
            get { return m_Data; }
        }

        public void SetData(object aData)
        {
            m_Data = aData;
        }

        public void ClearData()
        {
            m_Data = null;
        }

        public void Release()
        {
            ClearData();
        }
    }
}

/*
 * Static scene-query helpers built on Unity physics raycasts and CSimpleColliderManager. Ground
 * height comes from a downward ray, with mask 256, from 1000 units above a point, optionally
 * widening the search to nearby unblocked spots. Block tests cast mask 512 against both
 * CSimpleColliderManager and Physics and take the nearer hit, and walkability falls back to an A*
 * search when the straight line is blocked. The remaining methods are layer propagation through a
 * transform tree and point-in-rectangle or point-in-sector tests on the XZ plane. The three static
 * vectors are shared scratch state that each ground query overwrites.
 */
using RENLABEX.Data;
using LiteCommon;
using UnityEngine;

namespace RENLABEX.Engine
{
    public class CEngineTools
    {
        private static Vector3 vStart = Vector3.zero;
        private static Vector3 vEnd = Vector3.zero;
        private static Vector3 vDirection = Vector3.forward;
        //对外方便获取地面高度方法
        public static Vector3 GetScenePos(Vector3 vOriginalPos, bool bFormat = false)
        {
            // The ray spans y from 1000 down to -1000 along the point's vertical line, so only
            // ground inside that band under mask 256 is found.
            vStart = new Vector3(vOriginalPos.x, 1000.0f, vOriginalPos.z);
            vEnd = new Vector3(vOriginalPos.x, -1000.0f, vOriginalPos.z);
            vDirection = (vEnd - vStart).normalized;
            int tLayerMask = 256;
            RaycastHit hitInfo;
            if (Physics.Raycast(new Ray(vStart, vDirection), out hitInfo, Vector3.Distance(vStart, vEnd),
                tLayerMask))
            {
                return hitInfo.point;
            }
            else
            {
                // With bFormat, when nothing lies directly below, the search tries points offset
                // by +x, -x, +z and -z at growing distances in steps of 0.2 while under 3.0. It
                // returns the first unblocked spot whose ray hits; if none does, the original
                // position is returned unchanged.
                if (bFormat)
                {
                    Vector3 tPos = Vector3.zero;
                    tPos.y = 1000.0f;
                    float temp = 0.2f;
                    while (temp < 3.0f)
                    {
                        tPos.x = vStart.x + temp;
                        tPos.z = vStart.z;
                        if (!CFindPathTools.IsBlock(tPos))
                        {
                            if (Physics.Raycast(new Ray(tPos, vDirection), out hitInfo, 2000.0f, tLayerMask))
                            {
                                return hitInfo.point;
                            }
                        }

                        tPos.x = vStart.x - temp;
                        tPos.z = vStart.z;
                        if (!CFindPathTools.IsBlock(tPos))
                        {
                            if (Physics.Raycast(new Ray(tPos, vDirection), out hitInfo, 2000.0f, tLayerMask))
                            {
                                return hitInfo.point;
                            }
                        }

                        tPos.x = vStart.x;
                        tPos.z = vStart.z + temp;
                        if (!CFindPathTools.IsBlock(tPos))
                        {
                            if (Physics.Raycast(new Ray(tPos, vDirection), out hitInfo, 2000.0f, tLayerMask))
                            {
                                return hitInfo.point;
                            }
                        }

                        tPos.x = vStart.x;
                        tPos.z = vStart.z - temp;
                        if (!CFindPathTools.IsBlock(tPos))
                        {
                            if (Physics.Raycast(new Ray(tPos, vDirection), out hitInfo, 2000.0f, tLayerMask))
                            {
                                return hitInfo.point;
                            }
                        }

                        temp += 0.2f;
                    }
                }
            }

            return vOriginalPos;
        }

        /// <summary>
        /// Same vertical ray as GetScenePos without the fallback search; on a miss outHit stays a
        /// default RaycastHit and false is returned.
        /// </summary>
        public static bool GetSceneHit(Vector3 vOriginalPos, out RaycastHit outHit)
        {
            outHit = new RaycastHit();
            vStart = new Vector3(vOriginalPos.x, 1000.0f, vOriginalPos.z);
            vEnd = new Vector3(vOriginalPos.x, -1000.0f, vOriginalPos.z);
            vDirection = (vEnd - vStart).normalized;
            int tLayerMask = 256;
            RaycastHit hitInfo;
            if (Physics.Raycast(new Ray(vStart, vDirection), out hitInfo, Vector3.Distance(vStart, vEnd),
                tLayerMask))
            {
                outHit = hitInfo;
                return true;
            }

            return false;
        }

        public static void ChangeLayer(Transform aTransObj, int nLayer)
        {
            // Layers 20 and 22 are the ones that override the "LayerMark" tag; for any other layer
            // a tagged object and its whole subtree keep their layers.
            bool isLayerWater = (nLayer == 20) ||
                                (nLayer == 22);

            if (aTransObj == null)
                return;

            // Checked on the root as well as on each child, so calling this on a tagged root with
            // an ordinary layer changes nothing.
            if ((aTransObj.CompareTag("LayerMark")) && (!isLayerWater)) //去掉水的标记(只有水有这个标记)
                return;

            aTransObj.gameObject.layer = nLayer;
            for (int i = 0; i < aTransObj.childCount; i++)
            {
                Transform childTransObj = aTransObj.GetChild(i);
                if (childTransObj != null)
                {
                    if ((!childTransObj.CompareTag("LayerMark")) || (isLayerWater))
                        ChangeLayer(childTransObj, nLayer);
                }
            }
        }

        /// <summary>
        /// A CSimpleColliderManager hit blocks at once. A Physics hit blocks only when the start
        /// point is not itself inside a block, so a path starting inside a block collider is not
        /// reported blocked by Physics alone.
        /// </summary>
        public static bool IsHitBlock(Vector3 vStart, Vector3 vEnd)
        {
            RaycastHit hit;
            int LAYER = 512;

            RaycastHitCombine preHit;
            if (CSimpleColliderManager.Instance.Raycast(vStart, (vEnd - vStart), out preHit,
                Vector3.Distance(vStart, vEnd), LAYER))
            {
                return true;
            }
            else
            {
                if (Physics.Raycast(vStart, (vEnd - vStart), out hit, Vector3.Distance(vStart, vEnd), LAYER))
                {
                    if (!IsContainByBlock(vStart))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true for a clear straight line, or for a blocked line when A* finds a path
        /// within select_distance. bFindPath is set to true only in that second case and is
        /// otherwise left as the caller passed it.
        /// </summary>
        public static bool IsWalkToPos(Vector3 vStart, Vector3 vEnd, ref bool bFindPath)
        {
            if (CEngineTools.IsHitBlock(vStart, vEnd))
            {
                if (CTools.AStarLogicInstance.FindPath(vStart, vEnd, (int)GameConfigData.Get().select_distance))
                {
                    bFindPath = true;
                    return true;
                }

                return false;
            }

            return true;
        }

        public static bool IsWalkToPos(Vector3 vStart, Vector3 vEnd)
        {
            if (CEngineTools.IsHitBlock(vStart, vEnd))
            {
                if (CTools.AStarLogicInstance.FindPath(vStart, vEnd, (int)GameConfigData.Get().select_distance))
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        public static bool IsContainByBlock(Vector3 vPos)
        {
            //在block 内部的线，方向无所谓
            int LAYER = 512;
            // The point is moved 100 units down and cast 200 units up, so any mask 512 collider
            // crossing the vertical span from 100 below to 100 above the point counts.
            vPos.y -= 100.0f;
            return Physics.Raycast(vPos, Vector3.up, 200.0f, LAYER);
        }

        /// <summary>
        /// Both raycasts run over the full segment and the nearer hit wins. The hit is then pulled
        /// back 0.1 toward the start, e.g. start (0,0,0) with a hit at (0,0,5) gives (0,0,4.9); a
        /// hit closer than 0.1 collapses to the start.
        /// </summary>
        public static bool IsHitBlock(Vector3 vStart, Vector3 vEnd, out Vector3 vHit)
        {
            int LAYER = 512;

            Vector3 vTemp = (vEnd - vStart).normalized;
            RaycastHit hit;
            RaycastHitCombine hitCombine;
            bool bHit = false;

            if (CSimpleColliderManager.Instance.Raycast(vStart, vTemp, out hitCombine,
                Vector3.Distance(vStart, vEnd), LAYER))
            {
                bHit = true;
            }

            if (Physics.Raycast(vStart, vTemp, out hit, Vector3.Distance(vStart, vEnd), LAYER))
            {
                if (bHit)
                {
                    if (hitCombine.hit.distance < hit.distance)
                    {
                        hit = hitCombine.hit;
                    }
                }
                else
                {
                    bHit = true;
                }
            }
            else if (bHit)
            {
                hit = hitCombine.hit;
            }

            if (bHit)
            {
                vHit = hit.point;
                Vector3 _temp = (vHit - vStart).normalized;
                // The direction to the hit is compared with the cast direction; when they differ,
                // such as a hit exactly at the start, where the direction is zero, vHit falls back
                // to vStart.
                if (vTemp == _temp)
                {
                    if (Vector3.Distance(vStart, vHit) < 0.1f)
                    {
                        vHit = vStart;
                    }
                    else
                    {
                        vHit = vHit + (vStart - vHit).normalized * 0.1f;
                    }
                }
                else
                {
                    vHit = vStart;
                }

                return true;
            }

            vHit = Vector3.zero;
            return false;
        }

        /// <summary>
        /// Merges the two raycasts the same way but returns the raw nearer hit without pull-back;
        /// when only CSimpleColliderManager hits, its hit replaces the Physics output.
        /// </summary>
        public static bool IsHitBlock(Vector3 vStart, Vector3 vEnd, out RaycastHit hit)
        {
            int LAYER = 512;

            Vector3 vTemp = (vEnd - vStart).normalized;
            RaycastHitCombine hitCombine;
            bool bHit = false;

            if (CSimpleColliderManager.Instance.Raycast(vStart, vTemp, out hitCombine,
                Vector3.Distance(vStart, vEnd), LAYER))
            {
                bHit = true;
            }


            if (Physics.Raycast(vStart, vTemp, out hit, Vector3.Distance(vStart, vEnd), LAYER))
            {
                if (bHit)
                {
                    if (hitCombine.hit.distance < hit.distance)
                    {
                        hit = hitCombine.hit;
                    }
                }

                return true;
            }
            else
            {
                if (bHit)
                {
                    hit = hitCombine.hit;
                }
            }

            return bHit;
        }

        //检查一个点是否在一个矩形内部
        public static bool IsPointInARectWithXZAxis(Vector3 vRectCenter, float fRectAngleY,
            Vector3 vCheckPoint, float fW, float fH)
        {
            float fAngle;
            vCheckPoint.y = 0.0f;
            vRectCenter.y = 0.0f;
            // Vector3.Angle gives 0–180 degrees from +z; points with smaller x are mirrored to 360
            // minus that angle, giving a clockwise yaw in 0–360.
            fAngle = fAngle = Vector3.Angle(Vector3.forward, vCheckPoint - vRectCenter);
            if (vCheckPoint.x < vRectCenter.x)
            {
                fAngle = (360.0f - fAngle);
            }

            // Rotating by the rectangle's yaw puts the offset in the rectangle's own frame, where
            // fW spans local x and fH spans local z; e.g. yaw 90 with the point 3 units along +x
            // gives local (0,0,3), which is inside when fH/2 is at least 3.
            fAngle = fAngle - fRectAngleY;

            Vector3 tDir = new Vector3(Mathf.Sin(fAngle * Mathf.PI / 180.0f), 0.0f, Mathf.Cos(fAngle * Mathf.PI / 180.0f));
            tDir *= Vector3.Distance(vCheckPoint, vRectCenter);

            // Both limits are inclusive, so points exactly on an edge count as inside.
            if (Mathf.Abs(tDir.x) > (float)(fW / 2))
            {
                return false;
            }

            if (Mathf.Abs(tDir.z) > (float)(fH / 2))
            {
                return false;
            }

            return true;
        }

        //检查一个点是否在一个扇形内部
        public static bool IsPointInASectorWithXZAxis(Vector3 vSectorCenter, float fRadius,
            float fSectorAngle, float fSectorAngleY, Vector3 vCheckPoint)
        {
            vCheckPoint.y = 0.0f;
            vSectorCenter.y = 0.0f;
            // Distances are measured on the XZ plane only, since both y values were zeroed; a
            // point exactly at fRadius still passes.
            if (Vector3.Distance(vCheckPoint, vSectorCenter) > fRadius)
                return false;

            // The facing vector uses the same yaw convention as the rectangle test, with 0 degrees
            // along +z. With fSectorAngle 90 and yaw 0, the point (1,0,1) sits at 45 degrees, not
            // above 45, and so is inside.
            Vector3 vTemp = new Vector3(Mathf.Sin(fSectorAngleY * Mathf.PI / 180.0f), 0.0f,
                Mathf.Cos(fSectorAngleY * Mathf.PI / 180.0f));
            Vector3 vTemp2 = vCheckPoint - vSectorCenter;
            if (Mathf.Abs(Vector3.Angle(vTemp, vTemp2)) > (fSectorAngle / 2))
            {
                return false;
            }

            return true;
        }
    }
}

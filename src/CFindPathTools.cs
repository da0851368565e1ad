/*
 * Finds grid paths on a worker thread and returns them on the main thread. GeneratePathSection
 * moves a blocked start or aim to a nearby free point, creates an async task, and queues
 * AsyncCallback as the worker step and MainThreadCallback as the completion step. AsyncCallback
 * locks the shared A* logic object and runs FindPath. Optimize then follows the parent chain back
 * from the target, trims the end by the aim distance, and splits the route at Transform nodes.
 * OptimizePath straightens each walking section using the CanWalkTo/Step line checks. Two helpers
 * also look up map sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using RENLABEX.Map;
using RENLABEX.Data;
public class CFindPathTools
{
    public delegate void DelegateOnFindPathFinish(bool bSuccess, List<object> _PathList);

    private static Dictionary<int, DelegateOnFindPathFinish> m_FindPathDic = new Dictionary<int, DelegateOnFindPathFinish>();

    private static int FindPathIndex = 10000;

    static TimeCallBack.Timer static_timer = new TimeCallBack.Timer();

    /// <summary>
    /// Pre-increments the shared counter, so the first key is 10001 and each later call returns one
    /// more.
    /// </summary>
    static int GetNewPathKey()
    {
        return ++CFindPathTools.FindPathIndex;
    }

    /// <summary>
    /// A cell counts as blocked if the map config marks it or the A* logic holds a dynamic block
    /// for its node key. When no map config exists, every point counts as free.
    /// </summary>
    public static bool IsBlock(Vector3 v3Target)
    {
        if (MapConfig.Instance == null)
            return false;
        Grid.Position pos = MapConfig.Instance.V3ToGPos(v3Target);
        int nodeKey = AStarTools.GetNodeKey(pos.x, pos.z);
        return MapConfig.Instance.GetBlock(pos) || CTools.AStarLogicInstance.HaveDyBlock(nodeKey);
    }

    /// <summary>
    /// Searches outward in 0.5 steps up to 99.5, testing +x, then -x, then +z, then -z at each
    /// distance, and returns the first free point found. Diagonal offsets are never tested. For
    /// example, if the point itself is blocked but the point 0.5 along +x is free, that one is
    /// returned. The y of the result is always 0, and false means nothing free was found within
    /// range.
    /// </summary>
    public static bool FormatVector(Vector3 v3Dst, out Vector3 v3Out)
    {
        v3Out = Vector3.zero;
        Vector3 v3Temp = Vector3.zero;        
        for (float fAdd = 0.5f; fAdd < 100.0f; fAdd += 0.5f)
        {
            // 左边
            v3Temp.x = v3Dst.x + fAdd;
            v3Temp.z = v3Dst.z;
            if(!IsBlock(v3Temp))
            {
                v3Out = v3Temp;
                return true;
            }

            // 右边
            v3Temp.x = v3Dst.x - fAdd;
            v3Temp.z = v3Dst.z;
            if (!IsBlock(v3Temp))
            {
                v3Out = v3Temp;
                return true;
            }

            // 上边
            v3Temp.x = v3Dst.x;
            v3Temp.z = v3Dst.z + fAdd;
            if (!IsBlock(v3Temp))
            {
                v3Out = v3Temp;
                return true;
            }

            // 下边
            v3Temp.x = v3Dst.x;
            v3Temp.z = v3Dst.z - fAdd;
            if (!IsBlock(v3Temp))
            {
                v3Out = v3Temp;
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 判断到目标场景是否能直接传送
    /// </summary>
    /// <param name="nDstWorldId"></param>
    /// <returns></returns>
    public static MapData.Info.SpriteInfo IsWorldCanArriveDirect(int nDstWorldId)
    {
        // Returns the first sprite of type 5 whose OverMapData entry, looked up by sprite id, has
        // map_can_arrive equal to the destination. It returns null when there is no data handler,
        // no sprite array, or no match.
        if (MapConfig.Instance.DataHandler != null)
        {
            MapData.Info.SpriteInfo[] sprites = MapConfig.Instance.DataHandler.info.sprites;
            if (sprites != null)
            {
                OverMapData overMapData = null;
                for (int i = 0; i < sprites.Length; ++i)
                {
                    if (sprites[i] != null && sprites[i].type == 5)
                    {
                        if (LiteExtra.AData<OverMapData>.Dict.TryGetValue(sprites[i].id, out overMapData) == true)
                        {
                            if (overMapData.map_can_arrive == nDstWorldId)
                                return sprites[i];
                        }
                    }
                }
            }
        }
        return null;
    }


    /// <summary>
    /// Walks integer cells along the primary axis from the truncated start up to end. For each i it
    /// computes the secondary cell g from the line through (start, ext) with slope k, then tests
    /// the cells at i-1 and i that lie within [start, end]. It returns false at the first blocked
    /// cell. When swap is true, the primary axis is y. For example, start 2.5, end 5.5, ext 3.5 and
    /// k 0 test columns 3, 4 and 5 in row 3.
    /// </summary>
    static bool Step(float start, float end, float ext, float k, bool swap)
    {
        for (int i = (int)(start); i <= end; ++i)
        {
            float g = Mathf.Floor(ext + k * (i - start));
            float j = i - 1;
            if (j >= start && j <= end)
            {
                float x = j, y = g;
                if (swap) {
                    x = g;
                    y = j;
                }
                int nodeKey = AStarTools.GetNodeKey((int)x, (int)y);
                bool block = MapConfig.Instance.GetBlock((int)(x), (int)(y)) || CTools.AStarLogicInstance.HaveDyBlock(nodeKey);
                if (block) return false;
            }

           
            j = i;
            if (j >= start && j <= end)
            {
                float x = j, y = g;
                if (swap)
                {
                    x = g;
                    y = j;
                }
                int nodeKey = AStarTools.GetNodeKey((int)x, (int)y);
                bool block = MapConfig.Instance.GetBlock((int)(x), (int)(y)) || CTools.AStarLogicInstance.HaveDyBlock(nodeKey);
                if (block) return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The 0.5 offsets move both grid points to cell centres. The x pass uses slope dy/dx and the y
    /// pass uses dx/dy, and each pass passes the smaller coordinate as start so Step always
    /// iterates upward. The y pass runs only if the x pass found no block. Identical points test no
    /// cells and return true.
    /// </summary>
    static bool CanWalkTo(Vector2 vStart, Vector2 vEnd)
    {
        vStart.x += 0.5f;
        vStart.y += 0.5f;
        vEnd.x += 0.5f;
        vEnd.y += 0.5f;
        float dx = vEnd.x - vStart.x;
        float dy = vEnd.y - vStart.y;
        bool free = true;

        if (dx != 0)
        {
            float k = dy / dx;
            if (dx > 0) free = Step(vStart.x, vEnd.x, vStart.y, k, false); //x方向0到1 ，中间取点检查阻挡，传入y =  vStart.y + k * (x - vStart.x), 取整数点阻挡检查
            else free = Step(vEnd.x, vStart.x, vEnd.y, k, false);
        }
        if (free && dy != 0)
        {
            float k = dx / dy;
            if (dy > 0) free = Step(vStart.y, vEnd.y, vStart.x, k, true);
            else free = Step(vEnd.y, vStart.y, vEnd.x, k, true);
        }
        return free;
    }

    /// <summary>
    /// Greedy line-of-sight reduction: from node i it searches back from the far end for the
    /// farthest node it can walk straight to, adds that node, and resumes from it.
    /// </summary>
    static List<Vector3> OptimizePath(List<AStarPathNode> _Path)
    {
        List<Vector2> retPath = new List<Vector2>();
        List<Vector3> v3Path = new List<Vector3>();

        for (int i = 0; i < _Path.Count; i++)
        {
            Vector2 pos = new Vector2(_Path[i].X, _Path[i].Z);
            bool weldone = false;
            for (int j = _Path.Count - 1; j > i; j--)
            {
                Vector2 aim = new Vector2( _Path[j].X, _Path[j].Z);
                
                    if (CanWalkTo(pos, aim))
                    {
                        retPath.Add(aim);
                        // Setting i to j - 1 means the loop's increment continues the scan from
                        // node j itself.
                        i = j - 1;
                        weldone = true;
                        break;
                    }
            }
            // Index 0 is the start position and is never added, so the result begins at the first
            // waypoint after the start.
            if (!weldone && i != 0) retPath.Add(pos);
            //有一定的几率会直接跳出来，所以 做一个额外的检查， 就是只要不是起点就完事
        }

        for (int i = 0; i < retPath.Count; i++)
        {
            v3Path.Add(MapConfig.Instance.GPosToV3(retPath[i].x, retPath[i].y));
        }

        // A list that produced no waypoints, such as a single node, yields null; Optimize removes
        // such sections.
        if(v3Path.Count == 0)
        {
            return null;
        }
        return v3Path;
    }


    /// <summary>
    /// 优化路线
    /// </summary>
    /// <param name="_TargetNode"></param>
    static List<object> Optimize(AStarPathNode _TargetNode, float fAimDistance)
    {
        List<object> lsPath = new List<object>();
        List<AStarPathNode> lsPathNodes = new List<AStarPathNode>();

        // The aim distance is doubled before trimming, so an aim of 1 trims 2 units of path length
        // from the target end.
        fAimDistance *= 2;
        AStarPathNode node = _TargetNode;
        lsPath.Clear();
        lsPathNodes.Clear();

        float fLen = 0f;
        AStarPathNode lastNode = null;

        Vector3 v3CurPos  = new Vector3(node.X, 0, node.Z);
        Vector3 v3LastPos = v3CurPos;
        bool bDisFinish = false;
        // Follows Parent links from the target toward the start, inserting at index 0 so the list
        // ends in start-to-target order. Nodes closer to the target than the trim length are
        // skipped. With trim length 2 and nodes at path distances 0, 1.5 and 3 from the target,
        // the first two are dropped. The third has 1 unit of excess, so it is moved 1 unit toward
        // the previous node and ends exactly 2 from the target. This changes the node's X and Z in
        // place.
        while (node != null)
        {
            lastNode = node;

            if(fAimDistance != 0 && !bDisFinish)
            {
                v3LastPos.x = node.X;
                v3LastPos.z = node.Z;
                fLen += Vector3.Distance(v3LastPos, v3CurPos);
                if(fLen >= fAimDistance)
                {                    
                    if(node.NodeObject != null && node.NodeObject.Type.Equals(E_AStarNodeObjectType.Transform))
                    {
                        //这是传送点，等会会被中断，所以正在靠近怪，不立即传送
                        lsPathNodes.Insert(0, lastNode);
                        bDisFinish = true;
                        node = node.Parent;
                        continue;
                    }
                    else
                    {
                        float fLen2 = fLen - fAimDistance;
                        Vector3 v3LeftDir = ( v3CurPos - v3LastPos).normalized;
                        Vector3 v3Result = v3LastPos + v3LeftDir * fLen2;
                        node.X = v3Result.x;
                        node.Z = v3Result.z;
                    }
                        
                    bDisFinish = true;
                        
                }
                else
                {
                    v3CurPos.x = node.X;
                    v3CurPos.z = node.Z;
                    node = node.Parent;
                    
                    continue;
                }
            }            

            lsPathNodes.Insert(0, node);
            node = node.Parent;
        }

        //检索路线上特殊的点对应的坐标
        List<AStarPathNode> lsNewPath  = null;

        // Builds sections in path order. Each Transform node contributes its NodeObject, and each
        // run of other nodes between them becomes its own List<AStarPathNode>.
        for (int i = 0; i < lsPathNodes.Count; i++)
        {
            node = lsPathNodes[i];

            if (node.NodeObject != null && node.NodeObject.Type.Equals(E_AStarNodeObjectType.Transform))
            {
                lsPath.Add(node.NodeObject);
                lsNewPath = null;
                continue;
            }                

            if (lsNewPath == null)
            {
                lsNewPath = new List<AStarPathNode>();
                lsPath.Add(lsNewPath);
            }
                

            lsNewPath.Add(node);
        }

        //优化点位置  List<AStarPathNode> -------->  List<Vector3>
        for (int i = 0; i < lsPath.Count; i++)
        {
            if(lsPath[i] is List<AStarPathNode>)
            {
                lsPath[i] = OptimizePath(lsPath[i] as List<AStarPathNode>);
            }
        }
        // Iterates backward so that removing null sections does not shift indices that are still
        // to be visited.
        for(int i = lsPath.Count - 1;i >= 0;--i)
        {
            if (lsPath[i] == null)
            {
                lsPath.RemoveAt(i);
            }
        }
        return lsPath;
    }

    public static bool Cancel(int _Key)
    {
        return m_FindPathDic.Remove(_Key);
    }

    /// <summary>
    /// 生成路线
    /// </summary>
    /// <param name="v3Start">开始位置</param>
    /// <param name="v3Aim">目标位置</param>
    /// <param name="fAimDistance">停在离目标fAimDistance的地方</param>
    /// <returns></returns>
    public static bool GeneratePathSection(Vector3 v3Start, Vector3 v3Aim, float fAimDistance, int contexid, RENLABEX.Game.DelegateTaskFinish _Callback, FindPathHelper aFindPath)
    {
        if (IsBlock(v3Aim))
        {
            //IsBlock里会检查MapConfig.Instance是否为null
            if (!FormatVector(v3Aim, out v3Aim))
                return false;
        }
        if (IsBlock(v3Start))
        {
            if (!FormatVector(v3Start, out v3Start))
                return false;
        }

        // The arguments are queued as task id, start, aim and distance, the order AsyncCallback
        // reads them in. A true return only means the search was queued; the result arrives later
        // through MainThreadCallback.
        RENLABEX.Game.CAsyncTask task = new RENLABEX.Game.CAsyncTask(contexid, 215, _Callback, _Cancle, aFindPath);
        aFindPath.SetSubKey(task.Id);
        RENLABEX.Engine.MELRATRAThreadManager.Instance.AsyncCallBack(AsyncCallback, MainThreadCallback, task.Id, v3Start, v3Aim, fAimDistance);
        return true;
    }

    static void _Cancle(RENLABEX.Game.CAsyncTask task)
    {

    }
	
    /// <summary>
    /// If the task id or either vector is missing or of the wrong type, it returns a result whose
    /// Success and Result are never set.
    /// </summary>
    static object AsyncCallback(params object[] _Objs)
    {
        int taskId = -1;
        if (_Objs != null && _Objs.Length > 0 && _Objs[0] is int)
            taskId = (int)_Objs[0];

        Vector3 v3Start = Vector3.zero;
        Vector3 v3Aim = Vector3.zero;
        bool bValid = true;
        if (_Objs != null && _Objs.Length > 2)
        {
            if (_Objs[1] is Vector3)
                v3Start = (Vector3)_Objs[1];
            else
                bValid = false;
            
            if (_Objs[2] is Vector3)
                v3Aim = (Vector3)_Objs[2];
            else
                bValid = false;
        }
        else
        {
            bValid = false;
        }

        float fAimDistance = 0;
        if (_Objs != null && _Objs.Length > 3 && _Objs[3] is float)
            fAimDistance = (float)_Objs[3];

        AStartResult gameResult = new AStartResult();
        List<object> path = null;
        if (taskId != -1 && bValid)
        {
            AStarLogic result = CTools.AStarLogicInstance;
            // The A* logic object is shared, so concurrent searches are serialized on it. The
            // finally block releases the lock even if the search throws.
            System.Threading.Monitor.Enter(result);
            try
            {
                AStarPathNode node = null;
                if (CTools.AStarLogicInstance.FindPath(v3Start, v3Aim, 999999, true, out node))
                {
                    path = CFindPathTools.Optimize(node, fAimDistance);

                    if (path != null)
                    {
                        // An empty optimized path becomes null, but Success is still set true
                        // whenever FindPath succeeds.
                        if (path.Count <= 0)
                        {
                            path = null;
                        }
                    }

                    gameResult.Success = true;
                    gameResult.Result = path;
                }
            } finally {
                System.Threading.Monitor.Exit(result);
            }
        }
        return gameResult;
    }

    /// <summary>
    /// Expects the worker's argument array first and the AStartResult second. The message is
    /// dispatched with the task's context id only if the task can still be found by its id.
    /// </summary>
    static object MainThreadCallback(params object[] _Objs)
    {
        if (_Objs != null && _Objs.Length > 1)
        {
            object[] objs = (object[])_Objs[0];
            int taskId = (int)objs[0];
            RENLABEX.Game.CAsyncTask task = RENLABEX.Game.CAsyncTask.Get(taskId);
            if (task != null)
            {
                AStartResult rst = _Objs[1] as AStartResult;
                List<object> ret = (List<object>)rst.Result;

                RENLABEX.Engine.Singleton<RENLABEX.Engine.MessageDispatcher>.Instance.DispatchMessage(215, rst, 0, task.ContextId);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first sprite of type 4 whose id matches, or null when there is no data handler,
    /// no sprite array, or no match.
    /// </summary>
    public static MapData.Info.SpriteInfo GetNpcInfo(int nNpcId)
    {
        if (MapConfig.Instance.DataHandler != null)
        {
            MapData.Info.SpriteInfo[] sprites = MapConfig.Instance.DataHandler.info.sprites;
            if (sprites != null)
            {
                for (int nIndex = 0; nIndex < sprites.Length; ++nIndex)
                {
                    if (sprites[nIndex].type == 4 && sprites[nIndex].id == nNpcId)
                    {
                        return sprites[nIndex];
                    }
                }
            }
        }
        return null;
    }
}

/*
 * Runs A* searches over a grid, with two additions: dynamic blockers kept as per-cell reference
 * counts, and Transform cell objects that link a cell to a distant end position at a fixed cost.
 * Cells are identified by integer keys packed from grid x and z. FindPath first calls Init, which
 * returns the previous run's nodes to AStarPathNodePool and seeds the open set with the start
 * cell. SearchBestNodePath then repeatedly pops the cheapest open node, closes it and expands its
 * neighbour directions plus any Transform link. It stops when the target is popped, when the open
 * set empties or when the step budget runs out.
 */
using RENLABEX.Map;
using UnityEngine;

public class AStarTools
{
    /// <summary>
    /// 由坐标转换成字典的key
    /// </summary>
    /// <param name="v3Pos"></param>
    /// <returns></returns>
    public static int GetNodeKey(Vector3 v3Pos)
    {
        var pos = MapConfig.Instance.V3ToGPos(v3Pos);
        // MapConfig turns the world position into a grid cell, which is then packed into one key.
        // For example, grid x 3 and z 2 give 3*1000 + 2*65536 = 134072.
        return (int)(pos.x * 1000f + pos.z * 65536f);
    }

    /// <summary>
    /// 由坐标转换成字典的key
    /// </summary>
    /// <param name="fX"></param>
    /// <param name="fZ"></param>
    /// <returns></returns>
    public static int GetNodeKey(float fX, float fZ)
    {
        // Takes coordinates that are already in grid units and packs them the same way. The whole
        // sum is truncated once.
        return (int)(fX * 1000f + fZ * 65536f);
    }
}

public class AStarLogic
{
    /// <summary>
    /// Maps a cell key to the special object on that cell. A removed object leaves its key in place
    /// with a null value.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, AStarNodeObject> m_dicNodeObject = new System.Collections.Generic.Dictionary<int, AStarNodeObject>();

    /// <summary>
    /// Maps a cell key to its number of outstanding dynamic blocks. A key stays present only while
    /// its count is above zero.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, int> m_dicDyBlockCounter = new System.Collections.Generic.Dictionary<int, int>();

    /// <summary>
    /// Close表：存储不需要在处理的节点key=pos
    /// </summary>  
    private System.Collections.Generic.Dictionary<int, AStarPathNode> m_mapClose = new System.Collections.Generic.Dictionary<int, AStarPathNode>();

    /// <summary>
    /// Open表：存储需要处理的节点key=pos
    /// </summary>  
    private System.Collections.Generic.Dictionary<int, AStarPathNode> m_mapOpen = new System.Collections.Generic.Dictionary<int, AStarPathNode>();

    /// <summary>
    /// 存储OPEN表中节点按估价F的大小从小到大排序的集合(内部实现为二叉堆)
    /// </summary>
    private PriorityQueue<AStarPathNode> m_queSortedOpen = new PriorityQueue<AStarPathNode>(65535, new AStarPathNodeCom());

    private int nKeyRangeY = 65536;
    private int nKeyRangeX = 1000;
    /// <summary>
    /// Scratch node reused for every neighbour in SearchBestNodePath. It never enters the open or
    /// closed sets, which hold pooled nodes instead.
    /// </summary>
    private AStarPathNode aTempNode = new AStarPathNode();

    #region NodeObject相关
    /// <summary>
    /// 添加节点对象
    /// </summary>
    /// <param name="v3Pos"></param>
    /// <param name="aNodeObj"></param>
    public void AddNodeObject(Vector3 v3Pos, AStarNodeObject aNodeObj)
    {
        m_dicNodeObject[AStarTools.GetNodeKey(v3Pos)] = aNodeObj;
    }

    /// <summary>
    /// 移除节点对象
    /// </summary>
    /// <param name="v3Pos"></param>
    public void RemoveNodeObject(Vector3 v3Pos)
    {
        // Stores null instead of removing the key, so GetNodeObject still returns null for this
        // cell.
        m_dicNodeObject[AStarTools.GetNodeKey(v3Pos)] = null;
    }

    /// <summary>
    /// 清空节点对象
    /// </summary>
    public void ClearNodeObject()
    {
        m_dicNodeObject.Clear();
    }

    /// <summary>
    /// 获取节点对象
    /// </summary>
    /// <param name="v3Pos"></param>
    /// <returns></returns>
    public AStarNodeObject GetNodeObject(Vector3 v3Pos)
    {
        int nKey = AStarTools.GetNodeKey(v3Pos);

        if (m_dicNodeObject.ContainsKey(nKey))
        {
            return m_dicNodeObject[nKey];
        }


        return null;
    }

    /// <summary>
    /// 获取节点对象
    /// </summary>
    /// <param name="nKey"></param>
    /// <returns></returns>
    public AStarNodeObject GetNodeObject(int nKey)
    {
        if (m_dicNodeObject.ContainsKey(nKey))
        {
            return m_dicNodeObject[nKey];
        }
        return null;
    }
    #endregion

    #region 动态阻挡
    /// <summary>
    /// 添加阻挡
    /// </summary>
    /// <param name="v3Pos"></param>
    public void AddDyBlock(Vector3 v3Pos)
    {
        AddDyBlock(AStarTools.GetNodeKey(v3Pos));
    }

    /// <summary>
    /// 添加阻挡
    /// </summary>
    /// <param name="nNodeKey"></param>
    public void AddDyBlock(int nNodeKey)
    {
        // Blocks are counted, so two AddDyBlock calls on one cell need two RemoveDyBlock calls
        // before the cell is free again.
        if (!m_dicDyBlockCounter.ContainsKey(nNodeKey))
        {
            m_dicDyBlockCounter[nNodeKey] = 1;
        }
        else
        {
            m_dicDyBlockCounter[nNodeKey] += 1;
        }
    }

    /// <summary>
    /// 移除阻挡
    /// </summary>
    /// <param name="v3Pos"></param>
    public void RemoveDyBlock(Vector3 v3Pos)
    {
        RemoveDyBlock(AStarTools.GetNodeKey(v3Pos));
    }

    public void RemoveDyBlock(int nNodeKey)
    {
        // Removing from a cell with no count does nothing. The entry is deleted once its count
        // reaches zero, so stored counts stay positive.
        if (m_dicDyBlockCounter.ContainsKey(nNodeKey))
        {
            m_dicDyBlockCounter[nNodeKey] -= 1;

            if (m_dicDyBlockCounter[nNodeKey] <= 0)
            {
                m_dicDyBlockCounter.Remove(nNodeKey);
            }
        }
    }

    /// <summary>
    /// 是否存在动态阻挡
    /// </summary>
    /// <param name="v3Pos"></param>
    public bool HaveDyBlock(Vector3 v3Pos)
    {
        return HaveDyBlock(AStarTools.GetNodeKey(v3Pos));
    }
    /// <summary>
    /// 是否存在动态阻挡
    /// </summary>
    /// <param name="nNodeKey"></param>
    public bool HaveDyBlock(int nNodeKey)
    {
        return m_dicDyBlockCounter.ContainsKey(nNodeKey) && m_dicDyBlockCounter[nNodeKey] > 0;
    }
    #endregion

    /// <summary>
    /// 计算A*路径，
    /// bReturnPath==true,返回路径是否成功
    /// bReturnPath==false,返回是否成功到达目标点
    /// </summary>
    /// <param name="srcPos"></param>
    /// <param name="tarPos"></param>
    /// <param name="nMaxStep"></param>
    /// <param name="bReturnPath"></param>
    /// <param name="aReturnPathNode"></param>
    /// <returns></returns>
    public bool FindPath(Vector3 srcPos, Vector3 tarPos, int nMaxStep, bool bReturnPath, out AStarPathNode aReturnPathNode)
    {

        // A budget below 1 is rejected before Init runs, so the previous search's result fields
        // are left as they were.
        if (nMaxStep < 1)
        {
            UnityEngine.Debug.LogError("AStarV2.FindPath 搜索深度小于1，参数错误，请重新设置搜索深度!!");
            aReturnPathNode = null;
            return false;
        }

        Init(srcPos, tarPos, nMaxStep);
        SearchBestNodePath();

        aReturnPathNode = null;
        // With bReturnPath the node stored by the last arrival is handed out. Following its Parent
        // links walks back to the start node, whose Parent is null. Without bReturnPath the out
        // value stays null.
        if (bReturnPath)
        {
            aReturnPathNode = m_aFinalNode;
            return m_bArrived;
        }
        else
        {
            return m_bArrived;
        }
    }


    /// <summary>
    /// 计算A*路径，--只能计算路径是否可达
    /// </summary>
    /// <param name="srcPos"></param>
    /// <param name="tarPos"></param>
    /// <param name="nDistance"></param>
    /// <returns></returns>
    public bool FindPath(Vector3 srcPos, Vector3 tarPos, int nDistance)
    {

        if (nDistance < 1)
        {
            UnityEngine.Debug.LogError("AStarV2.FindPath 搜索深度小于1，参数错误，请重新设置搜索深度!!");
            return false;
        }

        // Multiplication binds tighter than the shift, so the budget is 4·d². For example,
        // nDistance 5 allows 100 steps. Only reachability is reported.
        int nMaxStep = nDistance * nDistance << 2;

        Init(srcPos, tarPos, nMaxStep);
        SearchBestNodePath();
        return m_bArrived;

    }




    /// <summary>
    /// Count of closed nodes, compared against m_nMaxStep as the search budget.
    /// </summary>
    private int m_nCurrentStep = 0;
    private int m_nMaxStep;
    /// <summary>
    /// Becomes true only when the target cell is popped from the open set.
    /// </summary>
    private bool m_bArrived = false;
    /// <summary>
    /// Target cell for the current search, used for the position comparison and the distance
    /// estimate. It is allocated fresh for each search rather than taken from the pool, and it is
    /// never pushed into the queue.
    /// </summary>
    private AStarPathNode m_aEndNode = null;
    private AStarPathNode m_aFinalNode = null;
    static int count = 0;

    /// <summary>
    /// 离散化
    /// </summary>
    /// <param name="srcPos"></param>
    /// <param name="tarPos"></param>
    /// <param name="nMaxStep"></param>
    private void Init(Vector3 srcPos, Vector3 tarPos, int nMaxStep)
    {
        m_nMaxStep = nMaxStep;
        m_nCurrentStep = 0;
        m_bArrived = false;

        // Every node in m_mapOpen was also pushed into the heap, so returning the heap's first
        // Count slots covers the open set and the map only needs clearing. Closed nodes were
        // popped out of the heap, so they are returned separately.
        for (int i = 0; i < m_queSortedOpen.Count; i++)
        {
            AStarPathNodePool.PushFreeNodeToPool(m_queSortedOpen.heap[i]);
        }
        m_queSortedOpen.Clear();
        m_mapOpen.Clear();

        foreach (AStarPathNode node in m_mapClose.Values)
        {
            AStarPathNodePool.PushFreeNodeToPool(node);
        }
        m_mapClose.Clear();


        AStarPathNode tempSrcNode = AStarPathNodePool.GetFreeNode();
        Grid.Position start = MapConfig.Instance.V3ToGPos(srcPos);
        Grid.Position end = MapConfig.Instance.V3ToGPos(tarPos);
        tempSrcNode.Block = false;
        tempSrcNode.X = start.x;
        tempSrcNode.Z = start.z;
        tempSrcNode.Parent = null;
        m_aEndNode = new AStarPathNode();
        m_aEndNode.Reset();
        m_aEndNode.X = end.x;
        m_aEndNode.Z = end.z;
        m_aEndNode.Block = MapConfig.Instance.GetBlock(end);
        //计算起点的代价  
        tempSrcNode.H = 0f;
        // Field roles used throughout the search: H carries the cost accumulated from the start,
        // and G the Manhattan estimate to the target at 10 per cell. For example, start (0,0) with
        // target (3,4) gets H 0, G 70 and F 70.
        tempSrcNode.G = 10f * (Mathf.Abs(end.x - tempSrcNode.X) + Mathf.Abs(end.z - tempSrcNode.Z));
        tempSrcNode.F = tempSrcNode.G + tempSrcNode.H;

        //添加起点到open表
        m_queSortedOpen.Push(tempSrcNode);

        // Built with a separate cast for each term. For whole-number grid coordinates this gives
        // the same key as AStarTools.GetNodeKey.
        var nKey = (int)(tempSrcNode.X * nKeyRangeX) + (int)(tempSrcNode.Z * nKeyRangeY);
        m_mapOpen.Add(nKey, tempSrcNode);
    }

    private void SearchBestNodePath()
    {
        count = 0;
        //遍历open表  
        while (m_queSortedOpen.Count > 0 && m_nCurrentStep <= m_nMaxStep)
        {
            //从open表中获取最优节点  
            AStarPathNode tempBestNode = m_queSortedOpen.Pop();
            //从open表中移除此节点  
            int nKey = (int)(tempBestNode.X * nKeyRangeX) + (int)(tempBestNode.Z * nKeyRangeY);
            if (m_mapOpen.ContainsKey(nKey))
            {
                m_mapOpen.Remove(nKey);
            }

            //从open表中里移除，并且加入到close表中，然后标记这个节点是最优的  
            m_mapClose.Add(nKey, tempBestNode);
            // The budget counts closed nodes and is tested before each pop, so up to nMaxStep+1
            // nodes are closed. For example, nMaxStep 1 closes the start and one more node before
            // the loop stops.
            m_nCurrentStep = m_mapClose.Count;


            //判断是否到达目的地  
            if (tempBestNode.IsSamePos(m_aEndNode))
            {
                // Arrival is checked when the target is popped, not when it is first inserted, so
                // a cheaper route found in between has already replaced its Parent.
                m_aFinalNode = tempBestNode;
                m_bArrived = true;
                return;
            }


            #region 处理节点物体-特殊处理
            // A Transform object on the popped cell adds one extra successor: the cell at its
            // EndPos, reached at the object's Cost instead of a step cost.
            AStarNodeObject aNodeObj = GetNodeObject(nKey);
            if (aNodeObj != null)
            {
                if (aNodeObj.Type == E_AStarNodeObjectType.Transform)
                {
                    AStarNodeTransformOrganObject aTransformOrgan = aNodeObj as AStarNodeTransformOrganObject;

                    //ms机关不会放在终点上，所以不需要判断了
                    int nEndNodeKey = AStarTools.GetNodeKey(aTransformOrgan.EndPos);

                    if (!m_mapClose.ContainsKey(nEndNodeKey))
                    {
                        AStarPathNode aE_PathNode = null;
                        // With the MaxValue threshold, a destination that is not yet open is
                        // always accepted, while an open one is replaced only by a lower F.
                        float fEOldF = float.MaxValue;
                        if (m_mapOpen.ContainsKey(nEndNodeKey))
                        {
                            aE_PathNode = m_mapOpen[nEndNodeKey];
                            fEOldF = aE_PathNode.F;
                        }
                        else
                        {
                            aE_PathNode = new AStarPathNode();
                            aE_PathNode.Reset();
                            Grid.Position aPos = MapConfig.Instance.V3ToGPos(aTransformOrgan.EndPos);
                            aE_PathNode.SetPos(aPos);
                        }

                        if (!aE_PathNode.Block) //虽然ms机关上不可能有障碍，终点也是不可能障碍的，但验证一下总是好的
                        {
                            // Uses the same H and G roles as ordinary neighbours. For example, a
                            // best node with H 40 and a Cost of 25 gives H 65; a destination 2
                            // cells from the target in x and 1 in z gives G 30, so F is 95.
                            float fEH = tempBestNode.H + aTransformOrgan.Cost;
                            float fEG = 10f * (Mathf.Abs(m_aEndNode.X - aE_PathNode.X) + Mathf.Abs(m_aEndNode.Z - aE_PathNode.Z));
                            float fEF = fEH + fEG;
                            if (fEF < fEOldF)
                            {
                                // Records that this node was reached through the Transform object.
                                // A later ordinary-step update clears it again.
                                aE_PathNode.NodeObject = aTransformOrgan;

                                // 新插入的节点会变成堆的根节点,不需要判断五个鬼点的情况，根节点都改变了
                                if (aE_PathNode.nHeapIndex == -1)
                                {
                                    aE_PathNode.H = fEH;
                                    aE_PathNode.G = fEG;
                                    aE_PathNode.F = fEF;
                                    aE_PathNode.Parent = tempBestNode;
                                    m_queSortedOpen.Push(aE_PathNode);
                                    m_mapOpen.Add(nEndNodeKey, aE_PathNode);
                                }
                                // 在open里的节点可能是可更新的-代价小的，更新之，更新后如果堆结构不对，那么进行向上调整
                                else if (aE_PathNode.nHeapIndex >= 0)
                                {
                                    aE_PathNode.H = fEH;
                                    aE_PathNode.G = fEG;
                                    aE_PathNode.F = fEF;
                                    aE_PathNode.Parent = tempBestNode;
                                    // Only a lower F is ever written here, so moving the node
                                    // toward the root with Up is the only reordering needed.
                                    m_queSortedOpen.Up(aE_PathNode.nHeapIndex);
                                }
                            }
                        }
                    }
                }
            }
            #endregion

            #region 处理周围邻近节点
            for (int i = (int)PathGridNearby.Up; i <= (int)PathGridNearby.Right_Down; i++)
            {
                float fOutX = 0f;
                float fOutZ = 0f;
                // Returns true when the step in this direction is blocked. It writes the
                // neighbour's grid coordinates into fOutX and fOutZ, which the following lines
                // read.
                if (MapConfig.Instance.GetBlockWithDir(tempBestNode.X, tempBestNode.Z, (PathGridNearby)i, ref fOutX, ref fOutZ, false))
                {
                    continue;
                }
                //计算邻节点代价  
                float weight = 1f;
                //凤眼的范围尖刺比较大，属于危险
                if (MapConfig.Instance.GetWarningWithDir(tempBestNode.X, tempBestNode.Z, (PathGridNearby)i, ref fOutX, ref fOutZ, false))
                {
                    // A warning cell scales the step cost by 1.1, so a straight step costs 11
                    // instead of 10 and a diagonal 15.51 instead of 14.1.
                    weight = 1.1f;
                }

                aTempNode.Reset();
                aTempNode.X = fOutX;
                aTempNode.Z = fOutZ;

                //是否存在阻挡
                int nTempKey = AStarTools.GetNodeKey(aTempNode.X, aTempNode.Z);
                // Any cell with an outstanding AddDyBlock count is skipped, even though static
                // blocking allowed it.
                if (HaveDyBlock(nTempKey))
                    continue;

                //获取邻节点的索引  
                int index = nTempKey;
                //判断此邻节点是否在close表中  
                if (m_mapClose.ContainsKey(index))
                    continue;
                //更新代价值  
                float new_g = 0f;
                // Directions ordered before Left_Up in PathGridNearby take the straight cost of
                // 10. The rest take 14.1, which is about 10·√2.
                if (i < (int)PathGridNearby.Left_Up)//上下左右四个点权重值不同
                {
                    new_g = tempBestNode.H + 10f * weight;
                }
                else
                {
                    new_g = tempBestNode.H + 14.1f * weight;
                }

                // Example: a best node with H 20, a straight step, neighbour (4,2) and target
                // (7,6) give H 30, G 70 and F 100.
                float newH = 10f * (Mathf.Abs(m_aEndNode.X - aTempNode.X) + Mathf.Abs(m_aEndNode.Z - aTempNode.Z));
                float newF = new_g + newH;

                AStarPathNode aOpenNode = null;
                //判断此邻节点是否在open表中  
                if (m_mapOpen.TryGetValue(index, out aOpenNode))
                {
                    //判断邻节点代价是否是最优的  
                    if (newF < aOpenNode.F)
                    {
                        // Keeps the convention set in Init: H receives new_g, the accumulated
                        // cost, and G receives the estimate.
                        aOpenNode.H = new_g;
                        aOpenNode.G = newH;
                        aOpenNode.F = newF;
                        aOpenNode.Parent = tempBestNode;
                        // The node is now reached by an ordinary step, so any Transform link
                        // recorded earlier is dropped.
                        aOpenNode.NodeObject = null;
                        // F only decreased, so sifting up from the stored heap slot restores the
                        // order.
                        m_queSortedOpen.Up(aOpenNode.nHeapIndex);
                    }
                }
                else
                {
                    //获取一个自由的阶段  
                    AStarPathNode aNewNode = AStarPathNodePool.GetFreeNode();
                    // A pooled node is taken only for a cell entering the open set. Init returns
                    // it to the pool on the next search.
                    aNewNode.X = aTempNode.X;
                    aNewNode.Z = aTempNode.Z;
                    //计算此邻节点的代价  
                    aNewNode.H = new_g;
                    aNewNode.G = newH;
                    aNewNode.F = newF;
                    //记录邻节点的父亲节点  
                    aNewNode.Parent = tempBestNode;
                    //添加到open表中  
                    m_queSortedOpen.Push(aNewNode);
                    m_mapOpen.Add(index, aNewNode);
                }
            }
            #endregion

        }
    }


}

/*
 * Holds talent data and the parts of an A* pathfinder: path nodes with cost values and a heap
 * slot, optional node payloads such as an organ transform, a static pool that recycles nodes
 * through their Next link, and a comparer that orders nodes by F. Callers take nodes with
 * GetFreeNode and hand them back with PushFreeNodeToPool, which clears their links first.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Game;
using LiteCommon;

public class TalentInfo
{
    public int nTalentId;
    public int nTalentLevel;
    public string sTalentName = "";
    public int nTalentType;          // 职业专属类型 1     战斗技能类型 2
    public int nTalentPostion;      // 天赋在类型下表组中的位置顺序

    public string sDes = "";
    public int nNeedTalentPoint;    //  升级到下一级所需点数

    public string sdIcon = "";
    public int nUnlockLevel;        // 解锁需要的等级
    public int nMaxLevel;           // 最大等级
    public int[] sPreTalentConditions;     // 前置点的要求
    public int nNeedAllTalentPoint;               // 当前天赋类型需要分配点数达到条件才能解锁
    public int nArrowLastIndex;         // 在当前集合中是在前一个元素节点
    public int nTalentLevelId;

    public bool bIsVisible;
    public bool bIsUnLock;              // 解锁状态

    public UiTalentLogic.E_TalentType eType;
    public int nNeedHonorLevel;

    public TalentInfo Clone()
    {
        // Copies each field one by one. The clone shares the sPreTalentConditions array by
        // reference, so a change to its elements shows up in both objects.
        TalentInfo info = new TalentInfo { nTalentId = this.nTalentId, nTalentLevel = this.nTalentLevel, 
            sTalentName = this.sTalentName, nTalentType = this.nTalentType, nTalentPostion = this.nTalentPostion,
            sDes = this.sDes, nNeedTalentPoint = this.nNeedTalentPoint, sdIcon = this.sdIcon, nUnlockLevel = this.nUnlockLevel,
            nMaxLevel = this.nMaxLevel, sPreTalentConditions = this.sPreTalentConditions, nNeedAllTalentPoint = this.nNeedAllTalentPoint,
            nArrowLastIndex = this.nArrowLastIndex, nTalentLevelId = this.nTalentLevelId, bIsVisible = this.bIsVisible, 
            bIsUnLock = this.bIsUnLock, eType = this.eType, nNeedHonorLevel = this.nNeedHonorLevel
        };

        return info;
    }

    /// <summary>
    /// 判断是否已达到最大等级
    /// </summary>
    public bool IsMaxLevel
    {
        get 
        {
            bool bIsMax = false;
            // Uses >= so a level above nMaxLevel also counts as maxed. For example, level 3 with a
            // maximum of 3 gives true.
            if (nTalentLevel >= nMaxLevel)
            {
                bIsMax = true;
            }
            return bIsMax; 
        }
    }
}

public class HeapIndex
{
    /// <summary>
    /// -1 marks a node that is not placed in a heap.
    /// </summary>
    public int nHeapIndex = -1;
}

public class AStarNodeObject
{
	private E_AStarNodeObjectType	m_eType;
	public E_AStarNodeObjectType Type
	{
		get { return m_eType; }
	}

	public AStarNodeObject( E_AStarNodeObjectType eType )
	{
		m_eType = eType;
	}
}

public class AStarNodeTransformOrganObject : AStarNodeObject
{
	private float				m_fCost;				// 变身的话，花费
	private Vector3				m_v3EndPos;				// 跳跃结束
	private COrganSpriteBase	m_aOrgan;				// 变成的器官

	public float Cost { get { return m_fCost; } }
	public Vector3 EndPos { get { return m_v3EndPos; } }
	public COrganSpriteBase Organ { get { return m_aOrgan; } }


	public AStarNodeTransformOrganObject( COrganSpriteBase aOrgan, Vector3 v3End, float fCost = 0f ) : base(E_AStarNodeObjectType.Transform)
	{
		m_aOrgan	= aOrgan;
		m_v3EndPos	= v3End;
		m_fCost		= fCost;
	}
}

public class AStarPathNode : HeapIndex
{
	public float X;
	public float Z;
	public bool Block;
	public AStarPathNode Parent;
	public float H { get; set; }
	public float G { get; set; }
	public float F { get; set; }
	public AStarPathNode Next;
	public AStarNodeObject NodeObject;

	/// <summary>
	/// Clears only the links and the payload. Position, Block and the G, H and F costs keep their
	/// old values, so the caller must set them again.
	/// </summary>
	public void Reset()
	{
		Parent = null;
		Next = null;
		NodeObject = null;
	}
	///设置节点坐标
	public void SetPos(Grid.Position aPos)
	{
		X = aPos.x;
		Z = aPos.z;
	}
	///是否在该节点中
	public bool IsSamePos(AStarPathNode aNode)
	{
		if (aNode == null) return false;

		// Compares floats for exact equality, so two positions match only when both come from the
		// same grid values.
		if (aNode.X == X && aNode.Z == Z) return true;
		return false;
	}
}

class AStarPathNodePool
{
	static int size;
	static AStarPathNode head;

	public static AStarPathNode GetFreeNode()
	{
		// A null head forces the count to zero, so a new node is created instead of reading
		// through null.
		if (head == null) size = 0;

		if(size == 0)
		{
			return new AStarPathNode();
		}
		// With one pooled node, head is returned but not cleared. The next push at size zero
		// overwrites it.
		if(size == 1)
		{
			size = 0;
			return head;
		}
		else
		{
			// Pops the front of the singly linked list and detaches it, so the caller gets no
			// leftover chain.
			AStarPathNode rtn = head;
			head = head.Next;
			rtn.Next = null;
			size--;
			return rtn;
		}
	}

	public static void PushFreeNodeToPool(AStarPathNode node)
	{
		if (node == null) return;

		node.Reset();
		// Pushing onto an empty pool makes this node the whole list. Its Next is already null from
		// Reset.
		if(size == 0)
		{
			head = node;
		}
		else
		{
			node.Next = head;
			head = node;
		}
		size++;
	}
}


public class AStarPathNodeCom: IComparer<AStarPathNode>
{
	public int Compare(AStarPathNode a, AStarPathNode b)
	{
        // Sorts in ascending order of F, so a node with F 4 comes before one with F 7. Equal F
        // values count as a tie.
        if (a.F < b.F)
            return -1;
        else if (a.F == b.F)
            return 0;
        else
            return 1;
    }
}

/*
 * A marker button on a progress bar. InitItem stores the scale and sets the local x to
 * theLenghOf_progress times that scale, so 0.5 with the default 326 gives x = 163. getEvent keeps
 * the current dungeon's events whose Id matches an entry in the given list, in the dungeon's event
 * order. A click hands that filtered list and the scale to OnClickDelegate.
 */
using System;
using LiteCommon;
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{

	[BomberUiPanelEditor]
	public class UiDungeonEventBtnItemPanel : NGUIDesignerBase
	{
		[HeaderAttribute("进度条长度")]
		public float theLenghOf_progress = 326;
		//定义传递给Logic层的点击事件
		public Action<List<CDungeonEvent>, float> OnClickDelegate;

		//定义的当前的事件下标
		private List<CDungeonEvent> CurEventIndex;
		//定义的当前的比例系数
		private float m_ftheScale;

		//默认初始化
		public  void InitItem(List<CDungeonEvent> _relativeNodeInfo, float _theScale)
		{
			m_ftheScale = _theScale;
			//记录将要显示出来的事件集合
			getEvent(_relativeNodeInfo);
			//初始化位置，
			this.transform.localPosition = Vector3.zero;
			//纠正位置
			Vector3 _v3 = this.transform.localPosition;
			//乘以比例
			_v3.x = theLenghOf_progress*_theScale;
			//转换真正的位置
			this.transform.localPosition = _v3;
		}
		//刷新的时候调用
		public void		RefreshTheInfo(List<CDungeonEvent> _relativeNodeInfo)
		{
			//记录将要显示出来的事件集合
			getEvent(_relativeNodeInfo);
		}
		//获取相关的
		private void	getEvent(List<CDungeonEvent> NodeInfo)
		{
			// A null list keeps whatever CurEventIndex held before rather than clearing it.
			if (null == NodeInfo)
			{
				return;
			}

			CurEventIndex = new List<CDungeonEvent>();
			List<CDungeonEvent> m_arrDungeonEvent = CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.m_arrDungeonEvent;
			for (int _Index = 0; _Index < m_arrDungeonEvent.Count; _Index++)
			{
				// An id that appears twice in NodeInfo adds the same dungeon event twice.
				for(int NodeIndex = 0; NodeIndex < NodeInfo.Count; NodeIndex++)
				{
					if (m_arrDungeonEvent[_Index].Id == NodeInfo[NodeIndex].Id)
					{
						CurEventIndex.Add(m_arrDungeonEvent[_Index]);
					}
				}
			}
		}

		//点击事件
		[BomberUiMethodEditor]
		private void	OnClikItem()
		{
			// CurEventIndex is still null here if getEvent never received a non-null list.
			if(OnClickDelegate != null)
				OnClickDelegate(CurEventIndex, m_ftheScale);
		}
	}
}

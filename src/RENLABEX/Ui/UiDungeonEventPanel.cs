/*
 * One entry in the dungeon event list. Setup binds a CDungeonEvent and the owner's click callback
 * and shows the event name in both the normal and the selected label. A click on the collider
 * root, or a call to Select, passes the bound event to that callback, and Release clears both so
 * the entry forwards nothing afterwards.
 */
namespace RENLABEX.Ui
{
	using UnityEngine;
	using RENLABEX.Game;

	public class UiDungeonEventPanel : NGUIPanelBase
	{
		public GameObject m_objColliderRoot;
		public global::UILabel m_uiLabelName;
		public global::UILabel m_uiLbaleNameSelect;

		public global::UIToggle m_uiToggle;

		private CDungeonEvent m_aDungeonEvent;

		public delegate void DelegateClikc(CDungeonEvent aEvent);

		/// <summary>
		/// Set by Setup and cleared by Release; clicks do nothing while it is null.
		/// </summary>
		public DelegateClikc EventClick;
		#region BomberUiPanel接口
		/// <summary>
		/// 初始化
		/// </summary>
		public override void Init()
		{
			base.Init();

			ToolsForUI.AddClickEvent(m_objColliderRoot, OnClikcMe);
		}

		private void OnClikcMe(GameObject go)
		{
			if (EventClick!=null)
			{
				EventClick(m_aDungeonEvent);
			}
		}

		/// <summary>
		/// 清理
		/// </summary>
		public override void Release()
		{
			EventClick = null;
			m_aDungeonEvent = null;
			base.Release();
		}
		public void Setup(CDungeonEvent aEvent, DelegateClikc dl)
		{
			// A null event or null event data leaves the previously bound event and callback in
			// place.
			if (aEvent == null || aEvent.Data == null)
			{ return; }
			m_aDungeonEvent = aEvent;
			EventClick = dl;
			if (aEvent!=null && aEvent.Data.name != null)
			{
				if (m_uiLabelName!=null)
				{
					m_uiLabelName.text = aEvent.Data.name;
				}
				if (m_uiLbaleNameSelect != null)
				{
					m_uiLbaleNameSelect.text = aEvent.Data.name;
				}
			}
		}

		public void Select()
		{
			if (m_uiToggle!=null)
			{
				m_uiToggle.Set(true);
			}
			// Runs the same path as a real click, so the owner receives the event as if the user
			// had tapped the entry.
			OnClikcMe(m_objColliderRoot);
		}
		#endregion
	}
}

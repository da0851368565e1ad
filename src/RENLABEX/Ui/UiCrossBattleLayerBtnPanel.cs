/*
 * A cell for one layer in the cross-server battle window's top button list. SetData writes the
 * layer number into both the selected and unselected labels. A click passes the cell's CHieronInfo
 * to EventRefreshHieronInfo. The UIToggle on the first child is kept in step with the main logic's
 * current HieronInfo by listening to EventUpDataSelectedHieronInfo. Init has to run before
 * SetData; otherwise the logic reference is still null and the toggle is always switched off.
 */
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
	public class UiCrossBattleLayerBtnPanel : NGUIPanelBase 
	{
		[SerializeField]
		[Header("选中名字")]
		private UILabel m_uiSelectName = null;

		[SerializeField]
		[Header("未选中名字")]
		private UILabel m_uiNoSeclectName = null;


		[SerializeField]
		[Header("点击挂点")]
		private GameObject m_uiButton = null;

		[SerializeField]
		[Header("点击显示")]
		public GameObject m_uiButtonDownSprite = null;

		private UiCrossBattleMainLogic m_aCrossBattleBossLogic = null;

		//点击层次按钮回调
		public DelegateOnClickLayerBtnPanel EventRefreshHieronInfo;

		public CHieronInfo m_aHieronInfo = null;

		public override void Init()
		{
			base.Init();
			m_aCrossBattleBossLogic = (UiCrossBattleMainLogic)UiLogic;
			ToolsForUI.AddClickEvent(m_uiButton, ButtonDown);
			// The designer calls Init again on pooled cells it reuses, so removing before adding
			// keeps the handler subscribed only once.
			m_aCrossBattleBossLogic.EventUpDataSelectedHieronInfo -= UpDataSelectedID;
			m_aCrossBattleBossLogic.EventUpDataSelectedHieronInfo += UpDataSelectedID;
		}

		public void SetData(CHieronInfo info)
		{
			m_aHieronInfo = info;

			if (m_uiSelectName != null)
			{
				m_uiSelectName.text = CTools.GetTextByStrID(90173249, info.CrossBattleMapData.belong_layer);
			}

			if (m_uiNoSeclectName != null)
			{
				m_uiNoSeclectName.text = CTools.GetTextByStrID(90173249, info.CrossBattleMapData.belong_layer);
			}

			UpDataSelectedID();
		}

		private void ButtonDown(GameObject go)
		{
			if (m_aHieronInfo != null && EventRefreshHieronInfo != null)
			{
				EventRefreshHieronInfo(m_aHieronInfo);
			}
		}

		private void UpDataSelectedID()
		{
			// The toggle is read from the first child on every refresh, and the method does
			// nothing when that child has no UIToggle.
			UIToggle thistoggle = transform.GetChild(0).GetComponent<UIToggle>();
			if(thistoggle == null)
			{
				return;
			}

			// Selection uses reference equality, so a different CHieronInfo instance for the same
			// layer counts as not selected.
			if (m_aCrossBattleBossLogic != null && m_aCrossBattleBossLogic.HieronInfo == m_aHieronInfo)
			{
				thistoggle.Set(true);
			}
			else
			{
				thistoggle.Set(false);
			}
		}

		public override void Release()
		{
			m_aCrossBattleBossLogic.EventUpDataSelectedHieronInfo -= UpDataSelectedID;
			EventRefreshHieronInfo = null;
			m_aHieronInfo = null;
			base.Release();
		}

		public delegate void DelegateOnClickLayerBtnPanel(CHieronInfo info);

	}

}

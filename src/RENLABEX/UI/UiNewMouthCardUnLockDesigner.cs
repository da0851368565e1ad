/*
 * Dialog for unlocking the monthly card with an item. SetData shows the item's icon when it is
 * found in ItemBaseData, the owned count ignoring binding, and a 3D model attached under
 * m_TransModelHost. The buttons pass unlock, quick help and item tip on to the logic, and unlock
 * also closes the window. Release destroys the model.
 */
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.UI
{
	public class UiNewMouthCardUnLockDesigner : NGUIDesignerBase
	{
		[HeaderAttribute("主界面")]
		[SerializeField]
		[TooltipAttribute("激活按钮")]
		GameObject m_btnUnLock;
		[SerializeField]
		[TooltipAttribute("助力按钮")]
		GameObject m_btnHelp;
		[SerializeField]
		[TooltipAttribute("道具数量")]
		UILabel m_labGoodsName;
		[SerializeField]
		[TooltipAttribute("道具图片")]
		RenlabexUISprite m_sprGoods;
		[SerializeField]
		[TooltipAttribute("关闭按钮")]
		GameObject m_objClose;
		[SerializeField]
		[TooltipAttribute("展示道具")]
		GameObject m_objItem;

		[HeaderAttribute("模型挂点")]
		[SerializeField]
		[TooltipAttribute("模型挂点")]
		Transform m_TransModelHost;
		
		UiNewMouthCardUnLockLogic m_logic;
		ItemBaseData Goodsdata;
		CSpriteModel m_aSpriteModel =null;
			
		public override void Init ()
		{
			m_logic = UiLogic as UiNewMouthCardUnLockLogic;
			ToolsForUI.AddClickEvent (m_objClose, OnClickClose);
			ToolsForUI.AddClickEvent (m_btnUnLock, OnClickUnLock);
			ToolsForUI.AddClickEvent (m_btnHelp, OnClickHelp);
			ToolsForUI.AddClickEvent (m_objItem, OnClickShowItem);
			base.Init ();
		}
		
		public override void Release ()
		{
			Goodsdata = null;
			ReleaseSpriteModel();
			base.Release ();
		}
		
		public override void ShowFinished ()
		{
			SetData ();
			base.ShowFinished ();
		}
		
		public void SetData()
		{
			Goodsdata = null;
			// Goodsdata is cleared first, so after a failed lookup it is null instead of the
			// previous item, and the icon is left unchanged.
			if (ItemBaseData.Dict.TryGetValue (m_logic.GoodsId, out Goodsdata)) {
				SetIcon (m_sprGoods, Goodsdata.icon);
			}
			// The count is read even when the item is missing from the table, and is shown as a
			// bare number.
			int count = m_logic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(m_logic.GoodsId);
			if (m_labGoodsName != null) {
				m_labGoodsName.text = count.ToString();
			}
			SetModelData();
		}
		
		void OnClickHelp(GameObject go)
		{
			m_logic.OnClickOpenQuickHelp ();
		}
		
		
		void OnClickShowItem(GameObject go)
		{
			m_logic.OnClickShowGoodsTip (m_logic.GoodsId);
		}

		void OnClickUnLock(GameObject go)
		{
			m_logic.OnClickUnLock();
			// The window closes right after the unlock call, whatever that call does.
			m_logic.Close ();
		}
		
		void OnClickClose (GameObject go)
		{
			m_logic.Close ();
		}
		public void SetModelData()
		{
			// The previous model is destroyed before a new one is created, so repeated SetData
			// calls keep a single model under the host.
			ReleaseSpriteModel();
			m_aSpriteModel = new CSpriteModel(null);
			m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Auto;	
			m_aSpriteModel.Create("UnLock3DModel", SourceData.GetSourcePath(91101862),true,0);
			// The model is registered through the UI manager together with this window's logic and
			// is placed under m_TransModelHost.
			BomberUiManager.Instance.Attach3DSpriteModel(UiLogic,m_aSpriteModel,m_TransModelHost);
		}
		
		void ReleaseSpriteModel()
		{
			if (m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel=null;
			}
		}
		
	}
}

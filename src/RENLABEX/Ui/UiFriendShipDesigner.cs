using System;
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{

	//设计器，处理控件引用，初始化数据
	[BomberUiPanelEditor]
	public class UiFriendShipDesigner : NGUIDesignerBase
	{
		/* Variable define start */

		[SerializeField]
		//备注:'0' 是模板的挂点
		[UnityEngine.HeaderAttribute("模板挂点")]
		private UITable the_friend_shipItem_pos;
		
		[SerializeField]
		//备注:'0' 列表的提示信息
		[UnityEngine.HeaderAttribute("描述文字")]
		private UILabel the_botton_des;
		/* Variable define end */

		private UiFriendShipLogic mLogic; //缓存Logic，用于代码引用

		public override void Init()
		{
			mLogic = (UiFriendShipLogic)UiLogic;

			base.Init();
		}
		
		private List<UifriendShipItemPanel> friendInfo_list = new List<UifriendShipItemPanel>();

		//显示动画播放完毕后调用
		public override void ShowFinished()
		{
			//在此调用init
			InitDesigner();
			base.ShowFinished();
		}

		public override void Release()
		{
			ToolsForUI.ClearPanelList <UifriendShipItemPanel >(ref friendInfo_list,mLogic);
			
			base.Release();
		}

		#region 功能函数

		private void InitDesigner()
		{
			//初始化关系列表
			ToolsForUI.AddPanelList<UifriendShipItemPanel>(ref friendInfo_list, mLogic, mLogic.allFriendShipInfo.Count,"Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_RelationModel.prefab",the_friend_shipItem_pos.transform,SetItemData);

			if(the_friend_shipItem_pos != null)
			{
				the_friend_shipItem_pos.Reposition();
			}
			SetUIlabel(the_botton_des,CTools.GetTextByTxtData(mLogic.theTotal_txt));			
		}
		private void SetItemData(UifriendShipItemPanel aPanel, int nIndex)
		{
			aPanel.UiLogic = mLogic;
			aPanel.SetData(mLogic.allFriendShipInfo[nIndex]);
		}
		private void SetUIlabel(UILabel m_label,string _msg)
		{
			if(m_label != null)
			{
				if(_msg != null) m_label.text = _msg;
				else 
				{
					#if UNITY_EDITOR
					Debug.LogError("uilable 赋值字段为 空，为了正常，不能为空");
					#endif
				}
			}
			else
			{
				#if UNITY_EDITOR
				Debug.LogError("要赋值的UILable 为 空，为正常，不能为空");
				#endif
			}
		}
		private void SetUISprite(UISprite m_sprite, int sourceID)
		{
			if(m_sprite != null)
			{
				if(AData<SourceData>.Dict[sourceID] != null)
				{
					if(AData<SourceData>.Dict[sourceID].SourcePath != null)
					{
						SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
					}
					else
					{
						#if UNITY_EDITOR
						Debug.LogError("uiSprite 赋值资源为 空。为了正常不能为空");
						#endif
					}
				}
				else
				{
					#if UNITY_EDITOR
					Debug.LogError("要赋值的UISprite资源id = "+ sourceID + "的SourceData 为 空，为了正常，不能为空");
					#endif
				}
			}
			else
			{
				#if UNITY_EDITOR
				Debug.LogError("要赋值的UISprite 为 空,为了正常，不能为空");
				#endif
			}			
		}
		private void SetUITexture(UITexture m_texture, int soureID)
		{			
			SourceData source;
			if(AData<SourceData>.Dict.TryGetValue(soureID,out source))
			{
				SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
			}
			else
			{
				#if UNITY_EDITOR
				Debug.LogError("UITexture 赋值资源id = " + soureID +" 不存在，请检测source.txt");
				#endif
			}
		}
		
		#endregion
		
		#region 回调函数
		
		[BomberUiMethodEditor]
		private void OnClickClose()
		{
			UiLogic.Close();
		}

		#endregion

  }
}

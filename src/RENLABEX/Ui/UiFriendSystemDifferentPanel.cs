/*
 * Builds the rules panel for the current social relation type. InitPanel first removes the notice
 * rows it made before, then shows one of three left-side pictures and fills three title IDs and
 * three content IDs chosen by the type read from the social logic. It then creates one notice row
 * per title and content pair under the table. Each row is made through the friend main logic's
 * AddPanelWithPath and kept in curNoticeList so ReleaeItem can pass it back to RemovePanel;
 * ReleasePanel only does that removal.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	//设计器，处理控件引用，初始化数据
	public class UiFriendSystemDifferentPanel : NGUIPanelBase
	{
		[SerializeField]
		//备注:'0' 师徒的图
		[UnityEngine.HeaderAttribute("师徒左侧图")]
		private GameObject theMasterPic;
		
		[SerializeField]
		[UnityEngine.HeaderAttribute("结婚左侧图")]
		private GameObject theMarryPic;
		
		[SerializeField]
		[UnityEngine.HeaderAttribute("结义左侧图")]
		private GameObject theBrotherPic;
		
		[SerializeField]
		[UnityEngine.HeaderAttribute("右侧规则文字挂点")]
		private UITable theNotice_Table;

		
		[SerializeField]
		[UnityEngine.HeaderAttribute("右侧规则文字UIScrollView")]
		private UIScrollView theNotice_Scrollview;
		
		private theFriendListItemType m_type;
		private FriendInfo m_aFriendInfo;

		/// <summary>
		/// theTitleIDs and theContentIDs are paired by index: entry i of each list feeds the same
		/// notice row, so they are filled together and in the same order.
		/// </summary>
		private List<int> theTitleIDs = new List<int>();
		private List<int> theContentIDs= new List<int>();
		
		private List<UiFriendSystemNoticePanel> curNoticeList = new List<UiFriendSystemNoticePanel>();



		public void InitPanel()
		{
			//每次刷新需要脱离上次的内存
			ReleaeItem();
			theTitleIDs.Clear();
			theContentIDs.Clear();
			
			// Each case shows only its own picture and adds three title IDs and three content IDs.
			switch(CGameMaster.Instance.MoudlePlay.SocialLogic.CurrentFriendType)
			{
			case CLogicSocial.E_FriendType.Brother:
				SetThePointObjShow(theBrotherPic);
				
				theTitleIDs.Add(90094528);
				theTitleIDs.Add(90094529);
				theTitleIDs.Add(90094530);
				
				theContentIDs.Add(90094531);
				theContentIDs.Add(90094532);
				theContentIDs.Add(90094533);
				break;
			case CLogicSocial.E_FriendType.Marry:
				SetThePointObjShow(theMarryPic);

				theTitleIDs.Add(90094522);
				theTitleIDs.Add(90094523);
				theTitleIDs.Add(90094524);
				
				theContentIDs.Add(90094525);
				theContentIDs.Add(90094526);
				theContentIDs.Add(90094527);
				break;
			case CLogicSocial.E_FriendType.Master:
				SetThePointObjShow(theMasterPic);
				
				theTitleIDs.Add(90094534);
				theTitleIDs.Add(90094535);
				theTitleIDs.Add(90094536);
				
				theContentIDs.Add(90094537);
				theContentIDs.Add(90094538);
				theContentIDs.Add(90094539);
				break;
			default:
				break;
			}

			InitTheItem(theTitleIDs,theContentIDs);
		}
		public void ReleasePanel()
		{
			ReleaeItem();
		}

		/// <summary>
		/// Inits the item.
		/// </summary>
		/// <param name="_titleIDs">_title i ds.</param>
		/// <param name="_ContentIDs">_ content i ds.</param>
		private void InitTheItem(List<int> _titleIDs, List<int> _ContentIDs)
		{
			curNoticeList.Clear();
			// Reads exactly the first three entries of each list, matching the three IDs every
			// case adds.
			for (int i = 0; i < 3; ++i)
			{
				AddTheNotice(_titleIDs[i], _ContentIDs[i]);
				
			}
			
			// 这一定要放在这，不然显示效果不正确
			if (theNotice_Scrollview != null)
			{
				// Scroll view reset and table reposition run only after every row has been added,
				// so the layout takes all new rows into account.
				theNotice_Scrollview.ResetPosition();
			}
			if (theNotice_Table != null)
			{
				theNotice_Table.Reposition();
			}
			
		}
		
		private void AddTheNotice(int _titleid, int _contentid)
		{
			if(theNotice_Table != null)
			{
				// The row instance is parented to the table's transform, and no row is created
				// when the table is null.
				GameObject _obj = CGameMaster.Instance.MoudlePlay.FriendMainLogic.AddPanelWithPath(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/Friend_Associate_infolistModel.prefab",
					theNotice_Table.transform);
				if(_obj != null)
				{
					
					// Scale and position are reset so the new row starts at the table origin at
					// unit scale before Reposition lays it out.
					_obj.transform.localScale = Vector3.one;
					_obj.transform.localPosition = Vector3.zero;
					
					UiFriendSystemNoticePanel _contentpanel = (UiFriendSystemNoticePanel)_obj.GetComponent(typeof(UiFriendSystemNoticePanel));
					
					if(_contentpanel != null)
					{
						_contentpanel.SetData(_titleid, _contentid);
						// Only rows that have a UiFriendSystemNoticePanel go into curNoticeList,
						// which is the list ReleaeItem walks.
						curNoticeList.Add(_contentpanel);
					}
				}
			}
		}

		#region 功能函数
		
		private void ReleaeItem()
		{
			// Each tracked row's GameObject goes back through RemovePanel, then the list is
			// cleared so a second call does nothing.
			for (int i = 0; i < curNoticeList.Count; i++)
			{
				CGameMaster.Instance.MoudlePlay.FriendMainLogic.RemovePanel(curNoticeList[i].gameObject);
			}
			curNoticeList.Clear();
		}
		//设置显示那个图
		private void SetThePointObjShow(GameObject _obj)
		{
			// Each non-null picture is active only if it is the object passed in, so exactly that
			// one shows; passing any other object hides all three.
			if(theMasterPic != null)
			{
				theMasterPic.SetActive(_obj == theMasterPic);
			}
			if(theMarryPic != null)
			{
				theMarryPic.SetActive(_obj == theMarryPic);
			}
			if(theBrotherPic != null)
			{
				theBrotherPic.SetActive(_obj == theBrotherPic);
			}
		}

		/// <summary>
		/// Text is set only when both the label and the message are non-null; otherwise nothing
		/// happens.
		/// </summary>
		private void SetUIlabel(UILabel m_label,string _msg)
		{
			if(m_label != null)
			{
				if(_msg != null) m_label.text = _msg;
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
				}
			}
		}
		private void SetUITexture(UITexture m_texture, int soureID)
		{			
			SourceData source;
			// TryGetValue checks the id first, so the texture is set only for an id that exists in
			// the SourceData table.
			if(AData<SourceData>.Dict.TryGetValue(soureID,out source))
			{
				SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
			}
		}
		
		#endregion  
	}
}

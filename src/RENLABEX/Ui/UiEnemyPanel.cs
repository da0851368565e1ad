/*
 * Shows the player's enemies from SocialLogic.ltEnemyList in a list, shows details of the selected
 * enemy on the right, and offers chat, gift, view, delete, track and transport actions. Init binds
 * the buttons, subscribes to OnTrackEnemyNotify, builds the list and starts a one-second repeating
 * timer. Release undoes each of these. List cells come from OnAddTheFriendItem, which reuses
 * pooled objects or loads the item prefab, and each cell's ShowEnemyInfo callback routes clicks to
 * RefreshTheInfo. RefreshTheInfo is the single place that sets the selection and redraws every
 * right-side widget, including friendship and tracking state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LiteExtra;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiEnemyPanel : NGUIPanelBase
	{
		[SerializeField]
		[HeaderAttribute("仇敌挂点")]
		private RENLABEXListControl m_aListControl_friend;

		[SerializeField]
		[HeaderAttribute("无仇敌展示信息")]
		private GameObject nothingShow_obj;

		[SerializeField]
		[HeaderAttribute("仇敌展示信息的根节点")]
		private GameObject show_obj;

		[SerializeField]
		[HeaderAttribute("左侧-个数显示")]
		private UILabel theNum_Show;

		//   头像、头衔、性别、性别底图、昵称
		[SerializeField]
		[HeaderAttribute("右侧信息——头像")]
		private UISprite rightInfo_headIcon;
		[SerializeField]
		[HeaderAttribute("右侧信息——头衔")]
		private UISprite rightInfo_titleIcon;
		[SerializeField]
		[HeaderAttribute("右侧信息——性别")]
		private UISprite rightInfo_sexIcon;

		[SerializeField]
		[HeaderAttribute("右侧信息——称号")]
		private UILabel rightInfo_nickName;
		[SerializeField]
		[HeaderAttribute("右侧信息——战力")]
		private UILabel rightInfo_FightNum;

		[SerializeField]
		[HeaderAttribute("右侧信息——名字")]
		private UILabel rightInfo_name;
		[SerializeField]
		[HeaderAttribute("右侧信息——等级")]
		private UILabel rightInfo_level;
		[SerializeField]
		[HeaderAttribute("右侧信息——等级标志")]
		private GameObject rightInfo_levelBG;
		[SerializeField]
		[HeaderAttribute("右侧信息——巅峰等级标志")]
		private GameObject rightInfo_peaklevelobj;

		[SerializeField]
		[HeaderAttribute("右侧信息——好友度整体根节点")]
		private GameObject rightInfo_FriendRootObj;
		[SerializeField]
		[HeaderAttribute("右侧信息——不是好友的仇人")]
		private UILabel rightInfo_NoFriendTip;
		[SerializeField]
		[HeaderAttribute("右侧信息——好友度左侧")]
		private UILabel rightInfo_FriendLevel_left;
		[SerializeField]
		[HeaderAttribute("右侧信息——好友度右侧")]
		private UILabel rightInfo_FriendLevel_right;
		[SerializeField]
		[HeaderAttribute("右侧信息——好友度显示")]
		private UILabel rightInfo_FriendLevel_num;
		[SerializeField]
		[HeaderAttribute("右侧信息——好友度显示_进度条")]
		private UIProgressBar rightInfo_FriendLevel_num_bar;

		[SerializeField]
		[HeaderAttribute("右侧信息——描述 1_好友")]
		private UILabel rightInfo_des_1;
		[SerializeField]
		[HeaderAttribute("右侧信息——描述 2_好友")]
		private UILabel rightInfo_des_2;
		[SerializeField]
		[HeaderAttribute("右侧信息——描述 3_好友")]
		private UILabel rightInfo_des_3;
		[SerializeField]
		[HeaderAttribute("右侧信息——描述 4_好友")]
		private UILabel rightInfo_des_4;
		[SerializeField]
		[HeaderAttribute("右侧信息——描述 5_好友")]
		private UILabel rightInfo_des_5;

		[SerializeField]
		[HeaderAttribute("右侧信息——追踪按钮")]
		private GameObject rightInfo_TrackBtn;
		[SerializeField]
		[HeaderAttribute("右侧信息——前往按钮")]
		private GameObject rightInfo_TransportBtn;

		[SerializeField]
		[HeaderAttribute("功能列表组件")]
		RENLABEXFunList FunListControl;


		[SerializeField]
		[HeaderAttribute("右侧信息——追踪倒计时")]
		private UILabel rightInfo_tracktime;

		/// <summary>
		/// Item panels set up by OnAddTheFriendItem. The list is emptied whenever the list is
		/// rebuilt and on Release.
		/// </summary>
		List<UiFriendSystemItemPanel> CurItemList = new List<UiFriendSystemItemPanel>();
		/// <summary>
		/// The open track confirmation dialog, if any. It is closed and nulled before another is
		/// opened, so only one exists at a time.
		/// </summary>
		private UiEnemyTrackConfirmLogic confirmlogic = null;
		/// <summary>
		/// Target of every action button. It is assigned only in RefreshTheInfo, together with
		/// indexEnemy.
		/// </summary>
		private FriendInfo curSelectEnemy;
		/// <summary>
		/// Compared by reference with each list entry in OnAddTheFriendItem to decide which cell
		/// shows the selection frame.
		/// </summary>
		private FriendInfo indexEnemy;

		public override void Init()
		{
			base.Init();

			// 追踪按钮
			if (rightInfo_TrackBtn != null)
			{
				UIEventListener.Get(rightInfo_TrackBtn).onClick = TrackEnemy;
			}

			// 前往追踪目标按钮
			if(rightInfo_TransportBtn != null)
			{
				UIEventListener.Get(rightInfo_TransportBtn).onClick = TransportEnemy;
			}

			//绑定追踪相关回调
			CLogicSocial socialmgr = CGameMaster.Instance.MoudlePlay.SocialLogic;
			socialmgr.OnTrackEnemyNotify += UpdateTrackEnemyInfo;

			//显示仇敌信息
			UpdateList();
			
			//每秒刷新一次追踪信息
			this.InvokeRepeating("UpateTrackTime",1,1);


			// Button indices are 0 chat, 1 gift, 2 view and 3 delete. SetEnemyFunBtns shows or
			// hides 1 and 3 by these same indices.
			if (FunListControl!=null)
			{
				FunListControl.SetBtnClickEvent(0,ClickChat);
				FunListControl.SetBtnClickEvent(1,GiveGift);
				FunListControl.SetBtnClickEvent(2,LookEnemy);
				FunListControl.SetBtnClickEvent(3,DeleteFriend);
			}
		}

		#region 追踪相关


		/// <summary>
		/// 释放，卸载面板
		/// </summary>
		public override void Release()
		{
			//解绑追踪相关回调
			CLogicSocial socialmgr = CGameMaster.Instance.MoudlePlay.SocialLogic;
			// Must mirror the += in Init; otherwise the social logic's notification would keep
			// calling into this released panel.
			socialmgr.OnTrackEnemyNotify -= UpdateTrackEnemyInfo;

			// Closes a confirmation dialog that is still open so it does not outlive the panel.
			CloseTrackConfirmPanel();

			CurItemList.Clear();

			//关闭每秒刷新一次
			this.CancelInvoke("UpateTrackTime");
		}

		/// <summary>
		/// 关闭追踪二级确定面板
		/// </summary>
		private void CloseTrackConfirmPanel()
		{
			//关掉确定面板
			if (confirmlogic!=null)
			{
				confirmlogic.Close();
				confirmlogic = null;
			}
		}

		/// <summary>
		/// 追踪 仇敌
		/// </summary>
		/// <param name="go"></param>
		public void TrackEnemy(GameObject go)
		{
			//关掉确定面板
			CloseTrackConfirmPanel();

			// With nothing selected, the click only closes any existing dialog.
			if (curSelectEnemy!=null)
			{
				confirmlogic = new UiEnemyTrackConfirmLogic();

				// The third argument tells the dialog whether another enemy is already tracked. In
				// that case the dialog shows the change-target text, which names the current
				// target.
				confirmlogic.SetTrackData(curSelectEnemy.RoleId,curSelectEnemy.Name, CGameMaster.Instance.MoudlePlay.SocialLogic.IsHaveTrackEnemy());
				confirmlogic.Open();
			}
		}

		/// <summary>
		/// 传送到仇敌身边
		/// </summary>
		/// <param name="go"></param>
		public void TransportEnemy(GameObject go)
		{
			// Uses whatever enemy the social logic is tracking, not curSelectEnemy.
			// RefreshTrackEnemyInfo shows this button only while the selected enemy is the tracked
			// one.
			CGameMaster.Instance.MoudlePlay.SocialLogic.TrackToEnemyNear();
		}

		#endregion


		/// <summary>
		/// 更新列表
		/// </summary>
		private void UpdateList()
		{
			if (m_aListControl_friend != null)
			{
				// Existing cells go through OnReleaseFriendItemPanel before CurItemList is
				// cleared, so no cell keeps stale callbacks.
				m_aListControl_friend.Release(OnReleaseFriendItemPanel);
			}
			CurItemList.Clear();

			if (m_aListControl_friend != null)
			{
				//绑定回调
				m_aListControl_friend.EventSetupObj = OnAddTheFriendItem;
			}

			if (m_aListControl_friend!=null)
			{
				// An empty enemy list shows the "nothing" node instead. The details are not
				// refreshed and the selection is left as it was.
				if (CGameMaster.Instance.MoudlePlay.SocialLogic.ltEnemyList.Count > 0)
				{
					CTools.SetActive(show_obj,true);
					CTools.SetActive(nothingShow_obj,false);

					if (theNum_Show != null)
					{
						// Shows count over the configured maximum. For example, 3 enemies with
						// enemy_max 20 shows "3/20".
						theNum_Show.text = CGameMaster.Instance.MoudlePlay.SocialLogic.ltEnemyList.Count + "/" + GameConfigData.Get().enemy_max;
					}

					// Set before the cells are created so that the first entry gets the selection
					// frame during RefreshCellCount.
					indexEnemy = CGameMaster.Instance.MoudlePlay.SocialLogic.ltEnemyList[0];
					m_aListControl_friend.RefreshCellCount(CGameMaster.Instance.MoudlePlay.SocialLogic.ltEnemyList.Count,true,true);
					m_aListControl_friend.Refresh(true);

					//显示第一个的信息
					RefreshTheInfo(indexEnemy);
				}
				else
				{
					CTools.SetActive(show_obj,false);
					CTools.SetActive(nothingShow_obj,true);
				}
			}
		}

		/// <summary>
		/// Setup callback for the cell at _nIndex. It dequeues a pooled object if one is available,
		/// otherwise it instantiates the prefab under the list. It removes the object and returns
		/// null if the object has no UiFriendSystemItemPanel or the index is past the end of the
		/// enemy list.
		/// </summary>
		private GameObject OnAddTheFriendItem(int _nIndex)
		{
			GameObject obj = null;
			if (m_aListControl_friend!=null && m_aListControl_friend.CellQueue.Count > 0)
			{
				obj = m_aListControl_friend.CellQueue.Dequeue();
			}

			if (obj==null)
			{
				obj = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Friend_MainWindow/FriendMain_filtrateListModel.prefab",m_aListControl_friend.transform);
			}

			if (obj!=null)
			{
				UiFriendSystemItemPanel panel = obj.GetComponent<UiFriendSystemItemPanel>();
				if (panel==null)
				{
					UiLogic.RemovePanel(obj);
					return null;
				}

				//获取数据
				List<FriendInfo> ltInfo = CGameMaster.Instance.MoudlePlay.SocialLogic.ltEnemyList;

				if (ltInfo!=null)
				{
					if (ltInfo.Count - 1 >= _nIndex)
					{
						if (_nIndex < ltInfo.Count)
						{
							panel.SetData(theFriendItemType.theEnemy, ltInfo[_nIndex], FriendPanelShowType.Normal);

							// Clicking this cell then selects its enemy and redraws the right
							// side.
							panel.ShowEnemyInfo = RefreshTheInfo;

							//判断是否是已经选中的
							if (indexEnemy == ltInfo[_nIndex])
							{
								//显示选中框
								panel.SetSelect(true);
							}
							else
							{
								panel.SetSelect(false);
							}
							// A reused cell can be added again, since CurItemList is only emptied
							// in UpdateList and Release.
							CurItemList.Add(panel);
						}
					}
					else
					{
						UiLogic.RemovePanel(obj);
						return null;
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Clears the item's callbacks before removing the object, so a pending click cannot reach
		/// this panel.
		/// </summary>
		private void OnReleaseFriendItemPanel(GameObject aObj)
		{
			UiFriendSystemItemPanel panel = aObj.GetComponent<UiFriendSystemItemPanel>();
			if (panel!=null)
			{
				panel.Release();
				panel.ShowTheNpcInfo = null;
				panel.ShowMyFriendInfo = null;
			}
			UiLogic.RemovePanel(aObj);
		}

		/// <summary>
		/// 显示详细信息
		/// </summary>
		/// <param name="aFriendInfo"></param>
		private void RefreshTheInfo(FriendInfo aFriendInfo)
		{
			curSelectEnemy = aFriendInfo;
			indexEnemy = aFriendInfo;
			if (m_aListControl_friend!=null)
			{
				// Redraws the list after the selection changes.
				m_aListControl_friend.Refresh(false);
			}

			if (aFriendInfo!=null)
			{
				string tempstr = string.Empty;

				TxtData temptext;
				// Fallback text appended to the nickname and description labels when the enemy has
				// no value for them.
				if (AData<TxtData>.Dict.TryGetValue(90094544,out temptext))
				{
					tempstr = temptext.Txt;
				}

				//显示头像
				if (AData<RoleBase>.Dict.ContainsKey(aFriendInfo.Career))
				{
					RoleBase role = null;
					// The head icon depends on both the career entry and the enemy's sex.
					if (AData<RoleBase>.Dict.TryGetValue(aFriendInfo.Career,out role))
					{
						//头像
						SetIcon(rightInfo_headIcon, role.GetHeadIconBySex((E_Sex) aFriendInfo.Sex));
					}
				}

				//显示称号
				SetHonorIconByID(rightInfo_titleIcon, aFriendInfo.nHonorLevel, aFriendInfo.Career);

				SetUIlabel(rightInfo_FightNum, aFriendInfo.Power.ToString());

				//显示名字
				SetUIlabel(rightInfo_name,aFriendInfo.Name);

				//好友性别
				if (aFriendInfo.Sex == 0)
				{
					// Sex 0 picks the first sprite; any other value picks the second.
					SetIcon(rightInfo_sexIcon, 91202386);
				}
				else
				{
					SetIcon(rightInfo_sexIcon, 91202387);
				}

				if (rightInfo_sexIcon != null)
				{
					// Re-anchors after the sprite change so widgets anchored to it follow the new
					// size.
					rightInfo_sexIcon.UpdateAnchors();
				}

				//显示等级
				if (aFriendInfo.Level >= GameConfigData.Get().player_max_level)
				{
					// At or above player_max_level the label shows Peaklevel with the peak badge.
					// For example, with a maximum of 100, level 100 shows Peaklevel and hides the
					// normal level background.
					SetUIlabel(rightInfo_level,aFriendInfo.Peaklevel.ToString());
					CTools.SetActive(rightInfo_peaklevelobj,true);
					CTools.SetActive(rightInfo_levelBG,false);
				}
				else
				{
					CTools.SetActive(rightInfo_peaklevelobj,false);
					CTools.SetActive(rightInfo_levelBG,true);
					SetUIlabel(rightInfo_level,aFriendInfo.Level.ToString());
				}
				
				//显示自由度 -- 仇敌是没有好友度的
				string strtitlename = tempstr;
				TitleData titledata;
				// An unknown titleid, or a title type other than the two handled here, leaves the
				// fallback text.
				if (AData<TitleData>.Dict.TryGetValue(aFriendInfo.titleid,out titledata))
				{
					if (titledata.title_type1 == (int) E_TitleType.TypeNormal)//普通称号
					{
						strtitlename = CTools.GetTextByStrID(titledata.TitleHeadId);
					}
					else if (titledata.title_type1 == (int)E_TitleType.TypeNameNone)//神犬称号
					{
						// The combined title is built only when both parts are present. For
						// example, group "A" and title "B" gives "A·B"; otherwise the fallback
						// stays.
						if (!string.IsNullOrEmpty(aFriendInfo.titlename) && !string.IsNullOrEmpty(aFriendInfo.theDragonGroupName))
						{
							strtitlename = aFriendInfo.theDragonGroupName + "·" + aFriendInfo.titlename;
						}
					}
				}

				SetUIlabel(rightInfo_nickName,strtitlename);

				//非好友
				RefreshTheFriendShip(aFriendInfo.RoleId);

				//描述 2
				TxtData ttemptext;
				if (AData<TxtData>.Dict.TryGetValue(90094540,out ttemptext))
				{
					// Uses the home name, or the fallback text when it is empty.
					if (string.IsNullOrEmpty(aFriendInfo.HomeName))
					{
						SetUIlabel(rightInfo_des_2,ttemptext.Txt + tempstr);
					}
					else
					{
						SetUIlabel(rightInfo_des_2,ttemptext.Txt + aFriendInfo.HomeName);
					}
					
				}

				//描述 3
				TxtData ftemptext;
				// Descriptions 3 and 4 always append the fallback text.
				if (AData<TxtData>.Dict.TryGetValue(90094541,out ftemptext))
				{
					SetUIlabel(rightInfo_des_3,ftemptext.Txt + tempstr);
				}

				//描述 4
				TxtData gtemptext;
				if (AData<TxtData>.Dict.TryGetValue(90094542,out gtemptext))
				{
					SetUIlabel(rightInfo_des_4,gtemptext.Txt + tempstr);
				}

				//描述 1
				TxtData temptext1;
				if (AData<TxtData>.Dict.TryGetValue(90094543,out temptext1))
				{
					// Uses the group name, or the fallback text when it is empty.
					if (string.IsNullOrEmpty(aFriendInfo.theDragonGroupName))
					{
						SetUIlabel(rightInfo_des_1,temptext1.Txt + tempstr);
					}
					else
					{
						SetUIlabel(rightInfo_des_1,temptext1.Txt + aFriendInfo.theDragonGroupName);
					}
				}

				// These two steps run last because both read curSelectEnemy, which was set at the
				// start of this method.
				SetEnemyFunBtns();

				RefreshTrackEnemyInfo();
			}
		}


		#region 功能按钮

		/// <summary>
		/// Gift and delete are shown only when the selected enemy is also on the friend list.
		/// </summary>
		private void SetEnemyFunBtns()
		{//非好友不能送礼和删除
			if (FunListControl!=null && curSelectEnemy != null)
			{
				if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsMyFriend(curSelectEnemy.RoleId))
				{
					FunListControl.SetBtnVisible(1,true);//送礼
					FunListControl.SetBtnVisible(3,true);//删除好友
				}
				else
				{//不是好友
					FunListControl.SetBtnVisible(1,false);//送礼
					FunListControl.SetBtnVisible(3,false);//删除好友
				}
			}
		}


		/// <summary>
		/// 发起聊天
		/// </summary>
		/// <param name="go"></param>
		void ClickChat(GameObject go)
		{
			if (curSelectEnemy!=null)
			{
				CGameMaster.Instance.MoudlePlay.SocialLogic.OpenMenuList(curSelectEnemy.RoleId, true);
			}
		}

		/// <summary>
		/// 赠送好友
		/// </summary>
		/// <param name="go"></param>
		void GiveGift(GameObject go)
		{
			if(curSelectEnemy != null)
			{
				CGameMaster.Instance.MoudlePlay.GiveGiftLogic.Open(curSelectEnemy.RoleId,curSelectEnemy.IsOnline);
			}
		}

		/// <summary>
		/// 查看仇敌
		/// </summary>
		/// <param name="go"></param>
		void LookEnemy(GameObject go)
		{
			if(curSelectEnemy != null)
			{
				// Offline enemies get a notice instead of the info window.
				if(curSelectEnemy.IsOnline)
				{
					CGameMaster.Instance.MoudlePlay.PersonalInfoLogic.Open(curSelectEnemy.RoleId);
				}
                else//离线提示
                {
                    CGameMaster.Instance.MoudlePlay.ShowNotice(90090518, 0);
                }
			}
		}

		/// <summary>
		/// 删除好友
		/// </summary>
		/// <param name="go"></param>
		void DeleteFriend(GameObject go)
		{
			if(curSelectEnemy != null)
			{
				CGameMaster.Instance.MoudlePlay.SocialLogic.SendRemoveFriendMsg(curSelectEnemy.RoleId,curSelectEnemy.Name);
			}
		}

		#endregion

		#region 追踪倒计时和计算

		/// <summary>
		/// Runs every second through InvokeRepeating by name, so renaming this method stops the
		/// timer from firing. The countdown is updated only while the tracked enemy is the selected
		/// one and its time is not negative. When nothing is tracked any more, the details are
		/// redrawn so the track button returns, and the timer is stopped.
		/// </summary>
		private void UpateTrackTime()
		{
			if(curSelectEnemy == null)
				return;
			
			if(CGameMaster.Instance.MoudlePlay.SocialLogic.IsHaveTrackEnemy())
			{
				CEnemyInfo enemyobj = CGameMaster.Instance.MoudlePlay.SocialLogic.GetTrackEnemyInfo();
				if(enemyobj.TrackTime >= 0 && enemyobj.EnemyId == curSelectEnemy.RoleId)
				{
					SetUIlabel(rightInfo_tracktime, CTools.GetTextByStrID(90098123, CTools.Get00_00TimeFormat((int)enemyobj.TrackTime)));
				}
			}
			else
			{
				RefreshTheInfo(curSelectEnemy);
				this.CancelInvoke("UpateTrackTime");
			}
		}

		/// <summary>
		/// 更新显示 追踪的信息
		/// </summary>
		private void RefreshTrackEnemyInfo()
		{
			if (curSelectEnemy == null)
				return;

			string tempstr = string.Empty;
			TxtData temptext;
			if (AData<TxtData>.Dict.TryGetValue(90098122,out temptext))
			{
				tempstr = temptext.Txt;
			}

			// Not tracked: show the track button, hide transport and the countdown, and show the
			// track prompt text.
			if (!CGameMaster.Instance.MoudlePlay.SocialLogic.IsTrackEnemy(curSelectEnemy.RoleId))
			{					
				CTools.SetActive(rightInfo_TrackBtn,true);
				CTools.SetActive(rightInfo_TransportBtn, false);

				//显示文字是追踪
				SetUIlabel(rightInfo_des_5,tempstr + CTools.GetTextByStrID(90098019));
				if (rightInfo_tracktime!=null)
				{
					rightInfo_tracktime.gameObject.SetActive(false);
				}					
			}
			else
			{
				//取消掉定时器
				this.CancelInvoke("UpateTrackTime");
				// CancelInvoke removes every pending call by this name first, so at most one
				// repeating timer runs.
				this.InvokeRepeating("UpateTrackTime",1,1);

				//显示前往按钮
				CTools.SetActive(rightInfo_TrackBtn,false);
				CTools.SetActive(rightInfo_TransportBtn, true);

				//显示文字是地图名称
				CEnemyInfo objenemy = CGameMaster.Instance.MoudlePlay.SocialLogic.GetTrackEnemyInfo();
				// An online target shows the map name of the tracked enemy; an offline one shows
				// fixed text.
				if (curSelectEnemy.IsOnline)
				{
					SetUIlabel(rightInfo_des_5, tempstr + CGameMaster.Instance.MoudlePlay.SocialLogic.GetTrackMapName());
				}
				else
				{
					SetUIlabel(rightInfo_des_5, tempstr + CTools.GetTextByStrID(90098018));
				}
				
				if (rightInfo_tracktime!=null)
				{
					rightInfo_tracktime.gameObject.SetActive(true);
				}
				// Fills the countdown right away instead of waiting for the first timer tick.
				SetUIlabel(rightInfo_tracktime, CTools.GetTextByStrID(90098123, CTools.Get00_00TimeFormat((int)objenemy.TrackTime)));
			}
		}

		/// <summary>
		/// 增加追踪后调用
		/// </summary>
		/// <param name="_oldroleid"></param>
		/// <param name="_enemyinfo"></param>
		private void UpdateTrackEnemyInfo(int _oldroleid,CEnemyInfo _enemyinfo)
		{
			// The notification arguments are ignored; the display is rebuilt from the social
			// logic's current state.
			if(curSelectEnemy == null)
				return;

			RefreshTrackEnemyInfo();
		}

		#endregion
		
		#region 好友度

		/// <summary>
		/// 刷新仇敌的 好友度显示
		/// </summary>
		private void RefreshTheFriendShip(int _roleid)
		{
			// Only friends show the favour bar; other enemies get the "not a friend" tip instead.
			if (CGameMaster.Instance.MoudlePlay.SocialLogic.IsMyFriend(_roleid))
			{
				CTools.SetActive(rightInfo_FriendRootObj,true);

				int friendvalue = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == _roleid).nFavor;

				if (rightInfo_NoFriendTip!=null)
				{
					CTools.SetActive(rightInfo_NoFriendTip.gameObject,false);
				}

				string Leftname = null;
				string rightname = null;
				int allnum = 0;
				
				//nowValue 值为目前差距值 也就是在总值中的好感度
				int nowValue = FriendShipData.GetTheFriendShipInfo(friendvalue, ref Leftname, ref rightname, ref allnum);						
				
				//显示等级信息
				SetUIlabel(rightInfo_FriendLevel_left,Leftname);

				// An empty rightname means there is no next level. The right label then repeats
				// the left, the bar is full and the number is shown without a total.
				if (!string.IsNullOrEmpty(rightname))
				{
					SetUIlabel(rightInfo_FriendLevel_right, rightname);
				}
				else
				{
					SetUIlabel(rightInfo_FriendLevel_right, Leftname);
				}

				//进度条的显示	
				if (rightInfo_FriendLevel_num_bar != null)
				{
					float barvalue = 1;
					
					if (!string.IsNullOrEmpty(rightname))
					{
						// Progress is the share within the current level. For example, nowValue 30
						// and allnum 120 gives 0.25 and "30/120".
						barvalue = (float)nowValue / allnum;
					}
					
					rightInfo_FriendLevel_num_bar.value = barvalue;
				}

				if (!string.IsNullOrEmpty(rightname))
				{
					SetUIlabel(rightInfo_FriendLevel_num,nowValue + "/" + allnum);
				}
				else
				{
					SetUIlabel(rightInfo_FriendLevel_num, nowValue.ToString());
				}
			}
			else
			{
				CTools.SetActive(rightInfo_FriendRootObj,false);

				if (rightInfo_NoFriendTip!=null)
				{
					CTools.SetActive(rightInfo_NoFriendTip.gameObject,true);

					SetUIlabel(rightInfo_NoFriendTip, CTools.GetTextByStrID(90098016));
				}
			}

		}

		#endregion
		
		#region UI 显示

		/// <summary>
		/// A null label or a null message does nothing, so the label keeps its previous text.
		/// </summary>
		private void SetUIlabel(UILabel m_label, string _msg)
		{
			if (m_label!=null)
			{
				if (_msg!=null)
				{
					m_label.text = _msg;
				}
			}
		}

		#endregion

	}
}

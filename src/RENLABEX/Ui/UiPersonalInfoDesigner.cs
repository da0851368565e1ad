/*
 * Drives a personal-info panel for another player, or for yourself. On show it either redraws at
 * once from player data that has already arrived, or asks the logic object to request it. The
 * logic then calls back into SetTheDesginer through the delegate set in Init. SetTheDesginer reads
 * the OtherPlayerBasicInfo held by the social module and fills the equipment slots, the
 * introduction labels, attribute panels built only once per open, a 3D character model and the
 * button row. m_lItemBaseInfo mirrors the equipment slots so a click can find the item shown in
 * that slot. Release destroys the model and attribute panels and clears the delegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Designer half of the panel: it holds the serialized widget references and redraws them
	/// whenever the logic invokes the refresh delegate.
	/// </summary>
	[BomberUiPanelEditor]
	public class UiPersonalInfoDesigner : NGUIDesignerBase
	{
		#region 右侧信息

		[SerializeField] [Header("右侧信息——头像")]
		private UISprite rightInfo_headIcon; 

		[SerializeField] [Header("战力")]
		private UILabel theFightNum; 

		[SerializeField] [Header("名字")]
		private UILabel theName; 

		[SerializeField] [Tooltip("头衔")]
		private UISprite m_uispriteHonor;  // 头衔

		[SerializeField] [Tooltip("头衔大图左侧")]
		private UITexture m_uitextureHonorLeft; 	// 头衔大图左侧

		[SerializeField] [Tooltip("头衔大图右侧")]
		private UITexture m_uitextureHonorRight; 	// 头衔大图右侧

		[SerializeField] [Header("等级文字")]
		private GameObject m_objLevelTxt; 

		[SerializeField] [Header("巅峰等级文字")]
		private GameObject m_objPeakLevelTxt; 

		[SerializeField] [Header("等级")]
		private UILabel theLevel; 

		[SerializeField] [Header("称号")]
		private UILabel theNickName; 

		[SerializeField] [Header("好友关系提示信息")]
		private UILabel theFriendShipNotce; 

		[SerializeField] [Header("公会")]
		private UILabel theSociaty; 

		[SerializeField] [Header("配偶")]
		private UILabel theHalfOfYours; 


		[SerializeField] [Header("暗恋人数")]
		private UILabel SercertMeNum; 

		[SerializeField] [Header("师傅")]
		private UILabel theTeacher; 

		[SerializeField] [Header("结义")]
		private UILabel theBrother; 

		[SerializeField] [Header("友好关系父节点")]
		private GameObject theFirendShip_obj; 

		[SerializeField] [Header("友好关系左侧文字")]
		private UILabel theFirendShip_Left_Label; 

		[SerializeField] [Header("友好关系右侧文字")]
		private UILabel theFirendShip_Right_Label; 

		[SerializeField] [Header("友好关系数值显示")]
		private UILabel theFirendShip_Label; 

		[SerializeField] [Header("好友度进度值")]
		private UIProgressBar theFirendShip_ProgressBar; 

		[SerializeField] [Header("经验值进度值")]
		private UIProgressBar theExp_ProgressBar; 

		[SerializeField] [Header("加好友按钮")]
		private GameObject theAddFriendBtn; 

		[SerializeField] [Header("组队按钮")]
		private GameObject theMakeTeamBtn; 

		[SerializeField] [Header("聊天按钮")]
		private GameObject theChatBtn; 
		#endregion

		#region 界面内容
		[SerializeField] [Header("简介面板父节点")]
		private GameObject theIntroducePanel; 

		[SerializeField] [Header("属性面板父节点")]
		private GameObject theProprtyPanel; 


		[SerializeField] [Header("人物挂点")]
		private Transform theModelPos; 

		[SerializeField] [Header("模型旋转脚本")]
		private UITouchSpinNew m_uiTouchSpinNew;  

		/// <summary>
		/// Slot order is fixed by EquipSort: 0 weapon, 1 armor, 2 shoulder, 3 waist, 4 wrist, 5
		/// pendant, 6 and 7 adornments, 8 and 9 stage-two adornments. The array needs at least ten
		/// entries for those writes.
		/// </summary>
		[SerializeField] [Tooltip("装备")]
		public UiEquipedItem[] m_aryEquipedItems;
		
		[SerializeField] [Tooltip("属性挂点")]
		public Transform theProporty_Pos; 

		[SerializeField] [Tooltip("属性Table")]
		public UITable theProporty_Table; 

		[SerializeField] [Tooltip("属性UIScrollView")]
		public UIScrollView theProporty_ScrollView;

		[SerializeField] [Tooltip("按钮Tabel")]
		public UITable theBtns_tabel; 

		[SerializeField] [Tooltip("简介Toggle")]
		public UIToggle Introduction_Toggle; 

		[SerializeField] [Tooltip("属性Toggle")]
		public UIToggle Proporty_Toggle;

		[SerializeField] [Tooltip("战力对比按")]
		private UIButton m_uiBtnFightCompare; 

		/// <summary>
		/// Each panel shows the battle pet at the same index in the player's pet list; panels past
		/// the end of that list are given null.
		/// </summary>
		[Header("新增"), SerializeField] [Tooltip("宠物的挂点")]
		private List<UiPetIconModelPanel> m_arrPetModelPanel;

		[Header("新增"), SerializeField] [Tooltip("收到的礼物数量")]
		private UILabel m_uiSouvenirNum; 
		[SerializeField] [Tooltip("送出的礼物数量")]
		private UILabel m_uiSendGiftNum; 

		[SerializeField] [Tooltip("玩家的魅力值")]
		private UILabel m_uiCharmNum;
		[SerializeField] [Tooltip("玩家的魅力排名")]
		private UILabel m_uiCharmRankNum;
		[SerializeField] [Tooltip("暗恋的人数")]
		private UILabel m_uiHiddenLoveRoleNum;
		[SerializeField] [Tooltip("送礼的按钮")]
		private GameObject m_uiBtnObtainGift;
		[SerializeField] [Tooltip("查看他人礼物详情按钮")]
		private GameObject m_uiBtnLookObtainGiftDetails;
		/// <summary>
		/// Made visible only when viewing someone other than yourself; ShowFinished sets it to the
		/// negation of IsSelf.
		/// </summary>
		[SerializeField] [Tooltip("如果是自己的话需要隐藏的东西的开关")]
		private GameObject m_uiLookSelfHideSwitch; 
		[SerializeField] [Tooltip("信物总等级")]
		private UILabel m_uiLoveAllTotal;

		/// <summary>
		/// Character model loaded on each refresh; the previous one is destroyed first, and Release
		/// destroys the last one.
		/// </summary>
		private CSpriteModel m_aSpriteModel;

		/// <summary>
		/// Typed view of UiLogic, assigned at the start of Init and used by every handler.
		/// </summary>
		private UiPersonalInfoLogic mlogic;

		/// <summary>
		/// Parallel to m_aryEquipedItems: entry i holds the item drawn in slot i, or null for an
		/// empty slot, and OnEquipClick reads it.
		/// </summary>
		private CItemBaseInfo[] m_lItemBaseInfo;

		/// <summary>
		/// One entry per property group index, with null entries for empty groups. It stays null
		/// until InitTheProporty builds it and is set back to null in ReleaseTheProperty, so each
		/// open rebuilds it.
		/// </summary>
		private UiRoleAttrPanel[] m_arrOtherRoleAttrPanel;
		#endregion

		/// <summary>
		/// Casts the logic, hands it the refresh delegate, wires the equipment and button clicks,
		/// and calls the base Init last.
		/// </summary>
		public override void Init()
		{
			mlogic = (UiPersonalInfoLogic) UiLogic;

			// 将刷新ui的委托交给了逻辑脚本
			mlogic.RefreshTheDesigner = SetTheDesginer;
			// Also sizes m_lItemBaseInfo to the slot count; SetTheEquiment writes into it by slot
			// index, so this has to run before any refresh.
			InitTheEquiment();

			if(m_uiBtnFightCompare != null)
			{
				ToolsForUI.AddClickEvent(m_uiBtnFightCompare.gameObject, OnClickFightCompare);
			}

			ToolsForUI.AddClickEvent(m_uiBtnObtainGift, OnClickSendGift);
			if(m_uiBtnLookObtainGiftDetails != null)
			{
				// Assigning with = replaces any handler already on this listener rather than
				// adding to it.
				UIEventListener.Get(m_uiBtnLookObtainGiftDetails).onClick = OnClickLookObtainGiftDetails;
			}

			base.Init();
		}

	  /// <summary>
	  /// If the reply arrived before the panel opened, redraw now; otherwise send the request and
	  /// let the reply trigger RefreshTheDesigner.
	  /// </summary>
	  public  override void ShowFinished()
		{
			if (mlogic.isOpenWhenMessageReturn)
			{
				mlogic.RefreshTheDesigner();
			}
			else
			{
				mlogic.RequestThePersonalInfo();
			}

			CommonDesigner.SetObjectVisable(m_uiLookSelfHideSwitch, !mlogic.IsSelf);

			base.ShowFinished();
		}

		/// <summary>
		/// Undoes the setup: resets the spin rotation, destroys the model, drops the delegate so a
		/// later reply cannot redraw this panel, unhooks the equipment clicks and removes the
		/// attribute panels.
		/// </summary>
		public override void Release()
		{
			m_uiTouchSpinNew.ResetQuaternion();
			if(m_aSpriteModel != null)
			{
				m_aSpriteModel.Destroy();
				m_aSpriteModel = null;
			}
			mlogic.RefreshTheDesigner = null;
			ReleasEquiment();
			ReleaseTheProperty();
			base.Release();
		}

		 //刷新UI
		void SetTheDesginer()
		{
			if (Introduction_Toggle != null)
			{
				Introduction_Toggle.value = true;
			}
			if (Proporty_Toggle != null)
				{
					Proporty_Toggle.value = false;
				}
			// Both tabs are switched on before filling. OnClickTheIntrouce below then hides the
			// property tab, so the redraw ends on the introduction tab, matching the toggle values
			// set above.
			if (theIntroducePanel != null)
			{
				theIntroducePanel.SetActive(true);	
			}
			if(theProprtyPanel != null)
			{
				theProprtyPanel.SetActive(true);
			}
			SetTheEquiment();
			SetTheIntroduce();
			InitTheProporty();
			InitTheModle();
			OnClickTheIntrouce();

			SetTheBtns();
		}

		/// <summary>
		/// Social buttons appear only for a player on the same server; otherwise the whole button
		/// table is hidden.
		/// </summary>
		private void SetTheBtns()
		{
			if (CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.bSameServer)
			{
				if (theBtns_tabel != null)
				{
					CTools.SetActive(theBtns_tabel.gameObject, true);
				}
				if(theAddFriendBtn != null)
				{
					// Add-friend is shown only when no friend-list entry has a RoleId equal to the
					// viewed player's spriteId.
					var isActive = CGameMaster.Instance.MoudlePlay.SocialLogic.FriendList.Find(p => p.RoleId == CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId) == null;
					theAddFriendBtn.SetActive(isActive);
				}

				if(theMakeTeamBtn != null)
				{
					// Make-team is shown only while you lead a team.
					theMakeTeamBtn.SetActive(CGameMaster.Instance.MoudlePlay.TeamLogic.SelfIsLeader());
				}

				if (theBtns_tabel != null)
				{
					// Re-laid out after toggling so that hidden buttons leave no gaps.
					theBtns_tabel.Reposition();
				}
			}else
			{
				if (theBtns_tabel != null)
				{
					CTools.SetActive(theBtns_tabel.gameObject, false);
				}
					
			}
		}

		/// <summary>
		/// The += here is matched by -= in ReleasEquiment, so repeated Init/Release pairs do not
		/// stack handlers.
		/// </summary>
		private void InitTheEquiment()
		{
			if (m_aryEquipedItems != null)
			{
				for (int i = 0; i < m_aryEquipedItems.Length; i++)
				{
					UIEventListener.Get(m_aryEquipedItems[i].gameObject).onClick += OnEquipClick;
				}
				m_lItemBaseInfo = new CItemBaseInfo[m_aryEquipedItems.Length];

			}
		}

		private void ReleasEquiment()
		{
			if (m_aryEquipedItems != null)
			{
				for (int i = 0; i < m_aryEquipedItems.Length; i++)
				{
					UIEventListener.Get(m_aryEquipedItems[i].gameObject).onClick -= OnEquipClick;
				}
			}
		}

		/// <summary>
		/// Finds the clicked slot's index by comparing transforms, then opens the item comparison
		/// view with the info stored for that slot.
		/// </summary>
		private void OnEquipClick(GameObject go)
		{
			UiEquipedItem item = go.GetComponent<UiEquipedItem>();
			// Starting at 0 means that an object without a UiEquipedItem, or one matching no slot,
			// resolves to slot 0.
			int pos = 0;
			if (item != null)
			{
				for (int i = 0; i < m_aryEquipedItems.Length; i++)
				{
					if (m_aryEquipedItems[i].transform == item.transform)
					{
						pos = i;
						break;
					}
				}
			}
			if (pos >= 0)
			{
				CItemBaseInfo item_info = null;
				item_info = m_lItemBaseInfo[pos];
				var compareLogic = CGameMaster.Instance.MoudlePlay.ItemCompareDiffBackgroundLogic;
				compareLogic.OpenWithItemInfo(item_info, true, true, false, false, false);
			}
		}

		/// <summary>
		/// Places the player's equipment into fixed slots and updates every slot. A slot either
		/// draws its item (icon, quality frame and effect, breakthrough level) or resets to empty
		/// with the part placeholder. Without an equipment list it returns at once, leaving the
		/// previous visuals.
		/// </summary>
		private void SetTheEquiment()
		{
			if (CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos == null)
			{
				return;
			}
			var lsit_equip = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltEquipIteminfos.ToArray();
			lsit_equip = EquipSort(lsit_equip);
			for (int i = 0; i < m_aryEquipedItems.Length; i++)
			{
				if (i < lsit_equip.Length)
				{
					var aEquip = lsit_equip[i] == null ? null : lsit_equip[i];
					var uiItem = m_aryEquipedItems[i];
					if (uiItem != null)
					{
						
						// Positions are 1-based here, so slot 0 asks for position 1.
						CLingzhuangInfo ling = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.GetLingByPos(i + 1); 
						if (uiItem.uiSpriteGuilig)
						{
							if(null != ling)
							{	
								// The badge is hidden when there is no entry or Level is 0.
								// SubLevel 5 or above uses the first sprite ID, and lower values
								// use the second. For example, Level 3 with SubLevel 5 takes the
								// first, and Level 3 with SubLevel 2 takes the second.
								if(ling.Level == 0)
								{
									ToolsForUI.FastSetActive(uiItem.uiSpriteGuilig,false);
								}else if(ling.SubLevel >= 5)
								{
									ToolsForUI.FastSetActive(uiItem.uiSpriteGuilig,true); 
									SetIcon(uiItem.uiSpriteGuilig,91204220);
								}else
								{
									ToolsForUI.FastSetActive(uiItem.uiSpriteGuilig,true);
									SetIcon(uiItem.uiSpriteGuilig,91204221);
								}
							}else
							{
								ToolsForUI.FastSetActive(uiItem.uiSpriteGuilig,false);
							}
						}
						if (aEquip != null) 
						{
							if (aEquip.aModelData != null)
							{
								m_lItemBaseInfo[i] = aEquip;
								if (uiItem.uiSpriteIcon != null) 
								{
									uiItem.uiSpriteIcon.gameObject.SetActive(true);
									SetIcon(uiItem.uiSpriteIcon,aEquip.aModelData.icon);
									// Items of model type 99 also get a tag from their model data,
									// and UiLogic is handed to the slot before SetTag.
									if (aEquip.aModelData.type == 99)
									{
										uiItem.UiLogic = UiLogic;
										uiItem.SetTag(aEquip.aModelData);
									}
								}
								if (uiItem.uiSpriteQuality != null) 
								{
									SetQualityIcon(uiItem.uiSpriteQuality,aEquip.aModelData.quality);
									uiItem.SetQualityEffect(aEquip.aModelData.quality);
								}
								if (uiItem.uiSpritePartIcon != null) 
								{
									uiItem.uiSpritePartIcon.gameObject.SetActive(false);
								}
								if(uiItem.uiEquipBreakThroughLevl != null)
								{
									// For example, nDevourLevel 3 shows "+3"; zero or less hides
									// the label.
									if(aEquip.nDevourLevel > 0)
									{
										CommonDesigner.SetObjectVisable(uiItem.uiEquipBreakThroughLevl, true);
										uiItem.uiEquipBreakThroughLevl.text = "+" + aEquip.nDevourLevel;
									}else
									{
										CommonDesigner.SetObjectVisable(uiItem.uiEquipBreakThroughLevl, false);
									}
								}
							}
						}
						else
						{
							// With the stored info cleared, a later click on this slot passes null
							// to the comparison view.
							m_lItemBaseInfo[i] = null;
							if (uiItem.uiSpriteIcon != null) 
							{
								uiItem.uiSpriteIcon.gameObject.SetActive(false);
							}
							if (uiItem.uiSpriteQuality != null) 
							{
								// Empty slots use the quality-1 frame with no quality effect.
								SetQualityIcon(uiItem.uiSpriteQuality,1);
								uiItem.RemoveQualityEffect();
							}
							if (uiItem.uiSpritePartIcon != null) 
							{
								uiItem.uiSpritePartIcon.gameObject.SetActive(true);
							}
							if(uiItem.uiEquipBreakThroughLevl != null)
							{
								CommonDesigner.SetObjectVisable(uiItem.uiEquipBreakThroughLevl, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds an array indexed by slot, as long as m_aryEquipedItems, and places each item by
		/// equip type. Entries with null data or an unlisted type are dropped. For a single-slot
		/// type, the last matching item wins.
		/// </summary>
		private CEquipItemInfo[] EquipSort(CEquipItemInfo[] _equipItemInfos)
		{
			CEquipItemInfo[] results = new CEquipItemInfo[m_aryEquipedItems.Length];
			for (int i = 0; i < _equipItemInfos.Length; i++)
			{
				if (_equipItemInfos[i] == null || _equipItemInfos[i].aModelData == null || _equipItemInfos[i].aModelData.equip == null)
				{
					continue;	
				}
				switch (_equipItemInfos[i].aModelData.equip.type)
				{
				case E_EquipType.EE_EquipType_Weapon:
					results[0] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Armor:
					results[1] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Waist:
					results[3] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Shoulder:
					results[2] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Wrist:
					results[4] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Pendant:
					results[5] = _equipItemInfos[i];
					break;
				case E_EquipType.EE_EquipType_Adornment:
					// The first adornment takes slot 6 and the second takes slot 7; a third
					// overwrites slot 7. Stage-two adornments follow the same rule with slots 8
					// and 9.
					if (results[6] == null)
					{
						results[6] = _equipItemInfos[i];
					}else
					{
						results[7] = _equipItemInfos[i];	
					}	
					break;
				case E_EquipType.EE_EquipType_AdornmentStage2:
					if (results[8] == null)
					{
						results[8] = _equipItemInfos[i];
					}else
					{
						results[9] = _equipItemInfos[i];	
					}	
					break;
				}
			}
			return results;
		}

		/// <summary>
		/// Fills the introduction tab: head icon by career and sex, power, name, pets, level, gift
		/// and charm counts, relationship labels, friendship bar and honor images.
		/// </summary>
		private void SetTheIntroduce()
		{
			var otherPlayer =  CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;

			if (AData<RoleBase>.Dict.ContainsKey(otherPlayer.CareerId) == true)
			{
				RoleBase roleBase = null;
				if (AData<RoleBase>.Dict.TryGetValue(otherPlayer.CareerId, out roleBase))
				{
					SetUISprite(rightInfo_headIcon, roleBase.GetHeadIconBySex((E_Sex)otherPlayer.Sex));
				}
			}
			SetUIlabel(theFightNum,otherPlayer.GsValue.ToString());
			SetUIlabel(theName,otherPlayer.Name);
			SetUpPetIconParam(otherPlayer);
			int theOtherLevel = 0;
			// The call returns whether the peak level applies and writes the level to display; the
			// two level captions are shown opposite to each other.
			bool hasShowPeakLayer = CommonLogicDesigner.GetOtherPlayerLevel(otherPlayer.Level, otherPlayer.PeakLevel, ref theOtherLevel);
			if (m_objPeakLevelTxt != null)
			{
				m_objPeakLevelTxt.SetActive(hasShowPeakLayer);
			}
			if (m_objLevelTxt != null)
			{
				m_objLevelTxt.SetActive(!hasShowPeakLayer);
			}
			SetUIlabel(theLevel, theOtherLevel.ToString());

			// 设置送礼相关UI
			if (m_uiSouvenirNum != null)
			{
				m_uiSouvenirNum.text = otherPlayer.nSouvenirNum.ToString();
			}
			if (m_uiSendGiftNum != null)
			{
				m_uiSendGiftNum.text = otherPlayer.nSendGiftNum.ToString();
			}
			if (m_uiCharmNum != null)
			{
				m_uiCharmNum.text = otherPlayer.nCharmNum.ToString();
			}
			if (m_uiCharmRankNum != null)
			{
				// A rank of 0 shows a text-table string instead of a number.
				m_uiCharmRankNum.text = otherPlayer.nCharmRankNum == 0 ? CTools.GetTextByStrID(90095071) : otherPlayer.nCharmRankNum.ToString();
			}
			if (m_uiHiddenLoveRoleNum != null)
			{
				m_uiHiddenLoveRoleNum.text = otherPlayer.nSecretLove.ToString();
			}
			if (m_uiLoveAllTotal != null)
			{
				m_uiLoveAllTotal.text = CTools.GetTextByStrID(90200886, otherPlayer.marrEquipTotalLevel.ToString());
			}

			TxtData txtData = null;
			// The guild label is a prefix plus the guild name, or the prefix plus placeholder text
			// when the name is empty. If the prefix entry is missing, the label is not touched.
			if (AData<TxtData>.Dict.TryGetValue(90094543, out txtData))
			{
				if (string.IsNullOrEmpty(otherPlayer.theDragGroupName) == false)
				{
					SetUIlabel(theSociaty, txtData.Txt + otherPlayer.theDragGroupName);
				}
				else
				{
					TxtData theDragGropNameNotice;
					if (AData<TxtData>.Dict.TryGetValue(90094544, out theDragGropNameNotice))
					{
						SetUIlabel(theSociaty, txtData.Txt + theDragGropNameNotice.Txt);
					}
				}
			}
			TxtData noticeTxtData;
			// This placeholder entry gates the title, spouse, teacher and brother labels; if it is
			// missing, none of them is updated.
			if (AData<TxtData>.Dict.TryGetValue(90094544, out noticeTxtData))
			{
				TitleData titleData;
				if (AData<TitleData>.Dict.TryGetValue(otherPlayer.nTitleId, out titleData))
				{
					// Titles whose title_type1 is not 3 show a name, found by parsing title_name
					// as a text ID and coloured by title_color. Type 3 or an unknown title ID
					// shows the placeholder.
					if (titleData.title_type1 != 3)
					{
						var nameTxtData = int.Parse(titleData.title_name);
						string formatedName = TxtData.GetItemNameFormatedByQuality(titleData.title_color, CTools.GetTextByStrID(nameTxtData));
						SetUIlabel(theNickName, formatedName);
					}
					else
					{
						SetUIlabel(theNickName, noticeTxtData.Txt);
					}
				}
				else
				{
					SetUIlabel(theNickName, noticeTxtData.Txt);
				}

				TxtData unionText;
				if (AData<TxtData>.Dict.TryGetValue(90094540, out unionText))
				{
					if (string.IsNullOrEmpty(otherPlayer.unionName) == false)
					{
						SetUIlabel(theHalfOfYours, unionText.Txt + otherPlayer.unionName);
					}
					else
					{
						SetUIlabel(theHalfOfYours, unionText.Txt + noticeTxtData.Txt);
					}		
				}

				TxtData textTeacher;
				if (AData<TxtData>.Dict.TryGetValue(90161783, out textTeacher))
				{
					if (string.IsNullOrEmpty(otherPlayer.MateName) == false)
					{
						SetUIlabel(theTeacher, textTeacher.Txt + otherPlayer.MateName);	
					}
					else
					{
						SetUIlabel(theTeacher, textTeacher.Txt + noticeTxtData.Txt);
					}		
				}

				TxtData textBrother;
				if (AData<TxtData>.Dict.TryGetValue(90094542, out textBrother))
				{
					// The brother label shows only its prefix plus the placeholder.
					SetUIlabel(theBrother, textBrother.Txt + noticeTxtData.Txt);		
				}
			}

			SetLabelText(SercertMeNum, otherPlayer.nSecretLove.ToString());
			// A friendship value of -1 hides the friendship block and shows the notice label
			// instead.
			if (otherPlayer.theFriendShip_num == -1)
			{
				if (theFirendShip_obj != null)
				{
					theFirendShip_obj.SetActive(false);					
				}
				if (theFriendShipNotce != null)
				{
					theFriendShipNotce.gameObject.SetActive(true);					
				}
			}else
			{
				if (theFirendShip_obj != null)
				{
					theFirendShip_obj.SetActive(true);					
				}	
				if (theFriendShipNotce != null)
				{
					theFriendShipNotce.gameObject.SetActive(false);					
				}	
				string leftStr = null;
				string rightStr = null;
				int currentValue = 0;
				int NowSummaryValue = 0;
				// The call returns the current progress and fills the captions and the stage
				// threshold. An empty right caption means there is no next stage: the bar is full
				// and only the value is shown. For example, a return of 30 with currentValue 100
				// and a right caption gives a bar of 0.3 and the label "30/100".
				NowSummaryValue = FriendShipData.GetTheFriendShipInfo(otherPlayer.theFriendShip_num,ref leftStr,ref rightStr,ref currentValue);
				SetUIlabel(theFirendShip_Left_Label, leftStr);
				if (string.IsNullOrEmpty(rightStr) == false)
				{
					SetUIlabel(theFirendShip_Right_Label, rightStr);
				}else
				{
					SetUIlabel(theFirendShip_Right_Label, leftStr);
				}
				if (theFirendShip_ProgressBar != null)
				{
					float value = 1;
					if (string.IsNullOrEmpty(rightStr) == false)
					{
						value = NowSummaryValue / (float)currentValue;
					}
					theFirendShip_ProgressBar.value = value;
				}
				if (string.IsNullOrEmpty(rightStr) == false)
				{
					SetUIlabel(theFirendShip_Label, NowSummaryValue + "/" + currentValue);
				}else
				{
					SetUIlabel(theFirendShip_Label, NowSummaryValue.ToString());	
				}
			}

			// 头衔
			if (m_uispriteHonor != null)
			{
				ToolsForUI.FastSetActive(m_uispriteHonor, true);
				// The sprite is shown first and hidden again if SetHonorIconByID reports failure.
				var result  = SetHonorIconByID(m_uispriteHonor, otherPlayer.nHonorLevel, otherPlayer.CareerId);
				if(result == false)
				{
					ToolsForUI.FastSetActive(m_uispriteHonor, false);
				}
			}

			// 头衔大图左侧, 头衔大图右侧
			if(m_uitextureHonorLeft != null)
			{
				// Both halves share one visibility, taken from SetHonorTexture, which succeeds
				// only if both load.
				var result = SetHonorTexture(m_uitextureHonorLeft, m_uitextureHonorRight, otherPlayer.nHonorLevel, otherPlayer.CareerId);
				CommonDesigner.SetObjectVisable(m_uitextureHonorLeft.gameObject, result);
				if(m_uitextureHonorRight != null)
				{
					CommonDesigner.SetObjectVisable(m_uitextureHonorRight.gameObject, result);
				}
			}
		}

		/// <summary>
		/// Re-initialises each pet panel and binds it to the pet at its index, or to null past the
		/// pet count. For example, 3 panels and 2 pets leave the third panel with null. Nothing
		/// happens if the panels, the player info or the pet list is null.
		/// </summary>
		void SetUpPetIconParam(OtherPlayerBasicInfo aPlayerInfo)
		{
			if (m_arrPetModelPanel != null && aPlayerInfo != null && aPlayerInfo.m_ltPetBattle != null)
			{
				int theSize = aPlayerInfo.m_ltPetBattle.Count;
				UiPetIconModelPanel itemPanle = null;
				for(int i = 0; i < m_arrPetModelPanel.Count; ++i)
				{
					itemPanle = m_arrPetModelPanel[i];
					if(itemPanle != null)
					{
						itemPanle.UiLogic = UiLogic;
						itemPanle.Init();
						itemPanle.SetUp(theSize > i ? aPlayerInfo.m_ltPetBattle[i] : null, OnClickPetIcon);
					}
				}
			}
		}

		/// <summary>
		/// Empty panels pass a null pet and do nothing. Otherwise the clicked pet is sent to the
		/// pet logic, keyed by the viewed player's spriteId.
		/// </summary>
		void OnClickPetIcon(CPetModel aPetInfo, UiPetIconModelPanel aPanel)
		{
			if (aPetInfo != null)
			{
				var moudlePlay = CGameMaster.Instance.MoudlePlay;
				moudlePlay.PetLogic.SendOtherPetComposite(moudlePlay.SocialLogic.OtherPlayerBasicInfo.spriteId, aPetInfo);
			}
		}

		/// <summary>
		/// Returns true only when the honor record exists and both career-specific textures load.
		/// Because &amp;&amp; stops at the first failure, a failed left texture leaves the right
		/// one unset.
		/// </summary>
		public bool SetHonorTexture(UITexture aUiTextureLeft, UITexture aUiTextureRight, int nHonorLevel, int nCareerID)
		{
			if (aUiTextureLeft == null || aUiTextureRight == null)
			{
				return false;
			}

			HonorData theHonorData = null;
			// Honor level 1 maps to key 45000001, level 2 to 45000002, and so on.
			int theHonorLevel = nHonorLevel + 45000001 - 1;
			if (AData<HonorData>.Dict.TryGetValue(theHonorLevel, out theHonorData))
			{
				if (theHonorData != null)
				{
				var szLeft = theHonorData.GetParamByCareerID(nCareerID, HonorData.EHonorParamType.EHonorParamType_Left);
				var szRight = theHonorData.GetParamByCareerID(nCareerID, HonorData.EHonorParamType.EHonorParamType_Right);
				return SetTexture(aUiTextureLeft, szLeft, true) && SetTexture(aUiTextureRight, szRight, true);
				}
			}
			return false;
		}

		/// <summary>
		/// Looks up the relationship stage for a friendship value; at the maximum level it returns
		/// the name of the stage just below the current stage's minimum favor.
		/// </summary>
		private string GetCurrentRelationName(int theFriendShipNum)
		{
			string relationName = string.Empty;

			bool maxLevel;
			Relationship relation = null;
			relation = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(theFriendShipNum);
			maxLevel = GameConfigData.Get().aRelationshipGroup.IsMaxLevel(theFriendShipNum);
			relationName = relation.strName;
			if (maxLevel)
			{
				relationName = GameConfigData.Get().aRelationshipGroup.GetCurrentRelationship(relation.nMinFavor - 1).strName;
			}
			return relationName;
		}
		#region 属性面板

		#region New Done
		/// <summary>
		/// Runs only when no panels exist for this open. It creates one panel per non-empty
		/// property group under theProporty_Pos, then initialises each with a shared
		/// RoleAttrPanelInfo and a 1-based group number.
		/// </summary>
		void InitTheProporty()
		{
			if (m_arrOtherRoleAttrPanel == null)
			{
				List<List<PropertyData>> ltPropGroup = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.ltPropGroup;
				if (ltPropGroup == null)
				{
					return;
				}
				m_arrOtherRoleAttrPanel = new UiRoleAttrPanel[ltPropGroup.Count];
				for (int i = 0; i < ltPropGroup.Count; i++)
				{
					if (ltPropGroup[i].Count <= 0)
					{
						continue;
					}

					if (ltPropGroup[i] != null)
					{
						// Group index 4 uses the skill title prefab; every other group uses the
						// normal title prefab.
						if (i != 4)
						{
							GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_propertytitleModel.prefab", theProporty_Pos);
							if (go != null)
							{
								go.transform.localPosition = Vector3.zero;
								var uiRoleAttribute = go.GetComponent<UiRoleAttrPanel>();
								uiRoleAttribute.UiLogic = UiLogic;
								m_arrOtherRoleAttrPanel[i] = uiRoleAttribute;
							}
						}else
						{
							GameObject go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_skillpropertytitleModel.prefab", theProporty_Pos);
							if (go != null)
							{
								go.transform.localPosition = Vector3.zero;
								var uiRoleAttribute = go.GetComponent<UiRoleAttrPanel>();
								uiRoleAttribute.UiLogic = UiLogic;
								m_arrOtherRoleAttrPanel[i] = uiRoleAttribute;
							}
						}
					}	
				}
				if (m_arrOtherRoleAttrPanel != null)
				{
					// The shared info carries the mech fight property and the two row prefab
					// paths, skill rows first and normal rows second.
					RoleAttrPanelInfo roleAttrPanel = new RoleAttrPanelInfo(UiLogic, CGameMaster.Instance.MoudlePlay, CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.MechPropertyFight,
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_skillpropertyModel.prefab",
						"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/PlayerInfo_propertyModel.prefab");
					for (int i  = 0; i < ltPropGroup.Count; i++)
					{
						if (i < m_arrOtherRoleAttrPanel.Length && m_arrOtherRoleAttrPanel[i] != null)
						{
							// Each panel calls back here whenever its content changes size, so the
							// table and scroll view follow.
							m_arrOtherRoleAttrPanel[i].RolePanelRepositionAction = RepositionProporty;
							m_arrOtherRoleAttrPanel[i].Init(roleAttrPanel, i + 1, ltPropGroup[i]);
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Re-lays the table, then returns the scroll view to its start so it matches the new
		/// content size.
		/// </summary>
		void RepositionProporty()
		{
			if (theProporty_Table != null)
			{
				theProporty_Table.Reposition();	
			}
			if (theProporty_ScrollView != null)
			{
				theProporty_ScrollView.ResetPosition();	
			}
		}

		/// <summary>
		/// Releases and removes every built panel, then sets the array to null so the next
		/// InitTheProporty rebuilds for whichever player is shown.
		/// </summary>
		void ReleaseTheProperty()
		{
			if (m_arrOtherRoleAttrPanel != null)
			{
				for(int i = 0; i < m_arrOtherRoleAttrPanel.Length; ++i)
				{
					if(m_arrOtherRoleAttrPanel[i] != null)
					{
						m_arrOtherRoleAttrPanel[i].Release();
						UiLogic.RemovePanel(m_arrOtherRoleAttrPanel[i].gameObject);
					}
				}
				m_arrOtherRoleAttrPanel = null;
			}
		}
		#endregion

		#region Model

		/// <summary>
		/// Replaces any previous model. Viewing yourself uses your own live avatar; others use
		/// cAvatar from the player info. With neither, m_aSpriteModel stays null and is passed to
		/// Attach3DSpriteModel as null.
		/// </summary>
		void InitTheModle()
		{
			if (theModelPos != null)
			{
				if(m_aSpriteModel != null)
				{
					m_aSpriteModel.Destroy();
					m_aSpriteModel = null;
				}
				if (mlogic.IsSelf)
				{
					m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, CGameMaster.Instance.MoudlePlay.World.Self.ModelComponent.Avatar);
				}
				else if (CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo != null && CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.cAvatar != null)
				{
					m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.Common, CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo.cAvatar);
				}
				if (m_aSpriteModel != null)
				{
					// The finish callback adds the pet effect; the pet panels are already bound
					// because SetTheIntroduce runs before this method in SetTheDesginer.
					m_aSpriteModel.EventOnModelFinish = OnModelFinish;
				}
				BomberUiManager.Instance.Attach3DSpriteModel(base.UiLogic, m_aSpriteModel, theModelPos);

				if (m_uiTouchSpinNew != null)
				{
					m_uiTouchSpinNew.target = theModelPos;
				}
				// Requires the anchor to have at least one child; its first child is hidden once
				// the model is attached.
				CommonDesigner.SetObjectVisable(theModelPos.GetChild(0), false);
			}
		}

		/// <summary>
		/// When the model finishes loading, finds the first pet panel holding a LingZhu battle pet
		/// and adds that pet template's nPetModelHight effect to the character model. It does
		/// nothing if there is no such pet or the source ID is not in the table.
		/// </summary>
		void OnModelFinish()
		{
			if (m_arrPetModelPanel == null)
			{
				return;
			}
			// 设置光效。
			PetInfoData hightEffectPetData = null;
			for (int i = 0; i < m_arrPetModelPanel.Count; ++i)
			{
				if (m_arrPetModelPanel[i] != null 
					&& m_arrPetModelPanel[i].aPetModel != null
					&& m_arrPetModelPanel[i].aPetModel.PetBattleType == E_PetBattleType.EPetBattleType_LingZhu)
				{
					hightEffectPetData = m_arrPetModelPanel[i].aPetModel.PetTempLate;
					break;
				}
			}

			if (hightEffectPetData != null)
			{
				SourceData effectSource = null;
				if (AData<SourceData>.Dict.TryGetValue(hightEffectPetData.nPetModelHight, out effectSource))
				{
					m_aSpriteModel.AddArtEffect(effectSource.SourcePath, 0, Vector3.zero, false);
				}
			}
		}
		#endregion

		/// <summary>
		/// A null label or null text leaves the label unchanged, so its previous value stays.
		/// </summary>
		void SetUIlabel(UILabel m_label,string _msg)
		{
			if (m_label != null)
			{
				if (_msg != null)
				{
					m_label.text = _msg;
				}else
				{
				}
			}else
			{
			}
		}

		/// <summary>
		/// Indexes the source table with sourceID directly and sets the sprite to that record's
		/// path; a null sprite, record or path leaves the sprite unchanged.
		/// </summary>
		private void SetUISprite(UISprite m_sprite,int sourceID)
		{
			if (m_sprite != null)
			{
				if (AData<SourceData>.Dict[sourceID] != null)
				{
					if (AData<SourceData>.Dict[sourceID].SourcePath != null)
					{
						SetIcon(m_sprite,AData<SourceData>.Dict[sourceID].SourcePath);
					}else
					{
					}
				}else
				{
				}
			}else
			{
			}
		}

		/// <summary>
		/// Same as the ID overload, but takes the path directly; a null sprite or path does
		/// nothing.
		/// </summary>
		private void SetUISprite(UISprite m_sprite, string path)
		{
			if (m_sprite != null && path != null)
			{
				SetIcon(m_sprite, path);
			}
		}

		/// <summary>
		/// Applies the texture only when soureID is in the source table.
		/// </summary>
		private void SetUITexture(UITexture m_texture,int soureID)
		{
			SourceData sourceData;
			if(AData<SourceData>.Dict.TryGetValue(soureID, out sourceData))
			{
				SetTexture(m_texture, AData<SourceData>.Dict[soureID]);	
			}	
			else
			{
				
			}						
		}

		/// <summary>
		/// Editor-bound button handlers forward straight to the logic object.
		/// </summary>
		[BomberUiMethodEditor]
	    void OnClickTheAddFriend()
		{
			mlogic.OnClcikAddFriend();
		}
	    [BomberUiMethodEditor]
		void OnClickTheMakeTeam()
		{
			mlogic.OnClickMakeTeam();
		}
	    [BomberUiMethodEditor]
		void OnClickTheChat()
		{
			mlogic.OnClickChat();
		}
	    /// <summary>
	    /// Shows the introduction tab and hides the property tab; SetTheDesginer also calls this to
	    /// end on the introduction view.
	    /// </summary>
	    [BomberUiMethodEditor]
		void OnClickTheIntrouce()
		{
			if (theIntroducePanel != null)
			{
				theIntroducePanel.SetActive(true);
			}
			if(theProprtyPanel != null)
			{
				theProprtyPanel.SetActive(false);
			}
		}
	    [BomberUiMethodEditor]
		void OnClickTheProporty()
		{
			if (theIntroducePanel != null)
			{
				theIntroducePanel.SetActive(false);
			}
			if(theProprtyPanel != null)
			{
				theProprtyPanel.SetActive(true);
			}
			// The layout is recalculated after the tab becomes active, so the table and scroll
			// view match the current content.
			if (theProporty_Table != null)
			{
				theProporty_Table.Reposition();
			}
			if (theProporty_ScrollView != null)
			{
				theProporty_ScrollView.ResetPosition();
			}
		}

		// 战力对比
		void OnClickFightCompare(GameObject go)
		{
			// The logic is assigned in Init, so this guard only matters for a click before Init.
			if(mlogic != null)
			{
				mlogic.OpenFightCompare();
			}
		}

		// 查看他人点击送出的礼物详情
		void OnClickLookObtainGiftDetails(GameObject go)
		{
			if(mlogic != null)
			{
				mlogic.OnClickLookObtainGiftDetails();
			}
		}
		// 送礼
		void OnClickSendGift(GameObject go)
		{
			// Opens the gift-sending view for the viewed player by spriteId and name; it does
			// nothing when no player info is held.
			var otherPlayerBasicInfo = CGameMaster.Instance.MoudlePlay.SocialLogic.OtherPlayerBasicInfo;
			if(otherPlayerBasicInfo != null)
			{
				CGameMaster.Instance.MoudlePlay.GiftLogic.OpenGiftSendItemsLogic(otherPlayerBasicInfo.spriteId, otherPlayerBasicInfo.Name);
			}
		}
	}
}

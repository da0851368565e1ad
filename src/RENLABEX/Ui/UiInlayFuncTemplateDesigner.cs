/*
 * Drives the inlay tab of a function template screen. ShowFinished takes the inlay function info
 * from the logic object and builds the title art, one panel per inlay hole, the property and skill
 * rows, the upgrade progress bar, the consume items and the power label. Init subscribes three
 * refresh handlers, to the template system and to the logic object, and these patch the same panel
 * lists in place rather than rebuilding the whole screen. Init must therefore run before
 * ShowFinished, and Release must remove the same handlers and free every spawned panel and the 3D
 * model.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Engine;
using message;

namespace RENLABEX.Ui
{
	//镶嵌通用页签
	public class UiInlayFuncTemplateDesigner : NGUIDesignerBase
	{
		#region Base
		[Header("基础")]
		[SerializeField]
		[Header("主题名")]
		UILabel m_lbTitle;
		[SerializeField]
		[Header("2D展示挂点")]
		UITexture m_2DTexture;
		[SerializeField]
		[Header("3D模型挂点")]
		Transform m_3DModelRoot;
		[SerializeField]
		[Header("进阶特效挂点")]
		GameObject m_goUpgradeEffectAttachment;

		[Header("镶嵌空位位置")]
		[SerializeField]
		[Header("孔位挂点")]
		List<GameObject> m_ltObjCompAttachement;
		#endregion
		#region Prop
		[Header("属性")]
		[SerializeField]
		[Header("属性标题")]
		UILabel m_PropTitle;
		[SerializeField]
		[Header("属性ScrollView")]
		UIScrollView m_ScrollView;
		[SerializeField]
		[Header("属性Table")]
		UITable m_tbPropAward;
		#endregion

		#region Consume
		[Header("消耗")]
		[SerializeField]
		[Header("进阶按钮相关root点")]
		GameObject m_objUpGradeRoot;
		[SerializeField]
		[Header("消耗物品Table")]
		UITable m_tbConsume;
		[SerializeField]
		[Header("升阶按钮")]
		GameObject m_objUpgradeBtn;
		[SerializeField]
		[Header("升阶进度条")]
		UISlider m_UpGradeSlider;
		[SerializeField]
		[Header("镶嵌时root点")]
		GameObject m_objInlayRoot;
		[SerializeField]
		[Header("镶嵌时文字")]
		UILabel m_labelInlayDesc;
		[SerializeField]
		[Header("已达到最大等级")]
		GameObject m_objMaxLevelObj;
		#endregion

		#region Others
		[Header("其他")]
		[SerializeField]
		[Header("战力")]
		UILabel m_labelGs;
		[SerializeField]
		[Header("帮助按钮")]
		GameObject m_objHelpBtn;
		#endregion

		/// <summary>
		/// Typed view of UiLogic, set in Init; nearly every other method dereferences it, so Init
		/// must run before any of them.
		/// </summary>
		private UiInlayFuncTemplateLogic m_uiLogic = null;
		/// <summary>
		/// Captured at the start of ShowFinished; the title, hole, slider and help code read it,
		/// while the upgrade checks read m_uiLogic.TempInlayFunctionInfo directly.
		/// </summary>
		private CTemplateInlayFunctionInfo m_infoFunction;
		/// <summary>
		/// The 3D topic model currently attached under m_3DModelRoot; ReleaseTilteInfo destroys it
		/// and nulls the field before any replacement is created.
		/// </summary>
		private CSpriteModel m_aModel;
		/// <summary>
		/// Hole panels in dictionary enumeration order, where the panel at index n was spawned
		/// under m_ltObjCompAttachement[n]; created lazily and reused by later ShowCompInfo calls.
		/// </summary>
		private List<UiInlayHoleCompPanel> m_ltInlayHoleCompPanel;
		/// <summary>
		/// Property rows, matched to incoming data by PropId; created lazily by whichever method
		/// adds the first row.
		/// </summary>
		private List<UiFuncTemplatePropertyModelPanel> m_ltPropPanel;
		/// <summary>
		/// Skill title node spawned as a child of the property table; it is detached and reattached
		/// around property updates, which makes it the table's last child again after new rows are
		/// added.
		/// </summary>
		private GameObject m_objSkillRoot;
		private List<UiFuncTemplateSkillModelPanel> m_ltSkillModelPanel;
		private List<UiCommonSmallItemPanel> m_ltInlayConsumeItemPanel;
		#region OverWrite
		public override void Init()
		{
			base.Init();
			// The cast result is used without a null check, so the logic attached to this designer
			// must be a UiInlayFuncTemplateLogic.
			m_uiLogic = UiLogic as UiInlayFuncTemplateLogic;
			//注册事件 
			m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshInlayAction += new Action<bool, int, RENLABEX.Game.CTemplateInlayFunctionInfo>(RefreshHoleInfo);
			m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshInlayUpGradeAction += new Action<bool, TempletInlayInfo>(RefreshInlayUpGrade);

			m_uiLogic.RefreshPropAwardAction += new Action<List<TempPropDetail>>(RefreshInlayPropAward);
			// click btn  升阶按钮
			ToolsForUI.AddClickEvent(m_objUpgradeBtn, OnClickUpgradeBtn);
			ToolsForUI.AddClickEvent(m_objHelpBtn, OnClickHelpBtn);
		}
		public override void ShowFinished()
		{
			// Must be captured before the Show and Init steps below, because they read
			// m_infoFunction.
			m_infoFunction = m_uiLogic.TempInlayFunctionInfo;
			base.ShowFinished();
			ShowTitleInfo();
			ShowCompInfo();
			ShowPropertiesInfo();
			InitUpGradeInfo();
			InitUpGradeSlider();
			ShowFightsInfo();

			//选中未镶嵌的孔位
			if (m_ltInlayHoleCompPanel != null && m_ltInlayHoleCompPanel.Count > 0)
			{
				for (int i = 0; i < m_ltInlayHoleCompPanel.Count; i++)
				{
					if (m_ltInlayHoleCompPanel[i].IsEmpty())
					{
						m_ltInlayHoleCompPanel[i].DefaultSelect();
						break;
					}
				}
			}
		}
		#endregion

		#region Base
		/// <summary>
		/// The summed level of all components picks the topic name and art. A non-empty 2D path
		/// wins over the 3D model. With neither path, and only at level 0, the level 1 model is
		/// previewed instead; at a higher level with neither path, the previous model stays as it
		/// is.
		/// </summary>
		void ShowTitleInfo()
		{
			//层级
			int titleLevel = m_infoFunction.GetAllComponentTotalLv();
			//文字
			string title = m_infoFunction.FunctionData.GetTopicName(titleLevel);
			//texture
			string texturePath = m_infoFunction.FunctionData.GetTopic2DPath(titleLevel);
			//model
			string modelPath = m_infoFunction.FunctionData.GetTopic3DPath(titleLevel);

			if (m_lbTitle != null)
			{
				m_lbTitle.text = title;
			}

			//如果texture路径不空
			if (!string.IsNullOrEmpty(texturePath))
			{
				// Destroys any earlier 3D model so the texture is shown alone.
				ReleaseTilteInfo();
				if (m_2DTexture != null)
				{
					SetTexture(m_2DTexture, texturePath);
				}
			}
			//如果texture路径为空model路径不为空
			else if (!string.IsNullOrEmpty(modelPath))
			{
				if (m_3DModelRoot != null)
				{
					// The old model is released only when a root exists to hold the new one.
					ReleaseTilteInfo();
					m_aModel = new CSpriteModel();
					m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistType_Persist;
					m_aModel.Create("Inlay3DModel", modelPath);
					BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aModel, m_3DModelRoot);				}
			}
			else if (string.IsNullOrEmpty(modelPath) && titleLevel == 0)
			{
				if (m_3DModelRoot != null)
				{
					ReleaseTilteInfo();
					//取下一阶3d模型展示
					modelPath = m_infoFunction.FunctionData.GetTopic3DPath(titleLevel + 1);
					if (!string.IsNullOrEmpty(modelPath))
					{
						m_aModel = new CSpriteModel();
						m_aModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.PersistType_Persist;
						m_aModel.Create("StrengthTitle3DModel", modelPath);
						BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aModel, m_3DModelRoot);
					}
				}
			}
		}
		#endregion

		#region model
		/// <summary>
		/// Binds hole data to panels by position: the n-th dictionary entry goes to the n-th
		/// existing panel, and a new panel is spawned under attachment n only when the entries
		/// outnumber the panels. The attachment list needs an entry for every index that spawns a
		/// panel.
		/// </summary>
		void ShowCompInfo()
		{
			if (m_ltObjCompAttachement == null || m_ltObjCompAttachement.Count <= 0)
			{
				LiteCommon.BLog.E("strengthFuncTemplate ui comp attachment is null!");
				return;
			}
			//先清除数据
			if (m_ltInlayHoleCompPanel != null)
			{
				for (int i = 0; i < m_ltInlayHoleCompPanel.Count; i++)
				{
					m_ltInlayHoleCompPanel[i].Reset();
				}
			}
			// Hole data comes from the logic object's snapshot held in m_infoFunction, not from
			// the event arguments.
			GameObject objHoleComp = null;
			UiInlayHoleCompPanel compPanel = null;
			Dictionary<int, CTempletInlayHoleInfo> dict = m_infoFunction.TempInlayComp.TempletInlayHole;
			if (dict == null)
			{
				LiteCommon.BLog.E("FUCK  _dictHoleInfo is Null");
				return;
			}
			int count = 0;
			Dictionary<int, CTempletInlayHoleInfo>.Enumerator dictor = dict.GetEnumerator();
			while (dictor.MoveNext())
			{
				if (m_ltInlayHoleCompPanel != null && m_ltInlayHoleCompPanel.Count > count)
				{
					m_ltInlayHoleCompPanel[count].Reset();
					m_ltInlayHoleCompPanel[count].Setup(dictor.Current.Value);
				}
				else
				{
					objHoleComp = UiLogic.AddPanelWithPath(m_uiLogic.strHolePath, m_ltObjCompAttachement[count].transform);
					if (objHoleComp == null)
					{
						// continue skips count++, so after a failed spawn the next hole tries the
						// same attachment slot and list index.
						continue;
					}
					compPanel = objHoleComp.GetComponent<UiInlayHoleCompPanel>();
					if (compPanel == null)
					{
						UiLogic.RemovePanel(objHoleComp);
						continue;
					}
					compPanel.UiLogic = UiLogic;
					compPanel.Init();
					compPanel.Setup(dictor.Current.Value);
					//绑定单击事件
					compPanel.OnClickCallback = OnClickHoleCallback;
					// Zero position and unit scale make the panel sit exactly on its attachment
					// point.
					compPanel.transform.localPosition = Vector3.zero;
					compPanel.transform.localScale = Vector3.one;
					if (m_ltInlayHoleCompPanel == null)
					{
						m_ltInlayHoleCompPanel = new List<UiInlayHoleCompPanel>();
					}
					m_ltInlayHoleCompPanel.Add(compPanel);
				}
				count++;
			}
		}
		/// <summary>
		/// Opens the selection window only when the panel asks for it, but always requests a
		/// property preview for the hole and shows its description. The selection flag is then set
		/// on every panel whose HoleId matches and cleared on all the others, including panels with
		/// no hole data.
		/// </summary>
		void OnClickHoleCallback(CTempletInlayHoleInfo holeInfo, bool openSelectWnd)
		{
			if (openSelectWnd)
			{
				m_uiLogic.OpenSelectPanel(holeInfo.HoleId);
			}

			m_uiLogic.GenPropAwardPreview(holeInfo.HoleId);

			if (m_labelInlayDesc != null)
			{
				m_labelInlayDesc.text = CTools.GetTextByStrID(holeInfo.InlayHoleData.nDesc);
			}
			if (m_ltInlayHoleCompPanel != null)
			{
				for (int i = 0; i < m_ltInlayHoleCompPanel.Count; ++i)
				{
					if (m_ltInlayHoleCompPanel[i].HoleInfo != null && m_ltInlayHoleCompPanel[i].HoleInfo.HoleId == holeInfo.HoleId)
					{
						m_ltInlayHoleCompPanel[i].BeSelected = true;
					}
					else
					{
						m_ltInlayHoleCompPanel[i].BeSelected = false;
					}
				}
			}
		}
		/// <summary>
		/// Forwards preview data from the logic object's RefreshPropAwardAction to the merge in
		/// RefreshPorpChange.
		/// </summary>
		void RefreshInlayPropAward(List<TempPropDetail> obj)
		{
			RefreshPorpChange(obj);
		}
		#endregion

		#region 镶嵌属性展示
		/// <summary>
		/// 添加单条属性效果表项
		/// </summary>
		private void AddSinglePropertiesInfo(TempPropDetail _PropDetail, bool bShowEffect = false)
		{
			// Spawns one row under the property table; if the spawn fails or the prefab lacks the
			// row component, nothing is added to m_ltPropPanel.
			GameObject goProp = null;
			UiFuncTemplatePropertyModelPanel propPanel = null;
			goProp = UiLogic.AddPanelWithPath(m_uiLogic.strPropAwardPath, m_tbPropAward.transform);
			if (goProp == null)
			{
				return;
			}
			propPanel = goProp.GetComponent<UiFuncTemplatePropertyModelPanel>();
			if (propPanel == null)
			{
				UiLogic.RemovePanel(goProp);
				return;
			}
			propPanel.SetUp(_PropDetail);
			propPanel.transform.localPosition = Vector3.zero;
			propPanel.transform.localScale = Vector3.one;

			// The highlight effect is requested only by the upgrade refresh, for rows that first
			// appear after an upgrade.
			if (bShowEffect)
			{
				propPanel.ShowEffect(true);
			}
			if (m_ltPropPanel == null)
			{
				m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
			}
			m_ltPropPanel.Add(propPanel);
		}
		/// <summary>
		/// 镶嵌属性奖励
		/// </summary>
		private void ShowPropertiesInfo()
		{
			// Without a table nothing is built, and later refreshes then find an empty row list.
			if (m_tbPropAward == null)
			{
				return;
			}
			//根据镶嵌属性数据
			List<TempPropDetail> lstPropDetail = m_uiLogic.GetAlreadyHadPropDetailsList(-1);
			// Property rows are added before the skill title node, so the skill block comes after
			// them in the table.
			for (int i = 0; i < lstPropDetail.Count; i++)
			{
				AddSinglePropertiesInfo(lstPropDetail[i]);
			}
			m_objSkillRoot = UiLogic.AddPanelWithPath(m_uiLogic.strSkillTitlePath, m_tbPropAward.transform);
			if (m_objSkillRoot == null)
			{
				UiLogic.RemovePanel(m_objSkillRoot);
			}
			else
			{
				m_objSkillRoot.transform.localPosition = Vector3.zero;
				m_objSkillRoot.transform.localScale = Vector3.one;
				UITable objTableSkill = m_objSkillRoot.transform.Find("Table").GetComponent<UITable>();
				if (objTableSkill != null)
				{
					// One skill icon per dictionary entry; the value is inverted into the lock
					// argument, so false means the icon is shown locked.
					Dictionary<int, bool> dic = m_uiLogic.GetSkillAwardState();
					if (dic != null)
					{
						var ie = dic.GetEnumerator();
						while (ie.MoveNext())
						{
							GameObject objSkillIcon = m_uiLogic.AddPanelWithPath(m_uiLogic.strSkillIconPath, objTableSkill.transform);
							if (objSkillIcon == null)
							{
								continue;
							}
							UiFuncTemplateSkillModelPanel skillModelPanel = objSkillIcon.GetComponent<UiFuncTemplateSkillModelPanel>();
							if (skillModelPanel == null)
							{
								UiLogic.RemovePanel(objSkillIcon);
								continue;
							}
							else
							{
								skillModelPanel.UiLogic = this.UiLogic;
								skillModelPanel.Init();
								skillModelPanel.SetUp(ie.Current.Key, !ie.Current.Value);
								skillModelPanel.transform.localPosition = Vector3.zero;
								skillModelPanel.transform.localScale = Vector3.one;
								if (m_ltSkillModelPanel == null)
								{
									m_ltSkillModelPanel = new List<UiFuncTemplateSkillModelPanel>();
								}
								m_ltSkillModelPanel.Add(skillModelPanel);
							}
						}
						// The skill block is hidden when no skill panel exists, for example when
						// the dictionary is empty or every spawn failed.
						if (m_ltSkillModelPanel != null && m_ltSkillModelPanel.Count > 0)
						{
							CommonDesigner.SetObjectVisable(m_objSkillRoot, true);
						}
						else
						{
							CommonDesigner.SetObjectVisable(m_objSkillRoot, false);
						}
					}
					// The inner table is laid out before the outer one so the outer table sees the
					// skill block's final size.
					objTableSkill.Reposition();
				}
			}
			m_tbPropAward.Reposition();
			if (m_ScrollView != null)
			{
				// The scroll view is reset after the table layout so it scrolls over the new
				// content bounds.
				m_ScrollView.ResetPosition();
			}
		}
		/// <summary>
		/// Merges a preview list into the rows. Every AddVal is zeroed, then each incoming detail
		/// updates the rows with the same PropId through SetUp or gets a new row. Afterwards, rows
		/// whose CurVal and AddVal are both at or below zero are destroyed. Example: a row with
		/// CurVal 50 that is absent from the list keeps AddVal 0 and stays, while one with CurVal 0
		/// is removed.
		/// </summary>
		public void RefreshPorpChange(List<TempPropDetail> propDetailList)
		{
			if (m_tbPropAward == null)
			{
				return;
			}
			//将技能残留状态清除
			if (m_objSkillRoot != null)
			{
				// Detaching the skill node keeps it out of the row updates, and reattaching it
				// later puts it back after any rows added here.
				m_objSkillRoot.transform.parent = null;
			}

			if (m_ltPropPanel == null)
			{
				m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
			}
			//先将之前存储的清除掉  addVal置为0
			for (int oi = 0; oi < m_ltPropPanel.Count; oi++)
			{
				m_ltPropPanel[oi].AddVal = 0;
			}
			//更新和添加新加属性
			for (int i = 0; i < propDetailList.Count; i++)
			{
				bool bExsited = false;
				// There is no break, so every row carrying that PropId is updated, not just the
				// first one.
				for (int j = 0; j < m_ltPropPanel.Count; j++)
				{
					if (propDetailList[i].PropId == m_ltPropPanel[j].PropId)
					{
						bExsited = true;
						m_ltPropPanel[j].SetUp(propDetailList[i]);
					}
				}
				if (!bExsited)
				{
					AddPropModel(propDetailList[i]);
				}
			}
			//如果属性已经不存在，删除 
			if (m_ltPropPanel != null)
			{
				// Rows are collected first and removed afterwards, so m_ltPropPanel is not changed
				// while it is being scanned.
				List<UiFuncTemplatePropertyModelPanel> ltRemovePanel = null;
				for (int k = 0; k < m_ltPropPanel.Count; k++)
				{
					if (m_ltPropPanel[k] != null &&
						m_ltPropPanel[k].CurVal <= 0 &&
						m_ltPropPanel[k].AddVal <= 0)
					{
						if (ltRemovePanel == null)
						{
							ltRemovePanel = new List<UiFuncTemplatePropertyModelPanel>();
						}
						ltRemovePanel.Add(m_ltPropPanel[k]);
					}
				}

				if (ltRemovePanel != null)
				{
					for (int i = 0; i < ltRemovePanel.Count; i++)
					{
						m_ltPropPanel.Remove(ltRemovePanel[i]);
					}
					// The removed rows were already taken out of m_ltPropPanel, so only the
					// temporary list is handed over to be freed.
					ToolsForUI.ClearPanelList(ref ltRemovePanel, UiLogic);
				}
			}


			//将技能残留状态重新接回父节点
			if (m_objSkillRoot != null)
			{
				// Reattaching keeps world values by default, so local scale and position are reset
				// to match the other table children.
				m_objSkillRoot.transform.parent = m_tbPropAward.transform;
				m_objSkillRoot.transform.localScale = Vector3.one;
				m_objSkillRoot.transform.localPosition = Vector3.zero;
			}

			//刷新table
			m_tbPropAward.Reposition();
			if (m_ScrollView != null)
			{
				m_ScrollView.ResetPosition();
			}
		}
		/// <summary>
		/// Same as AddSinglePropertiesInfo without the effect option; used for rows that first
		/// appear in a preview.
		/// </summary>
		private void AddPropModel(TempPropDetail propInfo)
		{
			GameObject goProp = null;
			UiFuncTemplatePropertyModelPanel propPanel = null;
			goProp = UiLogic.AddPanelWithPath(m_uiLogic.strPropAwardPath, m_tbPropAward.transform);
			if (goProp == null)
			{
				return;
			}
			propPanel = goProp.GetComponent<UiFuncTemplatePropertyModelPanel>();
			if (propPanel == null)
			{
				UiLogic.RemovePanel(goProp);
				return;
			}
			propPanel.SetUp(propInfo);
			propPanel.transform.localPosition = Vector3.zero;
			propPanel.transform.localScale = Vector3.one;

			if (m_ltPropPanel == null)
			{
				m_ltPropPanel = new List<UiFuncTemplatePropertyModelPanel>();
			}
			m_ltPropPanel.Add(propPanel);
		}
		#endregion

		#region 刷新
		/// <summary>
		/// Only the panel whose HoleId matches is refreshed, and only when the new data has a
		/// non-empty entry for that hole. The power label, property rows, slider and consume items
		/// are rebuilt whatever the result flag says. The consume items are released before
		/// InitUpGradeInfo because that method appends to the list without clearing it.
		/// </summary>
		void RefreshHoleInfo(bool result, int holeId, CTemplateInlayFunctionInfo cTemplateInlayFunctionInfo)
		{
			if (cTemplateInlayFunctionInfo == null)
			{
				LiteCommon.BLog.E("TemplateInlayFunctionInfo is Null");
				return;
			}

			Dictionary<int, CTempletInlayHoleInfo> dict = cTemplateInlayFunctionInfo.TempInlayComp.TempletInlayHole;
			// Assumes ShowCompInfo has already created the hole panels.
			for (int i = 0; i < m_ltInlayHoleCompPanel.Count; i++)
			{
				if (m_ltInlayHoleCompPanel[i].HoleInfo.HoleId == holeId)
				{
					if (dict.ContainsKey(holeId) && !dict[holeId].IsEmpty())
					{
						m_ltInlayHoleCompPanel[i].RefreshHoleInfo(dict[holeId]);
					}
					break;
				}
			}

			ShowFightsInfo();
			RefreshPropertiesInfoByUpgrade(null);
			InitUpGradeSlider();
			ReleaseUpGradeConsume();
			InitUpGradeInfo();
		}

		//刷新升阶
		void RefreshInlayUpGrade(bool result, TempletInlayInfo info)
		{
			// The slider is refreshed even when the upgrade fails, so a failed attempt still
			// updates its progress.
			InitUpGradeSlider();
			if (!result)
			{
				return;
			}
			ShowTitleInfo();
			ShowFightsInfo();
			// ShowCompInfo rebinds every panel from the snapshot, so hole states after an upgrade
			// come from the logic object.
			ShowCompInfo();
			RefreshPropertiesInfoByUpgrade(info, true);
			ReleaseUpGradeConsume();
			InitUpGradeInfo();
			if (m_goUpgradeEffectAttachment != null)
			{
				// 每次将特效挂点 隐藏 显示 激活特效
				m_goUpgradeEffectAttachment.SetActive(false);
				m_goUpgradeEffectAttachment.SetActive(true);
			}
		}

		/// <summary>
		/// Compares each owned property with its row. A higher value raises the effect, zeroes
		/// AddVal and stores the new CurVal; a ChangeValue that differs from AddVal overwrites both
		/// values. Example: CurVal 100 and AddVal 0 with new values 120 and 0 gives the effect and
		/// CurVal 120, and the second test then changes nothing. Rows missing from the list are not
		/// removed here.
		/// </summary>
		void RefreshPropertiesInfoByUpgrade(TempletInlayInfo _inlayFuncInfo, bool bRefreshSkill = false)
		{
			//将技能残留状态清除
			if (m_objSkillRoot != null)
			{
				m_objSkillRoot.transform.parent = null;
			}
			List<TempPropDetail> lstPropDetail = m_uiLogic.GetAlreadyHadPropDetailsList(-1);
			for (int i = 0; i < lstPropDetail.Count; i++)
			{
				bool bExsited = false;
				if (m_ltPropPanel != null)
				{
					//根据逻辑层升阶属性push 属性列表
					for (int j = 0; j < m_ltPropPanel.Count; j++)
					{
						if (m_ltPropPanel[j].PropId == lstPropDetail[i].PropId)
						{
							bExsited = true;
							if (lstPropDetail[i].PropValue > m_ltPropPanel[j].CurVal)
							{
								m_ltPropPanel[j].ShowEffect(true);
								m_ltPropPanel[j].AddVal = 0;
								m_ltPropPanel[j].CurVal = (int)lstPropDetail[i].PropValue;
							}

							if (((int)lstPropDetail[i].ChangeValue != m_ltPropPanel[j].AddVal))
							{
								//如果加成属性发生变化   当前属性和加成属性刷新
								m_ltPropPanel[j].AddVal = (int)lstPropDetail[i].ChangeValue;
								m_ltPropPanel[j].CurVal = (int)lstPropDetail[i].PropValue;

							}
							// Unlike RefreshPorpChange, only the first row with a matching PropId
							// is updated.
							break;
						}
					}
				}
				if (!bExsited)
				{
					AddSinglePropertiesInfo(lstPropDetail[i], true);
				}
			}

			//将技能残留状态重新接回父节点
			if (m_objSkillRoot != null && m_tbPropAward!=null)
			{
				m_objSkillRoot.transform.parent = m_tbPropAward.transform;
			}

			if (m_tbPropAward != null)
			{
				//刷新table
				m_tbPropAward.Reposition();
			}

			// Skill locks are updated only on request; no skill panels are created or removed
			// here.
			if (!bRefreshSkill)
			{
				return;
			}

			if (m_ltSkillModelPanel == null)
			{
				return;
			}
			else
			{
				Dictionary<int, bool> dic = m_uiLogic.GetSkillAwardState();
				var ie = dic.GetEnumerator();
				while (ie.MoveNext())
				{
					int skillId = ie.Current.Key;
					bool bLock = !ie.Current.Value;
					for (int i = 0; i < m_ltSkillModelPanel.Count; i++)
					{
						// Matches by SkillId, so skills in the dictionary that have no panel are
						// ignored.
						if (m_ltSkillModelPanel[i].SkillId == skillId)
						{
							m_ltSkillModelPanel[i].BLock = bLock;
						}
					}
				}
			}
		}
		#endregion

		#region fight
		void ShowFightsInfo()
		{
			if (m_labelGs != null)
			{
				// The cast truncates toward zero and "D" prints a plain integer, so 1234.9 shows
				// as "1234".
				m_labelGs.text = ((int)m_uiLogic.GetGsValue()).ToString("D");
			}
		}
		#endregion

		#region upgrade
		void InitUpGradeSlider()
		{
			// The upgrade check reads the logic object's current info, while the progress values
			// come from the m_infoFunction snapshot.
			CTemplateInlayComponent comp = m_uiLogic.TempInlayFunctionInfo.TempInlayComp;
			if (comp.IsCanUpGrade())
			{
				//进度条
				if (m_UpGradeSlider != null)
				{
					// Multiplying by 1.0f forces float division, so 3 failures out of 10 gives 0.3
					// rather than integer 0.
					m_UpGradeSlider.value = m_infoFunction.TempInlayComp.FailNum * 1.0f / m_infoFunction.TempInlayComp.TempData.MaxFailNum;
				}
				if (m_PropTitle != null)
				{
					m_PropTitle.text = CTools.GetTextByStrID(90171930);
				}
			}
			else if (m_PropTitle != null)
			{
				m_PropTitle.text = CTools.GetTextByStrID(90171929);
			}
		}
		/// <summary>
		/// Hides all three roots, then shows exactly one of them: the max-level object when Grade
		/// is 1, the upgrade root with one consume panel per ltConsume entry when an upgrade is
		/// possible, or else the inlay root with an emptied description.
		/// </summary>
		void InitUpGradeInfo()
		{
			global::CTools.SetActive(m_objUpGradeRoot, false);
			global::CTools.SetActive(m_objInlayRoot, false);
			global::CTools.SetActive(m_objMaxLevelObj, false);
			CTemplateInlayComponent comp = m_uiLogic.TempInlayFunctionInfo.TempInlayComp;
			if (comp.Grade == 1)
			{
				global::CTools.SetActive(m_objMaxLevelObj, true);
				return;
			}

			if (comp.IsCanUpGrade())
			{
				global::CTools.SetActive(m_objUpGradeRoot, true);
				global::CTools.SetActive(m_objUpgradeBtn, true);
				if (m_tbConsume != null)
				{
					// Panels are appended to m_ltInlayConsumeItemPanel, so callers clear that list
					// first to avoid duplicate items.
					for (int i = 0; i < comp.TempData.ltConsume.Count; i++)
					{
						GameObject objConsume = null;
						UiCommonSmallItemPanel objItemModel = null;
						objConsume = UiLogic.AddPanelWithPath(m_uiLogic.strItemConsumePath, m_tbConsume.transform);
						if (objConsume == null)
						{
							continue;
						}
						objItemModel = objConsume.GetComponent<UiCommonSmallItemPanel>();
						if (objItemModel == null)
						{
							UiLogic.RemovePanel(objConsume);
							continue;
						}
						ItemBaseData itemData = null;
						// TryGetValue leaves itemData null on a miss; the panel is still kept and
						// positioned, but without item data.
						AData<ItemBaseData>.Dict.TryGetValue(comp.TempData.ltConsume[i].nID, out itemData);
						if (itemData != null)
						{
							objItemModel.UiLogic = this.UiLogic;
							objItemModel.Init();
							objItemModel.AddClickEvent(m_uiLogic.m_iMoudlePlay, UiLogic);
							objItemModel.SetItemData(itemData, comp.TempData.ltConsume[i].nValue, true);
						}
						else
						{
							LiteCommon.BLog.E("物品表不包含id ：" + comp.TempData.ltConsume[i].nID);
						}
						objItemModel.transform.localPosition = Vector3.zero;
						objItemModel.transform.localScale = Vector3.one;
						if (m_ltInlayConsumeItemPanel == null)
						{
							m_ltInlayConsumeItemPanel = new List<UiCommonSmallItemPanel>();
						}
						m_ltInlayConsumeItemPanel.Add(objItemModel);
					}
					m_tbConsume.Reposition();
				}

			}
			else
			{
				global::CTools.SetActive(m_objInlayRoot, true);
				if (m_labelInlayDesc != null)
				{
					m_labelInlayDesc.text = string.Empty;
				}
			}
		}
		void OnClickUpgradeBtn(GameObject go)
		{
			// Only sends the request; the screen is updated by the refresh handlers registered in
			// Init.
			m_uiLogic.RequestCTempletInlayUpGradeMsg();
		}
		void OnClickHelpBtn(GameObject go)
		{
			// The help content is chosen by the helpId of the function data captured in
			// ShowFinished.
			m_uiLogic.m_iMoudlePlay.UICommonExplainLogic.Open(m_infoFunction.FunctionData.helpId);
		}
		#endregion

		#region Release
		/// <summary>
		/// Frees the spawned consume panels; it must run before each rebuild in InitUpGradeInfo.
		/// </summary>
		public void ReleaseUpGradeConsume()
		{
			ToolsForUI.ClearPanelList(ref m_ltInlayConsumeItemPanel, UiLogic);
		}
		void ReleaseCompInfo()
		{
			if (UiLogic != null)
			{
				ToolsForUI.ClearPanelList(ref m_ltInlayHoleCompPanel, UiLogic);
			}
		}
		/// <summary>
		/// Frees the skill panels, the property rows and the skill title node; it returns early
		/// when UiLogic is null.
		/// </summary>
		void RemovePropInfo()
		{
			if (UiLogic == null)
			{
				return;
			}
			ToolsForUI.ClearPanelList(ref m_ltSkillModelPanel, UiLogic);
			ToolsForUI.ClearPanelList(ref m_ltPropPanel, UiLogic);
			UiLogic.RemovePanel(m_objSkillRoot);
		}
		void ReleaseTilteInfo()
		{
			if (m_aModel != null)
			{
				m_aModel.Destroy();
				m_aModel = null;
			}


		}

		/// <summary>
		/// Unsubscribes first so no refresh handler touches panels while they are being freed. It
		/// then releases the model, hole panels, property and skill panels and consume items, and
		/// hides the effect anchor before base.Release.
		/// </summary>
		public override void Release()
		{
			//去掉事件
			m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshInlayAction -= new Action<bool, int, RENLABEX.Game.CTemplateInlayFunctionInfo>(RefreshHoleInfo);
			m_uiLogic.m_iMoudlePlay.LogicTemplateSys.RefreshInlayUpGradeAction -= new Action<bool, TempletInlayInfo>(RefreshInlayUpGrade);
			m_uiLogic.RefreshPropAwardAction -= new Action<List<TempPropDetail>>(RefreshInlayPropAward);

			ReleaseTilteInfo();
			ReleaseCompInfo();
			RemovePropInfo();
			ReleaseUpGradeConsume();
			if (m_goUpgradeEffectAttachment != null)
			{
				m_goUpgradeEffectAttachment.SetActive(false);
			}
			base.Release();
		}
		#endregion
	}
}

/*
 * Hosts the profession tabs inside one frame window. OpenProfession filters the fixed BUTTON_IDS
 * down to enabled menu entries and stores matching arrays of menu ids and menu data. Open needs
 * those arrays, picks the initial tab through RecheckCurSelected from Paras, and requests the
 * button bar, background, currency prefabs and a background texture. ChangeFrame switches between
 * one shared list logic and one shared detail logic, rebuilds the shown currencies and raises
 * EventChangeFrameUpdate. Close resets the selection, the paths, the child parameters and both
 * child logics, but it keeps the filtered arrays.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;

/// <summary>
/// 职业系统界面逻辑
/// </summary>
namespace RENLABEX.Ui
{
	
	public class UiProfessionFrameLogic : BomberUiLogicBase
	{
		public const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/ui_SecondJob_CommonBigBGWindow.prefab";
		
		/// <summary>
		/// 按钮栏
		/// </summary>
		public const string const_strBtnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SecondJob_MajorMainWindow/SecondJobCommonBigBGWindow_ToggleModel.prefab";

		/// <summary>
		/// 货币栏
		/// </summary>
		public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";

		public System.Action OnFrameArrayChanged;

		/// <summary>
		/// m_arrFrames and m_arrDatas always have the same length, and index i of each describes
		/// tab i; GetCanOpenSceneLogic fills them.
		/// </summary>
		private int[] m_arrFrames;
		private RENLABEX.Data.MeunButtonData[] m_arrDatas;

		/// <summary>
		/// Currencies shown for the current tab, rebuilt on each ChangeFrame and cleared on Close.
		/// </summary>
		private List<E_CoinType> m_UiShowCurrency = new List<E_CoinType> ();

		private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;

		/// <summary>
		/// Menu id of the tab last switched to by ChangeFrame.
		/// </summary>
		private int CurShowingFrame;

		/// <summary>
		/// Close sets both paths to null and Open restores the defaults, so they always hold the
		/// default prefabs when resources are requested.
		/// </summary>
		private string m_strBtnPanel = const_strBtnPanel;
		private string m_strUiBg = strPathUi;
		/// <summary>
		/// 给子UI集成的参数
		/// </summary>
		List<System.Object> m_ltParas = new List<System.Object>();

		/// <summary>
		/// 这个是切换界面触发的委托
		/// </summary>
		public DelegateChangeFrameUpdate EventChangeFrameUpdate;
		public delegate void DelegateChangeFrameUpdate();

		public RENLABEX.Game.CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		/// <summary>
		/// 当前选中索引，因为默认进入需要选中第一个，所以需要这个变量
		/// </summary>
		private int m_nLastSelectIdx = -1;
		public int LastFramIdx
		{
			get
			{
				return m_nLastSelectIdx;
			}
		}

		/// <summary>
		/// 子ui会会获取到这个
		/// </summary>
		public int[] ArrFrams
		{
			get {
				return m_arrFrames;
			}
		}

		/// <summary>
		/// 获取数据配置
		/// </summary>
		/// <value>The arr datas.</value>
		private MeunButtonData[] ArrDatas
		{
			get
			{
				return m_arrDatas;
			}
		}

		/// <summary>
		/// 界面查询显示货币
		/// </summary>
		public List<E_CoinType> ShowCurrency {
			get {
				return m_UiShowCurrency;
			}
		}


		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="_iMoudlePlay">_i module play.</param>
		public UiProfessionFrameLogic(RENLABEX.Game.CMoudlePlay _iMoudlePlay)
		{
			m_iMoudlePlay = _iMoudlePlay;
		}
		#region 子界面集合
		/// <summary>
		/// 背景遮罩
		/// </summary>
		/// <value>The texture.</value>
		public string BgTexture
		{
			get;
			private set;
		}


		/// <summary>
		/// Close discards this instance, so a later read creates a new one. SetParentLogic is only
		/// called in InitLogic, on whichever instance exists at that moment.
		/// </summary>
		public UiProfessionListLogic uiProfessionListLogic
		{
			get
			{
				if (m_uiProfessionListLogic == null)
				{
					m_uiProfessionListLogic = new UiProfessionListLogic(MoudlePlay);
				}
				return m_uiProfessionListLogic;
			}
		}

		public UiProfessionDetailLogic uiProfessionDetailLogic
		{
			get
			{
				if (m_uiProfessionDetailLogic == null)
				{
					m_uiProfessionDetailLogic = new UiProfessionDetailLogic(MoudlePlay);
				}
				return m_uiProfessionDetailLogic;
			}
		}

		private UiProfessionListLogic m_uiProfessionListLogic;
		private UiProfessionDetailLogic m_uiProfessionDetailLogic;

		#endregion

		/// <summary>
		/// Returns silently until OpenProfession has built the tab arrays. A showing window is
		/// closed first, which nulls the two paths and resets the selected index; the next lines
		/// restore the paths, and RecheckCurSelected picks a tab again.
		/// </summary>
		public override void Open()
		{
			if (m_arrFrames == null)
				return;

			if(IsShowing)
				Close();

			m_strBtnPanel = m_strBtnPanel == null ? const_strBtnPanel : m_strBtnPanel;
			m_strUiBg = m_strUiBg == null ? strPathUi : m_strUiBg;
			RecheckCurSelected();
			AddNeedResources(m_strBtnPanel, BomberUiLogicBase.TUiResourceType.EPanel);
			AddNeedResources(m_strUiBg, BomberUiLogicBase.TUiResourceType.EUi);
			AddNeedResources(const_strCurrencyPanel, BomberUiLogicBase.TUiResourceType.EPanel);

			// 添加背景遮罩
			int srcId = 91202267;
			SourceData data = null;
			// BgTexture is never cleared, so a failed lookup keeps the path from an earlier open.
			if (SourceData.Dict.TryGetValue(srcId, out data))
			{
				this.BgTexture = data.SourcePath;
			}
			if (null != BgTexture)
			{
				AddNeedResources(BgTexture, BomberUiLogicBase.TUiResourceType.ETexture);
			}
			base.Open();
		}
		
		/// <summary>
		/// Only runs while nothing is selected, and it needs Paras[0], plus Paras[1] for a detail
		/// request. Example: Paras {UI_ProfessionDetail, 3} with tabs [list, detail nPara1=2,
		/// detail nPara1=3] selects index 2. A list request with no list tab leaves the index at
		/// -1.
		/// </summary>
		private void RecheckCurSelected()              //如果外部已指定显示的界面，就预先指定高亮索引
		{
			if(m_nLastSelectIdx == -1)
			{
				if((E_UIForType)Paras[0] == E_UIForType.UI_ProfessionList)
				{
					for(int i=0;i<m_arrDatas.Length;i++)
					{
						if(m_arrDatas[i].go_serial.eToUiType == E_UIForType.UI_ProfessionList)
						{
							m_nLastSelectIdx = i;
							break;
						}
					}
				}
				else
				{
					int tempId = (int)Paras[1];
					for(int i=0;i<m_arrDatas.Length;i++)
					{
						if(m_arrDatas[i].go_serial.eToUiType==E_UIForType.UI_ProfessionDetail)
						{
							 //用职业id作为子界面打开参数
							 if(m_arrDatas[i].go_serial.nPara1 == tempId)
							 {
								m_nLastSelectIdx = i;
								break;
							 }
						}
					}
					// If no detail tab matches the profession id, the first tab is selected.
					if(m_nLastSelectIdx == -1)
					{
						m_nLastSelectIdx = 0;
					}
				}
			}
		}

		public override void InitLogic()
		{
			base.InitLogic();
			uiProfessionListLogic.SetParentLogic(this);
		}

		/// <summary>
		/// m_arrFrames and m_arrDatas survive Close; OpenProfession rebuilds them on the next
		/// entry.
		/// </summary>
		public override void Close()
		{
			m_UiShowCurrency.Clear();
			m_strBtnPanel = null;
			m_strUiBg = null;

			_ = Paras;
			m_ltParas.Clear();
			m_nLastSelectIdx = -1;

			if(m_uiProfessionListLogic!=null)
			{
				m_uiProfessionListLogic.Close();
				m_uiProfessionListLogic = null;
			}
			if (m_uiProfessionDetailLogic != null)
			{
				m_uiProfessionDetailLogic.Close();
				m_uiProfessionDetailLogic = null;
			}

			base.Close();
		}

		/// <summary>
		/// Menu ids checked in this order; the order of the entries that pass becomes the tab
		/// order.
		/// </summary>
		private static int[] BUTTON_IDS = new int[]{
			79000125,
			79000126,
			79000127,
			79000128,
			79000129,
			79000130,
			79000131,
			79000124,
		};


		/// <summary>
		/// 界面开启的逻辑
		/// <para>从主界面开启职业系统界面</para>
		/// </summary>
		public void OpenProfession()
		{
			// The returned array is ignored; the call matters because it fills m_arrFrames and
			// m_arrDatas, which Open requires.
			GetCanOpenSceneLogic(BUTTON_IDS);
			Open();
		}

		private void CheckReOpen(System.Object[] arrLastPara)
		{
			//该面开启的界面亲求关闭时，要继续开启之前被隐藏的界面.也支持当前界面打开下级界面。直接用MoudleplayUiLogic类来执行
			if (arrLastPara != null && arrLastPara.Length >= 2 && arrLastPara[0] is bool && (bool)arrLastPara[0])
			{
				E_UIForType eUi = (E_UIForType)arrLastPara[1];
				int nPara1 = 0;
				int nPara2 = 0;
				if (arrLastPara.Length >= 3)
				{
					nPara1 = (int)arrLastPara[2];
				}
				if (arrLastPara.Length >= 4)
				{
					nPara2 = (int)arrLastPara[3];
				}
				m_iMoudlePlay.OpenUiForType(eUi, nPara1, nPara2);
			}
		}


		/// <summary>
		/// 界面切换的最小逻辑
		/// </summary>
		/// <returns><c>true</c>, if frame was changed, <c>false</c> otherwise.</returns>
		/// <param name="nSelectIdx">Select index.</param>
		public bool ChangeFrame(int nSelectIdx)
		{
			// 加载进度还没有达到
			if (m_arrFrames == null)
				return false;
			// Both arrays share a length, so this bound also keeps the ArrDatas index valid.
			if (nSelectIdx >= m_arrFrames.Length || nSelectIdx < 0)
				return false;
			MeunButtonData iSelectData = ArrDatas[nSelectIdx];
			if (CurShowingFrame != m_arrFrames[nSelectIdx])
			{
				CurShowingFrame = m_arrFrames[nSelectIdx];
			}

			{

				// Currency ids that map to E_CoinType.None are dropped.
				m_UiShowCurrency.Clear();

				if (iSelectData.ltCurrency != null)
				{
					E_CoinType eCurrencyType = E_CoinType.None;
					for (int i = 0; i < iSelectData.ltCurrency.Length; i++)
					{
						eCurrencyType = CTools.GetCurrencyType(iSelectData.ltCurrency[i]);

						if (eCurrencyType != E_CoinType.None)
						{
							m_UiShowCurrency.Add(eCurrencyType);
						}
					}
				}
			}

			// Only one child logic is showing at a time. The list logic is only opened if it is
			// not already showing, while the detail logic is opened on every switch with the tab's
			// nPara1, the profession id also matched in RecheckCurSelected and
			// GetCanOpenSceneLogic.
			if (iSelectData.go_serial.eToUiType == E_UIForType.UI_ProfessionList)
			{
				if (uiProfessionDetailLogic.IsShowing)
				{
					uiProfessionDetailLogic.Close();
				}
				if (!uiProfessionListLogic.IsShowing)
				{
					uiProfessionListLogic.Open();
				}
			}
			else
			{
				if (uiProfessionListLogic.IsShowing)
				{
					uiProfessionListLogic.Close();
				}
				uiProfessionDetailLogic.Open(this, iSelectData.go_serial.nPara1, iSelectData.go_serial.nPara2);
			}

			// The index is stored only after the switch has passed the range checks.
			m_nLastSelectIdx = nSelectIdx;



			if (EventChangeFrameUpdate != null)
			{
				EventChangeFrameUpdate();
			}

			// Child parameters apply to a single switch and are discarded afterwards.
			if (m_ltParas != null)
				m_ltParas.Clear();

			return true;
		}



		public delegate bool DelegateChangeToFrame(int aIndex);
		/// <summary>
		/// 这个是切换界面的事件
		/// </summary>
		/// <returns></returns>
		public DelegateChangeToFrame EventChangeToFrame;

		/// <summary>
		/// 单纯切层
		/// </summary>
		/// <param name="nIndex"></param>
		/// <returns></returns>
		public bool ChangeToFrame(int nIndex)
		{
			// Does not switch by itself; it only forwards to the subscriber and returns false when
			// there is none.
			if(null != EventChangeToFrame)
			{			
				return EventChangeToFrame(nIndex);
			}
			return false;
		}

		/// <summary>
		/// 装备子页面的参数赋值
		/// </summary>
		private void SetupChildPara()
		{
			// Appends Paras from index 1 onward without clearing first: Paras {a, b, c} adds b and
			// c.
			if (Paras == null)
				return;

			if (Paras.Length > 1)
			{
				for (int i = 1; i < Paras.Length; i++)
				{
					m_ltParas.Add(Paras[i]);
				}
			}
		}

		/// <summary>
		/// 更新得花就需要开发调用这个
		/// </summary>
		/// <param name="ltObj"></param>
		public void SetupChildPara(params System.Object[] ltObj)
		{
			// Replaces rather than appends, unlike the parameterless overload.
			m_ltParas.Clear();
			m_ltParas.AddRange(ltObj);
		}

		/// <summary>
		/// 查询这个入口是否开启
		/// </summary>
		/// <returns><c>true</c>, if open menu button was ised, <c>false</c> otherwise.</returns>
		/// <param name="eType">E type.</param>
		/// <param name="aMenuButton">A menu button.</param>
		public bool IsOpenMenuButton(E_UIForType eType, ref RENLABEX.Data.MeunButtonData aMenuButton)
		{
			// Returns false without LogicUi or a matching entry. Returns true when the entry has
			// no menu data, and then aMenuButton is null. With menu data, the first
			// MainFunctionIdList entry with the same id decides through its state; no matching
			// entry, or a null list, gives false.
			if (null == MoudlePlay.LogicUi)
			{
				return false;
			}
			RENLABEX.Game.CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(eType);
			if (null == info)
			{
				return false;
			}
			aMenuButton = info.MainFuncData;
			if (aMenuButton != null)
			{
				if (null != m_iMoudlePlay.LogicUi.MainFunctionIdList)
				{
					for (int i = 0; i < m_iMoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
					{
						if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncId == aMenuButton.iId)
						{
							if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncState)
							{
								return true;
							}
							else
							{
								return false;
							}
						}
					}
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 查询这个入口是否开启
		/// </summary>
		/// <returns><c>true</c>, if open menu button was ised, <c>false</c> otherwise.</returns>
		/// <param name="nMenuId">Menu id.</param>
		/// <param name="aMenuButton">A menu button.</param>
		public bool IsOpenMenuButton(int nMenuId, ref RENLABEX.Data.MeunButtonData aMenuButton)
		{
			// Same rules as the E_UIForType overload, looked up by menu id instead.
			if (null == MoudlePlay.LogicUi)
			{
				return false;
			}
			RENLABEX.Game.CMainFuncinfo info = MoudlePlay.LogicUi.GetMainFuncinfo(nMenuId);
			if (null == info)
			{
				return false;
			}
			aMenuButton = info.MainFuncData;
			if (aMenuButton != null)
			{
				if (null != m_iMoudlePlay.LogicUi.MainFunctionIdList)
				{
					for (int i = 0; i < m_iMoudlePlay.LogicUi.MainFunctionIdList.Count; i++)
					{
						if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncId == aMenuButton.iId)
						{
							if (m_iMoudlePlay.LogicUi.MainFunctionIdList[i].MainFuncState)
							{
								return true;
							}
							else
							{
								return false;
							}
						}
					}
				}
			}
			else
			{
				return true;
			}
			return false;
		}


		/// <summary>
		/// 获取界面货币集合
		/// </summary>
		/// <returns>The currency type.</returns>
		/// <param name="currencyId">Currency identifier.</param>
		private List<E_CoinType> GetCurrencyType(params int[] currencyId)
		{
			List<E_CoinType> arrCur = new List<E_CoinType>();

			E_CoinType type = E_CoinType.None;
			for (int i = 0; i < currencyId.Length; i++)
			{
				type = CTools.GetCurrencyType(currencyId[i]);

				if (type != E_CoinType.None)
				{
					arrCur.Add(type);
				}
			}
			return arrCur;
		}

		/// <summary>
		/// 获取当前可开启的按钮集合(通用逻辑)
		/// </summary>
		/// <param name="arrType">Arr type.</param>
		private int[] GetCanOpenSceneLogic(params int[] arrType)
		{
			// An enabled entry still needs non-null menu data, so the true result for entries
			// without data adds no tab. Detail tabs with a nonzero nPara1 are also kept only if
			// that profession is opened. The order of arrType is preserved.
			List<int> arrRet = new List<int>();
			List<MeunButtonData> arrData = new List<MeunButtonData>();
			MeunButtonData iButtonData = null;

			int count = 0;
			for (int i = 0; i < arrType.Length; i++)
			{
				if (IsOpenMenuButton(arrType[i], ref iButtonData) && iButtonData != null)
				{
					bool isOpen = true;
					if (iButtonData.go_serial.eToUiType == E_UIForType.UI_ProfessionDetail && iButtonData.go_serial.nPara1 != 0)
					{
						isOpen = MoudlePlay.ProfessionLogic.IsOpenedProfessions(iButtonData.go_serial.nPara1);
					}
					if (isOpen)
					{
						arrRet.Add(arrType[i]);
						arrData.Add(iButtonData);
						++count;
					}
				}
			}

			m_arrFrames = arrRet.ToArray();
			m_arrDatas = arrData.ToArray();
			return m_arrFrames;
		}

		/// <summary>
		/// 获取界面数组
		/// </summary>
		/// <returns>The frame array.</returns>
		/// <param name="arrFrams">Arr frams.</param>
		private UiFrameViewLogic[] GetFrameArray(params UiFrameViewLogic[] arrFrams)
		{
			return arrFrams;
		}


		/// <summary>
		/// 获取界面数组
		/// </summary>
		/// <returns>The frame array.</returns>
		/// <param name="eType">E type.</param>
		private UiFrameViewLogic[] GetFrameArray(E_UIForType eType)
		{
			// Returns a one-element array with the shared child logic, creating it on first use,
			// or null for any other type.
			switch (eType)
			{
				case E_UIForType.UI_ProfessionList:
					{
						return new UiFrameViewLogic[]{uiProfessionListLogic};
					}
				case E_UIForType.UI_ProfessionDetail:
					{
						return new UiFrameViewLogic[]{uiProfessionDetailLogic};
					}
				default:
					{
						return null;
					}
			}
		}

		/// <summary>
		/// Get the specified index.
		/// </summary>
		/// <param name="index">Index.</param>
		public MeunButtonData GetButtonData(int index)
		{
			// No range check; index must be within ArrDatas.
			return ArrDatas[index];
		}

		public override bool FullScene()
		{
			return true;
		}
	}
}

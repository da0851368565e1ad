/*
 * Lists honor levels and gives each a state relative to a target level. Open(bCur) picks the
 * current or the next honor id as the target, clamps it to the last id in the table and records
 * whether every level is passed. GetHonorData then classifies any id as Satisfy, Lock or
 * InDeblocking against that target and returns the id's table row.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiHonorLevelPandectLogic : BomberUiLogicBase
	{
		private const string strMainUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/ui_HonorTitle_DetailWindow.prefab";

		public const string strHonorPropertyDetailsPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab";

		public const string strHonorLevelPandectStatePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_StationModel.prefab";

		public const string strHonorLevelPandectShowModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_Model.prefab";

		private CMoudlePlay m_iMoudlePlay;

		public CMoudlePlay MoudlePlay
		{
			get
			{
				return m_iMoudlePlay;
			}
		}

		public UiHonorLevelPandectLogic(CMoudlePlay MoudlePlay)
		{
			m_iMoudlePlay = MoudlePlay;
		}

		public HonorModel HonorParamModel
		{
			get
			{
				return MoudlePlay.HonorLogic.HonorParamModel;
			}
		}

		public int nNowNextHonorId
		{
			get;
			private set;
		}

		/// <summary>
		/// Row count of the honor table, used as the number of levels.
		/// </summary>
		public int nMaxHonorNum => LiteExtra.AData<HonorData>.Dict.Keys.Count;

		public bool bPassAll
		{
			get;
			private set;
		}

		/// <summary>
		/// The last id is taken as 45000001 plus the table count minus one. Example with 10 rows:
		/// the last id is 45000010. At honor 45000010 with bCur false, the target 45000011 is
		/// clamped to 45000010 and bPassAll becomes true.
		/// </summary>
		public void Open(bool bCur)
		{
			bPassAll = false;
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/ui_HonorTitle_DetailWindow.prefab", TUiResourceType.EUi);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_PropertyModel.prefab", TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_StationModel.prefab", TUiResourceType.EPanel);
			AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_HonorTitleWindow/HonorTitle_DetailWindow_Model.prefab", TUiResourceType.EPanel);
			nNowNextHonorId = HonorParamModel.nHonorId + (bCur ? 0 : 1);
			int num = 45000001 + LiteExtra.AData<HonorData>.Dict.Keys.Count - 1;
			if (nNowNextHonorId > num)
			{
				nNowNextHonorId = num;
				bPassAll = true;
			}
			base.Open();
		}

		/// <summary>
		/// Ids below the target are Satisfy and ids above it are Lock; the target itself is
		/// InDeblocking unless every level is passed. eType is set even when the id has no row and
		/// null is returned.
		/// </summary>
		public HonorData GetHonorData(int nHonorId, ref HonorLevelPandectState eType)
		{
			if (nHonorId < nNowNextHonorId)
			{
				eType = HonorLevelPandectState.Satisfy;
			}
			else if (nHonorId > nNowNextHonorId)
			{
				eType = HonorLevelPandectState.Lock;
			}
			else
			{
				eType = ((!bPassAll) ? HonorLevelPandectState.InDeblocking : HonorLevelPandectState.Satisfy);
			}
			HonorData value = null;
			LiteExtra.AData<HonorData>.Dict.TryGetValue(nHonorId, out value);
			return value;
		}

		public override void Close()
		{
			base.Close();
		}

		public override E_UIWindow_Level UIWindowLevel()
		{
			return E_UIWindow_Level.E_UIWindow_Level_PopUI;
		}

		public override E_UIForType UIType()
		{
			return E_UIForType.UI_HonorTitle;
		}
	}
}

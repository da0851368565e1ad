/*
 * Shows a tips window with the total property bonuses of one collection type. Open(type,
 * isCollectionProp) looks up the collection system for that type, sums the awarded properties of
 * every suit into DicAddProp and then loads the window. Close resets the type, the system and the
 * totals.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
	public class UiSuitPropTipsLogic : BomberUiLogicBase
	{
		private const string strMainPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_CollectWindow/ui_Collect_AttributeTipsWindow.prefab";
		public const string strPropPath = @"Assets/Source_UI/UISource/Source_Prefab/package_ui_TransferWindow/ui_TransferTotalAttributesWindow_Model.prefab";
        private CMoudlePlay m_aMoudlePlay;
        private Collection_Type m_type;
        private CCollectionSystem m_collectionSys;
        public CMoudlePlay MoudlePlay { get { return m_aMoudlePlay; } }
		public Dictionary<int, float> DicAddProp { get { return m_dicAddProp; } }
		/// <summary>
		/// Maps each property id to its summed bonus; DicAddProp exposes this same instance, which
		/// is emptied on every recompute and on Close.
		/// </summary>
		private Dictionary<int, float> m_dicAddProp = new Dictionary<int, float>();
        public UiSuitPropTipsLogic(CMoudlePlay moudlePlay)
		{
            m_aMoudlePlay = moudlePlay;
        }
        public void Open(Collection_Type type, bool isCollectionProp)
        {
            this.m_type = type;
            this.m_collectionSys = MoudlePlay.LogicCollectionSystem.GetCCollectionSystemByType(type);
            // The totals are filled before the window opens, so the view reads them already
            // complete.
            this.SetAddProInfo(m_collectionSys, isCollectionProp);
            this.Open();
        }
        public void SetAddProInfo(CCollectionSystem systemInfo, bool isCollectionProp)
        {
            // Cleared first so that a second call does not add onto the previous totals; a null
            // system or suit list leaves the totals empty.
            m_dicAddProp.Clear();

            if (systemInfo != null && systemInfo.CollectionSystemSuitList != null)
            {
                for (int i = 0; i < systemInfo.CollectionSystemSuitList.Count; ++i)
                {
                    // Null suits are skipped.
                    if (systemInfo.CollectionSystemSuitList[i] != null)
                    {
                        Dictionary<int, float> temptmp = systemInfo.CollectionSystemSuitList[i].GetAllPropertiesAwarded(isCollectionProp);
                        foreach (int nPropId in temptmp.Keys)
                        {
                            // Values for the same property id add up across suits; e.g. suit A
                            // giving {101: 5} and suit B giving {101: 3, 102: 2} yield {101: 8,
                            // 102: 2}.
                            if (m_dicAddProp.ContainsKey(nPropId))
                            {
                                m_dicAddProp[nPropId] += temptmp[nPropId];
                            }
                            else
                            {
                                m_dicAddProp.Add(nPropId, temptmp[nPropId]);
                            }
                        }
                    }
                }
            }
        }
		public override void Open()
		{
			// The parameterless Open only adds resources and does not recompute anything, so it
			// shows whatever totals are currently held.
			AddNeedResources(strMainPath, TUiResourceType.EUi, false);
			AddNeedResources(strPropPath, TUiResourceType.EPanel, false);
			base.Open();
		}
		public override void Close()
		{
            m_type = Collection_Type.None;
            m_collectionSys = null;
            m_dicAddProp.Clear();
			base.Close();
		}
	}
}

/*
 * Backs a pop-up window for a union instance fight: OpenWithParams stores the instance id and end
 * time, then Open loads the window prefab and shows it. GetBossData looks up the instance row by
 * InstanceId and caches it until Close. GetInspiresNeedItem reads the inspire count from the play
 * module's union instance logic, and inspire requests are forwarded there.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceFightWndLogic : BomberUiLogicBase
    {
        public const string strPath = GameConfigPath.Source_Prefab_Path + "package_ui_UnionCopyWindow/ui_UnionCopy_MainFightWindow"+GameConfigPath.EXTERN_PREFAB;
        private CMoudlePlay m_iMoudlePlay;
        public int InstanceId;
        public int EndTime;
        private UnionInstanceData _InstanceData;

        /// <summary>
        /// Read live on each access, so the cost lookup follows the count as soon as the union
        /// instance logic updates it.
        /// </summary>
        public int EmboldenCount { get { return MoudlePlay.LogicUnion.UnionInstance.EmboldenCount; } }
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionInstanceFightWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public void OpenWithParams(int instanceId, int endTime)
        {
            InstanceId = instanceId;
            EndTime = endTime;
            Open();
        }

        public override void Open()
        {
            // Reopening while shown closes first, which also drops the cached instance data so a
            // new InstanceId is looked up again.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            base.Open();
        }

        /// <summary>
        /// Cached until Close. A missing id stays null and is looked up again on each call.
        /// </summary>
        public UnionInstanceData GetBossData()
        {
            if (_InstanceData == null)
            {
                AData<UnionInstanceData>.Dict.TryGetValue(InstanceId, out _InstanceData);
            }
            return _InstanceData;
        }

        public void RequestUnionInstanceEmbolden(int insId)
        {
            MoudlePlay.LogicUnion.UnionInstance.RequestUnionInstanceEmbolden(insId);
        }

        /// <summary>
        /// Returns the cost of the next inspire, the row whose type equals the current count + 1.
        /// Null means no row matches, for example when the cap is passed.
        /// </summary>
        public ItemNeed GetInspiresNeedItem()
        {
            List<UnionCopyKillMasterAward> needItems = UnionInstanceConfigData.GetData().m_ltEmboldenCost;
            if (needItems != null)
            {
                for (int i = 0; i < needItems.Count; i++)
                {
                    // With EmboldenCount 2 the row with m_nType 3 is returned; if several rows
                    // share that type, the first in list order wins.
                    if (needItems[i] != null && needItems[i].m_nType == EmboldenCount + 1)
                    {
                        return new ItemNeed(needItems[i].m_nItemId, needItems[i].m_nItemValue);
                    }
                }
            }
            return null;
        }

        public override void Close()
        {
            // Clearing here keeps the next open, possibly with another id, from showing the
            // previous instance's data.
            _InstanceData = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}

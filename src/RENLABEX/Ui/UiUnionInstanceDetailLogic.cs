/*
 * Manages the union instance detail popup. OpenDetail asks the union instance logic for one
 * instance's details and opens the window. Open subscribes to that logic's detail event, and each
 * reply is stored in UnionInstanceSomeoneDetail and passed on to any listener on
 * RefreshInstancePageDetail. Close unsubscribes and clears the stored detail.
 */
using System;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionInstanceDetailLogic : BomberUiLogicBase
    {
        public const string strPath = GameConfigPath.Source_Prefab_Path + "package_ui_UnionCopyWindow/ui_UnionCopy_DetailWindow" + GameConfigPath.EXTERN_PREFAB;
        public const string strItemPath = GameConfigPath.Source_Prefab_Path + "package_ui_UnionCopyWindow/DetailWindow_RewardModel" + GameConfigPath.EXTERN_PREFAB;

        public CSimpleUnionInstanceInfo UnionInstanceSomeoneDetail;
        public System.Action<CSimpleUnionInstanceInfo> RefreshInstancePageDetail;
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionInstanceDetailLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public void OpenDetail(int id)
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.RequestUnionInstanceDetail(id);
            Open();
        }

        /// <summary>
        /// Reopening while shown closes the window first, so the handler is not subscribed twice.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strItemPath, TUiResourceType.EPanel);
            m_iMoudlePlay.LogicUnion.UnionInstance.RefreshInstancePageDetail += RefreshInstanceDetail;
            base.Open();
        }

        /// <summary>
        /// Stores the detail before forwarding it, so listeners and later readers see the same
        /// object. With no listener, the detail is only stored.
        /// </summary>
        private void RefreshInstanceDetail(CSimpleUnionInstanceInfo obj)
        {
            UnionInstanceSomeoneDetail = obj;
            if(RefreshInstancePageDetail!=null)
                RefreshInstancePageDetail(obj);
        }

        /// <summary>
        /// The parameters are set before Open, so the rank window opens for that instance.
        /// </summary>
        public void OpenHurtRank(int insId)
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.UnionInstanceHurtRankLogic.SetupParas(insId);
            m_iMoudlePlay.LogicUnion.UnionInstance.UnionInstanceHurtRankLogic.Open();
        }

        public void ReceiveUnionInstanceReward(int insId,int type,int ProcessReward=0)
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.ReceiveUnionInstanceReward(insId, type, ProcessReward);
        }

        public override void Close()
        {
            m_iMoudlePlay.LogicUnion.UnionInstance.RefreshInstancePageDetail -= RefreshInstanceDetail;
            UnionInstanceSomeoneDetail = null;
            base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }
    }
}

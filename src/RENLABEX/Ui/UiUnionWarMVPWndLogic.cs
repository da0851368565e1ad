/*
 * Drives the union-war settlement window shown after a battle. It loads the window and its
 * per-player row prefab, reads results from the union-war logic's end-of-battle info, and gives
 * the view helpers to find the player's own rank, open the reward item window and quit. One timer
 * tick after the layout loads, it opens a separate MVP effect window when MVP data exists. A
 * finished map change closes it, and Close tears down each window it opened, the map-change
 * subscription and its timers.
 */
using RENLABEX.Game;
using System.Collections.Generic;
using message;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionWarMVPWndLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/ui_UnionBattlefieldSettlementWindow.prefab";
        public const string strRoleDetails = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/BattlefieldSettlement_listmodel.prefab";

        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        private UiFullSceneMsgLogic _fullSceneMsg = new UiFullSceneMsgLogic();
        private List<UiGetMulit_ItemLogic.TheItemInfo> ltAwardItemInfos = new List<UiGetMulit_ItemLogic.TheItemInfo>();
        UiUnionWarMvpEffectLogic MvpeffectLogic;

        public UiUnionWarMVPWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// Reopening while already shown goes through Close first, which also removes the
        /// map-change handler, so the subscription below is not added twice. Timers left from an
        /// earlier showing are stopped as well.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }

            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strRoleDetails, TUiResourceType.EPanel);
            m_iMoudlePlay.EventChangingMapFinish += OnMapChange;
            TimeCallBack.StopAllSelf(this);
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // Delays the MVP effect by one timer unit after the layout is ready, as a one-shot
            // callback.
            TimeCallBack.BeginForNormalCallBack(this, 1, OpenEffectCallback, TimeCallBack.E_Style.E_Style_Once);
        }

        private void OpenEffectCallback(object itarget)
        {
            // A new effect logic is made on each call. It is opened only when both the end result
            // and its MVP entry exist; otherwise it stays created but closed.
            MvpeffectLogic = new UiUnionWarMvpEffectLogic(m_iMoudlePlay);

            if (null != m_iMoudlePlay.LogicUnionWar.UnionBattleEndResultInfo && null != m_iMoudlePlay.LogicUnionWar.UnionBattleEndResultInfo.MvpInfo)
            {
                MvpeffectLogic.Open(m_iMoudlePlay.LogicUnionWar.UnionBattleEndResultInfo.MvpInfo.MvpCount);
            }
        }

        public UnionBattleEndInfo BattleEndInfo { get { return m_iMoudlePlay.LogicUnionWar.UnionBattleEndResultInfo; } }

        public CUnionWarBattleInfo BattleInfo { get { return m_iMoudlePlay.LogicUnionWar.UnionWarBattleInfo; } }

        /// <summary>
        /// 退出按钮处理函数
        /// </summary>
        public void Exit()
        {
            // The quit request goes to the server first. The full-scene message window then opens
            // unless it is already showing, and Close or a reconnect refresh closes it again.
            CQuitInstanceMsg424 msg = new CQuitInstanceMsg424();
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame);
            if (_fullSceneMsg.IsShowing == false)
            {
                _fullSceneMsg.Open();
            }
        }

        /// <summary>
        /// 地图切换完成回掉函数
        /// </summary>
        public void OnMapChange()
        {
            Close();
        }

        public override void Close()
        {
            if (_fullSceneMsg.IsShowing)
                _fullSceneMsg.Close();
            if (MvpeffectLogic != null)
                MvpeffectLogic.Close();
            // Pairs with the subscription added in Open.
            m_iMoudlePlay.EventChangingMapFinish -= OnMapChange;
            if (MoudlePlay.GetMulit_ItemLogic.IsShowing)
                MoudlePlay.GetMulit_ItemLogic.Close();
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        /// <summary>
        /// Searches the own-union rank list for an entry whose role id equals the local sprite id.
        /// Rank is 1-based, so a match at index 2 gives rank 3. With no end info, no list or no
        /// match, it returns null with rank 0.
        /// </summary>
        public CUnionWarPlayerRankInfo GetSelfRankInfo(out int rank)
        {
            rank = 0;
            if (null == BattleEndInfo || null == BattleEndInfo.LtOwnerRankList)
                return null;
            int iCountList = BattleEndInfo.LtOwnerRankList.Count;
            for (int i = 0; i < iCountList; i++)
            {
                if (BattleEndInfo.LtOwnerRankList[i].RoleId == m_iMoudlePlay.World.Self.SpriteId)
                {
                    rank = i + 1;
                    return BattleEndInfo.LtOwnerRankList[i];
                }
            }
            return null;
        }

        public void OpenMulitItemWnd()
        {
            // The list is cleared and rebuilt on every call. Without end info or award items, the
            // list stays empty and no window opens.
            ltAwardItemInfos.Clear();
            if (null == BattleEndInfo || null == BattleEndInfo.AwardItemInfo)
                return;
            int iCountList = BattleEndInfo.AwardItemInfo.Count;
            for (int i = 0; i < iCountList; i++)
            {
                CItemInfo cItemInfo = BattleEndInfo.AwardItemInfo[i];
                UiGetMulit_ItemLogic.TheItemInfo tmpItemInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                tmpItemInfo.ItemID = cItemInfo.nItemId;
                tmpItemInfo.num = cItemInfo.nItemNum;
                ltAwardItemInfos.Add(tmpItemInfo);
            }
            MoudlePlay.GetMulit_ItemLogic.Open(ltAwardItemInfos, 91203465, 90090206);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            if (_fullSceneMsg.IsShowing)
                _fullSceneMsg.Close();
        }

    }
}

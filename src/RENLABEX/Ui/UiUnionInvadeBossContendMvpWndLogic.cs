/*
 * Runs the boss contend settlement window: one second after its designer finishes loading, it
 * opens the MVP effect pop-up on top. Result data is read from the union invade logic each time,
 * and the player's own rank row and the award list are taken from it; the award list feeds the
 * shared multi-item reward window. Closing shuts the effect, any reward window still shown and the
 * pending timer, and Exit then either leaves the boss contend or opens the match result window.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeBossContendMvpWndLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_UnionIntrusion_BossSettlementWindow.prefab";

        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/UnionIntrusionBossSettlement_listmodel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private UiUnionInvadeBossContendMvpEffectLogic MvpEffectLogic;

        public UiUnionInvadeBossContendMvpWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            // Cancels a one-second timer left from an earlier opening, so only the one started by
            // the coming load fires.
            TimeCallBack.StopAllSelf(this);
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The timer runs once and is keyed to this object, so StopAllSelf(this) in Open and
            // Close cancels it if it has not fired yet.
            TimeCallBack.BeginForNormalCallBack(this, 1f, OpenEffectCallback, TimeCallBack.E_Style.E_Style_Once);
        }

        void OpenEffectCallback(object itarget)
        {
            // Each firing builds a new effect logic; the field holds only the latest one, which
            // Close shuts.
            MvpEffectLogic = new UiUnionInvadeBossContendMvpEffectLogic(m_iMoudlePlay);
            MvpEffectLogic.Open();
        }

        private List<UiGetMulit_ItemLogic.TheItemInfo> ltAwardItemInfos = new List<UiGetMulit_ItemLogic.TheItemInfo>();

        public CUnionInvadeResultInfo BossContendResultInfo
        {
            get { return m_iMoudlePlay.LogicUnion.UnionInvade.UnionInvadeBossContendResultInfo; }
        }

        public void Exit()
        {
            // Close runs first, so the effect and reward windows are gone before the next stage's
            // window opens.
            Close();
            if (MoudlePlay.LogicUnion.UnionInvade.IsInUnionInvadeBossContend)
            {
                MoudlePlay.LogicUnion.UnionInvade.ExitBossContend();
            }
            else
            {
                MoudlePlay.LogicUnion.UnionInvade.OpenInvadeMatchResultWnd();
            }
        }

        public override void Close()
        {
            if(MvpEffectLogic != null) MvpEffectLogic.Close();
            if (MoudlePlay.GetMulit_ItemLogic.IsShowing)
                MoudlePlay.GetMulit_ItemLogic.Close();
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        //得到自己的信息 没参加战斗 就不会有
        public CUnionInvadeRankInfo GetSelfRankInfo()
        {
            if (BossContendResultInfo == null)
                return null;
            List<CUnionInvadeRankInfo> aRankList = BossContendResultInfo.LtAllInvadeInfos;
            if (aRankList == null)
                return null;
            // List.Find returns null when no row carries the player's role id.
            if (MoudlePlay.RoleInfo != null)
                return aRankList.Find(p => p.RoleId == MoudlePlay.RoleInfo.RoleId);
            
            return null;
        }

        public void OpenMulitItemWnd()
        {
            // The same list is cleared and refilled on every call; when the result or its award
            // list is null it stays empty and no window opens. Example: two awards give two
            // entries in award order.
            ltAwardItemInfos.Clear();
            if (BossContendResultInfo == null || BossContendResultInfo.LtItemAward == null)
                return;
            int nCount = BossContendResultInfo.LtItemAward.Count;
            for (int i = 0; i < nCount; i++)
            {
                ItemNeed tmpItemNeed = BossContendResultInfo.LtItemAward[i];
                UiGetMulit_ItemLogic.TheItemInfo tmpItemInfo = new UiGetMulit_ItemLogic.TheItemInfo();
                tmpItemInfo.ItemID = tmpItemNeed.nItemDataID;
                tmpItemInfo.num = tmpItemNeed.nNumber;
                ltAwardItemInfos.Add(tmpItemInfo);
            }
            MoudlePlay.GetMulit_ItemLogic.Open(ltAwardItemInfos, 91203465, 90090206, null, null);
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override bool FullScene()
        {
            return true;
        }
    }
}

/*
 * Runs the union invade settlement window: one second after its designer loads, it opens the MVP
 * effect pop-up. Result and battle data are read from the union invade logic each time. The
 * player's side decides which ranking list holds their own row, and the award items feed the
 * shared multi-item reward window. Closing shuts the effect, any reward window still shown and the
 * pending timer; Exit then calls SendTransmitToWorldMsg(-1) for an invader whose world template
 * has world_type 5.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui 
{
    public class UiUnionInvadeMvpWndLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/ui_unionIntrusion_SettlementWindow.prefab";

        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionIntrusionWindow/unionIntrusionSettlement_listmodel.prefab";

        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        private UiUnionInvadeMvpEffectLogic MvpEffectLogic;

        public UiUnionInvadeMvpWndLogic(CMoudlePlay _iMoudle)
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            if (this.IsShowing)
            {
                this.Close();
            }
            AddNeedResources(strPath, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            // Cancels a timer left from an earlier opening, so only the one started by this load
            // fires.
            TimeCallBack.StopAllSelf(this);
            base.Open();
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The timer runs once and is keyed to this object, so StopAllSelf(this) in Open and
            // Close cancels it before it fires.
            TimeCallBack.BeginForNormalCallBack(this, 1f, OpenEffectCallback, TimeCallBack.E_Style.E_Style_Once);
        }

        void OpenEffectCallback(object itarget)
        {
            // Each firing builds a new effect logic; only the latest one is held for Close.
            MvpEffectLogic = new UiUnionInvadeMvpEffectLogic(m_iMoudlePlay);
            MvpEffectLogic.Open();
        }

        private List<UiGetMulit_ItemLogic.TheItemInfo> ltAwardItemInfos = new List<UiGetMulit_ItemLogic.TheItemInfo>();

        public CUnionInvadeResultInfo InvadeResultInfo
        {
            get { return m_iMoudlePlay.LogicUnion.UnionInvade.UnionInvadeResultInfo; }
        }

        public CUnionInvadeBattleInfo BattleInfo
        {
            get { return m_iMoudlePlay.LogicUnion.UnionInvade.UnionInvadeBattleInfo; }
        }

        public void Exit()
        {
            Close();
            // Each null check comes before its member is read, so a null world or template skips
            // the transfer; defenders never take it.
            if (BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader && m_iMoudlePlay.World != null 
                && m_iMoudlePlay.World.DatWorldTemplate != null && m_iMoudlePlay.World.DatWorldTemplate.world_type == 5)
            {
                m_iMoudlePlay.SendTransmitToWorldMsg(-1);
            }
        }

        public override void Close()
        {
            if (MvpEffectLogic != null) MvpEffectLogic.Close();
            if (MoudlePlay.GetMulit_ItemLogic.IsShowing)
                MoudlePlay.GetMulit_ItemLogic.Close();
            TimeCallBack.StopAllSelf(this);
            base.Close();
        }

        //得到自己的信息 没参加战斗 就不会有
        public CUnionInvadeRankInfo GetSelfRankInfo()
        {
            if (InvadeResultInfo == null)
                return null;
            List<CUnionInvadeRankInfo> aRankList = null;
            // A side other than Invader or Defender leaves the list null, and the method returns
            // null.
            if (BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Invader)
            {
                aRankList = InvadeResultInfo.LtAllInvadeInfos;
            }
            else if (BattleInfo.eUnionInvadeSide == E_UnionInvadeSide.Defender)
            {
                aRankList = InvadeResultInfo.LtAllGuardInfos;
            }
            if (aRankList == null)
                return null;
            // List.Find returns null when no row carries the player's role id.
            if (MoudlePlay.RoleInfo != null)
                return aRankList.Find(p => p.RoleId == MoudlePlay.RoleInfo.RoleId);
            else
                return null;

        }

        public void OpenMulitItemWnd()
        {
            // The list is cleared and refilled on every call; when the result or its award list is
            // null it stays empty and the reward window is not opened. Example: three awards give
            // three entries in the same order.
            ltAwardItemInfos.Clear();
            if (InvadeResultInfo == null || InvadeResultInfo.LtItemAward == null)
                return;
            int nCount = InvadeResultInfo.LtItemAward.Count;
            for(int i = 0; i < nCount; i++)
            {
                ItemNeed tmpItemNeed = InvadeResultInfo.LtItemAward[i];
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

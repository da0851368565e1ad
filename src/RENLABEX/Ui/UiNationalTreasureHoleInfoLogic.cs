/*
 * Backs the info window for one hole of a treasure chart. Open(int, int) records the treasure and
 * hole, reads the hole's current server state, then queues the window and two panel prefabs.
 * InitLogic gathers the local no-chart treasure entries that also exist on the server. Type
 * choices made while the window is open are only buffered. Close compares them with the loaded
 * state and sends at most one change message before resetting all fields. Unlocking goes through a
 * confirmation box whose confirm button rechecks the cost and then sends the unlock message.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using System.Linq;
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;
using message;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureHoleInfoLogic : BomberUiLogicBase
    {
        #region Constants
        private const string strHoleInfoWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_HoleInfoWindow.prefab";
        public const string strHoleModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleInfoWindow_HoleModel.prefab";
        public const string strTreasureModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureHoleInfoWindow_TreasureModel.prefab";
        #endregion

        #region Delegates
        /// <summary>
        /// Raised by OnClickTreasureItem with the clicked index. Nothing happens when no handler is
        /// attached.
        /// </summary>
        public delegate void DelegateClickTreasureItem(int nIdx);

        public event DelegateClickTreasureItem EventClickTreasureItem;
        #endregion

        #region Functions
        public List<NationalTreasureData> ActivateTreasureList
        {
            get { return m_ltActivateTreasure; }
        }

        public int TreasureID
        {
            get { return m_nTreasureID; }
        }

        public int HoleIndex
        {
            get { return m_nHoleIndex; }
        }

        public StarHole StarHole
        {
            get { return m_iStarHole; }
        }

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Stays null until InitLogic finds at least one match, so readers of ActivateTreasureList
        /// must handle null as well as an empty list.
        /// </summary>
        private List<NationalTreasureData> m_ltActivateTreasure;
        private int m_nTreasureID;
        private int m_nHoleIndex = -1;
        private StarHole m_iStarHole;

        /// <summary>
        /// Holds the hole state as loaded from the server. m_bTempTreasure and m_nTempTypeOrID hold
        /// the pending choice, and a change message goes out only when the two pairs differ.
        /// </summary>
        private bool m_bTreasure;
        private int m_nTypeOrID;
        private bool m_bTempTreasure;
        private int m_nTempTypeOrID;

        private CMoudlePlay m_iMoudlePlay;
        #endregion

        #region Constructor
        public UiNationalTreasureHoleInfoLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }
        #endregion

        #region Open Close Init
        public void Open(int nTreasureID, int nHoleIndex)
        {
            m_nTreasureID = nTreasureID;
            m_nHoleIndex = nHoleIndex;
            // Runs before Open so the hole state is in place before the window opens.
            LoadStarHole(nTreasureID, nHoleIndex);
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strHoleInfoWindow, TUiResourceType.EUi);
            AddNeedResources(strHoleModel, TUiResourceType.EPanel);
            AddNeedResources(strTreasureModel, TUiResourceType.EPanel);
            base.Open();
        }

        public override void Close()
        {
            // Must run before the resets below, because it reads the treasure ID, the hole and
            // both state pairs. After the reset both pairs are equal, so no change would be sent.
            RealChangeChartHoleType();
            m_nTreasureID = 0;
            m_nHoleIndex = -1;
            m_iStarHole = null;
            m_bTreasure = false;
            m_nTypeOrID = 0;
            m_bTempTreasure = false;
            m_nTempTypeOrID = 0;
            base.Close();
            // Cleared and set to null so the next InitLogic builds a fresh list instead of
            // appending to old entries.
            if (m_ltActivateTreasure != null)
            {
                m_ltActivateTreasure.Clear();
                m_ltActivateTreasure = null;
            }
        }

        public override void InitLogic()
        {
            base.InitLogic();
            // Keeps only the local entries that the server also knows. For example, three local
            // entries of which two exist on the server give a two-item list, and none at all
            // leaves the field null.
            foreach (NationalTreasureData iter in MoudlePlay.NationalTreasureLogic.LtNationalTreasureNoChartLocal)
            {
                if (MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(iter.iId) != null)
                {
                    if (m_ltActivateTreasure == null)
                    {
                        m_ltActivateTreasure = new List<NationalTreasureData>();
                    }
                    m_ltActivateTreasure.Add(iter);
                }
            }
        }

        public void LoadStarHole(int nTreasureID, int nHoleIndex)
        {
            // If no hole is found, m_iStarHole becomes null and the state fields keep their
            // earlier values. The temp copies start equal to the loaded state, so Close sends
            // nothing unless DoChangedChartHoleType changed them.
            m_iStarHole = MoudlePlay.NationalTreasureLogic.GetNationalTreasureHole(nTreasureID, nHoleIndex);
            if (m_iStarHole != null)
            {
                m_bTreasure = m_iStarHole.treasure;
                m_nTypeOrID = m_iStarHole.currType;
                m_bTempTreasure = m_bTreasure;
                m_nTempTypeOrID = m_nTypeOrID;
            }
        }
        #endregion

        #region DoSomething
        public void DoOpenHoleUpgradeUI()
        {
            MoudlePlay.NationalTreasureLogic.UINationalTreasureHoleUpgradeLogic.Open(m_nTreasureID, m_nHoleIndex);
        }

        public void DoUnlockHole()
        {
            NationalTreasureChartHoleData iHoleData;
            // Returns without a prompt when the chart has no data for this hole or no unlock cost.
            // Only the first cost entry is used for the box.
            if (!MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartHoleData(out iHoleData, m_nTreasureID, m_iStarHole.index))
            {
                return;
            }
            if (iHoleData.ltUnlockConsume == null || iHoleData.ltUnlockConsume.Count == 0)
            {
                return;
            }
            IdAndIntValue iConsume = iHoleData.ltUnlockConsume[0];
            // Stays 0 when the item has no ItemBaseData row. The value is passed on to the message
            // box.
            int nUnlockItemName = 0;
            ItemBaseData iItem;
            if (AData<ItemBaseData>.Dict.TryGetValue(iConsume.nID, out iItem))
            {
                nUnlockItemName = iItem.name_id;
            }
            int nUnlockItemHadCount = MoudlePlay.ItemLogic.GetItemCountIgnoreBind(iConsume.nID);

            List<UiMessageBoxWithItemLogic.ItemDisplayInfo> ltDisplayData = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
            ltDisplayData.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo(iConsume.nID, iConsume.nValue, nUnlockItemHadCount, UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn));

            UiMessageBoxWithItemLogic.BtnDesc iConfirmBtn = new UiMessageBoxWithItemLogic.BtnDesc();
            iConfirmBtn.strBtnText = CTools.GetTextByStrID(90090046);
            // Checks the cost again when the button is clicked, not when the box opened, since the
            // held count may have changed. On success it sends the unlock request and closes the
            // box. Otherwise it shows a notice and leaves the box open.
            iConfirmBtn.EventCallback = () =>
            {
                if (MoudlePlay.NationalTreasureLogic.CheckEnoughChartHoleUnlockItem(m_nTreasureID, m_iStarHole.index))
                {
                    SendCUnlockTreasureChartHoleMsg1713(m_nTreasureID, m_iStarHole.index);
                    if (MoudlePlay.MessageBoxWithItemLogic.IsShowing)
                    {
                        MoudlePlay.MessageBoxWithItemLogic.Close();
                    }
                }
                else
                {
                    MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162127));
                }
            };
            UiMessageBoxWithItemLogic.BtnDesc iCancelBtn = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90090047));
            MoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn(90162129,
                90162130,
                nUnlockItemName,
                ltDisplayData.ToArray(), iCancelBtn, iConfirmBtn);
        }

        /// <summary>
        /// Only buffers the choice. Nothing reaches the server until Close runs
        /// RealChangeChartHoleType.
        /// </summary>
        public void DoChangedChartHoleType(bool bTreasure, int nTypeOrID)
        {
            m_bTempTreasure = bTreasure;
            m_nTempTypeOrID = nTypeOrID;
        }

        public void OnClickTreasureItem(int nIndex)
        {
            if (EventClickTreasureItem != null)
            {
                EventClickTreasureItem(nIndex);
            }
        }
        #endregion

        #region RealDo
        private void RealChangeChartHoleType()
        {
            // Example: loaded (false, 5) and buffered (true, 12) differ, so one message with
            // treasure true and type 12 is sent, and the loaded pair becomes (true, 12). A
            // buffered ID of 0 is logged and returns without sending or updating the loaded pair.
            if (m_bTempTreasure != m_bTreasure || m_nTempTypeOrID != m_nTypeOrID)
            {
                if (m_nTempTypeOrID == 0)
                {
                    BLog.E("parameter error bTreasure: " + m_bTempTreasure.ToString() + " nTypeOrID:" + m_nTempTypeOrID.ToString());
                    return;
                }
                SendCChangeChartHoleTypeMsg1715(m_nTreasureID, m_bTempTreasure, m_iStarHole.index, m_nTempTypeOrID);
                m_bTreasure = m_bTempTreasure;
                m_nTypeOrID = m_nTempTypeOrID;
            }
        }

        private void SendCUnlockTreasureChartHoleMsg1713(int nTreasureID, int nHoleIndex)
        {
            CUnlockTreasureChartHoleMsg1713 iMsg = new CUnlockTreasureChartHoleMsg1713();
            iMsg.treasureId = nTreasureID;
            iMsg.holeIndex = nHoleIndex;
            ATPackage.Instance.SendToServer(iMsg, CGameMaster.Instance.NetGame);
        }

        private void SendCChangeChartHoleTypeMsg1715(int nTreasureID, bool bTreasure, int nHoleIndex, int nCurrType)
        {
            CChangeChartHoleTypeMsg1715 iMsg = new CChangeChartHoleTypeMsg1715();
            iMsg.treasureId = nTreasureID;
            iMsg.holeIndex = nHoleIndex;
            iMsg.currType = nCurrType;
            iMsg.treasure = bTreasure;
            ATPackage.Instance.SendToServer(iMsg, CGameMaster.Instance.NetGame);
        }
        #endregion
    }
}

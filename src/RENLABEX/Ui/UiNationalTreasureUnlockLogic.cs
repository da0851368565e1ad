/*
 * Handles the unlock window for a single national treasure, chosen by the index given to
 * Open(int). DoUnlock looks up that treasure's data and checks each unlock condition against the
 * player's item counts. It shows a notice at the first shortfall, and it sends the unlock request
 * only when every condition is met. While the window is open it listens to the unlock result event
 * and closes itself on a successful result.
 */
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
namespace RENLABEX.Ui
{
    public class UiNationalTreasureUnlockLogic : BomberUiLogicBase
    {
        private const string strNationalTreasureUnlockWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_UnlockWindow.prefab";
        public const string strNationalTreasureUnlockConsumables = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        public const string strNationalTreasureUnlockUpItim = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab";

        /// <summary>
        /// This index is set only by Open(int), so calling the parameterless Open keeps the value
        /// from before, which starts at 0.
        /// </summary>
        private int m_nCurrentIndex;
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiNationalTreasureUnlockLogic(global::RENLABEX.Game.CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        public void DoUnlock()
        {
            // If no data exists for the index, the method returns without showing a notice or
            // sending anything.
            NationalTreasureData needNationData = MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(m_nCurrentIndex);
            if (needNationData == null)
            {
                return;
            }
            List<IdAndIntValue> list = needNationData.ltUnLockingCondition;

            for (int i = 0; i < list.Count; i++)
            {
                // A condition passes when the player holds at least nValue of the item. For
                // example, needing 5 while holding 3 fails, and needing 5 while holding 5 passes.
                if (list[i].nValue > MoudlePlay.ItemLogic.GetItemCount(list[i].nID))
                {
                    this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104));
                    return;
                }
            }

            // This line is reached only when every condition passes, which includes the case of an
            // empty condition list, where the request is sent at once.
            SendCUnlockTreasureMsg1701(needNationData.iId);
        }

        public void SendCUnlockTreasureMsg1701(int nTreasureID)
        {
            message.CUnlockTreasureMsg1701 send = new message.CUnlockTreasureMsg1701();
            send.treasureId = nTreasureID;
            ATPackage.Instance.SendToServer(send, CGameMaster.Instance.NetGame);
        }

        public void Open(int nIndex)
        {
            m_nCurrentIndex = nIndex;
            Open();
        }

        public override void Open()
        {
            AddNeedResources(strNationalTreasureUnlockWindow, TUiResourceType.EUi);
            AddNeedResources(strNationalTreasureUnlockConsumables, TUiResourceType.EPanel);
            AddNeedResources(strNationalTreasureUnlockUpItim, TUiResourceType.EPanel);
            base.Open();
            // The handler is attached after base.Open() and is removed again in Close, so results
            // are heard only while this logic counts as open.
            MoudlePlay.NationalTreasureLogic.EventUnlockTreasureResult += CloseWindow;
        }

        public override void Close()
        {
            base.Close();
            MoudlePlay.NationalTreasureLogic.EventUnlockTreasureResult -= CloseWindow;
        }

        private void CloseWindow(bool result,int id)
        {
            // A failed result leaves the window open, and the treasure id is not used.
            if (result == true)
            {
                Close();
            }
        }
    }
}

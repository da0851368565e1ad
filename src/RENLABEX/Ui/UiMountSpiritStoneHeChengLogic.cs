/*
 * Runs the spirit stone compound window. It sends compound requests, shows results and tips
 * through a result window created on first use, and takes a special item choice from a choose
 * window. While the window is open, GetResult is the mount logic's compound callback; Close clears
 * that callback, so results are no longer routed here. Both helper windows are created once and
 * reused afterwards.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneHeChengLogic : BomberUiLogicBase
    {
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ui_Mounts_CompoundWindow.prefab";

        private CMoudlePlay m_iMoudlePlay = null;
        private UiMountSpiritStoneResultLogic resultLogic = null;
        private UiMountSpiritStoneHeChengChooseLogic heChengChooseLogic = null;
        public int SpecialId;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
        public UiMountSpiritStoneHeChengLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi);
            // Plain assignment replaces any handler already set on the mount logic rather than
            // adding to it.
            MoudlePlay.LogicMount.EventSpiritStoneHeCheng = GetResult;
            base.Open();
        }

        public override void Close()
        {
            MoudlePlay.LogicMount.EventSpiritStoneHeCheng = null;
            base.Close();
        }

        public void ToGetCostItem(int itemId, int _quickbuynum = 0)
        {
            // Two fixed item ids send the player to exchange or recharge, for Silver and Gold. Any
            // other id found in the item table opens its item tips, and unknown ids do nothing.
            if (itemId == 50000001)
            {
                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, _quickbuynum);
                }
            }
            else if (itemId == 50000002)
            {
                if (m_iMoudlePlay != null)
                {
                    m_iMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _quickbuynum);
                }
            }
            else
            {
                ItemBaseData itemOwnedThis = null;
                if (ItemBaseData.Dict.TryGetValue(itemId, out itemOwnedThis))
                {
                    MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(itemOwnedThis, this, null, false, false, true, false, _quickbuynum);
                }
            }
        }

        public void OnClickHeChengBtn(int id, int num, int specialId)
        {
            // The daily tip is skipped when the stored preference equals today's local date in
            // this format, and the compound request then goes straight to the server. Otherwise
            // the result window opens in tip mode and is handed the target id, count and special
            // item for its later use.
            string str = DateTime.Now.ToString("yyyy:MM:dd");
            if (PlayerPrefs.GetString("SpiritStoneOneDayTip").Equals(str))
            {
                message.CComposeSpiritStoneEquipMsg20117 _msg = new message.CComposeSpiritStoneEquipMsg20117();
                _msg.targetId = id;
                _msg.num = num;
                _msg.specialItemId = specialId;
                ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
            }
            else
            {
                if (resultLogic == null)
                    resultLogic = new UiMountSpiritStoneResultLogic(MoudlePlay);
                resultLogic.Open(SpiritStoneResultType.HeChengTip);
                resultLogic.hechengid = id;
                resultLogic.hechengnum = num;
                resultLogic.specialId = specialId;
            }
        }

        public Action EventRefreshUi;
        public void GetResult(SComposeSpiritStoneEquipResultMsg20118 msg)
        {
            if (EventRefreshUi != null)
                EventRefreshUi();
            if (resultLogic == null)
                resultLogic = new UiMountSpiritStoneResultLogic(MoudlePlay);
            // The refresh fires first. Then the result window's item list is replaced with the
            // returned ids, and the window opens in compound mode with this logic attached.
            resultLogic.hechengItems.Clear();
            resultLogic.hechengItems.AddRange(msg.itemIds);
            resultLogic.heChengLogic = this;
            resultLogic.Open(SpiritStoneResultType.HeCheng);
        }

        public void OnClickSpecialBtn()
        {
            if(heChengChooseLogic == null)
                heChengChooseLogic = new UiMountSpiritStoneHeChengChooseLogic(MoudlePlay);
            // The callback is reassigned before each open, so the chosen id lands in SpecialId and
            // the window refreshes.
            heChengChooseLogic.EventChooseEnter = EventChooseEnter;
            heChengChooseLogic.Open();
        }
        private void EventChooseEnter(int specialId)
        {
            SpecialId = specialId;
            if (EventRefreshUi != null)
                EventRefreshUi();
        }
    }
}

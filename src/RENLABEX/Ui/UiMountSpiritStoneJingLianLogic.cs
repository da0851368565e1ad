/*
 * Lists spirit stones from the bag for selection, sends a CRebuildSpiritStoneEquipMsg20115 request
 * to the server and handles its reply. Open assigns GetResult to
 * LogicMount.EventSpiritStoneJingLian and Close sets that event to null, so replies reach this
 * instance only while it is open. GetAllSpiritStone(quality, holeId) narrows the bag by quality
 * and/or hole, drops stones that sit in any hole and sorts the rest by GS, highest first. On a
 * reply, GetResult updates the bag, fires EventRefreshUi and opens a reused
 * UiMountSpiritStoneResultLogic that is linked back to this instance.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneJingLianLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Loaded as the EUi resource in Open; strItem below is loaded as an EPanel resource.
        /// </summary>
        public const string strPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ui_Mounts_RefineWindow.prefab";

        public const string strItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/EquipmentDecompose_itemModel.prefab";

        private CMoudlePlay m_iMoudlePlay;

        /// <summary>
        /// Created on the first reply and reused afterwards, so one result window serves every
        /// later reply.
        /// </summary>
        private UiMountSpiritStoneResultLogic resultLogic;
        /// <summary>
        /// Fired after the bag changes in GetResult, and again by the result window's JingLian
        /// buttons.
        /// </summary>
        public Action EventRefreshUi;

        public CLogicItem ItemLogic => m_iMoudlePlay.ItemLogic;

        public CMoudlePlay MoudlePlay => m_iMoudlePlay;

        public UiMountSpiritStoneJingLianLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(strPath, TUiResourceType.EUi, false);
            AddNeedResources(strItem, TUiResourceType.EPanel, false);

            // Plain assignment replaces any handler already on the event rather than adding to it.
            MoudlePlay.LogicMount.EventSpiritStoneJingLian = GetResult;

            base.Open();
        }

        public override void Close()
        {
            MoudlePlay.LogicMount.EventSpiritStoneJingLian = null;
            base.Close();
        }

        /// <summary>
        /// Returns the bag's own Cells list: unfiltered, unsorted and including stones that are in
        /// holes.
        /// </summary>
        public List<CItemBaseCell> GetAllSpiritStone()
        {

            return ItemLogic.GetSpiritsStoneBag().Cells;
        }

        /// <summary>
        /// A quality of 0 and a holeId of "0" each mean "no filter"; holeId must not be null.
        /// Example: quality 3 with holeId "0" takes the quality-only branch. The result is always a
        /// new list, so sorting it never reorders the bag's Cells.
        /// </summary>
        public List<CItemBaseCell> GetAllSpiritStone(int quality, string holeId)
        {

            List<CItemBaseCell> tempCellList = new List<CItemBaseCell>();
            List<CItemBaseCell> tempList = new List<CItemBaseCell>();
            CBagInfo SpiritBagInfo = ItemLogic.GetSpiritsStoneBag();
            // holeId is compared as a string with "0", not parsed as a number.
            if (quality != 0 && !holeId.Equals(0.ToString()))
            {
                tempCellList = GetSpiritStoneByHole(holeId, GetSpiritStoneByQuality(quality, SpiritBagInfo.Cells));
            }
            else if (quality != 0)
            {
                tempCellList = GetSpiritStoneByQuality(quality, SpiritBagInfo.Cells);
            }
            else if (!holeId.Equals(0.ToString()))
            {
                tempCellList = GetSpiritStoneByHole(holeId, SpiritBagInfo.Cells);
            }
            else
            {
                tempCellList = SpiritBagInfo.Cells;
            }
            for (int i = 0; i < tempCellList.Count; i++)
            {
                // Every cell's Meta is expected to be a CMountSpiritStonePartItemInfo, because
                // CheckIsEquiped reads its strUid.
                if (!CheckIsEquiped(tempCellList[i].Meta as CMountSpiritStonePartItemInfo))
                {
                    tempList.Add(tempCellList[i]);
                }
            }


            // List.Sort is not stable, so stones with equal GS may come out in any order.
            tempList.Sort(SortByGsValue);
            return tempList;
        }
        /// <summary>
        /// Orders by descending GS. Example: a.GS 120 and b.GS 80 give -1, so a comes first. Null
        /// cells and non-stone metas compare as equal.
        /// </summary>
        private int SortByGsValue(CItemBaseCell x, CItemBaseCell y)
        {
            int desc = 1;
            if (x != null && y != null)
            {
                CMountSpiritStonePartItemInfo a = x.Meta as CMountSpiritStonePartItemInfo;
                CMountSpiritStonePartItemInfo b = y.Meta as CMountSpiritStonePartItemInfo;
                if (a != null && b != null)
                {
                    if (a.GS > b.GS)
                        return -desc;
                    if (a.GS < b.GS)
                        return desc;
                    else
                        return 0;

                }
            }
            return 0;
        }

        /// <summary>
        /// Linear scan of every hole, matching on strUid. A null or empty hole list gives false.
        /// </summary>
        public bool CheckIsEquiped(CMountSpiritStonePartItemInfo info)
        {
            List<CMountSpiritStoneHoleInfo> spiritHoles = MoudlePlay.LogicMount.SpiritStoneHoles;
            if (spiritHoles != null && spiritHoles.Count > 0)
            {
                for (int i = 0; i < spiritHoles.Count; i++)
                {
                    if (spiritHoles[i].PartItem != null && spiritHoles[i].PartItem.strUid == info.strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Builds a new list and leaves the input unchanged. Each Meta is cast without a null
        /// check.
        /// </summary>
        public List<CItemBaseCell> GetSpiritStoneByQuality(int quality, List<CItemBaseCell> temp)
        {
            List<CItemBaseCell> tempList = new List<CItemBaseCell>();
            for (int i = 0; i < temp.Count; i++)
            {
                if ((temp[i].Meta as CMountSpiritStonePartItemInfo).Data.quality == quality)
                {
                    tempList.Add(temp[i]);
                }
            }
            return tempList;
        }
        /// <summary>
        /// Compares the stone data's hole with holeId as strings. Builds a new list and leaves the
        /// input unchanged.
        /// </summary>
        public List<CItemBaseCell> GetSpiritStoneByHole(string holeId, List<CItemBaseCell> temp)
        {
            List<CItemBaseCell> tempList = new List<CItemBaseCell>();
            for (int i = 0; i < temp.Count; i++)
            {
                if ((temp[i].Meta as CMountSpiritStonePartItemInfo).Data.hole == holeId)
                {
                    tempList.Add(temp[i]);
                }
            }
            return tempList;
        }
        /// <summary>
        /// Copies the cost item ids into the message in their given order. The reply arrives
        /// through EventSpiritStoneJingLian, so it is handled only if this logic is still open.
        /// </summary>
        public void OnClickJingLianBtn(string id, List<string> items, int posId)
        {
            CRebuildSpiritStoneEquipMsg20115 msg = new CRebuildSpiritStoneEquipMsg20115();
            msg.equipId = id;
            for (int i = 0; i < items.Count; i++)
            {
                msg.costItemIds.Add(items[i]);
            }
            msg.posId = posId;
            ATPackage.Instance.SendToServer(msg, m_iMoudlePlay.Master.NetGame, null);

        }

        /// <summary>
        /// The list is refreshed once the bag holds the server's result, so it shows the bag as
        /// the server left it, even on failure.
        /// </summary>
        public void GetResult(SRebuildSpiritStoneEquipResultMsg20116 msg)
        {
            if (resultLogic == null)
            {
                resultLogic = new UiMountSpiritStoneResultLogic(MoudlePlay);
            }
            // Set on every reply so that the result window's buttons can refresh and close this
            // instance.
            resultLogic.jingLianLogic = this;
            if (msg.rst)
            {
                // A success that carries no stone only refreshes the list; no result window opens.
                if (msg.spiritStoneEquip == null)
                {
                    if (EventRefreshUi != null)
                        EventRefreshUi();
                    return;
                }

                // The bag is updated before EventRefreshUi fires, so the refresh reads the new
                // stone.
                CMountSpiritStonePartItemInfo newItem = new CMountSpiritStonePartItemInfo(msg.spiritStoneEquip);
                if (newItem != null)
                    MoudlePlay.ItemLogic.GetSpiritsStoneBag().ChangeByStrId(newItem);
                if (EventRefreshUi != null)
                    EventRefreshUi();

                // Replaced on each success, so the window shows only the stone from this reply.
                resultLogic.resultInfos = new List<CMountSpiritStonePartItemInfo>();
                resultLogic.resultInfos.Add(newItem);
                resultLogic.Open(SpiritStoneResultType.JinglianSucess);
            }
            else
            {
                //精炼失败
                if (EventRefreshUi != null)
                    EventRefreshUi();
                // resultInfos is not touched on failure, so it keeps whatever an earlier success
                // left there.
                resultLogic.Open(SpiritStoneResultType.JingLianFailed);
            }
        }
    }

}

/*
 * Gathers bag items for bulk decomposition in one of several modes, turns a selection into a
 * confirmation prompt and a CEquipResolve786 request, and forwards the server's
 * SEquipResolveResult785 reply. GetAllSellItemsByQuality or GetAllSellItemsByRefiningType rebuild
 * the shared cellList, which is sorted and padded with nulls before the UI reads it.
 * OnClickDecompose decides whether a confirmation box is needed, and OnSureDecompose calls
 * DoDecompose and then raises EventOnSureDecompose. EDecomposeType steers every step. Open
 * registers the reply handler and Close unregisters it, clears the list and resets the mode.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteExtra;
    using message;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// UI logic for the quick decompose window, tied to one CMoudlePlay for item, network and
    /// notice access.
    /// </summary>
    public class UiBagQuickDecomposeLogic : BomberUiLogicBase
    {
        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_Equipment_DecomposeWindow.prefab";
        public const string const_strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/EquipmentDecompose_itemModel.prefab";
        /// <summary>
        /// This and the next three constants are text ids looked up through
        /// AData&lt;TxtData&gt;.Dict or CTools.GetTextByStrID for notices and the confirmation box.
        /// </summary>
        private const int EquipDecomposeNoneSelected = 90095707;
        private const int EquipDecomposeConformTxt = 90095742;
        private const int EquipDecomposeConformTitle = 90095855;
        private const int EquipDecomposeConformItemTxt = 90095743;
        /// <summary>
        /// Raised by the EDecomposeType setter only when the mode actually changes, including the
        /// reset to E_Equip done by Close.
        /// </summary>
        public System.Action EventUpdateList;
        /// <summary>
        /// Raised after a decompose request has been sent, not when the server answers.
        /// </summary>
        public System.Action EventOnSureDecompose;
        private CMoudlePlay m_iMoudlePlay;
        private E_DecomposeType m_eDecomposeType = E_DecomposeType.E_Equip;
        /// <summary>
        /// Receives the result field of each SEquipResolveResult785 while the window is registered
        /// between Open and Close.
        /// </summary>
        public Action<int> OnDecomposeResult;
        /// <summary>
        /// Shared result list, reused across rebuilds: each GetAllSellItems call clears and refills
        /// this same instance and returns it, so callers holding an earlier reference see it
        /// change. Null after Close until the next rebuild.
        /// </summary>
        private List<CItemBaseCell> cellList;
        /// <summary>
        /// Minimum length the result list is padded to with null entries.
        /// </summary>
        private int leftMinCount = 0x18;
        /// <summary>
        /// Running sale price total, rebuilt only by GetAllSellItemsByQuality; refining rebuilds
        /// reset it to zero.
        /// </summary>
        private int _sellMoney;

        public UiBagQuickDecomposeLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Only values 1 to 3 are taken as a mode; any other value leaves the current
        /// EDecomposeType unchanged. Assigning through the property may raise EventUpdateList.
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
            if ((nPara1 >= 1) && (nPara1 <= 3))
            {
                this.EDecomposeType = (E_DecomposeType) nPara1;
            }
        }

        /// <summary>
        /// Closes this window before opening the settings window on its AutoFight page.
        /// </summary>
        public void ShowAutoSetting()
        {
            this.Close();
            this.m_iMoudlePlay.Master.LogicSetting.Open(UiSettingLogic.E_SettingType.AutoFight);
        }

        /// <summary>
        /// Appends nulls until the list holds nMinCount entries; a longer list or a null list is
        /// left as is. For example, with 5 cells and a minimum of 24, 19 nulls are added.
        /// </summary>
        public void ComplementMinCount(int nMinCount)
        {
            if ((this.cellList != null) && (this.cellList.Count < nMinCount))
            {
                int num = nMinCount - this.cellList.Count;
                for (int i = 0; i < num; i++)
                {
                    this.cellList.Add(null);
                }
            }
        }

        /// <summary>
        /// Clearing the list and resetting the mode happen before base.Close; the mode reset goes
        /// through the property, so EventUpdateList fires if the window was in another mode.
        /// </summary>
        public override void Close()
        {
            this.cellList = null;
            this.EDecomposeType = E_DecomposeType.E_Equip;
            Action<SEquipResolveResult785> method = new Action<SEquipResolveResult785>(this.HandleEquipResolveResult);
            // Removes the reply handler that Open registered for message id 0x311.
            ATPackage.Instance.UnregistResponseCallBack<SEquipResolveResult785>(0x311, method);
            base.Close();
        }

        /// <summary>
        /// Builds the request for the current mode: non-refining modes send the uid of each cell,
        /// refining sends item counts merged per model id. Null cells, such as list padding, are
        /// skipped.
        /// </summary>
        public void DoDecompose(params CItemBaseCell[] cells)
        {
            CEquipResolve786 obj2 = new CEquipResolve786();
            obj2.type = (int) this.EDecomposeType;
            // The request's type field is the numeric mode value, set above.
            if (this.EDecomposeType != E_DecomposeType.E_Refining)
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    if ((cells[i] != null) && (cells[i].Meta != null))
                    {
                        obj2.equipId.Add(cells[i].Meta.strUid);
                    }
                }
            }
            else
            {
                // Merges cells of the same model so each model id is sent once. For example, cells
                // of one model with counts 10 and 2 become a single entry with value 12.
                Dictionary<int, IntIntKeyVal> dictionary = new Dictionary<int, IntIntKeyVal>();
                for (int j = 0; j < cells.Length; j++)
                {
                    CItemBaseCell cell = cells[j];
                    if (cell != null)
                    {
                        if (!dictionary.ContainsKey(cell.Meta.nModelId))
                        {
                            IntIntKeyVal val = new IntIntKeyVal();
                            val.key = cell.Meta.nModelId;
                            val.value = cell.Count;
                            dictionary.Add(cell.Meta.nModelId, val);
                        }
                        else
                        {
                            dictionary[cell.Meta.nModelId].value += cell.Count;
                        }
                    }
                }
                foreach (KeyValuePair<int, IntIntKeyVal> pair in dictionary)
                {
                    obj2.kvInfo.Add(pair.Value);
                }
            }
            // Fire and forget: the outcome arrives later through HandleEquipResolveResult.
            ATPackage.Instance.SendToServer(obj2, this.m_iMoudlePlay.Master.NetGame, null);
        }

        public List<CItemBaseCell> GetAllCanSellitems()
        {
            return this.cellList;
        }

        /// <summary>
        /// Returns null when sellQuality is null. Otherwise it rebuilds cellList from bag type 2
        /// and keeps cells whose quality is in sellQuality, whose model can be sold and whose model
        /// type matches the mode. Each kept cell adds its model's sell price to _sellMoney once,
        /// whatever its count. In E_Refining mode nothing is collected, so the result is padding
        /// only.
        /// </summary>
        public List<CItemBaseCell> GetAllSellItemsByQuality(List<E_Quality> sellQuality)
        {
            if (sellQuality == null)
            {
                return null;
            }
            if (this.cellList == null)
            {
                this.cellList = new List<CItemBaseCell>();
            }
            this._sellMoney = 0;
            this.cellList.Clear();
            if (this.EDecomposeType != E_DecomposeType.E_Refining)
            {
                CItemBaseCell[] cellArray = this.ItemLogic.GetBagByType(2).Cells.ToArray();
                for (int i = 0; i < cellArray.Length; i++)
                {
                    if (this.EDecomposeType == E_DecomposeType.E_Equip)
                    {
                        // Equip mode keeps only model type 0x63.
                        if ((((cellArray[i] != null) && sellQuality.Contains((E_Quality) cellArray[i].Meta.aModelData.quality)) && cellArray[i].Meta.aModelData.CanSell) && (0x63 == cellArray[i].Meta.aModelData.type))
                        {
                            this.cellList.Add(cellArray[i]);
                            this._sellMoney += cellArray[i].Meta.aModelData.sell;
                        }
                    }
                    else if (this.EDecomposeType == E_DecomposeType.E_MountPart)
                    {
                        // Mount part mode keeps only model type 0x14.
                        if ((((cellArray[i] != null) && sellQuality.Contains((E_Quality) cellArray[i].Meta.aModelData.quality)) && cellArray[i].Meta.aModelData.CanSell) && (0x14 == cellArray[i].Meta.aModelData.type))
                        {
                            this.cellList.Add(cellArray[i]);
                            this._sellMoney += cellArray[i].Meta.aModelData.sell;
                        }
                    }
                }
            }
            // Sorting must come before padding, because SortCompareQuality reads Meta on both
            // cells and the nulls added by ComplementMinCount have none.
            this.cellList.Sort(new Comparison<CItemBaseCell>(this.SortCompareQuality));
            this.ComplementMinCount(this.leftMinCount);
            return this.cellList;
        }

        /// <summary>
        /// Rebuilds cellList for refining by scanning every item of every bag. Each qualifying
        /// stack is split into new cells of at most nSingleGroupNum items. Outside E_Refining mode
        /// the result is padding only.
        /// </summary>
        public List<CItemBaseCell> GetAllSellItemsByRefiningType(E_RefiningType eRefiningType)
        {
            if (this.cellList == null)
            {
                this.cellList = new List<CItemBaseCell>();
            }
            this._sellMoney = 0;
            this.cellList.Clear();
            if (this.EDecomposeType == E_DecomposeType.E_Refining)
            {
                RefiningData data;
                CItemBaseInfo itemBaseInfo = null;
                for (int i = 0; i < this.ItemLogic.GetBagList().Count; i++)
                {
                    for (int index = 0; index < this.ItemLogic.GetBagList()[i].Items.Count; index++)
                    {
                        itemBaseInfo = this.ItemLogic.GetBagList()[i].Items[index];
                        // An item qualifies only if it has no expiry time, passes CRefiningFilter
                        // for the requested type, has a RefiningData entry for its nRefiningID and
                        // a positive group size. The positive size also keeps the later division
                        // and modulo from dividing by zero.
                        if (((itemBaseInfo.nExLimitTime == 0L) && CRefiningFilter.Instance.Filter(itemBaseInfo, eRefiningType)) && (AData<RefiningData>.Dict.TryGetValue(itemBaseInfo.aModelData.nRefiningID, out data) && ((itemBaseInfo != null) && (itemBaseInfo.aModelData != null))) && (data.nSingleGroupNum > 0))
                        {
                            // num2 holds how many items of this stack are still unplaced.
                            int num4;
                            int num2 = itemBaseInfo.nCount;
                            // Tops up only the first cell of the same model that is below the
                            // group size, then stops looking. For example, with a group size of
                            // 10, an existing cell holding 7 and a new stack of 15, that cell
                            // becomes 10 and 12 items remain.
                            for (int j = 0; j < this.cellList.Count; j++)
                            {
                                if ((this.cellList[j].Meta.nModelId == itemBaseInfo.nModelId) && (this.cellList[j].Count < data.nSingleGroupNum))
                                {
                                    int num5 = data.nSingleGroupNum - this.cellList[j].Count;
                                    if (num2 <= num5)
                                    {
                                        this.cellList[j].Count += num2;
                                        num2 = 0;
                                        break;
                                    }
                                    num2 -= num5;
                                    this.cellList[j].Count = data.nSingleGroupNum;
                                    break;
                                }
                            }
                            // The remainder becomes full cells plus one partial cell. Continuing
                            // the example, 12 remaining items become one cell of 10 and one cell
                            // of 2.
                            if (num2 > 0)
                            {
                                int num3 = num2 / data.nSingleGroupNum;
                                for (num4 = 0; num4 < num3; num4++)
                                {
                                    // Each new cell wraps the same CItemBaseInfo with its own
                                    // Count, so groups of one stack share their item data.
                                    CItemBaseCell item = new CItemBaseCell(itemBaseInfo);
                                    item.Count = data.nSingleGroupNum;
                                    this.cellList.Add(item);
                                }
                                num4 = num2 % data.nSingleGroupNum;
                                if (num4 > 0)
                                {
                                    CItemBaseCell cell2 = new CItemBaseCell(itemBaseInfo);
                                    cell2.Count = num4;
                                    this.cellList.Add(cell2);
                                }
                            }
                        }
                    }
                }
            }
            // Sorted before padding for the same reason as in GetAllSellItemsByQuality.
            this.cellList.Sort(new Comparison<CItemBaseCell>(this.SortCompareQuality));
            this.ComplementMinCount(this.leftMinCount);
            return this.cellList;
        }

        /// <summary>
        /// Value from the latest rebuild; zero after a refining rebuild.
        /// </summary>
        public int GetAllsellMoney()
        {
            return this._sellMoney;
        }

        /// <summary>
        /// Sums what decomposing the given cells yields, keyed by item data id. Only cells whose
        /// item kind matches the current mode count. Null cells and cells without Meta are skipped,
        /// and a null list returns null.
        /// </summary>
        public Dictionary<int, int> GetDecomposeItems(List<CItemBaseCell> cellList, bool isOnlyRefined = false)
        {
            if (cellList == null)
            {
                return null;
            }
            Dictionary<int, int> dictionary = null;
            if (dictionary == null)
            {
                dictionary = new Dictionary<int, int>();
                for (int i = 0; i < cellList.Count; i++)
                {
                    CItemBaseCell cell = cellList[i];
                    if ((cell != null) && (cell.Meta != null))
                    {
                        CEquipItemInfo meta;
                        int num7;
                        // Equip mode adds the model's explain_result, unless isOnlyRefined is set,
                        // plus the equipment's decomposeBackItems when it is refined. These
                        // amounts are added once per cell, not multiplied by Count.
                        if ((cell.Meta.GetItemType() == ItemType.Equip) && (this.EDecomposeType == E_DecomposeType.E_Equip))
                        {
                            if (!isOnlyRefined)
                            {
                                ItemNeed[] explainResult = cell.Meta.aModelData.equip.explain_result;
                                if (explainResult != null)
                                {
                                    for (int j = 0; j < explainResult.Length; j++)
                                    {
                                        ItemNeed need1 = explainResult[j];
                                        if (dictionary.ContainsKey(need1.nItemDataID))
                                        {
                                            dictionary[need1.nItemDataID] += need1.nNumber;
                                        }
                                        else
                                        {
                                            dictionary.Add(need1.nItemDataID, need1.nNumber);
                                        }
                                    }
                                }
                            }
                            meta = cell.Meta as CEquipItemInfo;
                            if ((meta != null) && meta.IsRefined())
                            {
                                int refinedCount = meta.RefinedCount;
                                for (num7 = 0; num7 < meta.decomposeBackItems.Length; num7++)
                                {
                                    ItemNeed need2 = meta.decomposeBackItems[num7];
                                    if (dictionary.ContainsKey(need2.nItemDataID))
                                    {
                                        dictionary[need2.nItemDataID] += need2.nNumber;
                                    }
                                    else
                                    {
                                        dictionary.Add(need2.nItemDataID, need2.nNumber);
                                    }
                                }
                            }
                        }
                        else if ((cell.Meta.GetItemType() == ItemType.MountPart) && (this.EDecomposeType == E_DecomposeType.E_MountPart))
                        {
                            ItemNeed[] mountPartDecomposeItems = cell.Meta.aModelData.MountPartDecomposeItems;
                            if (mountPartDecomposeItems != null)
                            {
                                for (num7 = 0; num7 < mountPartDecomposeItems.Length; num7++)
                                {
                                    ItemNeed need3 = mountPartDecomposeItems[num7];
                                    if (dictionary.ContainsKey(need3.nItemDataID))
                                    {
                                        dictionary[need3.nItemDataID] += need3.nNumber;
                                    }
                                    else
                                    {
                                        dictionary.Add(need3.nItemDataID, need3.nNumber);
                                    }
                                }
                            }
                        }
                        else if ((cell.Meta.aModelData.nRefiningID != 0) && (this.EDecomposeType == E_DecomposeType.E_Refining))
                        {
                            RefiningData data;
                            if (AData<RefiningData>.Dict.TryGetValue(cell.Meta.aModelData.nRefiningID, out data))
                            {
                                ItemNeed[] arrExplainResult = data.arrExplainResult;
                                if (arrExplainResult != null)
                                {
                                    for (num7 = 0; num7 < arrExplainResult.Length; num7++)
                                    {
                                        ItemNeed need4 = arrExplainResult[num7];
                                        if (dictionary.ContainsKey(need4.nItemDataID))
                                        {
                                            dictionary[need4.nItemDataID] += need4.nNumber * cell.Count;
                                        }
                                        else
                                        {
                                            dictionary.Add(need4.nItemDataID, need4.nNumber * cell.Count);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (dictionary == null)
            {
                return new Dictionary<int, int>();
            }
            return dictionary;
        }

        /// <summary>
        /// Totals selected item counts per model id for refining-capable cells; it returns an empty
        /// dictionary in any other mode. The list must not be null.
        /// </summary>
        public Dictionary<int, int> GetRefiningItems(List<CItemBaseCell> cellList)
        {
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            for (int i = 0; i < cellList.Count; i++)
            {
                CItemBaseCell cell = cellList[i];
                if ((((cell != null) && (cell.Meta != null)) && (cell.Meta.aModelData.nRefiningID != 0)) && (this.EDecomposeType == E_DecomposeType.E_Refining))
                {
                    if (dictionary.ContainsKey(cell.Meta.nModelId))
                    {
                        dictionary[cell.Meta.nModelId] += cell.Count;
                    }
                    else
                    {
                        dictionary.Add(cell.Meta.nModelId, cell.Count);
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Runs when the reply to a decompose request arrives, between Open and Close.
        /// </summary>
        private void HandleEquipResolveResult(SEquipResolveResult785 msg)
        {
            if (this.OnDecomposeResult != null)
            {
                this.OnDecomposeResult(msg.result);
            }
        }

        /// <summary>
        /// Scans cellList backwards for a non-null cell whose model quality equals 4. A rebuild
        /// must have run first, because cellList is null after Close.
        /// </summary>
        public bool IsContainPurpleEquip()
        {
            for (int i = this.cellList.Count; i > 0; i--)
            {
                if ((this.cellList[i - 1] != null) && (this.cellList[i - 1].Meta.aModelData.quality == 4))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reopening while already showing goes through Close, which also resets the mode to
        /// E_Equip and drops the list. The handler is registered before base.Open so replies are
        /// caught from then on.
        /// </summary>
        public override void Open()
        {
            if (base.IsShowing)
            {
                this.Close();
            }
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_Equipment_DecomposeWindow.prefab", TUiResourceType.EUi, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/EquipmentDecompose_itemModel.prefab", TUiResourceType.EPanel, false);
            this.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", TUiResourceType.EPanel, false);
            Action<SEquipResolveResult785> method = new Action<SEquipResolveResult785>(this.HandleEquipResolveResult);
            ATPackage.Instance.RegistResponseCallback<SEquipResolveResult785>(0x311, method);
            base.Open();
        }

        public void OpenDetialDialog(CItemBaseInfo info)
        {
            new UiItemCompareDiffBackgroundLogic(this.m_iMoudlePlay).OpenWithItemInfo(info, false, true, false, false, true, true, false);
        }

        /// <summary>
        /// Picks the flow by mode. Equip asks for confirmation when any selected equipment is
        /// refined or has quality 5 or higher, and otherwise decomposes directly or shows a notice
        /// for an empty selection. Mount part and the last mode decompose directly when the
        /// selection is not empty. Refining always asks, listing the items being consumed.
        /// </summary>
        public void OnClickDecompose(List<CItemBaseCell> selectedCells)
        {
            UiMessageBoxLogic logic = new UiMessageBoxLogic();
            string msg = "";
            TxtData data = null;
            // Default text, replaced in every path that opens a confirmation box.
            if (AData<TxtData>.Dict.TryGetValue(EquipDecomposeConformTxt, out data))
            {
                msg = data.Txt;
            }
            string str2 = "";
            bool flag = false;
            switch (this.EDecomposeType)
            {
                case E_DecomposeType.E_Equip:
                {
                    List<CItemBaseCell> list = new List<CItemBaseCell>();
                    for (int j = 0; j < selectedCells.Count; j++)
                    {
                        if (selectedCells[j] != null)
                        {
                            // Each non-null selected cell is read as CEquipItemInfo here, so equip
                            // mode expects only equipment cells.
                            if ((selectedCells[j].Meta as CEquipItemInfo).IsRefined())
                            {
                                list.Add(selectedCells[j]);
                            }
                            if (selectedCells[j].Meta.nQuality >= 5)
                            {
                                flag = true;
                            }
                        }
                    }
                    if ((list.Count > 0) || flag)
                    {
                        // The prompt lists the combined outputs: each entry is formatted with its
                        // quality-styled name and amount, and the joined string is placed into the
                        // confirmation text.
                        Dictionary<int, int> decomposeItems = this.GetDecomposeItems(selectedCells, false);
                        foreach (int num2 in decomposeItems.Keys)
                        {
                            ItemBaseData data3 = null;
                            int key = num2;
                            int num4 = decomposeItems[num2];
                            if (AData<ItemBaseData>.Dict.TryGetValue(key, out data3))
                            {
                                string nameFormat = TxtData.GetItemNameFormatedByQuality(data3.quality, data3.name);
                                str2 = str2 + CTools.GetTextByStrID(EquipDecomposeConformItemTxt, nameFormat, num4);
                            }
                        }
                        msg = CTools.GetTextByStrID(EquipDecomposeConformTxt, str2);
                        string title = "";
                        if (AData<TxtData>.Dict.TryGetValue(EquipDecomposeConformTitle, out data))
                        {
                            title = data.Txt;
                        }
                        // selectedCells is captured, and ToArray runs only when the confirm button
                        // is pressed, so changes made to the list before then change what is sent.
                        UiMessageBoxLogic.DelegateBtnCallBack sureBtnCallBack = () => this.OnSureDecompose(selectedCells.ToArray());
                        logic.OpenAskBox(msg, sureBtnCallBack, title);
                    }
                    else if ((selectedCells != null) && (selectedCells.Count != 0))
                    {
                        this.OnSureDecompose(selectedCells.ToArray());
                    }
                    else
                    {
                        this.MoudlePlay.ShowNotice(EquipDecomposeNoneSelected, 0);
                    }
                    return;
                }
                case E_DecomposeType.E_MountPart:
                    if (selectedCells.Count != 0)
                    {
                        this.OnSureDecompose(selectedCells.ToArray());
                        return;
                    }
                    this.MoudlePlay.ShowNotice(90161924, 0);
                    return;

                case E_DecomposeType.E_Refining:
                {
                    if (selectedCells.Count == 0)
                    {
                        this.MoudlePlay.ShowNotice(90161924, 0);
                        return;
                    }
                    string title = CTools.GetTextByStrID(90161929);
                    // The refining prompt lists the inputs per model, not the outputs.
                    Dictionary<int, int> refiningItems = this.GetRefiningItems(selectedCells);
                    foreach (int num5 in refiningItems.Keys)
                    {
                        ItemBaseData data4 = null;
                        int num6 = refiningItems[num5];
                        if (AData<ItemBaseData>.Dict.TryGetValue(num5, out data4))
                        {
                            string txt = CTools.GetTextByStrID(data4.name_id);
                            txt = TxtData.GetItemNameFormatedByQuality(data4.quality, txt);
                            str2 = str2 + CTools.GetTextByStrID(90161923, txt, num6);
                        }
                    }
                    msg = CTools.GetTextByStrID(90161922, str2);
                    // As in equip mode, the array is taken from the list only when the user
                    // confirms.
                    UiMessageBoxLogic.DelegateBtnCallBack b = () => this.OnSureDecompose(selectedCells.ToArray());
                    logic.OpenAskBox(msg, b, title);
                    return;
                }
                case E_DecomposeType.E_EightDiagramEquip:
                    if (selectedCells.Count != 0)
                    {
                        this.OnSureDecompose(selectedCells.ToArray());
                        return;
                    }
                    this.MoudlePlay.ShowNotice(90161924, 0);
                    return;
            }
        }

        /// <summary>
        /// Sends the request and then lets listeners react, for example to refresh the list.
        /// </summary>
        private void OnSureDecompose(params CItemBaseCell[] cells)
        {
            this.DoDecompose(cells);
            if (this.EventOnSureDecompose != null)
            {
                this.EventOnSureDecompose();
            }
        }

        public void SendAutoSellStateMsg(List<int> qualityList)
        {
            this.m_iMoudlePlay.ItemLogic.SendAutoSellStateMsg(qualityList);
        }

        /// <summary>
        /// Orders cells by descending model quality, with equal qualities comparing as 0. Cells
        /// must be non-null.
        /// </summary>
        private int SortCompareQuality(CItemBaseCell a, CItemBaseCell b)
        {
            if (a.Meta.aModelData.quality > b.Meta.aModelData.quality)
            {
                return -1;
            }
            if (a.Meta.aModelData.quality < b.Meta.aModelData.quality)
            {
                return 1;
            }
            return 0;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.UI_EquipDecompose;
        }

        /// <summary>
        /// Setting an equal value does nothing, which avoids needless list refreshes.
        /// </summary>
        public E_DecomposeType EDecomposeType
        {
            get
            {
                return this.m_eDecomposeType;
            }
            set
            {
                if (this.m_eDecomposeType != value)
                {
                    this.m_eDecomposeType = value;
                    if (this.EventUpdateList != null)
                    {
                        this.EventUpdateList();
                    }
                }
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public CLogicItem ItemLogic
        {
            get
            {
                return this.m_iMoudlePlay.ItemLogic;
            }
        }
    }
}

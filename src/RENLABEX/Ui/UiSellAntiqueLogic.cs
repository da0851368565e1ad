/*
 * Backs the NPC sell window. Open(service) builds the sellable antiques from the item logic's
 * inventory, keeping only those that pass IsFinish, and prices each through the service. It also
 * builds a type menu headed by an entry with id 0, and opens the window only if something is
 * sellable. Picking a menu entry filters the shown list, and picking a row sets the selected
 * antique. SellBox asks for confirmation, and its callback sends the sell message. The server
 * result shows the success popup, updates the service and closes the window once nothing sellable
 * remains. Close empties every list and removes both handlers, and bSelling blocks row changes
 * while a request is pending.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using RENLABEX.Net;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    ///售卖界面用到的类
    /// </summary>
    public class SellAntique
    {
        /// <summary>
        /// Price and coin type are fixed when the list is built and are not recomputed afterwards.
        /// </summary>
        public CAntiqueItemInfo info;
        public int nMoney;
        public E_CoinType eMoneyType;
    }
    /// <summary>
    /// 售卖界面，包含的Menu
    /// </summary>
    public class SellAntiqueMenu
    {
        /// <summary>
        /// For the head entry nId is 0; for the others it is the antique type's iId.
        /// </summary>
        public int nId = -1;
        public string strName = "";
        public SellAntiqueMenu(int id, string _strName)
        {
            nId = id;
            strName = _strName;
        }
    }

    public class UiSellAntiqueLogic : BomberUiLogicBase
    {
        public delegate void DelegateUpdateSellAntique(bool b_Result);

        public const string const_StrSellAntique = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_SellWindow/ui_Antique_SellWindow.prefab";

        public const string const_strDealAntiqueNpcModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard.prefab";

        public const string const_strDealAntiqueNpcTraitModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_TradingMarketWindow/AntiqueSell_DealerCard_DelerModel.prefab";

        //卖界面，显示联盟属性资源路径
        /// <summary>
        ///一键出售界面，显示联盟属性资源路径
        /// </summary>
        public const string strCellPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Antique_CommonMowdel/Antiquecommon_AntiqueModel.prefab";

        /// <summary>
        /// Moudle
        /// </summary>
        public CMoudlePlay m_aMoudlePlay;
        #region 售卖古玩
        /// <summary>
        ///所有的售卖的古玩
        /// </summary>
        public List<SellAntique> m_ltSellAntique = null;
        /// <summary>
        /// 当前显示的古玩
        /// </summary>
        public List<SellAntique> m_ltSelectAntiqueList = null;
        /// <summary>
        /// 当前选中的古玩
        /// </summary>
        private SellAntique m_aSelectAntique = null;




        /// <summary>
        /// 当前选中的朝代
        /// </summary>
        public List<SellAntiqueMenu> m_ltSelectSellAntique = null;
        /// <summary>
        /// 当前选中的朝代
        /// </summary>
        private SellAntiqueMenu nSeclectDynasty = null;

        #endregion

        /// <summary>
        /// Raised with true after deletions change the lists.
        /// </summary>
        public DelegateUpdateSellAntique EventUpdateSellAntique = null;
        /// <summary>
        /// Raised only after a successful sell, once the service has been updated.
        /// </summary>
        public DelegateUpdateSellAntique EventUpdateNpcParam = null;
        /// <summary>
        /// Raised after a menu click has rebuilt the shown list.
        /// </summary>
        public DelegateUpdateSellAntique EventUpdateSellAntiqueList = null;
        


        //一键出售界面，NPC service 对象
        /// <summary>
        ///一键出售界面，NPC service 对象
        /// </summary>
        private CNpcSellAntiqueService m_aNpcSellAntiqueService = null;

        /// <summary>
        /// NPC service
        /// </summary>
        public CNpcSellAntiqueService NpcSellAntiqueService
        {
            get { return m_aNpcSellAntiqueService; }
        }

        private UiAntiqueSellSucceedLogic m_aAntiqueSellSucceed = null;

        /// <summary>
        /// Set when a sell message is sent and cleared by the server result or by Open(service);
        /// while true, OnClickItem rejects clicks.
        /// </summary>
        bool bSelling = false;
        /// <summary>
        /// Set by SellBox and sent as antiqueName by OnClickSell. It is empty unless SellBox
        /// received a non-empty name.
        /// </summary>
        private string m_strAntiqueName;
        public UiSellAntiqueLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            // The early return keeps the deletion handler and the protocol callback from being
            // registered twice, since they are added without a prior removal.
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(const_StrSellAntique, BomberUiLogicBase.TUiResourceType.EUi);

            AddNeedResources(const_strDealAntiqueNpcModel, BomberUiLogicBase.TUiResourceType.EPanel);

            AddNeedResources(const_strDealAntiqueNpcTraitModel, BomberUiLogicBase.TUiResourceType.EPanel);

            AddNeedResources(strCellPath, BomberUiLogicBase.TUiResourceType.EPanel);

            // Registered here and removed only in Close, so every successful Open must be paired
            // with a Close.
            m_aMoudlePlay.ItemLogic.EventDelAntiqueList += UpdateDelAntiqueList;
            ATPackage.Instance.RegistResponseCallback<message.SSellNpcAntiqueResult574>((int)ProtocolId.Server.SSellNpcAntiqueResult574, HandleSSellNpcAntiqueResult);
            base.Open();
        }

        public void Open(CNpcSellAntiqueService service)
        {
            m_aNpcSellAntiqueService = service;
            bSelling = false;
                // InitParam appends to whatever lists already exist; only Close empties and nulls
                // them.
                InitParam(service);
                // An empty or null list shows a notice and leaves the window closed, with no
                // handlers registered.
                if (m_ltSellAntique == null || m_ltSellAntique.Count == 0)
                {
                    m_aMoudlePlay.ShowNotice(90094681);
                    return;
                }
                Open();
        }


        #region 售卖古玩窗口
        /// <summary>
        /// 当前显示的古玩
        /// </summary>
        public List<SellAntique> SelectAntiqueList
        {
            get
            {
                // The first access makes the shown list the same List object as the full list, not
                // a copy, so changes to one appear in the other until a type filter replaces it.
                if (m_ltSelectAntiqueList == null)
                {
                    m_ltSelectAntiqueList = m_ltSellAntique;
                }
                return m_ltSelectAntiqueList;
            }
        }

        /// <summary>
        /// 当前选中的古玩
        /// </summary>
        public SellAntique SelectAntique
        {
            get
            {
                return m_aSelectAntique;
            }
        }

        /// <summary>
        /// 古玩名列表
        /// </summary>
        public List<SellAntiqueMenu> AntiqueNameMenuList
        {
            get
            {
                return m_ltSelectSellAntique;
            }
        }

        /// <summary>
        /// 当前选中的朝代
        /// </summary>
        public SellAntiqueMenu SeclectDynasty
        {
            get
            {
                // Defaults to the first menu entry. After the ascending sort this is the entry
                // with the lowest id, normally the head entry with id 0.
                if (nSeclectDynasty == null && AntiqueNameMenuList.Count > 0)
                {
                    nSeclectDynasty = AntiqueNameMenuList[0];
                }
                return nSeclectDynasty;
            }
        }

        /// <summary>
        /// 当前朝代
        /// </summary>
        public void OnClickDynasty(int dynastyId)
        {
            // The parameter is a position in the menu list, not a type id. UpdateSelectAntiqueList
            // turns the position into the entry's id.
            if (AntiqueNameMenuList == null ||
                AntiqueNameMenuList.Count <= dynastyId ||
                dynastyId < 0)
            {
                return;
            }

            nSeclectDynasty = AntiqueNameMenuList[dynastyId];

            UpdateSelectAntiqueList(dynastyId);

            if (EventUpdateSellAntiqueList != null)
            {
                EventUpdateSellAntiqueList(true);
            }
        }

        /// <summary>
        /// 点击列表
        /// </summary>
        public bool OnClickItem(int index)
        {
            // While a sell is pending the click is refused and the current selection stays. An
            // out-of-range index instead clears the selection.
            if (bSelling)
            {
                return false;
            }
            if (index >= SelectAntiqueList.Count || index < 0)
            {
                m_aSelectAntique = null;
                return false;
            }

            m_aSelectAntique = SelectAntiqueList[index];

            return true;
        }

        /// <summary>
        /// 点击卖出
        /// </summary>
        public void OnClickSell()
        {
            // The selected row, not the antique passed to SellBox, is what gets sold.
            if (m_aSelectAntique == null)
            {
                return;
            }
            CAntiqueItemInfo info = m_aSelectAntique.info;
            if (info != null)
            {
                // Set before sending, so further row clicks are refused until the server result
                // arrives.
                bSelling = true;
                message.CSellNpcAntiqueMsg573 msg = new message.CSellNpcAntiqueMsg573();
                msg.npcSpriteId = m_aNpcSellAntiqueService.NpcSpriteID;
                msg.antiqueId = info.KeyAntiqueId;
                msg.itemId = info.aModelData.iId;
                msg.antiqueName = m_strAntiqueName;

                ATPackage.Instance.SendToServer(msg, m_aMoudlePlay.Master.NetGame);
            }
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        void HandleSSellNpcAntiqueResult(message.SSellNpcAntiqueResult574 _GameData)
        {
            // Cleared first so that both the failure and success paths allow new selections.
            bSelling = false;
            if (!_GameData.result)
            {
                if (m_aMoudlePlay != null)
                {
                    m_aMoudlePlay.ShowNotice(90092231);
                }
            }
            else
            {
                // The popup opens only if the returned antiqueId equals the selected antique's
                // strUid; otherwise this call returns without showing anything.
                OPenAntiqueSellSucceed(_GameData.antiqueId);
                m_aNpcSellAntiqueService.UpdateService(_GameData);

                if (EventUpdateNpcParam != null)
                {
                    EventUpdateNpcParam(_GameData.result);
                }
            }
            // Checks the item logic's inventory rather than the local list, and closes the window
            // when no antique there passes IsFinish.
            if (!IsExistAntiqueBySell())
            {
                Close();
            }
        }

        private void OPenAntiqueSellSucceed(string strAntiqueSpriteID)
        {
            // Any missing piece, or a server id that differs from the selected antique's strUid,
            // skips the popup.
            if (m_aSelectAntique == null ||
                m_aSelectAntique.info == null ||
                m_aSelectAntique.info.strUid != strAntiqueSpriteID ||
                NpcSellAntiqueService == null ||
                NpcSellAntiqueService.TemplateData == null)
            {
                return;
            }
            if (m_aAntiqueSellSucceed == null)
            {
                m_aAntiqueSellSucceed = new UiAntiqueSellSucceedLogic(m_aMoudlePlay);
            }

            int nMoney = m_aSelectAntique.nMoney;
            // The service's assigned antique earns the price scaled by para8. For example, 200
            // with para8 1.5 gives 300; the int cast truncates, so 1.25 gives 250.
            if (NpcSellAntiqueService.AssignAntiuqeId == m_aSelectAntique.info.nModelId)
            {
                nMoney = (int)(m_aSelectAntique.nMoney * NpcSellAntiqueService.TemplateData.para8);
            }
            if (m_aSelectAntique != null)
            {
                m_aAntiqueSellSucceed.Open(m_aSelectAntique.info, m_aSelectAntique.eMoneyType, nMoney);
            }
        }

        /// <summary>
        /// 根据dynasty更新选中的古玩
        /// </summary>
        void UpdateSelectAntiqueList(int index)
        {
            // Position 0 is the head entry and shows the full list itself, unfiltered and shared.
            if (index == 0)
            {
                m_ltSelectAntiqueList = m_ltSellAntique;
                return;
            }
            // Other positions build a fresh list holding only antiques whose type iId equals the
            // chosen entry's id.
            int dynastyId = m_ltSelectSellAntique[index].nId;
            m_ltSelectAntiqueList = new List<SellAntique>();
            CAntiqueItemInfo antique = null;
            for (int i = 0; i < m_ltSellAntique.Count; i++)
            {
                antique = m_ltSellAntique[i].info;
                if (antique != null && IsFinish(antique) &&
                    antique.VisibleInfo.m_nType != null && antique.VisibleInfo.m_nType.iId == dynastyId)
                {
                    m_ltSelectAntiqueList.Add(m_ltSellAntique[i]);
                }
            }
        }

        #endregion

        #region 数据转换方法

        /// <summary>
        /// Gathers sellable antiques and the distinct type entries. If the service or the item
        /// logic is null it returns early, leaving the lists as they were, possibly null.
        /// </summary>
        private void InitParam(CNpcSellAntiqueService service)
        {
            if (service == null || m_aMoudlePlay.ItemLogic == null)
            {
                return;
            }

            if (m_ltSellAntique == null)
            {
                m_ltSellAntique = new List<SellAntique>();
            }

            if (m_ltSelectSellAntique == null)
            {
                m_ltSelectSellAntique = new List<SellAntiqueMenu>();
                // The head entry is added only when the menu list is first created, so reopening
                // without Close does not duplicate it.
                m_ltSelectSellAntique.Add(new SellAntiqueMenu(0, CTools.GetTextByStrID(90090405)));
            }

            List<CItemBaseInfo> lt = m_aMoudlePlay.ItemLogic.AntiqueList;
            CAntiqueItemInfo info = null;
            SellAntique sellAntique = null;
            int price = 0;
            for (int i = 0; i < lt.Count; i++)
            {
                info = lt[i] as CAntiqueItemInfo;
                if (info != null && IsFinish(info))
                {
                    // IndexOf(int) adds one menu entry per distinct type id, however many antiques
                    // share that type.
                    if (info.VisibleInfo.m_nType != null &&
                         IndexOf(info.VisibleInfo.m_nType.iId) == -1)
                    {
                        m_ltSelectSellAntique.Add(new SellAntiqueMenu(info.VisibleInfo.m_nType.iId, info.VisibleInfo.m_nType.name_id));
                    }
                    sellAntique = new SellAntique();
                    // The service's trait value is floored to a whole price; for example, 123.9
                    // becomes 123.
                    price = Mathf.FloorToInt(service.ComputeTrait(info));
                    if (info.AntiqueBaseData != null)
                    {
                        // sail_type 1, 2 and 3 map to Silver, Gold and Jade. Other values, or
                        // missing base data, leave eMoneyType at the enum's default value.
                        if (info.AntiqueBaseData.sail_type == 1)
                        {
                            sellAntique.eMoneyType = E_CoinType.Silver;
                        }
                        else if (info.AntiqueBaseData.sail_type == 2)
                        {
                            sellAntique.eMoneyType = E_CoinType.Gold;
                        }
                        else if (info.AntiqueBaseData.sail_type == 3)
                        {
                            sellAntique.eMoneyType = E_CoinType.Jade;
                        }
                    }

                    sellAntique.nMoney = price;
                    sellAntique.info = info;
                    m_ltSellAntique.Add(sellAntique);
                }
            }
            // Both sorts run once per build. The antique sort consults the recommendation state,
            // and the menu sort orders entries by ascending id.
            m_ltSellAntique.Sort(SellAntiqueSort);
            m_ltSelectSellAntique.Sort(SellAntiqueMenuSort);
        }

        private bool IsFinish(CAntiqueItemInfo antiqueItemInfo)
        {
            // An antique counts as sellable only when its completion info exists and both
            // nComplateState and nRealOrFake equal 0.
            if (antiqueItemInfo != null && antiqueItemInfo.VislbleDegressInfo != null &&
                antiqueItemInfo.VislbleDegressInfo.nComplateState == 0 && antiqueItemInfo.nRealOrFake == 0)
            {
                return true;
            }
            return false;
        }

        public bool IsExistAntiqueBySell()
        {
            // Scans the live inventory, so the answer reflects deletions even if the local lists
            // missed them.
            List<CItemBaseInfo> lt = m_aMoudlePlay.ItemLogic.AntiqueList;
            CAntiqueItemInfo info = null;
            for (int i = 0; i < lt.Count; i++)
            {
                info = lt[i] as CAntiqueItemInfo;
                if (info != null && IsFinish(info))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 处理删除
        /// </summary>
        private void UpdateDelCell(CItemBaseCell cell)
        {
            // Matching uses the cell's Meta.strUid and is applied first to the full list, then to
            // the shown list.
            if (cell != null)
            {
                int index = IndexOf(m_ltSellAntique, cell);
                if (index != -1)
                {
                    m_ltSellAntique.RemoveAt(index);
                }
                index = IndexOf(SelectAntiqueList, cell);
                if (index != -1)
                {
                    SelectAntiqueList.RemoveAt(index);
                }

                // Raised only for a non-null cell, whether or not anything was removed.
                if (EventUpdateSellAntique != null)
                {
                    EventUpdateSellAntique(true);
                }
            }
        }

        /// <summary>
        /// Handles an item deleted from the inventory by removing entries with the same strUid from
        /// the full list and then the shown list. When both names hold the same list object, the
        /// second pass scans that same list again.
        /// </summary>
        private void UpdateDelAntiqueList(CItemBaseInfo info)
        {
            if (info != null)
            {
                if (m_ltSellAntique != null && m_ltSellAntique.Count > 0)
                {
                    for (int i = 0; i < m_ltSellAntique.Count; i++)
                    {
                        if (m_ltSellAntique[i].info != null && m_ltSellAntique[i].info != null && m_ltSellAntique[i].info.strUid == info.strUid)
                        {
                            m_ltSellAntique.RemoveAt(i);
                        }
                    }
                }

                if (SelectAntiqueList != null && SelectAntiqueList.Count > 0)
                {
                    for (int i = 0; i < SelectAntiqueList.Count; i++)
                    {
                        if (SelectAntiqueList[i].info != null && SelectAntiqueList[i].info != null && SelectAntiqueList[i].info.strUid == info.strUid)
                        {
                            SelectAntiqueList.RemoveAt(i);
                        }
                    }
                }

                // The menu cleanup below runs only when the deleted item is an antique.
                CAntiqueItemInfo antique = info as CAntiqueItemInfo;
                if (antique != null)
                {
                    if (antique.VisibleInfo != null)
                    {
                        // Menu entries are dropped only when no antique of that type is left in
                        // the full list.
                        if (antique.VisibleInfo.m_nType != null && !IsExistByType(antique.VisibleInfo.m_nType.iId))
                        {
                            if (m_ltSelectSellAntique != null)
                            {
                                for (int i = 0; i < m_ltSelectSellAntique.Count; i++)
                                {
                                    if (m_ltSelectSellAntique[i].nId == antique.VisibleInfo.m_nType.iId)
                                    {
                                        m_ltSelectSellAntique.Remove(m_ltSelectSellAntique[i]);
                                    }
                                }
                            }
                        }
                    }
                    // After any antique deletion the selection returns to the first menu entry and
                    // the shown list becomes the full list, discarding any active filter.
                    if (m_ltSelectSellAntique != null && m_ltSelectSellAntique.Count > 0)
                    {
                        nSeclectDynasty = m_ltSelectSellAntique[0];
                        m_ltSelectAntiqueList = m_ltSellAntique;
                    }
                }

                // Raised for every non-null deleted item, even one that was never in these lists.
                if (EventUpdateSellAntique != null)
                {
                    EventUpdateSellAntique(true);
                }
            }
        }

        bool IsExistByType(int nType)
        {
            // Searches the local full list, which the deletion handler has already pruned, so a
            // type with no remaining entries reports false.
            if (m_ltSellAntique != null)
            {
                for (int i = 0; i < m_ltSellAntique.Count; i++)
                {
                    CAntiqueItemInfo aAntique = m_ltSellAntique[i].info;
                    if (aAntique != null && aAntique.VisibleInfo != null && aAntique.VisibleInfo.m_nType != null &&
                        aAntique.VisibleInfo.m_nType.iId == nType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private int IndexOf(List<SellAntique> lt, CItemBaseCell cell)
        {
            if (lt != null)
            {
                for (int i = 0; i < lt.Count; i++)
                {
                    // Assumes every entry's info is non-null; the entries InitParam adds always
                    // have it set.
                    if (lt[i].info.strUid == cell.Meta.strUid)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        private int IndexOf(int id)
        {
            for (int i = 0; i < m_ltSelectSellAntique.Count; i++)
            {
                if (m_ltSelectSellAntique[i].nId == id)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 古玩名称菜单排序
        /// </summary>
        private int SellAntiqueMenuSort(SellAntiqueMenu x, SellAntiqueMenu y)
        {
            // Ascending by id, which places the head entry with id 0 ahead of type ids above 0.
            if (x.nId > y.nId)
            {
                return 1;
            }
            if (x.nId == y.nId)
            {
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// 古玩排序
        /// </summary>
        private int SellAntiqueSort(SellAntique x, SellAntique y)
        {
            if (x != null && y != null)
            {
                // While the module reports a recommended count above 0 for the service's traits
                // and assigned antique, recommended antiques sort ahead of the others. Without
                // recommendations only coin type and price decide.
                if (m_aMoudlePlay.LogicAntique.GetRecommonedCount(GetArrTraits(), GetAssignAntiqueId()) > 0)
                {
                    // If either side lacks info in this branch, the pair is treated as equal.
                    if (x.info != null && y.info != null)
                    {
                        if (m_aMoudlePlay.LogicAntique.IsExistRecommoned(x.info.strUid) && !m_aMoudlePlay.LogicAntique.IsExistRecommoned(y.info.strUid))
                        {
                            return -1;
                        }

                        if (!m_aMoudlePlay.LogicAntique.IsExistRecommoned(x.info.strUid) && m_aMoudlePlay.LogicAntique.IsExistRecommoned(y.info.strUid))
                        {
                            return 1;
                        }

                        if (x.eMoneyType == y.eMoneyType)
                        {
                            // Within one coin type the higher price comes first; for example, two
                            // Silver entries priced 500 and 300 sort as 500 then 300.
                            if (x.nMoney > y.nMoney)
                            {
                                return -1;
                            }
                            else if (x.nMoney == y.nMoney)
                            {
                                return 0;
                            }
                            else
                            {
                                return 1;
                            }
                        }
                        else
                        {
                            // Among non-gold types the coin type's enum order decides.
                            if (x.eMoneyType == E_CoinType.Gold)
                            {
                                return -1;
                            }
                            else if (y.eMoneyType != E_CoinType.Gold)
                            {
                                return x.eMoneyType.CompareTo(y.eMoneyType);
                            }
                            else
                            {
                                return 1;
                            }
                        }
                    }
                }
                else
                {
                    if (x.eMoneyType == y.eMoneyType)
                    {
                        if (x.nMoney > y.nMoney)
                        {
                            return -1;
                        }
                        else if (x.nMoney == y.nMoney)
                        {
                            return 0;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (x.eMoneyType == E_CoinType.Gold)
                        {
                            return -1;
                        }
                        else if (y.eMoneyType != E_CoinType.Gold)
                        {
                            return x.eMoneyType.CompareTo(y.eMoneyType);
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
            }
            return 0;
        }

        #endregion

        #region 获取服务器GAME-DATA


        public int[] GetArrTraits()
        {
            // Copies m_AntiqueBuyTraitId from each buy trait of the service, in list order. It
            // returns null when there is no service or no trait list.
            if (m_aNpcSellAntiqueService != null && m_aNpcSellAntiqueService.AntiqueButTraitList != null)
            {
                int[] arrTraits = new int[m_aNpcSellAntiqueService.AntiqueButTraitList.Count];
                for (int i = 0; i < arrTraits.Length; i++)
                {
                    arrTraits[i] = m_aNpcSellAntiqueService.AntiqueButTraitList[i].m_AntiqueBuyTraitId;
                }

                return arrTraits;
            }
            return null;
        }

        int GetAssignAntiqueId()
        {
            // Returns 0 when no service is set.
            int antiqueId = 0;
            if (m_aNpcSellAntiqueService != null)
            {
                antiqueId = m_aNpcSellAntiqueService.AssignAntiuqeId;
            }
            return antiqueId;
        }
        #endregion

        #region 卖之前弹框
        public void SellBox(SellAntique aSellAntique, string strAntiqueName)
        {
            if (m_aMoudlePlay != null)
            {
                // Cleared first, so a call that fails the checks below leaves an empty name for
                // the next sell message.
                m_strAntiqueName = "";
                if (aSellAntique != null && !string.IsNullOrEmpty(strAntiqueName) &&
                    NpcSellAntiqueService != null && NpcSellAntiqueService.TemplateData != null)
                {
                    m_strAntiqueName = strAntiqueName;
                    string strConnt = null;
                    // Picks the coin word by coin type. Any other type leaves it null, and string
                    // concatenation then adds nothing after the amount.
                    switch (aSellAntique.eMoneyType)
                    {
                        case E_CoinType.Gold:
                            strConnt = CTools.GetTextByStrID(90020032);
                            break;
                        case E_CoinType.Silver:
                            strConnt = CTools.GetTextByStrID(90020031);
                            break;
                        case E_CoinType.Jade:
                            strConnt = CTools.GetTextByStrID(90020033);
                            break;
                    }
                    string strtip = CTools.GetTextByStrID(90094104);
                    int nMoney = aSellAntique.nMoney;
                    // Applies the same para8 scaling used for the success popup, so the
                    // confirmation shows the amount the success popup will use.
                    if (NpcSellAntiqueService.AssignAntiuqeId == aSellAntique.info.nModelId)
                    {
                        nMoney = (int)(aSellAntique.nMoney * NpcSellAntiqueService.TemplateData.para8);
                    }
                    // The text-table template receives the amount with its coin word first and the
                    // antique name second.
                    string str = string.Format(strtip, GetAntiqueMoney(nMoney, aSellAntique.info) + strConnt, strAntiqueName);
                    // Confirming runs SureSellAntique, which sells the currently selected row
                    // through OnClickSell.
                    m_aMoudlePlay.UiMessageBoxLogic.OpenAskBox(CTools.GetTextByStrID(90091971), str, SureSellAntique);
                }
            }
        }

        public int GetAntiqueMoney(int nMoney, CAntiqueItemInfo Info)
        {
            return m_aMoudlePlay.LogicAntique.GetAntiqueMoney(nMoney, Info);
        }

        /// <summary>
        /// 确认出售古茶
        /// </summary>
        void SureSellAntique()
        {
            OnClickSell();
        }

        #endregion

        public override void Close()
        {
            // bSelling is not reset here; the next Open(service) clears it.
            m_strAntiqueName = "";
            nSeclectDynasty = null;
            m_aSelectAntique = null;
            if (m_ltSelectSellAntique != null)
            {
                m_ltSelectSellAntique.Clear();
                m_ltSelectSellAntique = null;
            }
            if (m_ltSellAntique != null)
            {
                // Clear also empties the shown list when it shares this object, before both
                // references are nulled.
                m_ltSellAntique.Clear();
                m_ltSellAntique = null;
            }
            if (m_ltSelectAntiqueList != null)
            {
                m_ltSelectAntiqueList.Clear();
                m_ltSelectAntiqueList = null;
            }
            // Removes the callback and handler added in Open, matching their single registration
            // there.
            ATPackage.Instance.UnregistResponseCallBack<message.SSellNpcAntiqueResult574>((int)ProtocolId.Server.SSellNpcAntiqueResult574, HandleSSellNpcAntiqueResult);
            m_aMoudlePlay.ItemLogic.EventDelAntiqueList -= UpdateDelAntiqueList;
            base.Close();
        }

        public bool IsMeettheConditions(int nId, AntiqueDealTraitType type, int[] arrTraits)
        {
            // Uses the first trait of the given kind in arrTraits. When no trait of that kind
            // exists the helper returns 0, so an nId of 0 also counts as a match.
            return nId == GetTrairConId(arrTraits, type);
        }

        int GetTrairConId(int[] arrTraits, AntiqueDealTraitType type)
        {
            if (arrTraits != null)
            {
                for (int i = 0; i < arrTraits.Length; i++)
                {
                    AntiqueBuyTraitData data = null;
                    // Trait ids missing from the table are skipped. A kind that matches but has no
                    // case in the switch lets the loop continue, ending at 0 if nothing else
                    // matches.
                    AData<AntiqueBuyTraitData>.Dict.TryGetValue(arrTraits[i], out data);
                    if (data != null)
                    {
                        AntiqueDealTraitType _type = (AntiqueDealTraitType)data.nType;
                        if (type == _type)
                        {
                            switch (type)
                            {
                                case AntiqueDealTraitType.Dynasty: return data.nAntiqueDynastyType;
                                case AntiqueDealTraitType.Category: return data.nAntiqueCategoryType;
                                case AntiqueDealTraitType.Style: return data.nAntiqueStyleType;
                                case AntiqueDealTraitType.Texture: return data.nAntiqueTextureType;
                                case AntiqueDealTraitType.Type: return data.nAntiqueType;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_SellAntique;
        }
    }
}

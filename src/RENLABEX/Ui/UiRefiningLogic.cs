/*
 * Backs the equipment refining window. Open queues the window prefab and three panel prefabs, and
 * it registers the handler for message 176. Close removes that handler again. VerifyOpen lets the
 * window open only when some equipment has added properties. GetAllEquip builds the sorted list of
 * refinable equipment from ItemLogic. Refine checks its input and sends message 175. The reply
 * goes through HandleRefiningResult, which refreshes the red point and then forwards msg.result to
 * OnEquipRefiningResult.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using AData_Item = LiteExtra.AData<RENLABEX.Data.ItemBaseData>;
using RENLABEX.Game;

using UnityEngine;

using UnityEngine.UI;
using message;
using RENLABEX.Net;
using RENLABEX.Data;
namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui Window 逻辑类
    /// </summary>
    public class UiRefiningLogic : UiFrameViewLogic
    {
        //窗口路径
        private const string const_strUiPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/ui_Equipment_RefiningWindow.prefab";

        /// <summary>
        /// These three prefabs load as EPanel resources next to the window prefab. They are public
        /// so view code can instantiate them by path.
        /// </summary>
        public const string const_strEquipItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_equipmentModel.prefab";

        public const string const_strAddPropBeforePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_BeforeAttributModel.prefab";

        public const string const_strConsumeItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_RefiningWindow/Equipment_RefiningWindow_itemModel.prefab";

        private CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// _Refine overwrites this on every request, together with m_nLastPropIndex, before the
        /// packet is sent.
        /// </summary>
        private CEquipItemInfo m_aLastEquipInfo;
        public Action<int> OnEquipRefiningResult;
        /// <summary>
        /// The property returns this same list instance, so callers that change it change the
        /// stored list too.
        /// </summary>
        private List<CEquipItemPropInfo> m_ltRefiningResult = new List<CEquipItemPropInfo>();
        public List<CEquipItemPropInfo> RefiningResult { get { return m_ltRefiningResult; } }

        /// <summary>
        /// This stays -1 until the first Refine call gets past validation.
        /// </summary>
        private int m_nLastPropIndex = -1;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        /// <summary>
        /// One message box instance is made with the logic object and reused. OnCancle only closes
        /// it.
        /// </summary>
        private UiMessageBoxLogic m_aMessage = new UiMessageBoxLogic();
        public UiRefiningLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        // 打开窗口
        public override void Open()
        {
            AddNeedResources(const_strUiPath, TUiResourceType.EUi);
            AddNeedResources(const_strEquipItemPath, TUiResourceType.EPanel);
            AddNeedResources(const_strAddPropBeforePath, TUiResourceType.EPanel);
            AddNeedResources(const_strConsumeItemPath, TUiResourceType.EPanel);

            // Registered here and unregistered in Close with the same handler, so the response for
            // message 176 is handled only while the window is open.
            ATPackage.Instance.RegistResponseCallback<SEquipRefiningResultMsg176>(176, HandleRefiningResult);
            base.Open();
        }

        private void OnCancle()
        {
            m_aMessage.Close();
        }

        /// <summary>
        /// 能否打开窗口
        /// </summary>
        public override bool VerifyOpen()
        {
            // Opening is allowed only when at least one equipment item has entries in ltPropAdd.
            // Otherwise notice 90090210 is shown and false is returned.
            if (m_aMoudlePlay == null)
            {
                // This returns without a notice, because the notice itself is shown through
                // m_aMoudlePlay.
                return false;
            }

            if (m_aMoudlePlay != null && m_aMoudlePlay.ItemLogic != null)
            {
                // Every equipment cell is scanned. The first item with a non-empty ltPropAdd
                // returns true right away.
                CItemBaseCell[] ltData = m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseInfo itemInfo = null;
                for (int i = 0; i < ltData.Length; i++)
                {
                    itemInfo = ltData[i].Meta;
                    if (itemInfo != null)
                    {
                        // This cast assumes every Meta returned by GetAllEquip is a
                        // CEquipItemInfo. If it is not, the as-cast gives null and the next line
                        // throws.
                        var equipItemInfo = itemInfo as CEquipItemInfo;
                        if (equipItemInfo.ltPropAdd != null && equipItemInfo.ltPropAdd.Count > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            // This is reached when ItemLogic is null or when no equipment has added properties.
            m_aMoudlePlay.ShowNotice(90090210, 0);
            return false;
        }

        /// <summary>
        /// The refine red point is refreshed before the result callback runs, so listeners see the
        /// updated state. msg.result is passed through as is.
        /// </summary>
        private void HandleRefiningResult(SEquipRefiningResultMsg176 msg)
        {
            //更新洗炼按钮小红点
            m_aMoudlePlay.ItemLogic.RdfiningRedPoint();
            if (OnEquipRefiningResult != null)
            {
                OnEquipRefiningResult(msg.result);
            }
        }

        public override void Close()
        {
            ATPackage.Instance.UnregistResponseCallBack<SEquipRefiningResultMsg176>(176, HandleRefiningResult);
            base.Close();
        }

        /// <summary>
        /// 改造列表排序规则
        /// </summary>
        public class Comparer : IComparer<CEquipItemInfo>
        {
            /// <summary>
            /// Returning 0 for nulls, for the same reference or for missing model data leaves those
            /// pairs in unspecified order. The order is equipped items first, then lower subtype,
            /// then higher weight, then lower iId, then unbound before bound. For example, an
            /// equipped subtype 5 item sorts before an unequipped subtype 1 item.
            /// </summary>
            public int Compare(CEquipItemInfo x, CEquipItemInfo y)
            {
                if (x == null || y == null)
                {
                    return 0;
                }
                if (x == y)
                {
                    return 0;
                }
                ItemBaseData idx = x.aModelData;
                ItemBaseData idy = y.aModelData;
                if (idx == null || idy == null)
                {
                    return 0;
                }
                // The subtype, weight and id checks only run when both items have the same
                // equipped state. A mixed pair is settled in the else branch.
                if (x.bIsEquiped && y.bIsEquiped || !x.bIsEquiped && !y.bIsEquiped)
                {
                    if (idx.subtype != idy.subtype)
                    {
                        if (idx.subtype > idy.subtype)
                        {
                            return 1;
                        }
                        return -1;
                    }
                    else
                    {
                        // Heavier weight sorts first, for example weight 5 comes before weight 3.
                        if (idx.equip.weight != idy.equip.weight)
                        {
                            if (idx.equip.weight > idy.equip.weight)
                            {
                                return -1;
                            }
                            return 1;
                        }
                        else
                        {
                            if (idx.iId != idy.iId)
                            {
                                if (idx.iId > idy.iId)
                                {
                                    return 1;
                                }
                                return -1;
                            }
                            else
                            {
                                // When all other keys tie, an unbound item comes before a bound
                                // one. Two bound or two unbound items compare equal.
                                if (x.bIsBind && y.bIsBind)
                                {
                                    return 0;
                                }
                                if (x.bIsBind)
                                {
                                    return 1;
                                }
                                if (y.bIsBind)
                                {
                                    return -1;
                                }
                                return 0;
                            }
                        }
                    }
                }
                else
                {
                    // Exactly one of the two is equipped here, and that one sorts first.
                    if (x.bIsEquiped)
                    {
                        return -1;
                    }
                    if (y.bIsEquiped)
                    {
                        return 1;
                    }
                }
                return 0;
            }

            /// <summary>
            /// List.Sort can use this shared stateless instance, so each sort needs no new
            /// comparer.
            /// </summary>
            public static Comparer Instance = new Comparer();
        }

        /// <summary>
        /// 遍历背包中所有可改造的装备，排序后返回列表
        /// </summary>
        public List<CEquipItemInfo> GetAllEquip()
        {
            // Returns null when the module or ItemLogic is missing, and an empty list when nothing
            // can be refined. Callers must handle both cases.
            if (m_aMoudlePlay != null && m_aMoudlePlay.ItemLogic != null)
            {
                CItemBaseCell[] ltData = m_aMoudlePlay.ItemLogic.GetAllEquip();
                CItemBaseInfo itemInfo = null;
                List<CEquipItemInfo> ltEquipInfo = new List<CEquipItemInfo>();
                for (int i = 0; i < ltData.Length; i++)
                {
                    // Null cells are skipped here, while VerifyOpen reads Meta without this check.
                    if (ltData[i] != null)
                    {
                        itemInfo = ltData[i].Meta;
                        if (itemInfo != null)
                        {
                            var equipItemInfo = itemInfo as CEquipItemInfo;
                            // Only equipment whose CanRefine returns true goes into the list.
                            if (equipItemInfo.CanRefine())
                            {
                                ltEquipInfo.Add(equipItemInfo);
                            }
                        }
                    }
                }
                // Sorts in place with the shared comparer before returning, so the list is already
                // in display order.
                ltEquipInfo.Sort(Comparer.Instance);
                return ltEquipInfo;
            }
            return null;
        }


        /// <summary>
        /// 洗炼
        /// </summary>
        /// <param name="aEquipItemInfo">装备信息</param>
        /// <param name="nIndex">列表索引</param>
        /// <param name="propKey">装备属性</param>
        private void _Refine(CEquipItemInfo aEquipItemInfo, int nIndex, int propKey)
        {
            // Remembers the requested equipment and list index. The 176 reply is handled using
            // only msg.result.
            m_aLastEquipInfo = aEquipItemInfo;
            m_nLastPropIndex = nIndex;
            CEquipRefiningMsg175 packet = new CEquipRefiningMsg175();
            // The server finds the equipment by its strUid string and the property to refine by
            // proKey.
            packet.equipId = aEquipItemInfo.strUid;
            packet.proKey = propKey;
            ATPackage.Instance.SendToServer(packet, m_aMoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 外部调用请求服务器洗炼，传参
        /// </summary>
        /// <param name="aEquipItemInfo">装备信息</param>
        /// <param name="nIndex">列表索引</param>
        /// <param name="propKey">装备属性</param>
        public void Refine(CEquipItemInfo aEquipItemInfo, int nIndex, int propKey)
        {
            // Requests for equipment without model data or equip data are dropped silently.
            if (aEquipItemInfo == null || aEquipItemInfo.aModelData == null || aEquipItemInfo.aModelData.equip == null)
            {
                return;
            }
            // Only arguments that passed the null checks above reach _Refine, which does no checks
            // of its own.
            _Refine(aEquipItemInfo, nIndex, propKey);
        }

        // 返回窗口UI类型
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_Refining;
        }

        // 洗炼材料
        public void ToGetCostItem(int itemId,int _quickbuynum = 1)
        {
            // Silver and gold open the exchange or recharge flow. Any other ID opens the item
            // tips, or does nothing if the ID is not in AData_Item.Dict.
            if (itemId == 50000001)//银币
            {
                // With no module nothing opens. The quick-buy count is passed on to the exchange
                // or recharge flow.
                if (m_aMoudlePlay != null)
                {
                    m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, _quickbuynum);
                }
            }
            else if (itemId == 50000002)//金币
            {
                if (m_aMoudlePlay != null)
                {
                    m_aMoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, _quickbuynum);
                }
            }
            else//物品
            {
                ItemBaseData itemData = null;
                if (AData_Item.Dict.TryGetValue(itemId, out itemData))
                {
                    // Opens the common item tips with this logic as the owner and passes the same
                    // quick-buy count.
                    MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(itemData, this, null, false, false, true, false, _quickbuynum);
                }
            }
        }

        /// <summary>
        /// Both delegate fields are public and start null, so any code that invokes them must check
        /// for null first, as is done with OnEquipRefiningResult.
        /// </summary>
        public delegate void DelegateOnRefiningResult();
        public DelegateOnRefiningResult EventRefiningResult;

        public delegate void DelegateOnReplaced(bool bIsReplace);
        public DelegateOnReplaced EventReplaced;
    }
}

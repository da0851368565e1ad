/*
 * Runs the mount part combine window by moving data between the item logic, the mount logic, data
 * tables and the server. Open queues the prefabs, builds the visible hole list and the owned part
 * list, and registers the reply 732 handler before the base class opens; Close undoes these steps
 * in reverse. The view calls GetMountPartList for a hole, and the logic stores that list and the
 * hole id. SendCombineMsg stores the chosen combine row and sends message 731. A successful 732
 * reply rebuilds the stored hole's list, finds the new part by uid, opens the success window and
 * raises EventRefreshMountPart.
 */
using message;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Logic for the mount part combine window: lists the visible holes, the parts that fit a hole,
    /// sends the combine request and reacts to its result.
    /// </summary>
    public class UiMountCombineLogic : UiFrameViewLogic
    {

        /// <summary>
        /// Raised by the combine result handler only when the server reports success, with the new
        /// part found by uid or null if the rebuilt list did not contain it.
        /// </summary>
        public delegate void DelegateRefreshMountPart(CMountPartItemInfo aInfo);
        public DelegateRefreshMountPart EventRefreshMountPart;

        /// <summary>
        /// Raised from ReconnectRefresh after the base refresh has run, so listeners can reload
        /// mount data after a reconnect.
        /// </summary>
        public delegate void DelegateRefreshMountInfo();
        public DelegateRefreshMountInfo EventRefreshMountInfo;

        /// <summary>
        /// Queued as the window resource; the three public paths below are queued as panel
        /// resources for the same window.
        /// </summary>
        const string const_StrMountCombineMainPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/ui_Mounts_FabricatedWindow.prefab";

        public const string const_StrMountPopupListItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_PartsPopulistModel.prefab";

        public const string const_StrMountPartItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_PartModel.prefab";

        public const string const_StrMountPropItem1Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_attributeModel1.prefab";

        /// <summary>
        /// Set only by the constructor; the read-only property below hands it to other code.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiMountCombineLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// Filled by SetMountPartPop on every Open and emptied on Close, so opening twice without
        /// closing would list each hole twice.
        /// </summary>
        List<RENLABEX.Data.MountHoleData> m_ltMountHole = new List<MountHoleData>();

        /// <summary>
        /// Replaced on each Open by ItemLogic.MountPropList; it keeps its old value if the module
        /// is null, and Close does not clear it.
        /// </summary>
        List<CItemBaseInfo> m_ltMountPartItem;
        public List<CItemBaseInfo> ltMountPartItem
        {
            get { return m_ltMountPartItem; }
        }

        /// <summary>
        /// The list most recently built by GetMountPartList; the combine result handler searches
        /// it, and Close sets it to null.
        /// </summary>
        List<CItemBaseInfo> m_ltMountPartList;

        /// <summary>
        /// The hole of the last GetMountPartList call; it stays 0 until the first call with a
        /// non-null module.
        /// </summary>
        int m_nHoleId;

        /// <summary>
        /// Set by every SendCombineMsg call, so a call without a row resets it to null and then no
        /// effect is shown for that result.
        /// </summary>
        MountCombineData m_aMountCombineData;

        /// <summary>
        /// Resources are queued before base.Open so they are known when the base class loads the
        /// window; hole and part lists are built here too.
        /// </summary>
        public override void Open()
        {
            // The main prefab is queued as EUi and the three item prefabs as EPanel, each with the
            // same false flag.
            AddNeedResources(const_StrMountCombineMainPath,TUiResourceType.EUi,false);

            AddNeedResources(const_StrMountPopupListItem, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrMountPartItemPath,TUiResourceType.EPanel,false);
            AddNeedResources(const_StrMountPropItem1Path, TUiResourceType.EPanel, false);

            // Both lists are ready before base.Open, so the window can read ltMountHole and
            // ltMountPartItem while it builds.
            SetMountPartPop();
            GetAllMountPartList();

            // Registered on every Open and removed in Close; the two must stay paired or the
            // handler runs once per extra registration.
            ATPackage.Instance.RegistResponseCallback<SMountEquipCombineResultMsg732>(732, HandleMountCombineResult);

            base.Open();
        }

        /// <summary>
        /// Replaces the list outright; nothing is merged with the previous contents.
        /// </summary>
        void GetAllMountPartList()
        {
            if (m_iMoudlePlay != null)
            {
                m_ltMountPartItem = m_iMoudlePlay.ItemLogic.MountPropList();
            }
        }

        public List<RENLABEX.Data.MountHoleData> ltMountHole
        {
            get { return m_ltMountHole; }
        }

        /// <summary>
        /// 整理列表数据
        /// </summary>
        void SetMountPartPop()
        {
            // Only hole rows with is_show equal to 1 reach the list, in the order the table
            // dictionary yields its keys.
            if (AData<MountHoleData>.Dict != null)
            {
                // Reads each row through the dictionary indexer up to three times per key; rows
                // that are null are skipped rather than added.
                IEnumerator<int> iter = AData<MountHoleData>.Dict.Keys.GetEnumerator();
                if (iter != null)
                {
                    while (iter.MoveNext())
                    {
                        // A row with is_show of 0 or any value other than 1 is left out of the
                        // list.
                        if (AData<MountHoleData>.Dict[iter.Current] != null && AData<MountHoleData>.Dict[iter.Current].is_show == 1)
                        {
                            m_ltMountHole.Add(AData<MountHoleData>.Dict[iter.Current]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 通过孔位id获取孔位所需要的坐骑孔位类型
        /// </summary>
        public CMountHoleInfo GetHole(int nHoleId)
        {
            // Each link from module to part container is checked, and any null link returns null;
            // Part.GetHole may itself return null for an unknown hole.
            if (m_iMoudlePlay != null)
            {
                if (m_iMoudlePlay.LogicMount != null)
                {
                    if (m_iMoudlePlay.LogicMount.aMountInfo != null)
                    {
                        if (m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
                        {
                            return m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(nHoleId);
                        }
                    }
				}
			}
			return null;
        }

        /// <summary>
        /// 根据孔位获取相应的孔位列表
        /// </summary>
        public List<CItemBaseInfo> GetMountPartList(int nHoleId)
        {
            // Remembers the hole so the combine result handler can rebuild the same list.
            if (m_iMoudlePlay != null)
            {
                // The hole id is stored only when a list is actually built, so a null module
                // leaves the previous id for the result handler.
                m_nHoleId = nHoleId;
                // The list comes from the item logic and is then extended in place with the
                // equipped part, so the equipped part sits last.
                m_ltMountPartList = m_iMoudlePlay.ItemLogic.MountPartList(nHoleId);
                //把已装备的道具加到集合中
                CMountHoleInfo aMountHole = GetHole(nHoleId);
                // An empty hole or an unknown id adds nothing, so the list holds only what
                // ItemLogic returned.
                if (aMountHole != null)
                {
                    if (aMountHole.PartItem != null)
                    {
                        m_ltMountPartList.Add(aMountHole.PartItem);
                    }
                }
                // The caller gets the same instance stored in the field, so sorting it in the view
                // also reorders the list the result handler searches.
                return m_ltMountPartList;
            }
            // With no module, this returns null and leaves the stored list and hole id unchanged.
            return null;
        }

        /// <summary>  
        /// gs_value数值大小降序  
        /// </summary>  
        public int SortByGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Descending comparer: -1 puts x first. Quality is compared first and GS only breaks
            // ties. For example, quality 4 against 3 returns -1; equal quality with GS 800 against
            // 500 also returns -1. Nulls and items that are not mount parts compare as 0, and
            // List.Sort is not stable, so their order is not fixed.
            int nResult = -1;
            if (x != null && y != null)
            {
                if (x.GetItemType() == RENLABEX.Game.ItemType.MountPart && y.GetItemType() == RENLABEX.Game.ItemType.MountPart)
                {
                    CMountPartItemInfo aMountInfo1 = x as CMountPartItemInfo;
                    CMountPartItemInfo aMountInfo2 = y as CMountPartItemInfo;
                    if (aMountInfo1 != null && aMountInfo2 != null)
                    {
                        if (aMountInfo1.nQuality > aMountInfo2.nQuality)
                        {
                            return nResult;
                        }
                        else if (aMountInfo1.nQuality < aMountInfo2.nQuality)
                        {
                            return -nResult;
                        }
                        else
                        {
                            if (aMountInfo1.GS > aMountInfo2.GS)
                            {
                                return nResult;
                            }
                            else if (aMountInfo1.GS < aMountInfo2.GS)
                            {
                                return -nResult;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>  
        /// gs_value数值大小升序  
        /// </summary>  
        public int SortOrderByGsValue(CItemBaseInfo x, CItemBaseInfo y)
        {
            // Ascending mirror of SortByGsValue with the sign flipped. Quality 3 against 4 returns
            // -1, so the lower quality comes first; equal quality falls back to GS the same way.
            // Pairs that are not mount parts again compare as 0.
            int nResult = 1;
            if (x != null && y != null)
            {
                if (x.GetItemType() == RENLABEX.Game.ItemType.MountPart && y.GetItemType() == RENLABEX.Game.ItemType.MountPart)
                {
                    CMountPartItemInfo aMountInfo1 = x as CMountPartItemInfo;
                    CMountPartItemInfo aMountInfo2 = y as CMountPartItemInfo;
                    if (aMountInfo1 != null && aMountInfo2 != null)
                    {
                        if (aMountInfo1.nQuality > aMountInfo2.nQuality)
                        {
                            return nResult;
                        }
                        else if (aMountInfo1.nQuality < aMountInfo2.nQuality)
                        {
                            return -nResult;
                        }
                        else
                        {
                            if (aMountInfo1.GS > aMountInfo2.GS)
                            {
                                return nResult;
                            }
                            else if (aMountInfo1.GS < aMountInfo2.GS)
                            {
                                return -nResult;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// 发送合成消息
        /// </summary>
        public void SendCombineMsg(CMountPartItemInfo aFisrtMountInfo, bool bFisrtIsEquip, List<CEquipItemPropInfo> arrFisrtEquinfo, CMountPartItemInfo SecondMountInfo, bool SecondIsEquip, List<CEquipItemPropInfo> arrSecondEquinfo, MountCombineData aMountCombineData = null)
        {
            // Kept until the reply arrives so HandleMountCombineResult can check the result part
            // against its effect items.
            m_aMountCombineData = aMountCombineData;
            // Both part arguments and their aModelData are dereferenced without checks, so the
            // caller must pass two parts that have model data.
            CMountEquipCombineMsg731 aMsg = new CMountEquipCombineMsg731();
            aMsg.equipfirstId = aFisrtMountInfo.strUid;
            aMsg.equipfirstIsOn = bFisrtIsEquip;
            // Each locked property is sent by its nPropId; a null list sends no lock ids for that
            // side.
            if (arrFisrtEquinfo != null)
            {
                for (int i = 0; i < arrFisrtEquinfo.Count; i++)
                {
                    aMsg.equipfirstLockId.Add(arrFisrtEquinfo[i].nPropId);
                }
            }
            // Each side carries the bag type from its model row along with the uid and the
            // equipped flag.
            aMsg.equipfirstBagtype = aFisrtMountInfo.aModelData.bag_type;

            aMsg.equipSecondId = SecondMountInfo.strUid;
            aMsg.equipSecondIsOn = SecondIsEquip;
            if (arrSecondEquinfo != null)
            {
                for (int i = 0; i < arrSecondEquinfo.Count; i++)
                {
                    aMsg.equipSecondLockId.Add(arrSecondEquinfo[i].nPropId);
                }
            }
            aMsg.equipSecondBagtype = SecondMountInfo.aModelData.bag_type;

            // Sending changes no local lists. The window updates only when the reply 732 reaches
            // HandleMountCombineResult, and only while the window is open and the handler is
            // registered.
            ATPackage.Instance.SendToServer(aMsg, m_iMoudlePlay.Master.NetGame);

        }

        /// <summary>
        /// 处理合成返回
        /// </summary>
        void HandleMountCombineResult(SMountEquipCombineResultMsg732 obj)
        {
            // A failed result is ignored here: no window opens and no refresh event fires.
            if (obj.result)
            {
                // Rebuilds the list first so the newly combined part can be found by uid.
                GetMountPartList(m_nHoleId);
                //合成成功之后，弹出新获得的道具的属性加成界面
                CMountPartItemInfo updateInfo = null;
                // Linear search of the rebuilt list for the first mount part whose uid equals the
                // reply's equipId; entries that are not mount parts are skipped by the cast.
                if (m_ltMountPartList != null)
                {
                    for (int i = 0; i < m_ltMountPartList.Count; i++)
                    {
                        CMountPartItemInfo mpart = m_ltMountPartList[i] as CMountPartItemInfo;
                        if (mpart != null && mpart.strUid == obj.equipId)
                        {
                            updateInfo = mpart;
                            break;
                        }
                    }
                }

                // A new success logic is created for each result, and its Open(info, flag)
                // overload stores the part before opening.
                UiMountCombineSuccessLogic uiLogic = new UiMountCombineSuccessLogic();
                // The success window opens only when the new part was found in the rebuilt list;
                // the refresh event still fires, possibly with null.
                if (uiLogic != null && updateInfo != null)
                {
                    bool isShowEffect = false;
                    // The effect is shown when the new part's model id is one of the combine row's
                    // effect items.
                    if (m_aMountCombineData != null && m_aMountCombineData.arrEffectItems != null)
                    {
                        // Example: with effect items 5001 and 5002, a new part of model 5002 sets
                        // the flag; model 5003 leaves it false.
                        for (int i = 0; i < m_aMountCombineData.arrEffectItems.Length; i++)
                        {
                            if (updateInfo.nModelId == m_aMountCombineData.arrEffectItems[i])
                            {
                                isShowEffect = true;
                                break;
                            }
                        }
                    }
                    // The effect flag is passed with the part, so the success window decides
                    // whether to play the effect.
                    uiLogic.Open(updateInfo, isShowEffect);
                }

                // Listeners get the located part, so they must accept null when the uid was not
                // found.
                if (EventRefreshMountPart != null)
                {
                    EventRefreshMountPart(updateInfo);
                }
            }
        }

        /// <summary>
        /// 打开道具tips
        /// </summary>
        public void OpenMountEquipTips(CItemBaseInfo aMountInfo, BomberUiLogicBase uilogic)
        {
            // Does nothing when there is no module.
            if(m_iMoudlePlay != null)
            {
                UiItemTipsLogic aLogic = new UiItemTipsLogic(m_iMoudlePlay);
                // A fresh instance is checked, so this returns early only if IsShowing reflects a
                // window shared across instances.
                if(aLogic.IsShowing)
                {
                    return;
                }

                // The caller's window logic is passed as the second argument, and the boolean
                // flags are passed in the order the tips logic takes them.
                aLogic.OpenWithItemInfo(aMountInfo, uilogic, null, false, true, false, false, true);
            }
        }

        /// <summary>
        /// 根据孔位和道具id获取数据
        /// </summary>
        public MountCombineData GetMountCombineInfo(int nHoleId, int nItemId = 0)
        {
            // Scans every row in key order and returns the first whose hole_id and materials both
            // match. With the default nItemId of 0, only rows whose materials is 0 match.
            if (AData<MountCombineData>.Dict != null)
            {
                IEnumerator<int> Iter = AData<MountCombineData>.Dict.Keys.GetEnumerator();

                if (Iter != null)
                {
                    while (Iter.MoveNext())
                    {
                        if (AData<MountCombineData>.Dict[Iter.Current].hole_id == nHoleId && AData<MountCombineData>.Dict[Iter.Current].materials == nItemId)
                        {
                            return AData<MountCombineData>.Dict[Iter.Current];
                        }
                    }
                }
            }
            // Null when the table is absent or no row matches, which makes SendCombineMsg callers
            // pass no combine row.
            return null;
        }

        /// <summary>
        /// 获取道具是否装备
        /// </summary>
        public bool IsEquip(CMountPartItemInfo aMountPathInfo)
        {
            // The hole is taken from the part's model row field para4. Example: a part with para4
            // 3 and uid u is equipped only if hole 3 currently holds a part whose uid is also u.
            if(m_iMoudlePlay != null)
            {
                //坐骑系统对象不为空
                if (aMountPathInfo != null && aMountPathInfo.aModelData != null && m_iMoudlePlay.LogicMount.aMountInfo != null && m_iMoudlePlay.LogicMount.aMountInfo.Part != null)
                {
                    CMountHoleInfo aHoleInfo = m_iMoudlePlay.LogicMount.aMountInfo.Part.GetHole(aMountPathInfo.aModelData.para4);

                    if(aHoleInfo != null && aHoleInfo.PartItem != null && aHoleInfo.PartItem.strUid == aMountPathInfo.strUid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Base refresh runs first, then listeners are told to reload mount information.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();

            if(EventRefreshMountInfo != null)
            {
                EventRefreshMountInfo();
            }
        }

        /// <summary>
        /// Unregisters the handler first so no combine reply lands on a closed window.
        /// </summary>
        public override void Close()
        {
            // Unregisters with the same id and handler that Open registered.
            ATPackage.Instance.UnregistResponseCallBack<SMountEquipCombineResultMsg732>(732, HandleMountCombineResult);

            // Only the hole list and the built part list are reset; m_ltMountPartItem, m_nHoleId
            // and m_aMountCombineData keep their values until the next Open or call.
            if (m_ltMountPartList != null)
            {
                m_ltMountPartList = null;
            }
            if (m_ltMountHole != null)
            {
                m_ltMountHole.Clear();
            }

            // Base close runs last, after the handler is gone and the lists are reset.
            base.Close();
        }
    }
}

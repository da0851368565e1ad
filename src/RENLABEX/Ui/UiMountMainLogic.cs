/*
 * Builds the data behind the main mount window from the module's mount system. Open copies the
 * owned mounts, sorts them by table sort_id and splits them into spirit, upgrade and fashion
 * lists. It also relays two LogicMount events through its own events and sets the spirit tab flag
 * from a menu row's peak level. Close clears every list and removes both subscriptions, so the
 * next Open rebuilds from current data. Active shows an item message box, and its confirm handler
 * uses the mount row that Active stored. The arrow helpers look up a mount in the upgrade or
 * fashion list and share one index field.
 */
using message;
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Main mount window: sorts owned mounts, splits them into upgrade, fashion and spirit lists
    /// and handles use and activation.
    /// </summary>
    public class UiMountMainLogic : UiFrameViewLogic
    {

        /// <summary>
        /// The window prefab is queued as EUi; the mount item and point prefabs are queued as
        /// panels.
        /// </summary>
        const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/ui_Mounts_MainWindow.prefab";
        public const string const_strMountPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/MountWindow_ItemModel.prefab";

        public const string const_StrMountPointPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_MainWindow/point_model.prefab";

        /// <summary>
        /// Open and Close use its LogicMount without null checks, so the constructor must receive a
        /// module with mount logic.
        /// </summary>
        private RENLABEX.Game.CMoudlePlay m_aMoundlePlay;
        
        /// <summary>
        /// Sorted copy of the mount system's mounts; rebuilt only when empty and cleared by Close.
        /// </summary>
        List<RENLABEX.Game.CMountInfo> m_ltMountInfos;

        /// <summary>
        /// Raised whenever LogicMount reports a change in owned mounts, for as long as the window
        /// is open.
        /// </summary>
        public delegate void DelegateHaveMountChange();
        public DelegateHaveMountChange EventHaveMountChange;

        /// <summary>
        /// Raised whenever LogicMount reports a change of the mount in use, for as long as the
        /// window is open.
        /// </summary>
        public delegate void DelegateRefreshUseMount();
        public DelegateRefreshUseMount EventRefreshUseMount;
        public RENLABEX.Game.CMoudlePlay MoudlePlay
        {
            get { return m_aMoundlePlay; }
        }
        /// <summary>
        /// Set in Open from the menu row's peak level requirement; the view can also override it
        /// through IsShowSpiritTabe.
        /// </summary>
        bool m_bIsShowSpiritTable;
        /// <summary>
        /// Created with the object and only cleared afterwards, so the three list properties never
        /// return null.
        /// </summary>
        List<RENLABEX.Game.CMountInfo> m_ltUpgrateMountList = new List<RENLABEX.Game.CMountInfo>();
        List<RENLABEX.Game.CMountInfo> m_ltFashionMountList = new List<RENLABEX.Game.CMountInfo>();
        List<RENLABEX.Game.CMountInfo> m_ltSpiritMountList = new List<RENLABEX.Game.CMountInfo>();
        public UiMountMainLogic(RENLABEX.Game.CMoudlePlay aMoudlePlay)
        {
            m_aMoundlePlay = aMoudlePlay;
        }
        public List<RENLABEX.Game.CMountInfo> MountList
        {
            get { return m_ltMountInfos; }
        }
        /// <summary>
        /// Returns the row's mountType, or 0 when the row stored for the id is null.
        /// </summary>
        public int MountHostType(int MountId)
        {
            // Indexing throws if the id is missing from the table; the null check only covers a
            // stored null row.
            MountBaseData aMountData = LiteExtra.AData<MountBaseData>.Dict[MountId];
            if (aMountData != null)
            {
                return aMountData.mountType;
            }
            return 0;
        }
        /// <summary>
        /// Null when the module or its LogicMount is null; Open and the arrow checks test for this
        /// before using it.
        /// </summary>
        public RENLABEX.Game.CMountSystemInfo MountSysInfo
        {
            get
            {
                if (m_aMoundlePlay != null)
                {
                    if (m_aMoundlePlay.LogicMount != null)
                    {
                        return m_aMoundlePlay.LogicMount.aMountInfo;
                    }
                }
                return null;
            }
        }
        public override void Open()
        {
            // Subscribed on every Open and removed in Close, so Open and Close must stay paired.
            m_aMoundlePlay.LogicMount.EventHaveMountChange += OnHaveMountChange;
            m_aMoundlePlay.LogicMount.EventRefreshUseMount += OnUseMountChange;

            if (MountSysInfo != null)
            {
                // The lists are built only when empty; Close clears them all, so the next Open
                // rebuilds them.
                if (m_ltMountInfos == null || m_ltMountInfos.Count == 0)
                {
                    // Copies the mounts before sorting so the mount system's own list keeps its
                    // order.
                    m_ltMountInfos = new List<RENLABEX.Game.CMountInfo>(MountSysInfo.Mounts);
                    // Sorted by SortMountList before the split, so each category list keeps the
                    // sort_id order.
                    m_ltMountInfos.Sort(SortMountList);
                    SetMountList();
                }
            }
            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_strMountPanel,TUiResourceType.EPanel,false);

            AddNeedResources(const_StrMountPointPanelPath, TUiResourceType.EPanel, false);
            // Example: if the row's open_peaklevel is 10, a peak level of 12 shows the spirit tab
            // and 8 hides it.
            MeunButtonData aMeunButtonData = null;
            // Without this menu row the spirit tab flag keeps its previous value.
            if (AData<MeunButtonData>.Dict.TryGetValue(79000064, out aMeunButtonData))
            {
                if (MoudlePlay.RoleInfo.RolePeakLevel >= aMeunButtonData.open_peaklevel)
                {
                    m_bIsShowSpiritTable = true;
                }
                else
                {
                    m_bIsShowSpiritTable = false;
                }
            }
            // Base open runs after the lists and resources are ready.
            base.Open();
        }
        public List<RENLABEX.Game.CMountInfo> ltUpgrateMount
        {
            get { return m_ltUpgrateMountList; }
        }
        public List<RENLABEX.Game.CMountInfo> ltFashionMount
        {
            get { return m_ltFashionMountList; }
        }

        public List<RENLABEX.Game.CMountInfo> ltSpiritMount
        {
            get { return m_ltSpiritMountList; }
        }

        /// <summary>
        /// The setter lets the view change the flag until the next Open recomputes it.
        /// </summary>
        public bool IsShowSpiritTabe
        {
            get { return m_bIsShowSpiritTable; }
            set { m_bIsShowSpiritTable = value; }
        }

        /// <summary>
        /// 根据坐骑表的分类ID分类
        /// </summary>

        void SetMountList()
        {
            // Spirit is checked first, so a row with is_spirit 1 goes to the spirit list whatever
            // its is_fashion value. Rows with is_fashion other than 0 or 1 join no list. A mount
            // with no table row gets null from TryGetValue and is skipped.
            if (m_ltMountInfos != null)
            {
                MountBaseData aMountBaseData = null;
                for (int i = 0; i < m_ltMountInfos.Count; i++)
                {
                    if (m_ltMountInfos[i] != null)
                    {
                        LiteExtra.AData<MountBaseData>.Dict.TryGetValue(m_ltMountInfos[i].MountId, out aMountBaseData);
                        if (aMountBaseData != null)
                        {
                            if (aMountBaseData.is_spirit == 1)
                            {
                                m_ltSpiritMountList.Add(m_ltMountInfos[i]);
                            }
                            else if (aMountBaseData.is_fashion == 0)
                            {
                                m_ltUpgrateMountList.Add(m_ltMountInfos[i]);
                            }
                            else if (aMountBaseData.is_fashion == 1)
                            {
                                m_ltFashionMountList.Add(m_ltMountInfos[i]);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ascending by sort_id; mounts lacking MountData compare equal to anything.
        /// </summary>
        int SortMountList(RENLABEX.Game.CMountInfo x, RENLABEX.Game.CMountInfo y)
        {
            // Example: sort_id 5 against 3 returns 1, so x is placed after y.
            if (x.MountData != null && y.MountData != null)
            {
                if (x.MountData.sort_id > y.MountData.sort_id)
                {
                    return 1;
                }
                else if (x.MountData.sort_id < y.MountData.sort_id)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            return 0;
        }

        public override void Close()
        {
            // Every list is emptied rather than replaced, so references held by the view see the
            // empty lists.
            if (m_ltUpgrateMountList != null)
            {
                m_ltUpgrateMountList.Clear();
            }
            if (m_ltFashionMountList != null)
            {
                m_ltFashionMountList.Clear();
            }
            m_ltSpiritMountList.Clear();
            if (m_ltMountInfos != null)
            {
                m_ltMountInfos.Clear();
            }
            
            // Removes the same two handlers that Open added.
            m_aMoundlePlay.LogicMount.EventHaveMountChange -= OnHaveMountChange;
            m_aMoundlePlay.LogicMount.EventRefreshUseMount -= OnUseMountChange;
            base.Close();
        }

        /// <summary>
        /// Forwards the LogicMount event to this window's listeners, if any.
        /// </summary>
        private void OnHaveMountChange()
        {
            if (EventHaveMountChange != null)
            {
                EventHaveMountChange();
            }
        }

        /// <summary>
        /// Forwards the mount in use change to this window's listeners, if any.
        /// </summary>
        private void OnUseMountChange()
        {
            if (EventRefreshUseMount != null)
            {
                EventRefreshUseMount();
            }
        }

        /// <summary>
        /// 检测是否有未解锁的坐骑
        /// </summary>
        public bool HaveUnLockItem(int nMountId)
        {
            // Forwards directly to LogicMount with no local state.
            return m_aMoundlePlay.LogicMount.HaveUnLockItem(nMountId);
        }

        /// <summary>
        /// 判断坐骑是否已经佩戴
        /// </summary>
        public bool IsMountUse(int nMountId)
        {
            return m_aMoundlePlay.LogicMount.IsMountUse(nMountId);
        }

        public void Use(int nMountId)
        {
            // A mount already in use sends no request.
            if (IsMountUse(nMountId))
            {
                return;
            }
            m_aMoundlePlay.LogicMount.SendChangeUseMountMsg(nMountId);
        }

        /// <summary>
        /// Stores the mount row so the confirm button, which takes no arguments, knows which item
        /// to use.
        /// </summary>
        public void Active(int nMountId)
        {
            // An id with no mount row does nothing, and m_aMountData keeps its earlier value.
            MountBaseData aMountData;
            LiteExtra.AData<MountBaseData>.Dict.TryGetValue(nMountId, out aMountData);
            if (aMountData != null)
            {
                this.m_aMountData = aMountData;
                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> aItemInfo = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
                // One item entry shows the need of 1 next to the owned count, which ignores bind
                // state.
                aItemInfo.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo
                {
                    aItem = LiteExtra.AData<ItemBaseData>.Dict[aMountData.item_id],
                    eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn,
                    nNeed = 1,
                    nOwn = m_aMoundlePlay.ItemLogic.GetItemCountIgnoreBind(aMountData.item_id)
                });
                // Confirm runs OnClickSure; cancel only closes the item message box.
                UiMessageBoxWithItemLogic.BtnDesc aBtnSure = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = LiteExtra.AData<TxtData>.Dict[90090046].Txt,
                    EventCallback = OnClickSure
                };
                UiMessageBoxWithItemLogic.BtnDesc aBtnCancle = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = LiteExtra.AData<TxtData>.Dict[90090047].Txt,
                    EventCallback = m_aMoundlePlay.MessageBoxWithItemLogic.Close
                };

                ItemBaseData aItemBaseData = LiteExtra.AData<ItemBaseData>.Dict[aMountData.item_id];
                // The box appears only if the item row exists. Text 90092166 is formatted with the
                // item name first and the mount name second. m_aMountData is already stored at
                // this point either way.
                if (aItemBaseData != null)
                {
                    m_aMoundlePlay.ShowMessageWithItems_String(CTools.GetTextByStrID(90092165), String.Format(CTools.GetTextByStrID(90092166), aItemBaseData.name, aMountData.name), CTools.GetTextByStrID(90092167), aItemInfo.ToArray(), aBtnCancle, aBtnSure);
                }
            }
        }

        /// <summary>
        /// Last mount row chosen by Active; it is never cleared, so a later confirm acts on this
        /// row.
        /// </summary>
        MountBaseData m_aMountData;
        /// <summary>
        /// Item count is checked again at click time, since it may have changed while the box was
        /// open.
        /// </summary>
        private void OnClickSure()
        {
            if (m_aMountData != null)
            {
                int itemCount = this.m_aMoundlePlay.ItemLogic.GetItemCountIgnoreBind(m_aMountData.item_id);
                // A count of 0 or less shows notice 90096430 instead of using the item; otherwise
                // one item is used.
                if (itemCount <= 0)
                {
                    m_aMoundlePlay.ShowNotice(90096430, 0);
                }
                else
                {
                    m_aMoundlePlay.ItemLogic.UseNormalItem(m_aMountData.item_id, 1);
                }

                // The box is closed after either branch, if it is still showing.
                if (m_aMoundlePlay.MessageBoxWithItemLogic.IsShowing)
                {
                    m_aMoundlePlay.MessageBoxWithItemLogic.Close();
                }
            }
        }

        /// <summary>
        /// Data is set before Open, so the level up window builds from current values.
        /// </summary>
        public void OpenMountLicense()
        {
            m_aMoundlePlay.LogicMount.MountsLevelupWindowLogic.SetData();
            m_aMoundlePlay.LogicMount.MountsLevelupWindowLogic.Open();
        }

        /// <summary>
        /// Shared by both arrow checks; a failed lookup leaves the index of the previous call.
        /// </summary>
        int nCurIndex;
        /// <summary>
        /// True when the mount is past the first upgrade entry; an id not found reuses the last
        /// stored index.
        /// </summary>
        public bool IsCanClickLeft(int nMountId)
        {
            // Example: for upgrade list A, B, C, mount B gives index 1 and true, while mount A
            // gives index 0 and false.
            if (m_ltUpgrateMountList != null)
            {
                for (int i = 0; i < m_ltUpgrateMountList.Count; i++)
                {
                    if (m_ltUpgrateMountList[i].MountId == nMountId)
                    {
                        nCurIndex = i;
                        break;
                    }
                }
            }
            if (nCurIndex > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only whether the mount is in the fashion list matters; the result depends on whether the
        /// grade's display mount is open.
        /// </summary>
        public bool IsCanClickRight(int nMountId)
        {
            // The index and the found mount are both set by a match, so a match also passes the
            // bound check below.
            RENLABEX.Game.CMountInfo aInfo = null;
            if (m_ltFashionMountList != null)
            {
                for (int i = 0; i < m_ltFashionMountList.Count; i++)
                {
                    if (m_ltFashionMountList[i].MountId == nMountId)
                    {
                        nCurIndex = i;
                        aInfo = m_ltFashionMountList[i];
                        break;
                    }
                }
            }

            if (aInfo != null && nCurIndex < m_ltFashionMountList.Count)
            {
                if (MountSysInfo != null)
                {
                    RENLABEX.Game.CMountInfo aMountInfo = null;
                    // The grade row is read by indexing with the current grade, and its
                    // dis_mountbase names the mount whose Open state decides the answer.
                    int nGrade = MountSysInfo.nGrade;
                    MountGrateData aMountGradeData = LiteExtra.AData<MountGrateData>.Dict[nGrade];
                    if (aMountGradeData != null)
                    {
                        aMountInfo = MountSysInfo.GetMountInfo(aMountGradeData.dis_mountbase);
                        if (aMountInfo != null)
                        {
                            if (aMountInfo.Open)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Uses the last match, or index 0 if none; stepping past either end of the list throws.
        /// </summary>
        public RENLABEX.Game.CMountInfo GetMountInfo(int nMountId, bool IsAdd)
        {
            // Example: for upgrade list A, B, C and mount B, IsAdd returns C and otherwise A. An
            // id not in the list starts from index 0, so IsAdd returns the second entry.
            int nIndex = 0;
            if (m_ltUpgrateMountList != null)
            {
                for (int i = 0; i < m_ltUpgrateMountList.Count; i++)
                {
                    if (m_ltUpgrateMountList[i].MountId == nMountId)
                    {
                        nIndex = i;
                    }
                }
                if ((IsAdd))
                {
                    nIndex = nIndex + 1;
                }
                else
                {
                    nIndex = nIndex - 1;
                }
                return m_ltUpgrateMountList[nIndex];
            }
            return null;
        }
        /// <summary>
        /// 打开坐骑属性tips界面
        /// </summary>
        public void OpenPropTips()
        {
            // A new tips logic is created on each call; OpenMountTips loads the property totals
            // before opening it.
            UiMountPropTipsLogic aLogic = new UiMountPropTipsLogic(m_aMoundlePlay);

            aLogic.OpenMountTips();
        }

        /// <summary>
        /// Reports this window as the mount window type to the UI framework.
        /// </summary>
        public override E_UIForType UIType()
        {
            return E_UIForType.Ui_Mount;
        }
    }
}

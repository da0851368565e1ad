/*
 * Backs the footmark main window. On Open it loads two prefabs, subscribes to the footmark logic's
 * change events, copies the owned footmarks sorted by sort_id, and splits them into upgrade (type
 * 1) and fashion (type 2) lists. Close clears those lists and unsubscribes, so the next Open
 * rebuilds them from fresh data. Use and activation are sent through the footmark logic.
 * Activation first shows an item-cost dialog, and the chosen footmark's data is kept in a field
 * until the confirm button runs. The window also opens the property tips and sums combat power for
 * the current level and grade.
 */
using RENLABEX.Game;
using System;
using System.Collections.Generic;
using LiteExtra;
using BomberUiLogicBase = RENLABEX.Ui.BomberUiLogicBase;
using E_UIWindow_Level = RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level;
using TUiResourceType = RENLABEX.Ui.BomberUiLogicBase.TUiResourceType;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiFootMarkMainLogic : UiFrameViewLogic
    {
        const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/ui_Foot_MainWindow.prefab";
        public const string const_strFootMarkPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_FootWindow/Foot_Main_ItemModel.prefab";

        public delegate void DelegateHaveFootMarkChange();
        /// <summary>
        /// Re-raised from the footmark logic's event of the same name by OnHaveFootMarkChange, so
        /// the view only needs to subscribe here.
        /// </summary>
        public DelegateHaveFootMarkChange EventHaveFootMarkChange;

        public delegate void DelegateRefreshUseFootMark();
        public DelegateRefreshUseFootMark EventRefreshUseFootMark;

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        List<CFootMarkInfo> m_ltFootMarkInfos;
        /// <summary>
        /// Filled only by SetFootMarkList and emptied on Close. These lists are never replaced, so
        /// a view holding a reference keeps seeing the current contents.
        /// </summary>
        List<CFootMarkInfo> m_ltUpgradeFootMark = new List<CFootMarkInfo>();
        List<CFootMarkInfo> m_ltFashionFootMark = new List<CFootMarkInfo>();
        /// <summary>
        /// The footmark picked by the latest Active call. OnClickSure reads it, so a later Active
        /// call replaces what the confirm button will spend.
        /// </summary>
        FootMarkData aFootMarkData;
        public UiFootMarkMainLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        public List<CFootMarkInfo> FootMarkInfos
        {
            get { return m_ltFootMarkInfos; }
        }

        public List<CFootMarkInfo> ltUpgradeFootMark
        {
            get { return m_ltUpgradeFootMark; }
        }

        public List<CFootMarkInfo> ltFashionFootMark
        {
            get { return m_ltFashionFootMark; }
        }

        public FootMarkSystemInfo FootMarkSystemInfo
        {
            get
            {
                // Returns null while the play module or its footmark logic is missing. Every
                // caller checks for that null before use.
                if (m_iMoudlePlay != null && m_iMoudlePlay.LogicFootMark != null)
                    return m_iMoudlePlay.LogicFootMark.aFootMarkSystemInfo;
                return null;
            }
        }

        public override void Open()
        {
            // Reopening while shown runs Close first, which clears the lists and removes the
            // handlers. The += lines below therefore never add a second copy of a handler.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            AddNeedResources(const_strFootMarkPanel, TUiResourceType.EPanel, false);

            m_iMoudlePlay.LogicFootMark.EventHaveFootMarkChange += OnHaveFootMarkChange;
            m_iMoudlePlay.LogicFootMark.EventRefreshUseFootMark += OnUseFootMarkChange;

            if (FootMarkSystemInfo != null)
            {
                // The list is rebuilt only when it is missing or empty. Close empties it, so every
                // normal Open rebuilds it, and the split lists were also cleared by Close, so
                // entries are not duplicated.
                if (m_ltFootMarkInfos == null || m_ltFootMarkInfos.Count == 0)
                {
                    // The footmarks are copied so the sort below does not reorder the list held by
                    // the system info.
                    m_ltFootMarkInfos = new List<CFootMarkInfo>(FootMarkSystemInfo.FootMarks);
                    m_ltFootMarkInfos.Sort(SortFootMarkList);

                    SetFootMarkList();
                }

            }
            base.Open();
        }

        public override void Close()
        {
            if (m_ltUpgradeFootMark != null)
                m_ltUpgradeFootMark.Clear();

            if (m_ltFashionFootMark != null)
                m_ltFashionFootMark.Clear();

            if (m_ltFootMarkInfos != null)
                m_ltFootMarkInfos.Clear();

            m_iMoudlePlay.LogicFootMark.EventHaveFootMarkChange -= OnHaveFootMarkChange;
            m_iMoudlePlay.LogicFootMark.EventRefreshUseFootMark -= OnUseFootMarkChange;
            base.Close();
        }

        /// <summary>
        /// 由逻辑分发特殊配置的参数到该Window面板上进行解析
        /// </summary>
        public override void AnalyseParas(int nPara1, int nPara2)
        {
            base.AnalyseParas(nPara1, nPara2);
        }

        private void SetFootMarkList()
        {
            if (m_ltFootMarkInfos != null)
            {
                FootMarkData footMarkData = null;
                for (var i = 0; i < m_ltFootMarkInfos.Count; i++)
                {
                    if (m_ltFootMarkInfos[i] != null)
                    {
                        // Footmarks whose ID has no table row, or whose footMarkType is neither 1
                        // nor 2, appear in FootMarkInfos but in neither split list.
                        AData<FootMarkData>.Dict.TryGetValue(m_ltFootMarkInfos[i].FootMarkId, out footMarkData);
                        if (footMarkData != null)
                        {
                            if (footMarkData.footMarkType == 1)
                            {
                                m_ltUpgradeFootMark.Add(m_ltFootMarkInfos[i]);
                            }
                            else if (footMarkData.footMarkType == 2)
                            {
                                m_ltFashionFootMark.Add(m_ltFootMarkInfos[i]);
                            }
                        }
                    }
                }
            }
        }

        private int SortFootMarkList(CFootMarkInfo a, CFootMarkInfo b)
        {
            // When either entry lacks CurFootMarkData, the pair counts as equal. List.Sort is not
            // stable, so such entries keep no fixed position.
            if (a.CurFootMarkData != null && b.CurFootMarkData != null)
            {
                if (a.CurFootMarkData.sort_id > b.CurFootMarkData.sort_id)
                    return 1;
                else if (a.CurFootMarkData.sort_id < b.CurFootMarkData.sort_id)
                    return -1;
                else
                    return 0;
            }
            return 0;
        }

        private void OnHaveFootMarkChange()
        {
            if (EventHaveFootMarkChange != null)
                EventHaveFootMarkChange();
        }

        private void OnUseFootMarkChange()
        {
            if (EventRefreshUseFootMark != null)
                EventRefreshUseFootMark();
        }

        /// <summary>
        /// Confirm handler of the unlock dialog. With fewer than item_num of the item owned it
        /// shows a notice instead of using it. The dialog
        /// is closed in both cases.
        /// </summary>
        private void OnClickSure()
        {
            if (aFootMarkData != null)
            {
                // Compares the owned count, ignoring bind state, against item_num, and spends
                // exactly item_num when enough is owned.
                if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(aFootMarkData.item_id, true) < aFootMarkData.item_num)
                {
                    m_iMoudlePlay.ShowNotice(90096430, 0);
                }
                else
                {
                    int nUseCount = aFootMarkData.item_num;
                    m_iMoudlePlay.ItemLogic.UseNormalItem(aFootMarkData.item_id, nUseCount);
                }

                if (m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing)
                    m_iMoudlePlay.MessageBoxWithItemLogic.Close();
            }
        }

        /// <summary>
        /// 判断是否有激活物品
        /// </summary>
        public bool HaveUnLockItem(int nFootMarkId)
        {
            return m_iMoudlePlay.LogicFootMark.HaveUnLockItem(nFootMarkId);
        }

        /// <summary>
        /// 判断是否被使用
        /// </summary>
        public bool IsFootMarkUse(int nFootMarkId)
        {
            return m_iMoudlePlay.LogicFootMark.IsFootMarkUse(nFootMarkId);
        }
        /// <summary>
        /// 使用
        /// </summary>
        public void Use(int nFootMarkId)
        {
            // Skips sending a request when the footmark is already in use.
            if (IsFootMarkUse(nFootMarkId))
                return;
            m_iMoudlePlay.LogicFootMark.SendUseFootMark(nFootMarkId);
        }

        /// <summary>
        /// 激活
        /// </summary>
        public void Active(int nFootMarkId)
        {
            FootMarkData footMarkData;
            AData<FootMarkData>.Dict.TryGetValue(nFootMarkId, out footMarkData);
            if (footMarkData != null)
            {
                // Kept for OnClickSure, which runs later when the dialog's confirm button is
                // pressed.
                aFootMarkData = footMarkData;

                List<UiMessageBoxWithItemLogic.ItemDisplayInfo> ltItemDispalyInfos = new List<UiMessageBoxWithItemLogic.ItemDisplayInfo>();
                // One display row that shows both the needed count (item_num) and the owned count
                // at the moment the dialog opens. That owned count is not refreshed while the
                // dialog stays open.
                ltItemDispalyInfos.Add(new UiMessageBoxWithItemLogic.ItemDisplayInfo
                {
                    aItem = AData<ItemBaseData>.Dict[footMarkData.item_id],
                    eShowType = UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_BothUseOwn,
                    nNeed = footMarkData.item_num,
                    nOwn = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(footMarkData.item_id, true)
                });

                UiMessageBoxWithItemLogic.BtnDesc leftBtn = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = AData<TxtData>.Dict[90090046].Txt,
                    EventCallback = OnClickSure,
                };

                // The second button only closes the dialog, without spending anything.
                UiMessageBoxWithItemLogic.BtnDesc RightBtn = new UiMessageBoxWithItemLogic.BtnDesc
                {
                    strBtnText = AData<TxtData>.Dict[90090047].Txt,
                    EventCallback = m_iMoudlePlay.MessageBoxWithItemLogic.Close,
                };

                ItemBaseData itemBaseData1 = AData<ItemBaseData>.Dict[footMarkData.item_id];
                if (itemBaseData1 != null)
                {
                    // RightBtn is passed before leftBtn. Only the button whose callback is
                    // OnClickSure spends items.
                    m_iMoudlePlay.ShowMessageWithItems_String(
                         CTools.GetTextByStrID(90176022),
                         string.Format(CTools.GetTextByStrID(90092166), itemBaseData1.name, CTools.GetTextByStrID(footMarkData.name_id)),
                        CTools.GetTextByStrID(90092167),
                        ltItemDispalyInfos.ToArray(),
                        RightBtn,
                        leftBtn,
                        E_UIWindow_Level.E_UIWindow_Level_PopUI, true);
                }
            }
        }

        public void OpenPropTips()
        {
            // A new tips logic is created on every call. That instance reads the property list for
            // the current level and grade before it opens.
            UiFootMarkPropTipsLogic footMarkPropLogic = new UiFootMarkPropTipsLogic(m_iMoudlePlay);
            footMarkPropLogic.OpenFootMarkTips();
        }

        public int GetGSValue()
        {
            Dictionary<int, float> dicProp = new Dictionary<int, float>();
            var gs = 0;
            if (FootMarkSystemInfo != null)
            {
                var level = FootMarkSystemInfo.CurLevel;
                var grade = FootMarkSystemInfo.CurGrade;
                dicProp = MoudlePlay.LogicFootMark.GetPropList(level, grade);

                if (dicProp != null && dicProp.Count > 0)
                    gs = (int)CTools.GetGsValueByProperty(dicProp, MoudlePlay.RoleInfo.CareerType);
            }
            return gs;
        }
        public override E_UIForType UIType()
        {
            return E_UIForType.UI_FootMark;
        }
    }
}

/*
 * Shows a quick-use panel for one item at a time, taken from the queue held by LogicQuickUse.
 * OpenLogic decides whether an item should be shown, stores it in ItemInfo and ItemCount, tells
 * the view through EventItemInfoChange and opens the panel if needed. When an item is used
 * successfully, the matching queue entries are removed through RemoveQuickInfo, which then shows
 * the last remaining entry or closes the panel once the queue is empty. While open, the panel
 * listens to ItemLogic's use-success event, and Close detaches that handler.
 */
using RENLABEX.Game;
using RENLABEX;

namespace RENLABEX.Ui
{
    //快捷使用逻辑
    public class UiQuickUseLogic : BomberUiLogicBase
    {
        #region 栏位

        //UI
        public const string const_strQuickUsePath = "Assets/Source_UI/UISource/Source_Prefab/" + "package_ui_QuickUseWindow/" + "ui_QuickUseWindow" + ".prefab";//快捷使用面板

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        //数据层面使用
        public CItemBaseInfo ItemInfo = null;
        /// <summary>
        /// Count paired with ItemInfo and passed to the view with it.
        /// </summary>
        public int ItemCount;

        #endregion

        #region 委托和事件
        public delegate void DelegateItemInfoChange(CItemBaseInfo info, int count);
        /// <summary>
        /// Raised by OpenLogic for each accepted item, including when the panel is already showing,
        /// so the view can replace what it shows.
        /// </summary>
        public DelegateItemInfoChange EventItemInfoChange;

        #endregion

        #region 方法

        //构造方法
        public UiQuickUseLogic(CMoudlePlay iMoudle)
        {
            this.m_iMoudlePlay = iMoudle;
        }
        //初始化
        public override void Open()
        {
            // Closing first when already showing removes the use-success handler before it is
            // added again, so it stays attached only once.
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_strQuickUsePath, TUiResourceType.EUi);
            m_iMoudlePlay.ItemLogic.EventUseItemSuccess += OnRefreshQuickItemInfo;
            base.Open();
        }

        void OnRefreshQuickItemInfo(int nItemId,bool bBind)
        {
            // Reacts only while showing, and removes every queue entry whose model id matches the
            // used item.
            if (IsShowing)
            {
                if (m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo != null && m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement.Count > 0)
                {
                    for (int i = 0; i < m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement.Count; i++)
                    {
                        if (m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement[i].key.nModelId == nItemId)
                        {
                            /// 道具狸栏.
                            RemoveQuickInfo(m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement[i].key);
                            // RemoveQuickInfo takes the entry out of the queue, so stepping back
                            // re-checks index i, where the next entry now sits.
                            i--;
                        }
                    }
                }
            }
        }
        //打开快捷使用面板
        public void OpenLogic(CItemBaseInfo info, int count = 1)
        {
            // Nothing is shown on a battle server; OnSelfEnterScene also closes the panel there.
            if (MoudlePlay.bInBattleServer)
            {
                return;
            }

            // 连续道具使用判断.
            if (info.aModelData.iId == 50990479 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000294) != null ||
                info.aModelData.iId == 50990480 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000294) != null ||
                info.aModelData.iId == 50990481 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000294) != null ||
                info.aModelData.iId == 50990096 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000296) != null ||
                info.aModelData.iId == 50990204 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000236) != null ||
                info.aModelData.iId == 50000036 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000909) != null ||
                info.aModelData.iId == 50960082 && m_iMoudlePlay.LogicTask.GetTaskInfoById(7000250) != null)
            {
                // While the paired task is held, these items are removed from the queue instead of
                // being shown, and the removal then moves on to the next queued entry.
                RemoveQuickInfo(info);
                return;
            }

            // Type-63 items are skipped when ItemLogic reports the lucky bag cannot be used, which
            // leaves the current panel state unchanged.
            if (info.aModelData.type == 63 && m_iMoudlePlay.ItemLogic.GetIsCanUseLuckyBag(info.aModelData) == false)
            {
                return;
            }
            ItemInfo = info;
            ItemCount = count;
            if (null != EventItemInfoChange)
                EventItemInfoChange(info, count);
            // When already showing, the event above has updated the view, so no reopen is needed.
            if (IsShowing)
                return;
            Open();
        }

        //关闭快捷使用
        public override void Close()
        {
            // Clearing ItemInfo lets the uid check in RemoveQuickInfo pass for whatever is opened
            // next.
            ItemInfo = null;
            m_iMoudlePlay.ItemLogic.EventUseItemSuccess -= OnRefreshQuickItemInfo;
            base.Close();
        }

        public override void OnSelfEnterScene()
        {
            if (MoudlePlay.bInBattleServer)
            {
                Close();
            }
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// 打开装备鉴定
        /// </summary>
        public void OpenANntiqueAppraisal(CAntiqueItemInfo aAntiqueInfo)
        {
            if (m_iMoudlePlay != null)
            {
                m_iMoudlePlay.OpenUiForType(E_UIForType.Ui_Appraisal,0,0,"",aAntiqueInfo);
            }
        }

        /// <summary>
        /// 移除物品.
        /// </summary>
        /// <param name="aItemInfo"></param>
        public void RemoveQuickInfo(CItemBaseInfo aItemInfo)
        {
            // Removal from LogicQuickUse happens only when the queue is not empty.
            if (m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement.Count > 0)
            {
                m_iMoudlePlay.LogicQuickUse.RemoveQuickUse(aItemInfo);
            }

            CItemBaseInfo aInfo = null;
            int nCount = m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement.Count;
            if (nCount > 0)
            {
                // 当前使用的和在栏位上的不是同一个.
                if (ItemInfo != null && !string.IsNullOrEmpty(ItemInfo.strUid))
                {
                    if (ItemInfo.strUid != aItemInfo.strUid)
                    {
                        return;
                    }
                }

                // The last queue element is shown next with its count; this goes back through
                // OpenLogic, which may itself remove that entry and repeat this step.
                MELRATRADictionary<CItemBaseInfo, int>.SElement p = m_iMoudlePlay.LogicQuickUse.m_dicItemBaseInfo.AllElement[nCount - 1];//对应ID的物品,数量
                aInfo = p.key;
                this.OpenLogic(aInfo, p.value);
            }
            else
            {
                // With the queue empty, the panel closes.
                this.Close();
            }
        }

        #endregion
        
        public override BomberUiLogicBase.E_UIWindow_Level UIWindowLevel()
        {
            return BomberUiLogicBase.E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }
    }
}

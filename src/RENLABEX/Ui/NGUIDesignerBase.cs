/*
 * Base class for NGUI windows that manages panel depths, the window's z position and an optional
 * strip of currency panels. SetLogic fetches the window's own UIPanel, applies the logic's window
 * depth and shifts every other panel in m_arrUIPanel by that depth. It remembers each child's
 * original depth, so later passes recompute rather than stack, and Release can put the original
 * back. InitCurrencyBase fills a table with one panel per currency listed for a menu entry,
 * subscribes to coin and item events to keep the numbers current, and routes clicks to tips or
 * shop windows. ClearUiCurrencyBase undoes that work, and Release calls it when a strip was built.
 * The rest are small guarded helpers for labels, sprites, click events and scroll views.
 */
using UnityEngine;
using RENLABEX;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LiteCommon;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    public class NGUIDesignerBase : NGUIPanelBase
    {
        /// <summary>
        /// 原来子元素中的UIPanel的depth属性值
        /// </summary>
        private class ST_ChildUIPanel_OldDepth
        {
            /// <summary>
            /// 子面板组件
            /// </summary>
            public UIPanel aUIPanel;

            /// <summary>
            /// 原来深度值
            /// </summary>
            public int nOldDepth;
        }
        /// <summary>
        /// 图集根目录
        /// </summary>
        private const string const_AtlasRootPath = "Assets/Source_UI/UISource/Source_Atlas/";

        /// <summary>
        /// Parent table for the currency panels. InitCurrencyBase and ClearUiCurrencyBase do
        /// nothing while this field is unassigned.
        /// </summary>
        [SerializeField]
        [Header("货币显示挂点")]
        private UITable m_uiTableCurrencyBase;
        /// <summary>
        /// Created by the first InitCurrencyBase call; ClearUiCurrencyBase empties it and sets it
        /// back to null. The two update handlers skip all work while it is null.
        /// </summary>
        private List<UiCurrencyPanel> m_ltCurrency;
        /// <summary>
        /// Tips window shared by every currency click handler that shows item data. It is created
        /// on first use and dropped by ClearUiCurrencyBase.
        /// </summary>
        private UiItemTipsLogic m_aItemTipsLogic;

        /// <summary>
        /// 子元素中的UIPanel关联原来depth属性值
        /// </summary>
        private List<ST_ChildUIPanel_OldDepth> m_ltChildUIPanelOldDepth = new List<ST_ChildUIPanel_OldDepth>();

        /// <summary>
        /// 是否已经初始化了货币界面
        /// </summary>
        private bool m_bInitCurrency = false;

        /// <summary>
        /// Set in SetLogic. SetWindowDepth and RefreshWindowZ do nothing while it is null, and
        /// InitChildUIPanelDepth compares against it (through iPanel) to skip the window's own
        /// panel.
        /// </summary>
        UIPanel m_aUIPanel = null;

        /// <summary>
        /// 通用面板，获取自身NGUI面板接口
        /// </summary>
        public UIPanel iPanel
        {
            get
            {
                return m_aUIPanel;
            }
        }

        /// <summary>
        /// 设置UI逻辑
        /// </summary>
        /// <param name="iUiLogic">I UI logic.</param>
        public override void SetLogic(BomberUiLogicBase iUiLogic)
        {
            base.SetLogic(iUiLogic);
            // Must be fetched before SetWindowDepth runs, because that method does nothing while
            // m_aUIPanel is null and the children would then keep their original depths.
            m_aUIPanel = gameObject.GetComponent<UIPanel>();
            SetWindowDepth(iUiLogic.WindowDepth);

            // 初始化时设置3D界面节点z轴
            RefreshWindowZ();
        }

        /// <summary>
        /// Call it to set auto fit screen size.
        /// </summary>
        public override void SetAutoScreenSize()
        {


        }

        /// <summary>
        /// 提升节点关联摄像机..
        /// </summary>
        /// <param name="panel">Panel.</param>
        public void PromoteCamaraAttach(UIPanel panel)
        {
            if (UiLogic != null && panel != null)
            {
                // The target is the enum value one above the logic's AttactCameraType. Only the
                // results Hight2D and Top2D are handled; any other result falls through to the
                // error log.
                var type = UiLogic.AttactCameraType + 1;

                if (type == BomberUiManager.E_AttactCamera.Hight2D)
                {
                    // 高清镜头存在
                    if (BomberUiManager.Instance.Camera2DHigh != null)
                    {
                        // 如果层现在挂点
                        if (panel.gameObject.layer != 21)
                        {
                            // 更改节点层
                            CEngineTools.ChangeLayer(panel.gameObject.transform, 21);

                            // 更改深度
                            panel.depth = UiLogic.WindowDepth;
                        }

                        // Returns without logging even when the panel was already on the layer.
                        // Depth is reset to WindowDepth only when the layer actually changes, so
                        // repeated calls leave any later depth change alone.
                        return;
                    }
                }
                else if (type == BomberUiManager.E_AttactCamera.Top2D)
                {
                    if (BomberUiManager.Instance.Camera2DTop != null)
                    {
                        if (panel.gameObject.layer != 23)
                        {
                            CEngineTools.ChangeLayer(panel.gameObject.transform, 23);

                            panel.depth = UiLogic.WindowDepth;
                        }

                        return;
                    }
                }
            }

            // Reached when UiLogic or the panel is null, when the target type is neither of the
            // two handled, or when the matching camera is missing.
            BLog.E("Promote camara attach invalid!!!");
        }

        /// <summary>
        /// 清除Panel
        /// </summary>
        public override void Release()
        {
            if (UiLogic != null)
            {
                // Blur backgrounds and child windows are closed through UiLogic first.
                // ClearUiCurrencyBase, which removes its panels through UiLogic.RemovePanel, also
                // runs ahead of base.Release.
                UiLogic.CloseBlurBackGround();

                UiLogic.RemoveSetBlurBackGround();

                UiLogic.CloseChildLogic();
            }

            // Only windows that built a currency strip need to unsubscribe and remove it.
            if (m_bInitCurrency)
            {
                ClearUiCurrencyBase();
            }

            base.Release();

            // Undoes InitChildUIPanelDepth: a child recorded at depth 2 under window depth 100
            // sits at 102 and goes back to 2. Without this step, a reused panel would record 102
            // as its original next time and end up at 202.
            for (int i = 0; i < m_ltChildUIPanelOldDepth.Count; i++)
            {
                if (m_ltChildUIPanelOldDepth[i].aUIPanel != null)
                {
                    m_ltChildUIPanelOldDepth[i].aUIPanel.depth = m_ltChildUIPanelOldDepth[i].nOldDepth;
                }
            }

            // Emptying the records makes the next InitChildUIPanelDepth record fresh original
            // depths if this instance is opened again.
            m_ltChildUIPanelOldDepth.Clear();
        }

        /// <summary>
        /// 设置界面深度
        /// </summary>
        /// <param name="nDepth"></param>
        public override void SetWindowDepth(int nDepth)
        {
            if (m_aUIPanel != null)
            {
                m_aUIPanel.depth = nDepth;
                // Children are offset by UiLogic.WindowDepth, not by nDepth. The two results only
                // agree when the caller passes the logic's own window depth.
                InitChildUIPanelDepth();
            }
        }

        /// <summary>
        /// Sets the panel depth.
        /// </summary>
        /// <param name="nDepth">N depth.</param>
        public void SetPanelDepth(int nDepth)
        {
            // Puts every listed panel at the same depth nDepth + 100, so 5 gives 105. That
            // includes the window's own panel if it is in m_arrUIPanel. Stored original depths are
            // not changed, so Release still restores children to their pre-offset values.
            for (int i = 0; i < this.m_arrUIPanel.Length; i++)
            {
                UIPanel panel = this.m_arrUIPanel[i];
                if (panel != null)
                {
                    panel.depth = nDepth + 100; 
                }
            }
        }

        /// <summary>
        /// 面板Z轴矫正..
        /// </summary>
        public override void RefreshWindowZ()
        {
            if (m_aUIPanel != null && UiLogic != null)
            {
                // 其次是3D节点
                if (UiLogic.WindowDepth > UILogicManager.Instance.Current3DWindowDetph)
                {
                    Vector3 pos = transform.localPosition;
                    pos.z = UILogicManager.Instance.CurrentWindowZ;

                    transform.localPosition = pos;
                }
            }
        }

        /// <summary>
        /// 节点深度同步设置..
        /// </summary>
        private void InitChildUIPanelDepth()
        {
            // Offsets each child panel by the logic's window depth while keeping one
            // original-depth record per panel. It runs from SetWindowDepth and AddUIPanel, and
            // does nothing without a logic or a panel array.
            if (UiLogic != null && m_arrUIPanel != null)
            {
                for (int i = 0; i < this.m_arrUIPanel.Length; i++)
                {
                    UIPanel panel = this.m_arrUIPanel[i];

                    // The window's own panel already got its depth directly in SetWindowDepth, so
                    // it takes no offset here.
                    if (null == panel || panel == iPanel)
                    {
                        continue;
                    }

                    ST_ChildUIPanel_OldDepth stTempOldDepth = null;
                    // Linear search for an earlier record of this panel, so the work grows with
                    // panels times records.
                    for (int j = 0; j < this.m_ltChildUIPanelOldDepth.Count; j++)
                    {
                        if (m_ltChildUIPanelOldDepth[j].aUIPanel == panel)
                        {
                            stTempOldDepth = m_ltChildUIPanelOldDepth[j];
                            break;
                        }
                    }

                    // First visit: store the current depth as the original, then add the window
                    // depth. A child at 3 under window depth 200 becomes 203.
                    if (stTempOldDepth == null)
                    {
                        stTempOldDepth = new ST_ChildUIPanel_OldDepth();
                        stTempOldDepth.aUIPanel = panel;
                        stTempOldDepth.nOldDepth = panel.depth;
                        this.m_ltChildUIPanelOldDepth.Add(stTempOldDepth);

                        panel.depth += UiLogic.WindowDepth;
                    }
                    else
                    {
                        // Later visits start from the stored original, so the offsets do not
                        // stack. The same child under window depth 300 becomes 303, not 503.
                        panel.depth = stTempOldDepth.nOldDepth + UiLogic.WindowDepth;
                    }
                }
            }
        }

        #region protected interface

        /// <summary>
        /// 设置Button显示文本
        /// </summary>
        /// <param name="aBtn"></param>
        /// <param name="strTxt"></param>
        protected void SetBtnText(GameObject aBtn, string strTxt)
        {
            if (aBtn == null)
            {
                return;
            }

            // GetComponentInChildren checks the button object itself first, then its children, and
            // uses the first active UILabel it finds.
            UILabel uiLbl = aBtn.GetComponentInChildren<UILabel>();
            if (uiLbl != null)
            {
                uiLbl.text = strTxt;
            }
        }

        /// <summary>
        /// 设置Button显示文本
        /// </summary>
        /// <param name="aBtn"></param>
        /// <param name="nStrID"></param>
        protected void SetBtnText(GameObject aBtn, int nStrID)
        {
            if (aBtn == null)
            {
                return;
            }

            // An id missing from the TxtData table leaves the label unchanged.
            if (!AData<TxtData>.Dict.ContainsKey(nStrID))
            {
                return;
            }

            UILabel uiLbl = aBtn.GetComponentInChildren<UILabel>();
            if (uiLbl != null)
            {
                uiLbl.text = AData<TxtData>.Dict[nStrID].Txt;
            }
        }

        /// <summary>
        /// 设置显示文本
        /// </summary>
        /// <param name="aLbl"></param>
        /// <param name="strText"></param>
        protected void SetLabelText(UILabel aLbl, string strText)
        {
            if (aLbl == null)
            {
                return;
            }

            aLbl.text = strText;
        }

        /// <summary>
        /// 设置文本显示
        /// </summary>
        /// <param name="aLbl"></param>
        /// <param name="aText"></param>
        protected void SetLabelText(UILabel aLbl, TxtData aText)
        {
            if (aLbl == null || aText == null)
            {
                return;
            }

            aLbl.text = aText.Txt;
        }

        /// <summary>
        /// 设置文本显示
        /// </summary>
        /// <param name="aLbl"></param>
        /// <param name="nTextId"></param>
        protected void SetLabelText(UILabel aLbl, int nTextId)
        {
            if (aLbl == null)
            {
                return;
            }

            // Unlike the SetBtnText overload, there is no table check here; the text comes
            // straight from CTools.GetTextByStrID.
            aLbl.text = CTools.GetTextByStrID(nTextId);
        }

        /// <summary>
        /// 设置精灵图片
        /// </summary>
        /// <param name="aSpr"></param>
        /// <param name="aSource"></param>
        protected void SetSpriteIcon(UISprite aSpr, SourceData aSource)
        {
            if (aSpr == null || aSource == null)
            {
                return;
            }

            // These overloads only add null or empty checks and then forward to the matching
            // SetIcon overload.
            SetIcon(aSpr, aSource);
        }

        /// <summary>
        /// 设置精灵图片
        /// </summary>
        /// <param name="aSpr"></param>
        /// <param name="strSource"></param>
        protected void SetSpriteIcon(UISprite aSpr, string strSource)
        {
            if (aSpr == null || string.IsNullOrEmpty(strSource))
            {
                return;
            }

            SetIcon(aSpr, strSource);
        }

        /// <summary>
        /// 设置精灵图片
        /// </summary>
        /// <param name="aSpr"></param>
        /// <param name="nSourceId"></param>
        protected void SetSpriteIcon(UISprite aSpr, int nSourceId)
        {
            // The id must exist in the SourceData table. It is checked before the sprite, but
            // either failure simply returns.
            if (!AData<SourceData>.Dict.ContainsKey(nSourceId))
            {
                return;
            }

            if (aSpr == null)
            {
                return;
            }

            SetIcon(aSpr, nSourceId);
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        /// <param name="eObject"></param>
        /// <param name="ClickFunction"></param>
        /// <returns></returns>
        [System.Obsolete("Please use ToolsForUI.AddClickEvent instead")]
        protected bool AddClickEvent(GameObject eObject, UIEventListener.VoidDelegate ClickFunction)
        {
            // Kept as thin wrappers that forward to ToolsForUI unchanged.
            return ToolsForUI.AddClickEvent(eObject, ClickFunction);
        }

        [System.Obsolete("Please use ToolsForUI.AddEvent instead")]
        protected UIEventListener AddEvent(GameObject aObj)
        {
            return ToolsForUI.AddEvent(aObj);
        }

        /// <summary>
        /// 如果滚动区域内容不能滚动就返回false，能滚动就返回true
        /// </summary>
        /// <param name="aScrollView"></param>
        /// <returns></returns>
        protected bool IsScrollViewCanMove(UIScrollView aScrollView)
        {
            if (null == aScrollView)
            {
                return false;
            }

            // With disableDragIfFits off, the view can be dragged however small its content is, so
            // the bounds are not checked.
            if (aScrollView.disableDragIfFits == false)
            {
                return true;
            }
            UIPanel panel = aScrollView.gameObject.GetComponent<UIPanel>();
            // finalClipRegion holds the clip centre in x and y and its size in z and w.
            // contentLeft and contentTop are half of each size, falling back to the full screen
            // width or height when the size is zero.
            Vector4 ver = panel.finalClipRegion;
            Bounds bd = aScrollView.bounds;
            float contentLeft = ver.z == 0f ? Screen.width : ver.z * 0.5f;
            float contentTop = ver.w == 0f ? Screen.height : ver.w * 0.5f;
            // Example: a clip of (0, 0, 400, 300) gives half-width 200. Content whose bounds start
            // at x = -250 is below -200, so the view can move horizontally.
            if (aScrollView.canMoveHorizontally)
            {
                if (bd.min.x < ver.x - contentLeft)
                {
                    return true;
                }
                if (bd.max.x > ver.x + contentLeft)
                {
                    return true;
                }
            }
            if (aScrollView.canMoveVertically)
            {
                if (bd.min.y < ver.y - contentTop)
                {
                    return true;
                }
                if (bd.max.y > ver.y + contentTop)
                {
                    return true;
                }
            }

            // Content lies inside the clip on every axis the view can move along, or the view
            // moves along neither axis.
            return false;
        }

        public delegate void DelegateNGUIDesignerUpdateObj(GameObject aObj, int nIndex);
        /// <summary>
        /// Per-item callback for AddPanelList, receiving the created panel and its index.
        /// </summary>
        public delegate void DelegateNGUIDesignerUpdatePanel<T>(T aPanel, int nIndex) where T : BomberUiPanel;

        /// <summary>
        /// 增加面板列表
        /// </summary>
        /// <param name="ltItemList"></param>
        /// <param name="iLogic"></param>
        /// <param name="nCount"></param>
        /// <param name="strPanelName"></param>
        /// <param name="transRoot"></param>
        /// <param name="eveCallBack"></param>
        protected void AddPanelList<T>(ref List<T> ltItemList, BomberUiLogicBase iLogic, int nCount, string strPanelName, Transform transRoot, DelegateNGUIDesignerUpdatePanel<T> eveCallBack) where T : BomberUiPanel
        {
            // Passed by ref so the helper can create or replace the caller's list.
            ToolsForUI.AddPanelList<T>(ref ltItemList, iLogic, nCount, strPanelName, transRoot, eveCallBack);
        }

        /// <summary>
        /// 清理列表
        /// </summary>
        /// <param name="ltItemList"></param>
        /// <param name="iLogic"></param>
        protected void ClearPanelList<T>(ref List<T> ltItemList, BomberUiLogicBase iLogic) where T : BomberUiPanel
        {
            ToolsForUI.ClearPanelList<T>(ref ltItemList, iLogic);
        }

        /// <summary>
        /// 往面板列表添加面板组件
        /// </summary>
        /// <param name="panels"></param>
        public void AddUIPanel(params UIPanel[] panels)
        {
            // The new array holds the existing panels first and the added ones after them. With
            // two existing and one new panel, the new one lands at index 2.
            UIPanel[] temp = new UIPanel[panels.Length + m_arrUIPanel.Length];

            for (int i = 0; i < m_arrUIPanel.Length; i++)
            {
                temp[i] = m_arrUIPanel[i];
            }

            for (int i = 0; i < panels.Length; i++)
            {
                temp[m_arrUIPanel.Length + i] = panels[i];
            }

            m_arrUIPanel = temp;

            // Gives the new panels their offset. Existing panels are recomputed from their stored
            // originals, so they are not shifted twice.
            InitChildUIPanelDepth();
        }

        /// <summary>
        /// 删除面板列表的面板组件
        /// </summary>
        /// <param name="panels"></param>
        public void RemoveUIPanel(params UIPanel[] panels)
        {
            List<UIPanel> temp = new List<UIPanel>();

            for (int i = 0; i < m_arrUIPanel.Length; i++)
            {
                temp.Add(m_arrUIPanel[i]);
            }

            for (int i = 0; i < panels.Length; i++)
            {
                // List.Remove drops only the first occurrence and ignores panels that are not
                // listed. A removed panel keeps its offset depth and its record, so Release still
                // restores it.
                temp.Remove(panels[i]);
            }

            m_arrUIPanel = temp.ToArray();
        }

        public virtual UITable TableCurrencyBase()
        {
            return null;
        }

        public void InitCurrencyBase(int constructionId, string currencyPanelPath)
        {
            // Each call subscribes both handlers again. ClearUiCurrencyBase removes one
            // subscription of each, so the calls should come in pairs.
            if (m_uiTableCurrencyBase != null)
            {
                m_bInitCurrency = true;

                CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += UpdateCurrencyBase;
                CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial += UpdateItemNumBase;
                if (m_ltCurrency == null)
                {
                    m_ltCurrency = new List<UiCurrencyPanel>();
                }

                MeunButtonData meunData;
                // constructionId is a MeunButtonData key. An unknown id adds no panels, but the
                // table is still repositioned.
                if (AData<MeunButtonData>.Dict.TryGetValue(constructionId, out meunData))
                {
                    if (meunData.ltCurrency == null)
                    {
                        // Returning here skips Reposition. The handlers stay subscribed and
                        // m_bInitCurrency stays true, so Release still clears the strip.
                        return;
                    }

                    for (int i = 0; i < meunData.ltCurrency.Length; i++)
                    {
                        // Each entry is a currency or item id. Its coin type decides where the
                        // starting count comes from and which click handler the panel gets.
                        E_CoinType eType = CTools.GetCurrencyType(meunData.ltCurrency[i]);

                        GameObject panel = UiLogic.AddPanelWithPathAndLoacalData(currencyPanelPath, m_uiTableCurrencyBase.transform);
                        if (panel != null)
                        {
                            UiCurrencyPanel currencyPanel = panel.GetComponent<UiCurrencyPanel>();
                            if (currencyPanel != null)
                            {
                                int num = 0;
                                // Item currencies are counted through ItemLogic.GetItemCount;
                                // every other type is read from RoleInfo.
                                if (eType == E_CoinType.E_COIN_ITEM)
                                {
                                    num = CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCount(meunData.ltCurrency[i]);
                                }
                                else
                                {
                                    num = CGameMaster.Instance.MoudlePlay.RoleInfo.GetCurrencyNum(eType);
                                }

                                currencyPanel.SetUp(meunData.ltCurrency[i], num);
                                m_ltCurrency.Add(currencyPanel);

                                //添加事件
                                SetUpPanelBtnClickBase(currencyPanel, eType);
                            }
                        }
                    }
                }

                // Lays out the table once all panels have been added.
                m_uiTableCurrencyBase.Reposition();
            }
        }

        /// <summary>
        /// Coin-change handler: it maps the coin type to its currency id and refreshes the first
        /// panel showing that id with the new amount.
        /// </summary>
        private void UpdateCurrencyBase(E_CoinType eCoinType, int nOldNum, int nNowNum)
        {
            if (m_ltCurrency != null)
            {
                for (int i = 0; i < m_ltCurrency.Count; i++)
                {
                    if (m_ltCurrency[i].CurrencyID == CTools.GetCurrencyId(eCoinType))
                    {
                        m_ltCurrency[i].UpdateCurrency(nNowNum);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Item-change handler: it refreshes the first matching panel with GetItemCountIgnoreBind,
        /// whereas the starting value in InitCurrencyBase came from GetItemCount.
        /// </summary>
        private void UpdateItemNumBase(int _ItemId)
        {
            if (m_ltCurrency != null)
            {
                for (int i = 0; i < m_ltCurrency.Count; i++)
                {
                    if (m_ltCurrency[i].CurrencyID == _ItemId)
                    {
                        m_ltCurrency[i].UpdateCurrency(CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(_ItemId));
                        break;
                    }
                }
            }
        }

        private void SetUpPanelBtnClickBase(UiCurrencyPanel panel, E_CoinType eCoinType)
        {
            if (panel == null)
            {
                return;
            }

            // Only EventOnClickCurrency is cleared. Coin types without a case below end up with no
            // handler on it.
            panel.EventOnClickCurrency = null;		//移除掉原有的点击事件
            switch (eCoinType)
            {
                case E_CoinType.E_COIN_GOLD:
                    {
                        panel.EventOnClickCurrency = this.OnClickGoldBase;
                    }
                    break;
                case E_CoinType.E_COIN_BIND_GOLD:
                    {
                        panel.EventOnClickCurrency = this.OnClickBindGoldBase;
                    }
                    break;
                case E_CoinType.Honor:
                    {
                        panel.EventOnClickCurrency = this.OnClickHonorBase;
                    }
                    break;
                case E_CoinType.UnionMoney:
                    {
                        panel.EventOnClickCurrency = this.OnClickContributionBase;
                    }
                    break;
                case E_CoinType.Jade:
                    {
                        panel.EventOnClickCurrency = this.OnClickJadeBase;
                    }
                    break;
                case E_CoinType.E_COIN_ITEM:
                    {
                        // Item currencies use the second event, whose handler also receives the
                        // item id to look up.
                        panel.EventOnClickCurrencyNew = this.OnClickCurrencyItemBase;
                    }
                    break;
            }


        }

        private void OnClickGoldBase(GameObject obj)
        {
            // Shows the tips window for a fixed gold item id. Nothing happens if that id is
            // missing from ItemBaseData.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000002))
            {
                ItemBaseData tempData = AData<ItemBaseData>.Dict[50000002];
                if (tempData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        // Created once and reused by all tip handlers until ClearUiCurrencyBase
                        // drops it.
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempData);
                }
            }
        }

        private void OnClickBindGoldBase(GameObject go)
        {
            // Opens the coin exchange window in gold-exchange mode. Nothing happens if ItemLogic
            // or its exchange logic is null.
            if (CGameMaster.Instance.MoudlePlay.ItemLogic == null)
            {
                return;
            }

            if (CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic == null)
            {
                return;
            }
            else
            {
                CGameMaster.Instance.MoudlePlay.ItemLogic.ExchangeCoidLogic.OpenWithExchangeType(UiExchangeCoinsLogic.E_ExchangeType.GoldExchange);
            }
        }

        private void OnClickJadeBase(GameObject obj)
        {
            //打开购买钻石界面
            CGameMaster.Instance.MoudlePlay.OpenUiForType(E_UIForType.E_UIForBuyJade);
        }

        private void OnClickHonorBase(GameObject obj)
        {
            // Same pattern as gold, using a fixed item id for honor.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000006))
            {
                ItemBaseData tempData = AData<ItemBaseData>.Dict[50000006];
                if (tempData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempData);
                }
            }
        }

        private void OnClickContributionBase(GameObject obj)
        {
            // Same pattern, using a fixed item id for the UnionMoney currency.
            if (AData<ItemBaseData>.Dict.ContainsKey(50000008))
            {
                ItemBaseData tempData = AData<ItemBaseData>.Dict[50000008];
                if (tempData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempData);
                }
            }
        }


        private void OnClickCurrencyItemBase(GameObject go, int itemId)
        {
            // The id comes from the clicked item panel, so any item currency gets its own tips.
            if (AData<ItemBaseData>.Dict.ContainsKey(itemId))
            {
                ItemBaseData tempData = AData<ItemBaseData>.Dict[itemId];
                if (tempData != null)
                {
                    if (m_aItemTipsLogic == null)
                    {
                        m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay);
                    }
                    m_aItemTipsLogic.OpenWithItemData(tempData);
                }
            }
        }

        public void ClearUiCurrencyBase()
        {
            // Does nothing when no table is assigned. This matches InitCurrencyBase, which only
            // subscribes in that case.
            if (m_uiTableCurrencyBase != null)
            {
                CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= UpdateCurrencyBase;
                CGameMaster.Instance.MoudlePlay.ItemLogic.EventUpdateMaterial -= UpdateItemNumBase;
                if (m_ltCurrency != null)
                {
                    for (int i = 0; i < m_ltCurrency.Count; i++)
                    {
                        // Each panel is released before its object is removed through UiLogic.
                        m_ltCurrency[i].Release();
                        UiLogic.RemovePanel(m_ltCurrency[i].gameObject);
                    }

                    m_ltCurrency.Clear();
                    // Set to null so the update handlers stop at their null check and the next
                    // InitCurrencyBase builds a new list.
                    m_ltCurrency = null;
                }

                m_bInitCurrency = false;
                if (m_aItemTipsLogic != null)
                {
                    // Dropped so the next click builds a fresh tips logic.
                    m_aItemTipsLogic = null;
                }
            }
        }

        #endregion
    }
}

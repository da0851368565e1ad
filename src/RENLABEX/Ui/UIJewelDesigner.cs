/*
 * Drives the jewel inlay window, which has equipment parts on the left, the holes of the selected
 * part in the middle, the matching bag jewels on the right and the resonance properties at the
 * bottom, plus a switch to the dragon-devour sub-panel. Init subscribes to the fusion, devour and
 * combine-check events, and ShowFinished subscribes to the selection, inlay-result and bag/item
 * events. Release unsubscribes from all of them. Selecting a hole through SelectPerHole records a
 * 1-based position in m_nPosId and JewelLogic.PositionId, then rebuilds the right-hand list from
 * JewelLogic.BagAllJewel. Most handlers end by refreshing red points, the devour button state and
 * the per-hole can-combine tips.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UIJewelDesigner : NGUIDesignerBase
    {
        [SerializeField][Header("部位挂点")] private UITable m_PartTable;
        /// <summary>
        /// Cast of UiLogic, set in Init; every handler reads part config and server data through
        /// it, so Init must run before any event fires.
        /// </summary>
        private UIPartJewelLogic JewelLogic;
        /// <summary>
        /// Left part items, matched by index to ItemLogic.Equipeds and checked against
        /// JewelLogic.AllPartsDatas in InitUI.
        /// </summary>
        [SerializeField][Header("部位挂点下的所有部位Item")] private List<UIJewelPartItemPanel> m_LeftAllPart = new List<UIJewelPartItemPanel>();

        /// <summary>
        /// One panel per hole. List index i is hole position i + 1, and
        /// CheckJewelThatInEquipCanCombine and the wrap-around search in RefreshInlayResult index
        /// holes 0 to 4 directly.
        /// </summary>
        [SerializeField][Header("中间所有部位的信息")] private List<UIJewelHolePanel> m_MiddlePart = new List<UIJewelHolePanel>();
        /// <summary>
        /// Found in RefreshPerPartAllHole by matching PartId to the current config iId, and stays
        /// null when no item matches.
        /// </summary>
        private UIJewelPartItemPanel m_SelectPartPanel = null; //用来记录当前选中的部位

        [SerializeField][Header("右边宝石列表挂点")] private UITable m_RightJewelTable;
        /// <summary>
        /// Pooled right-hand jewel items, cleared and rebuilt on every SelectPerHole.
        /// </summary>
        private List<UIJewelItemPanel> JewelItemList = new List<UIJewelItemPanel>();

        [SerializeField][Header("右边宝石列表锁定Obj")] private GameObject m_RightJewelLockObj;

        private List<UIJewelItemPanel> FirstJewelItem = new List<UIJewelItemPanel>();

        [SerializeField][Header("共鸣属性锁")] private GameObject m_LockCommonProperty;

        [SerializeField][Header("共鸣属性挂点")] private UITable m_CommonPropertyTable;

        [SerializeField][Header("共鸣属性Obj")] private GameObject m_CommonPropertyObj;
        private List<UIJewelCommonPropertyItemPanel> CommonProperties = new List<UIJewelCommonPropertyItemPanel>(); 

        /// <summary>
        /// Set to -1 by InitUI and RefreshSelectPartData; any other value comes only from
        /// SetCurHoleId.
        /// </summary>
        private int curHoleId = -1;
        public int CurHoleId
        {
            get { return curHoleId; }
        }

        [SerializeField][Header("宝石合成按钮")] private GameObject m_CombineBtn;
        private UiCommonRedPointPanel m_aCommonRedPoint = null;

        [SerializeField][Header("部位滑动列表Scroll")] private UIScrollView m_PartScroll;
        [SerializeField][Header("右边宝石列表Scroll")] private UIScrollView m_RightJewelScroll;

        /// <summary>
        /// Inlay type of the currently selected hole, read from InlayType[m_nPosId - 1]; 0 means
        /// the hole accepts every jewel in the bag.
        /// </summary>
        private int nType;
        /// <summary>
        /// 1-based hole position last passed to SelectPerHole, reused by NewItem and ClickGetJewel.
        /// </summary>
        private int m_nPosId;
        [SerializeField][Header("获取宝石")] private GameObject m_RightGetJewel;
        [SerializeField][Header("宝石说明")] private GameObject m_Description;
        [SerializeField][Header("已经装备的宝石挂点")] private UIJewelItemPanel m_InlayJewel;
        [SerializeField][Header("没有装备宝石挂点")] private GameObject m_noInlayJewel;

        [SerializeField][Header("原界面中部区域总体")] private GameObject m_objOldCenter;
        [SerializeField][Header("原界面底部区域总体")] private GameObject m_objOldBottom;
        [SerializeField][Header("原界面右部区域总体")] private GameObject m_objOldRight;
        [SerializeField][Header("原界面其他显示的总体")] private GameObject m_objOldBg;
        [SerializeField][Header("龙噬宝石主界面")] private UiJewelDragonDevourPanel DragonDevourPanel = null;
        //龙噬融合新加内容
        [SerializeField][Header("龙噬融合按键")] private GameObject m_objDevourBtn;
        [SerializeField][Header("龙噬融合按键图片")] private RenlabexUISprite m_spriteDevourBtn;
        [SerializeField][Header("龙噬图灰色")] private UITexture m_texGrey;
        [SerializeField][Header("龙噬图彩色")] private UITexture m_texColor;
        [SerializeField][Header("龙噬融合锁")] private GameObject m_objDevourLock;
        [SerializeField][Header("龙噬融合按键可点击时特效")] private UiEffectLoadPanel m_efDevourCanClick;
        [SerializeField][Header("龙噬融合按键红点")] private GameObject m_redPointDevour;
        [SerializeField][Header("龙噬融合条件满足常态特效")] private UiEffectLoadPanel m_effCanDevour;
        [SerializeField][Header("龙噬融合成功特效(同区域总体平级)")] private UiEffectLoadPanel m_effSuccessDevour;
        /// <summary>
        /// Delay before OnDragonDevourFusion rebuilds the parts and switches panels; the
        /// full-screen shield stays up for this whole time.
        /// </summary>
        [SerializeField][Header("龙噬融合后多久切换界面")] private float m_fRefreshTime = 2f;
        [SerializeField][Header("全屏点击遮罩")] private GameObject m_objShield;

        /// <summary>
        /// Wires the left part items to the shared logic before base.Init, then subscribes to three
        /// events that Release later removes.
        /// </summary>
        public override void Init()
        {
            JewelLogic = UiLogic as UIPartJewelLogic;

            if (m_LeftAllPart != null)
            {
                for (int i = 0; i < m_LeftAllPart.Count; i++)
                {
                    if (m_LeftAllPart[i] != null)
                    {
                        m_LeftAllPart[i].UiLogic = UiLogic;
                        m_LeftAllPart[i].Init();
                    }
                }
            }

            base.Init();
            JewelLogic.EventDragonDevourFusion += OnDragonDevourFusion;
            JewelLogic.EventDevourJewel += OnDevourJewel;
            JewelLogic.EventCheckJewelThatInEquipCanCombine += CheckJewelThatInEquipCanCombine;
            if(DragonDevourPanel != null)
            {
                DragonDevourPanel.UiLogic = UiLogic;
                DragonDevourPanel.Init();
            }

            ToolsForUI.AddClickEvent(m_objDevourBtn, OnClickDragonDevour);

            // Runs once here so the hole tips are right before the window is shown; ShowFinished
            // runs it again after InitUI.
            CheckJewelThatInEquipCanCombine();
        }

        /// <summary>
        /// The five subscriptions made here pair with the -= lines in Release. InitUI runs only
        /// after they are attached, so a refresh raised during InitUI reaches this panel.
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();



            JewelLogic.RefreshSelectState += RefreshPerPartAllHole;
            JewelLogic.RefreshSelectPartData += RefreshSelectPartData;
            JewelLogic.RefreshUIInfo += RefreshInlayResult;
            JewelLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += BagUpdate;
            JewelLogic.MoudlePlay.ItemLogic.EventNewItemBase += NewItem;


            InitUI();
            CheckJewelThatInEquipCanCombine();
            ReSetRedPosition();

            if (m_CombineBtn != null) ToolsForUI.AddClickEvent(m_CombineBtn, ClickCombine);
            if (m_RightGetJewel != null) ToolsForUI.AddClickEvent(m_RightGetJewel, ClickGetJewel);
            if (m_Description != null) ToolsForUI.AddClickEvent(m_Description, Description); //说明


        }

        /// <summary>
        /// After a reconnect, rebuilds the whole view from current logic data without touching
        /// event subscriptions.
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();

            InitUI();
            ReSetRedPosition();
        }

        //点击说明
        private void Description(GameObject go)
        {
            JewelLogic.MoudlePlay.UICommonExplainLogic.Open(95000019);
        }

        //释放方法
        public override void Release()
        {
            // Hides the shield and cancels any pending devour-switch callback first, so no timer
            // can touch released panels.
            CommonDesigner.SetObjectVisable(m_objShield, false);
            TimeCallBack.StopAllSelf(this);
            if (DragonDevourPanel != null)
            {
                DragonDevourPanel.Release();
            }
            if (m_LeftAllPart != null)
            {
                for (int i = 0; i < m_LeftAllPart.Count; i++)
                {
                    if (m_LeftAllPart[i] != null)
                    {
                        m_LeftAllPart[i].Release();
                    }
                }
            }
            JewelLogic.RefreshSelectState -= RefreshPerPartAllHole;
            JewelLogic.RefreshSelectPartData -= RefreshSelectPartData;
            JewelLogic.RefreshUIInfo -= RefreshInlayResult;
            JewelLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= BagUpdate;
            JewelLogic.MoudlePlay.ItemLogic.EventNewItemBase -= NewItem;
            JewelLogic.EventDragonDevourFusion -= OnDragonDevourFusion;
            JewelLogic.EventDevourJewel -= OnDevourJewel;
            JewelLogic.EventCheckJewelThatInEquipCanCombine -= CheckJewelThatInEquipCanCombine;
            // Returns every pooled jewel and property item through the release callbacks before
            // base.Release.
            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref JewelItemList, UiLogic, OnReleasejewelItem);
            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref FirstJewelItem, UiLogic, OnReleasejewelItem);
            ToolsForUI.ClearPanelList<UIJewelCommonPropertyItemPanel>(ref CommonProperties, UiLogic, OnReleaseCommonProperty);
            if(m_effCanDevour != null)
            {
                m_effCanDevour.Release();
            }
            if(m_effSuccessDevour != null)
            {
                m_effSuccessDevour.Release();
            }
            if(m_efDevourCanClick != null)
            {
                m_efDevourCanClick.Release();
            }

            //释放代码
            base.Release();
        }

        //点击获取宝石
        private void ClickGetJewel(GameObject go)
        {
            // acquire_item holds one entry per hole, indexed by the 1-based m_nPosId minus one.
            if (JewelLogic.CurrentConfigData.acquire_item != null)
            {
                JewelLogic.MoudlePlay.OpenUiForType(E_UIForType.UiItemGetWindow, 4, JewelLogic.CurrentConfigData.acquire_item[m_nPosId - 1]);
            }
        }

        //点击龙噬
        private void OnClickDragonDevour(GameObject go)
        {
            JewelLogic.SendDragonDevourButtonMsg();
        }

        /// <summary>
        /// 获取注灵红点
        /// </summary>
        public UiCommonRedPointPanel GetCommonRedPoint
        {
            // Caches the red-point component of the combine button on first access. While the
            // button has no such component the lookup repeats on every call.
            get
            {
                if (m_aCommonRedPoint == null)
                {
                    m_aCommonRedPoint = m_CombineBtn.GetComponent<UiCommonRedPointPanel>();
                }
                return m_aCommonRedPoint;
            }
        }

        /// <summary>
        /// Clears the combine-button red point, then turns it on if the jewel-devour function is
        /// open and any bag jewel has at least 3 copies (bound and unbound counted together) and is
        /// below jewel_compose_max_level. For example, 3 copies of a jewel at the max level leave
        /// the point off.
        /// </summary>
        public void ReSetRedPosition()
        {
            //红点
            if(GetCommonRedPoint != null)
                GetCommonRedPoint.RedPointStateChange(false);
            //龙噬

            bool isOpen = JewelLogic.MoudlePlay.IsOpenFunction(E_UIForType.MainRunJewelDevour);
            if (isOpen)
            {
                // The point only ever switches on in this loop, so one qualifying jewel is enough
                // and later ones do not turn it off.
                for (int i = 0; i < JewelLogic.BagAllJewel.Count; i++)
                {
                    if (JewelLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(JewelLogic.BagAllJewel[i].JewelItemID) >= 3)
                    {
                        //宝石等级达到上限后，不可再强化
                        if (JewelLogic.BagAllJewel[i].JewelLevel >= GameConfigData.Get().jewel_compose_max_level)
                        {
                            continue;
                        }

                        if (GetCommonRedPoint != null)
                            GetCommonRedPoint.RedPointStateChange(true);
                    }
                }
            }
        }

        //每获得一个新道具时
        private void NewItem(CItemBaseInfo aItem, bool bIsDrop, int count, CLogicItem.EEquipAddType eAddType)
        {

            // Drop items skip the list refresh and fall through to the combine check only.
            if (!bIsDrop)
            {
                // Refreshes the owned-jewel cache first, so the lists rebuilt below include the
                // new item.
                JewelLogic.GetAllOwnJewel();
                if (JewelLogic.bIsDragonShow)
                {
                    if(DragonDevourPanel != null && aItem != null)
                    {
                        DragonDevourPanel.RefreshRightJewels();
                        DragonDevourPanel.ResetRedPoints();
                        // Rebuilds the devour preview only when the new item's model id is one of
                        // the jewels selected in that panel.
                        if (DragonDevourPanel.dicSelectItems != null && DragonDevourPanel.dicSelectItems.ContainsKey(aItem.nModelId))
                        {
                            DragonDevourPanel.RefreshPreviewShow();
                        }
                    }
                    //如果处于构造界面，一直刷新
                    return;
                }
                //如果选中了宝石镶嵌界面   应该是为了是加载新宝石到右边列表里显示
                SelectPerHole(m_nPosId);
            }
            CheckJewelThatInEquipCanCombine();
        }

        //背包有更新时 
        private void BagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            // Reloads owned jewels before any red point is computed, because every
            // ReSetRedPosition below reads the refreshed jewel lists.
            JewelLogic.GetAllOwnJewel();
            //红点
            JewelLogic.ReSetRedPosition();

            for (int i = 0; i < m_LeftAllPart.Count; i++)
            {
                if (m_LeftAllPart[i] != null)
                {
                    m_LeftAllPart[i].ReSetRedPosition();
                }
            }
            //龙噬界面如果存在，刷新龙噬界面的红点
            if(JewelLogic.bIsDragonShow && DragonDevourPanel != null)
            {
                DragonDevourPanel.ResetRedPoints();
            }
            for (int i = 0; i < m_MiddlePart.Count; i++)
            {
                if (m_MiddlePart[i] != null)
                {
                    m_MiddlePart[i].ReSetRedPosition();
                }
            }
            ReSetRedPosition();
            CheckJewelThatInEquipCanCombine();
        }


        /// <summary>
        /// Resets the selection, re-initialises the left parts and middle holes, and then picks a
        /// starting hole through RefreshPerPartAllHole.
        /// </summary>
        private void InitUI()
        {
            //重置部位
            curHoleId = -1;
            CommonDesigner.SetObjectVisable(m_objShield, false);
            //左边部位
            if (m_PartTable != null) m_PartTable.Reposition();
            if (m_PartScroll != null) m_PartScroll.ResetPosition();
            if (JewelLogic.AllPartsDatas.Count != m_LeftAllPart.Count)
            {
                // A mismatch between part data and part items stops the refresh here, leaving red
                // points, holes, the right list and the devour button as they were.
                return;
            }
            //左边部位的红点
            JewelLogic.ReSetRedPosition();
            // Bounded by both lengths, so extra equipment slots or extra part items are skipped
            // rather than indexed.
            for (int i = 0; i < JewelLogic.MoudlePlay.ItemLogic.Equipeds.Length && i < m_LeftAllPart.Count; i++)
            {
                m_LeftAllPart[i].InitData(JewelLogic.MoudlePlay.ItemLogic.Equipeds[i], JewelLogic, i);
            }

            SetDragonDevourPanelShow(JewelLogic.bIsDragonShow);

            if (JewelLogic.CurrentConfigData != null && JewelLogic.CurrentConfigData.OpenLevelLimit != null)
            {

                // Only as many holes as OpenLevelLimit has entries are initialised and given their
                // index and jewel info.
                for (int i = 0; i < JewelLogic.CurrentConfigData.OpenLevelLimit.Length; i++)
                {
                    if (m_MiddlePart.Count > i && m_MiddlePart[i] != null)
                    {
                        m_MiddlePart[i].UiLogic = UiLogic;
                        m_MiddlePart[i].Init();

                        m_MiddlePart[i].SetData(i);
                        m_MiddlePart[i].SetPerHoleJewelInfo();
                        m_MiddlePart[i].ResetClick();
                    }
                }
            }
            // Passes hole 1 as the fallback selection when no hole has a red point.
            RefreshPerPartAllHole(1);

            RefreshDragonBtnState();
        }

        //刷新Jewel部位下的所有孔的名字及数据
        private void RefreshPerPartAllHole(int nIndex)
        {
            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref JewelItemList, UiLogic, OnReleasejewelItem);
            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref FirstJewelItem, UiLogic, OnReleasejewelItem);
            if (JewelLogic != null && JewelLogic.CurrentConfigData != null && JewelLogic.CurrentConfigData.OpenLevelLimit != null)
            {
                int tIndex = nIndex;
                for (int i = 0; i < m_MiddlePart.Count; i++)
                {
                    // ReSetRedPosition is called for its return value here and also refreshes that
                    // hole's red point, and the loop stops at the first hole that returns true.
                    if (m_MiddlePart[i].ReSetRedPosition())
                    {
                        tIndex = i + 1;
                        break;
                    }
                }
                SelectPerHole(tIndex);
                m_SelectPartPanel = m_LeftAllPart.Find(P => P.PartId == JewelLogic.CurrentConfigData.iId);
            }
            // Resonance properties appear only when the server data marks them open. Otherwise the
            // lock object is shown with its text from the text table.
            if (JewelLogic != null && JewelLogic.CurrentServerData != null && JewelLogic.CurrentServerData.BOpenCommonProperty)
            {
                DynamicLoadCommonProperty();
                CommonDesigner.SetObjectVisable(m_CommonPropertyObj, true);
                if (m_CommonPropertyTable != null) m_CommonPropertyTable.Reposition();
                CommonDesigner.SetObjectVisable(m_LockCommonProperty, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_LockCommonProperty, true);
                SetBtnText(m_LockCommonProperty, 90160876);
                CommonDesigner.SetObjectVisable(m_CommonPropertyObj, false);
            }

        }

        /// <summary>
        /// Returns without change when the button is null or the text id is not in the TxtData
        /// table. Otherwise it writes the text to the first active UILabel that Unity finds on the
        /// object or its children.
        /// </summary>
        protected void SetBtnText(GameObject aBtn, int nStrID)
        {
            if (aBtn == null)
            {
                return;
            }

            if (!AData<TxtData>.Dict.ContainsKey(nStrID))
            {
                return;
            }

            UILabel label = aBtn.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = AData<TxtData>.Dict[nStrID].Txt;
            }
        }

        /// <summary>
        /// Runs when a different part is selected. It clears the hole selection, cancels a pending
        /// devour-switch timer with its shield and success effect, and redraws the holes for the
        /// new part.
        /// </summary>
        private void RefreshSelectPartData()
        {
            //当前无孔被选中
            curHoleId = -1;
            // All of the reset below is skipped when no left part item matched the current config.
            if (m_SelectPartPanel != null)
            {
                m_SelectPartPanel.HideSelectIcon();                
                if (m_effSuccessDevour != null)
                {
                    m_effSuccessDevour.SetActive(false);
                }
                TimeCallBack.StopAllSelf(this);
                CommonDesigner.SetObjectVisable(m_objShield, false);
                SetDragonDevourPanelShow(JewelLogic.bIsDragonShow);
                for (int i = 0; i < m_MiddlePart.Count; i++)
                {
                    m_MiddlePart[i].SetPerHoleJewelInfo();
                    m_MiddlePart[i].ResetClick();
                }
                RefreshDragonBtnState();
            }

            CheckJewelThatInEquipCanCombine();
        }

        /// <summary>
        /// Sets the can-combine tip on holes 1 to 5 from the server check for the current part,
        /// passing the 1-based hole position.
        /// </summary>
        private void CheckJewelThatInEquipCanCombine()
        {
            int partId = JewelLogic.CurrentConfigData.iId;
            for (int i = 0; i < 5; i++)
            {
                if (m_MiddlePart[i] != null)
                {
                    if (JewelLogic.CurrentServerData.CanCombineJewelUpInEquip(partId, i + 1))
                    {
                        m_MiddlePart[i].SetCanCombineTips(true);
                    }
                    else
                    {
                        m_MiddlePart[i].SetCanCombineTips(false);
                    }
                }
            }
        }

        /// <summary>
        /// nPosId is 1-based: hole 1 uses m_MiddlePart[0] and InlayType[0]. The method records the
        /// position, moves the selection marker, shows the inlaid jewel or the empty slot, and
        /// rebuilds the sorted right-hand list.
        /// </summary>
        public void SelectPerHole(int nPosId)
        {
            m_nPosId = nPosId;


            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref JewelItemList, UiLogic, OnReleasejewelItem);

            ToolsForUI.ClearPanelList<UIJewelItemPanel>(ref FirstJewelItem, UiLogic, OnReleasejewelItem);

            // Clears every marker first, so exactly the chosen hole ends up marked.
            for(int i = 0; i < m_MiddlePart.Count; i++)
            {
                if(m_MiddlePart[i].m_SelectObj != null)
                {
                    CommonDesigner.SetObjectVisable(m_MiddlePart[i].m_SelectObj.gameObject, false);
                }
            }
            if (m_MiddlePart[nPosId - 1].m_SelectObj != null)
            {
                CommonDesigner.SetObjectVisable(m_MiddlePart[nPosId - 1].m_SelectObj.gameObject, true);
            }


            //取出所有镶嵌类型相同的宝石
            JewelLogic.PositionId = nPosId;
            // Inlay type 0 lists all bag jewels, and any other type lists only jewels of that
            // JewelType.
            nType = JewelLogic.CurrentConfigData.InlayType[nPosId - 1];
            List<JewelData> vShowJewel = new List<JewelData>();

            if (nType == 0)
            {
                vShowJewel.AddRange(JewelLogic.BagAllJewel);
            }
            else
            {
                vShowJewel.AddRange(JewelLogic.BagAllJewel.FindAll(P => P.JewelType == nType));
            }

            List<JewelData> vRunShowJewel = new List<JewelData>();

            //当前已镶嵌数据
            int nInlayJewelId = 0;
            // The inlaid jewel shown here is looked up by list position nPosId - 1. When the jewel
            // id is not in the JewelData table, both slot objects keep their previous visibility.
            if (JewelLogic.CurrentServerData.InlayPosInfo.Count > nPosId - 1)
            {
                nInlayJewelId = JewelLogic.CurrentServerData.InlayPosInfo[nPosId - 1].JewelId;
                if (nInlayJewelId != 0)
                {
                    JewelData jd = null;
                    if (AData<JewelData>.Dict.TryGetValue(nInlayJewelId, out jd))
                    {
                        if (m_InlayJewel != null)
                        {
                            m_InlayJewel.gameObject.SetActive(true);
                            m_InlayJewel.UiLogic = UiLogic;
                            m_InlayJewel.Init();
                            m_InlayJewel.InitData(jd, false);
                        }
                        if (m_noInlayJewel != null)
                        {
                            m_noInlayJewel.SetActive(false);
                        }
                    }
                }
                else
                {
                    if (m_noInlayJewel != null)
                    {
                        m_noInlayJewel.SetActive(true);
                    }
                    if (m_InlayJewel != null)
                    {
                        m_InlayJewel.gameObject.SetActive(false);
                    }
                }
            }



            if (m_RightJewelTable != null && vShowJewel.Count > 0)
            {
                //右边宝石界面
                int nInlayHoleJewelId = 0;
                // Looks the hole up by its PosId field. If several entries match, the last one
                // wins, and 0 means nothing is inlaid.
                for (int i = 0; i < JewelLogic.CurrentServerData.InlayPosInfo.Count; i++)
                {
                    if (JewelLogic.CurrentServerData.InlayPosInfo[i].PosId == nPosId)
                    {
                        nInlayHoleJewelId = JewelLogic.CurrentServerData.InlayPosInfo[i].JewelId;
                    }
                }
                // Highest level among the shown jewels whose type is in any of this part's inlay
                // types. For example, applicable levels 3 and 4 plus an inapplicable level 5 give
                // 4.
                int m_nJewelLevel = 0;
                for (int i = 0; i < vShowJewel.Count; i++)
                {
                    if (vShowJewel[i].JewelLevel > m_nJewelLevel)
                    {
                        if (IsInType(vShowJewel[i].JewelType))
                        {
                            m_nJewelLevel = vShowJewel[i].JewelLevel;
                        }

                    }
                }
                if (vShowJewel.Count > 1)
                {
                    //排序
                    vShowJewel.Sort((x, y) =>
                    {
                        //适用部位
                        bool x_bResult = IsInType(x.JewelType) && x.JewelLevel >= m_nJewelLevel;
                        bool y_bResult = IsInType(y.JewelType) && y.JewelLevel >= m_nJewelLevel;
                        if ((x_bResult == true && y_bResult == false))
                        {
                            return -1;
                        }
                        if ((x_bResult == false && y_bResult == true))
                        {
                            return 1;
                        }

                        //宝石大小
                        if (x.JewelLevel != y.JewelLevel)
                        {
                            return y.JewelLevel.CompareTo(x.JewelLevel);
                        }

                        return 0;
                    }
                    );
                }
                // Fills each pooled item with its sorted jewel and a flag. The flag is true for an
                // applicable jewel at or above the top level. When the hole already holds a known
                // jewel, the flag also needs a higher level than that jewel or an inlaid jewel of
                // an inapplicable type.
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UIJewelItemPanel> fun = delegate (UIJewelItemPanel vPanel, int nIndex)
                {

                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        //设置数据
                        if (nInlayHoleJewelId != 0)
                        {
                            //要替换的宝石
                            JewelData jd = null;
                            if (AData<JewelData>.Dict.TryGetValue(nInlayHoleJewelId, out jd))
                            {

                                //右边宝石
                                vPanel.InitData(vShowJewel[nIndex], true, (IsInType(vShowJewel[nIndex].JewelType)
                                   && (vShowJewel[nIndex].JewelLevel >= m_nJewelLevel)
                                       && (vShowJewel[nIndex].JewelLevel > jd.JewelLevel || !IsInType(jd.JewelType))
                                ));
                            }
                            else
                            {
                                //右边宝石
                                vPanel.InitData(vShowJewel[nIndex], true, (IsInType(vShowJewel[nIndex].JewelType)
                                    && (vShowJewel[nIndex].JewelLevel >= m_nJewelLevel)
                                ));
                            }
                        }
                        else
                        {
                            //右边宝石

                            vPanel.InitData(vShowJewel[nIndex], true, (IsInType(vShowJewel[nIndex].JewelType)
                                && (vShowJewel[nIndex].JewelLevel >= m_nJewelLevel)
                                ));
                        }

                    }
                };

                // Creates one item from the right-list prefab per shown jewel under
                // m_RightJewelTable, calling fun for each index.
                ToolsForUI.AddPanelList<UIJewelItemPanel>(ref JewelItemList, UiLogic, vShowJewel.Count,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelSystemWindow_RightModel.prefab",
                    m_RightJewelTable.transform, fun);

                if (m_RightJewelScroll != null) m_RightJewelScroll.ResetPosition();


            }

            if (m_RightJewelTable != null) m_RightJewelTable.Reposition();
            if (m_RightJewelScroll != null) m_RightJewelScroll.ResetPosition();

            // The lock object shows only when no jewel matched the hole's type.
            if (vShowJewel.Count > 0 || vRunShowJewel.Count > 0)
            {
                CommonDesigner.SetObjectVisable(m_RightJewelLockObj, false);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_RightJewelLockObj, true);
            }
        }

        //判断是否是适用parts
        public bool IsInType(int type)
        {
            for (int i = 0; i < JewelLogic.CurrentConfigData.InlayType.Length; i++)
            {
                if (JewelLogic.CurrentConfigData.InlayType[i] == type)
                {
                    return true;
                }
            }
            return false;
        }

        //回收jewelItem item
        private void OnReleasejewelItem(UIJewelItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }

        //动态加载共鸣属性  部位属性总和
        private void DynamicLoadCommonProperty()
        {
            ToolsForUI.ClearPanelList<UIJewelCommonPropertyItemPanel>(ref CommonProperties, UiLogic, OnReleaseCommonProperty);
            if (m_CommonPropertyTable != null)
            {
                NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UIJewelCommonPropertyItemPanel> fun = delegate (UIJewelCommonPropertyItemPanel vPanel, int nIndex)
                {
                    if (vPanel != null)
                    {
                        vPanel.UiLogic = UiLogic;
                        vPanel.Init();
                        //设置数据
                        vPanel.InitData(nIndex);
                    }
                    m_CommonPropertyTable.Reposition();
                };

                //动态加载属性
                ToolsForUI.AddPanelList<UIJewelCommonPropertyItemPanel>(ref CommonProperties, UiLogic, 2,
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_JewelSystemWindow/JewelSystemWindow_BottomModel.prefab",
                    m_CommonPropertyTable.transform, fun);
                m_CommonPropertyTable.Reposition();
            }
        }

        private void OnReleaseCommonProperty(UIJewelCommonPropertyItemPanel vPanel, int nIndex)
        {
            if (vPanel != null)
            {
                vPanel.Release();
            }
        }

        //点击打造按钮
        private void ClickCombine(GameObject vObj)
        {
            //打开注灵工坊界面
            JewelLogic.OpenCombineWindow();
        }

        #region 按孔显示的信息
        /// <summary>
        /// holeId is 0-based here, so the hole is reselected as holeId + 1. m_SelectPartPanel must
        /// be set before an inlay result arrives.
        /// </summary>
        private void RefreshInlayResult(int holeId, bool isJewelDown)
        {
            m_SelectPartPanel.RefreshJewelIcon();
            if (m_MiddlePart.Count > holeId && m_MiddlePart[holeId] != null)
            {
                //中间孔的数量
                m_MiddlePart[holeId].SetPerHoleJewelInfo();
            }

            SelectPerHole(holeId + 1);
            // Resonance properties are rebuilt only when the server has an inlay entry for every
            // hole in the config.
            if (JewelLogic.CurrentServerData.InlayPosInfo.Count == JewelLogic.CurrentConfigData.InlayType.Length)
            {
                DynamicLoadCommonProperty();
            }
            //红点
            JewelLogic.ReSetRedPosition();

            for (int i = 0; i < m_LeftAllPart.Count; i++)
            {
                if (m_LeftAllPart[i] != null)
                {
                    m_LeftAllPart[i].ReSetRedPosition();
                }
            }

            for (int i = 0; i < m_MiddlePart.Count; i++)
            {
                if (m_MiddlePart[i] != null)
                {
                    m_MiddlePart[i].ReSetRedPosition();
                }
                // Plays the inlay effect only on the hole that changed.
                if (holeId == i)
                {
                    m_MiddlePart[i].PlayEffect();
                }
            }
            // After a jewel is taken off, walks the holes in ring order starting after holeId, so
            // hole 3 checks 4, 0, 1 and 2. It selects the first hole whose ReSetRedPosition
            // returns true and stops on reaching holeId again.
            if (isJewelDown)
            {
                int startId = holeId;
                int count = holeId;
                startId++;
                while (startId != count)
                {
                    if (startId >= 5)
                    {
                        startId = 0;
                        if (m_MiddlePart[startId].ReSetRedPosition())
                        {
                            m_MiddlePart[startId].SelectHoleObj(null);
                            break;
                        }
                    }
                    else
                    {
                        if (m_MiddlePart[startId].ReSetRedPosition())
                        {
                            m_MiddlePart[startId].SelectHoleObj(null);
                            break;
                        }
                        startId++;
                    }
                }
            }
            RefreshDragonBtnState();
            CheckJewelThatInEquipCanCombine();
        }
        #endregion


        /// <summary>
        /// A fusion on another part only refreshes the left items. A fusion on the current part
        /// shows the success effect and blocks input with the shield, then switches panels after
        /// m_fRefreshTime.
        /// </summary>
        private void OnDragonDevourFusion(int posId)
        {
            if (JewelLogic.CurrentServerData == null || posId != JewelLogic.CurrentServerData.PartId)
            {
                if (m_LeftAllPart != null && JewelLogic.MoudlePlay.ItemLogic.Equipeds != null)
                {
                    for (int i = 0; i < JewelLogic.MoudlePlay.ItemLogic.Equipeds.Length && i < m_LeftAllPart.Count; i++)
                    {
                        m_LeftAllPart[i].InitData(JewelLogic.MoudlePlay.ItemLogic.Equipeds[i], JewelLogic, i);
                    }
                }
                return;
            }
            if (m_effSuccessDevour != null)
            {
                m_effSuccessDevour.SetActive(true);
            }
            CommonDesigner.SetObjectVisable(m_objShield, true);
            // Stops earlier callbacks first, so only one delayed switch is ever pending.
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.BeginForNormalCallBack(this, m_fRefreshTime, p =>
            {
                if (m_LeftAllPart != null && JewelLogic.MoudlePlay.ItemLogic.Equipeds != null)
                {
                    for (int i = 0; i < JewelLogic.MoudlePlay.ItemLogic.Equipeds.Length && i < m_LeftAllPart.Count; i++)
                    {
                        m_LeftAllPart[i].InitData(JewelLogic.MoudlePlay.ItemLogic.Equipeds[i], JewelLogic, i);
                    }
                }
                SetDragonDevourPanelShow(JewelLogic.bIsDragonShow);
                CommonDesigner.SetObjectVisable(m_objShield, false);
            });
        }

        /// <summary>
        /// Refreshes the left part items for any devour event, and resets the devour panel UI only
        /// when the event is for the current part.
        /// </summary>
        private void OnDevourJewel(int posId)
        {
            if (m_LeftAllPart != null && JewelLogic.MoudlePlay.ItemLogic.Equipeds != null)
            {
                for (int i = 0; i < JewelLogic.MoudlePlay.ItemLogic.Equipeds.Length && i < m_LeftAllPart.Count; i++)
                {
                    m_LeftAllPart[i].InitData(JewelLogic.MoudlePlay.ItemLogic.Equipeds[i], JewelLogic, i);
                }
            }
            if (JewelLogic.CurrentServerData != null && posId == JewelLogic.CurrentServerData.PartId)
            {
                if (DragonDevourPanel != null)
                {
                    DragonDevourPanel.SetUi(true);
                }
            }
        }

        /// <summary>
        /// The four areas of the plain inlay view are always shown in the opposite state to the
        /// devour panel.
        /// </summary>
        private void SetDragonDevourPanelShow(bool bIsShow)
        {
            CTools.SetActive(m_objOldCenter, !bIsShow);
            CTools.SetActive(m_objOldBottom, !bIsShow);
            CTools.SetActive(m_objOldRight, !bIsShow);
            CTools.SetActive(m_objOldBg, !bIsShow);            
            if (DragonDevourPanel != null)
            {
                DragonDevourPanel.SetVisible(bIsShow);
            }
        }

        /// <summary>
        /// 刷新龙噬融合按键状态
        /// </summary>
        private void RefreshDragonBtnState()
        {
            // The system being closed gives a grey button with no lock, effects or red point. If
            // it is open, one locked hole is enough to grey the button.
            bool bIsOpen = JewelLogic.IsOpenDragonDevourSystem;
            if (!bIsOpen)
            {
                ToolsForUI.SetBtnGray(m_objDevourBtn, true, m_spriteDevourBtn);
                CommonDesigner.SetObjectVisable(m_texGrey, true);
                CommonDesigner.SetObjectVisable(m_texColor, false);
                CommonDesigner.SetObjectVisable(m_objDevourLock, false);

                if(m_efDevourCanClick != null)
                {
                    m_efDevourCanClick.SetActive(false);
                }
                
                CTools.SetActive(m_redPointDevour, false);
                if(m_effCanDevour != null)
                {
                    m_effCanDevour.SetActive(false);
                }
                return;
            }
            bool bIsCanList = true;
            if(m_MiddlePart != null)
            {
                for(int i = 0; i < m_MiddlePart.Count; i++)
                {
                    if(m_MiddlePart[i].BLock)
                    {
                        bIsCanList = false;
                        break;
                    }
                }
            }
            ToolsForUI.SetBtnGray(m_objDevourBtn, !bIsCanList, m_spriteDevourBtn);
            CommonDesigner.SetObjectVisable(m_texGrey, !bIsCanList);
            CommonDesigner.SetObjectVisable(m_texColor, bIsCanList);
            if (m_efDevourCanClick != null)
            {
                m_efDevourCanClick.SetActive(bIsCanList);
            }
            if (JewelLogic.CurrentServerData != null)
            {
                bool bCanDragonDevour = JewelLogic.CurrentServerData.GetIsCanDragonDevour();
                CTools.SetActive(m_redPointDevour, bCanDragonDevour);
                if (m_effCanDevour != null)
                {
                    m_effCanDevour.SetActive(bCanDragonDevour);
                }
                // The lock appears only when every hole is unlocked but the server data says
                // devour is not yet possible.
                CommonDesigner.SetObjectVisable(m_objDevourLock, bIsCanList && !bCanDragonDevour);
            }
        }

        /// <summary>
        /// 设定当前选中的holeid  供龙噬界面调用
        /// </summary>
        /// <param name="holeId"></param>
        public void SetCurHoleId(int holeId)
        {
            curHoleId = holeId;
        }
    }
}

/*
 * Drives an NGUI window that shows one world-map texture with the player's marker, a scrollable
 * list of compass items, a feng shui master panel with a cooldown countdown, a few shared entries,
 * and the level, cost and collection details of the selected map. Init subscribes handlers to
 * events on UiFindAcupointMapLogic and its play module, and Release removes them, stops its timers
 * and frees the spawned objects. Every state change goes through RefreshFindAcupointMapState,
 * which resets the widgets, redraws for the new state and records it in lastStateType, which
 * UpdateBag and OnClickItem then consult. In the result state, staged effect sequences are
 * scheduled through TimeCallBack under owner objects, so stopping an owner cancels its pending
 * steps.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Ui findAcupoint地图窗口。
    /// </summary>
    [BomberUiPanelEditor]
    public class UiFindAcupointMapDesigner : NGUIDesignerBase
    {
        #region SerializeField
        /// <summary>
        /// Init binds its click to onClickStartFindAcupointBtn; InitUIShow hides it on every state
        /// refresh, and only the eUserUI branch shows it again.
        /// </summary>
        [SerializeField]
        [Tooltip("使用线索按钮")]
        public UIButton               m_uiStartFindAcupointBtn;
        /// <summary>
        /// Shows the chosen item's icon in eUserUI. During the find sequence it fades out over one
        /// second, and its world position is where the normal fly points start.
        /// </summary>
        [SerializeField]
        [Tooltip("选中的罗盘图标")]
        public UISprite               m_uiCompassIcon;
        /// <summary>
        /// Receives the loaded map texture and is the parent of the player marker, the area markers
        /// and all fly-point prefabs, so every marker position is in its local space. Its alpha
        /// drops to m_fMapTextureAlpha when the feng shui level is below the map's requirement.
        /// </summary>
        [SerializeField]
        [Tooltip("点穴地图")]
        UITexture                     m_uiTextureMap;
        [SerializeField]
        [Tooltip("划动列表")]
        UIScrollView                  m_uiScrollView;
        /// <summary>
        /// Parent of the compass item panels; FreshCompassList does nothing while this is
        /// unassigned.
        /// </summary>
        [SerializeField]
        [Tooltip("道具列表")]
        UITable                       m_aTable;
        /// <summary>
        /// Slot 0 is shown in the eInit and eUserUI states, slot 1 when the player leads the team,
        /// and slot 2 when another member leads. Each access checks the array length first, so a
        /// shorter array simply shows fewer notices.
        /// </summary>
        [SerializeField]
        [Tooltip("提示文字，0-选线索，1-选择点穴范围，2-队长正在选择")]
        GameObject[]                  m_aNoticeObjList;
        /// <summary>
        /// Shown in eInit and eUserUI and hidden in eResultShow. The loops do not null-check
        /// elements, so every slot must be assigned.
        /// </summary>
        [SerializeField]
        [Tooltip("搜寻时隐藏的对象")]
        GameObject[]                  m_objHideWhenFinding;
        [Header("特效")]
        [SerializeField]
        [Tooltip("放大镜特效")]
        GameObject                    m_objExplorEffect = null;
        [SerializeField]
        [Tooltip("闪光bingling特效")]
        GameObject                    m_objUseCompassEffect = null;
        [SerializeField]
        [Tooltip("八卦旋转特效")]
        GameObject                    m_objBaGuaRotateEffect = null;
        [Header("风水师相关")]
        [SerializeField]
        [Tooltip("风水师主动失败特效")]
        GameObject                    m_objMasterActiveFailEffect = null;
        [SerializeField]
        [Tooltip("风水师面板空节点")]
        GameObject                    fengshuiMasterEmptyRoot = null;
        /// <summary>
        /// Shown only while the logic has feng shui master info. Its world position is where the
        /// master's passive and active fly points start.
        /// </summary>
        [SerializeField]
        [Tooltip("风水师面板根节点")]
        GameObject                    fengshuiMasterRoot = null;
        [SerializeField]
        [Tooltip("风水师名称")]
        UILabel                       fengshuiMasterName = null;
        [SerializeField]
        [Tooltip("风水师头像")]
        UISprite                      fengshuiMasterIcon = null;
        [SerializeField]
        [Tooltip("风水师等级")]
        UILabel                       fengshuiMasterLevel = null;
        /// <summary>
        /// The cooldown label and the two objects below it are updated once per second by
        /// RefreshFengshuiLastTime.
        /// </summary>
        [SerializeField]
        [Tooltip("风水师冷却时间文本")]
        UILabel                       fengshuiCooldownLabel = null;
        [SerializeField]
        [Tooltip("风水师冷却时间对象")]
        GameObject                    fengshuiCooldownObj  = null;
        [SerializeField]
        [Tooltip("风水师非冷却时间对象")]
        GameObject                    fengshuiNotCooldownObj = null;
        /// <summary>
        /// InitUIShow shows this tip on every refresh and the result state hides it; the help
        /// button below follows the opposite pattern.
        /// </summary>
        [SerializeField]
        [Tooltip("风水师未处于点穴状态提示")]
        GameObject                    fengshuiNotFindingTips = null;
        [SerializeField]
        [Tooltip("风水师求助按钮")]
        GameObject                    fengshuiHelpButton = null;
        [SerializeField]
        [Tooltip("风水师说话文字框")]
        UILabel                       fengshuiChatLabel = null;
        [SerializeField]
        [Tooltip("风水师说话根节点")]
        GameObject                    fengshuiChatPanel = null;
        /// <summary>
        /// UpdateAnchors is called on it after new text is set, so the background is laid out again
        /// around the changed label.
        /// </summary>
        [SerializeField]
        [Tooltip("风水师说话背景框，用于刷新Widget")]
        UIWidget                      fengshuiChatBackground = null;
        [Header("共享副本相关")]
        [SerializeField]
        [Tooltip("共享副本Table")]
        UITable                       shareBossTable = null;
        [SerializeField]
        [Tooltip("共享副本显示数量（前N个）")]
        int                           shareBossCount = 3;


        [Header("新增")]
        [SerializeField]
        [Tooltip("风水术几级可定穴的描述")]
        UILabel m_uiAcupointMapNeedLevelDepict;

        [SerializeField]
        [Tooltip("当前风水术经验进度条")]
        UIProgressBar m_uiGeomanticArtExpBar;

        [SerializeField]
        [Tooltip("当前风水术等级")]
        UILabel m_uiGeomanticArtLevel;

        [SerializeField]
        [Tooltip("重器秘宝的挂点")]
        UITable m_uiStorehouseTable;

        [SerializeField]
        [Tooltip("点穴产出的描述文本（获得灵力的那个描述）")]
        UILabel m_uiAcupointOutPutDepict;

        [SerializeField]
        [Tooltip("点穴消耗描述文本")]
        UILabel m_uiAcupointNeedItemDepict;

        [SerializeField]
        [Tooltip("点穴消耗的Icon")]
        UISprite m_uiAcupointNeedItemIcon;

        [SerializeField]
        [Tooltip("点穴消耗的拥有值")]
        UILabel m_uiAcupointHasNeedItemNum;

        [SerializeField]
        [Tooltip("左侧切换地图按钮的文字")]
        UILabel m_uiLeftChangeMapText;

        [SerializeField]
        [Tooltip("右侧切换地图按钮的文字")]
        UILabel m_uiRightChangeMapText;

        [SerializeField]
        [Tooltip("当前地图的名字")]
        UILabel m_uiMapName;

        /// <summary>
        /// InitMap calls UpdateAnchors on each of these after the map texts change, so anchored
        /// widgets follow the new text sizes.
        /// </summary>
        [SerializeField]
        [Tooltip("刷新的锚点")]
        UIWidget[] m_arrRefreshAnchor;

        [Header("开关")]
        [SerializeField]
        [Tooltip("地图未开启的时候显示的Ui的开关")]
        GameObject m_objUnOpenSwitch;

        [SerializeField]
        [Tooltip("地图开启的时候显示的Ui的开关")]
        GameObject m_objOpenSwitch;

        [Header("按钮")]
        [SerializeField]
        [Tooltip("左侧按钮")]
        GameObject m_btnLeftChangeMap;
        [SerializeField]
        [Tooltip("右侧按钮")]
        GameObject m_btnRightChangMap;
        [SerializeField]
        [Tooltip("古董鉴定")]
        GameObject m_btnAntiqueAppraisal;
        [SerializeField]
        [Tooltip("风水师的问号")]
        GameObject m_btnGeomanticArt;
        /// <summary>
        /// Init shows this button only when both the VIP level and the role level reach their
        /// configured thresholds.
        /// </summary>
        [SerializeField]
        [Tooltip("扫荡按钮")]
        GameObject m_btnSweep;

        [Header("动画 和 特效")]
        [SerializeField]
        [Tooltip("地图的动画")]
        List<UITweener> m_ltMapTweener;
        [SerializeField]
        [Tooltip("地图以外的动画")]
        List<UITweener> m_ltMapOtherTweener;

        [SerializeField]
        [Tooltip("地图出现的动画时长")]
        float m_fMapTweenerTime = 0.2f;

        [SerializeField]
        [Tooltip("地图以外的动画时长")]
        float m_fMapOtherTweenerTime = 0.1f;

        [SerializeField]
        [Tooltip("使用物品的时候的特效")]
        UiEffectLoadPanel m_uiItemEffectPanel;

        [SerializeField]
        [Tooltip("风水师经验增加的特效")]
        UiEffectLoadPanel m_uiGeomanticArtExpUpEfffect;

        [SerializeField]
        [Tooltip("风水师等级增加的特效")]
        UiEffectLoadPanel m_uiGeomanticArtLevelUpEfffect;

        [SerializeField]
        [Tooltip("地图没开启的时候的透明度")]
        float m_fMapTextureAlpha = 0.35f;

        /// <summary>
        /// A fixed set of panels that RefreshFindAcupointCollect fills in order from the selected
        /// map's theme ids; panels beyond the id count are hidden.
        /// </summary>
        [SerializeField]
        [Tooltip("古董收藏列表的挂点")]
        List<UiFindAcupointAntiqueCollectPanel> m_ltFindAcupointAntiqueCollect;

        /// <summary>
        /// data member
        /// </summary>
        UiFindAcupointMapLogic                                  m_iUiLogic;
        /// <summary>
        /// Converts scene positions to map-texture local positions and loads the map texture; its
        /// DatWorld id lets SetMap skip reloading a map that is already shown.
        /// </summary>
        MapHelper                                               m_MapHelper;
        /// <summary>
        /// Pool of area marker panels under the map texture; resized to the area count when markers
        /// are drawn and cleared in the eInit and eUserUI states.
        /// </summary>
        DynamicTable<UiFindAcupointMapAreaOrganPanel>           m_lFindAcupointMapAreaOrganPanelList;
        /// <summary>
        /// Player marker, created on the first state refresh that has a map texture and
        /// repositioned on every refresh after that.
        /// </summary>
        GameObject                                              m_objSelf;
        /// <summary>
        /// Compass panels currently in m_aTable. It is null until the first FreshCompassList, which
        /// is how that method knows to reset the scroll position.
        /// </summary>
        List<UiFindAcupointMapCompassPanel>                     m_ltFindAcupointCompassList;
        List<CItemBaseInfo>                                     m_ltItemBaseList;
        /// <summary>
        /// Fly-point objects for the find, passive and active sequences. Each object is also the
        /// timer owner of its own movement, so Release stops timers object by object before
        /// clearing the lists.
        /// </summary>
        List<GameObject>                                        m_ltFlyPointList;
        List<GameObject>                                        m_ltFlyPointMasterPassiveList;
        List<GameObject>                                        m_ltFlyPointMasterActiveList;
        List<UiFindingAcupointSharePanel>                       m_ltSharePanelList;
        /// <summary>
        /// Key flag passed by ref to LoadUiEffect and RemoveUiEffect for the explore effect.
        /// </summary>
        bool                                                    m_bMagnifierEffectKey = false;
        bool                                                    StaticInfoDescRootKey = false;
        /// <summary>
        /// State of the last completed refresh. It starts as eUnUse and Release resets it to that;
        /// UpdateBag skips rebuilds in eResultShow and OnClickItem accepts clicks only in eUnUse or
        /// eInit.
        /// </summary>
        UiFindAcupointMapLogic.EFindAcupointShowType            lastStateType = UiFindAcupointMapLogic.EFindAcupointShowType.eUnUse;
        /// <summary>
        /// Separate TimeCallBack owners, so stopping one group (map tweens, the repeating cooldown
        /// refresh) does not cancel the effect sequences, which are owned by this.
        /// </summary>
        object                                                  objPlayMapTween = new object();
        object                                                  objPlayMapOtherTween = new object();
        object                                                  refreshLastTimeObj = new object();
        //控制粒子播放的烦人key----begin
        bool                                                    m_bBingEffectKey = false;
        bool                                                    m_bBaGuaRotateEffectKey = false;
        bool                                                    m_bInitiativeFailEffectKey = false;
        //控制粒子播放的烦人key----end
        object                                                  masterSayTimeObj = new object();

        UiFindAcupointMapCompassPanel m_aSelectPanel;
        /// <summary>
        /// Last collection-detail UI opened from this window, kept so CloseAntiqueCollectSencen can
        /// detach its close handler.
        /// </summary>
        BomberUiLogicBase aUiAntiqueCollect;
        #endregion

        #region override method
        /// <summary>
        /// 界面初始化方法。
        /// </summary>
        public override void Init()
        {
            // base.Init runs first, then UiLogic is cast to the concrete logic type and the
            // MapHelper is built from its play module, so UiLogic must already be a
            // UiFindAcupointMapLogic here.
            base.Init();
            m_iUiLogic = (UiFindAcupointMapLogic)UiLogic;
            m_MapHelper = new MapHelper(m_iUiLogic.MoudlPlay);

            if (null != m_iUiLogic)
            {
                // Each event handler added in this method is removed again in Release; adding one
                // without the other leaves a handler attached to a closed window.
                m_iUiLogic.EventStateChange += RefreshFindAcupointMapState;
                m_iUiLogic.MoudlPlay.ItemLogic.EventOnBagUpdate += UpdateBag;
            }
            m_iUiLogic.MoudlPlay.FindAcupointLogic.EventRefreshBossShareInfo += RefreshShareInfo;
            m_iUiLogic.MoudlPlay.FindAcupointLogic.EventRefreshFengshuiInfo += RefreshFengshuiInfo;
            m_iUiLogic.EventFengshuiMasterSay += OnFengshuiMasterSay;
            m_iUiLogic.EventShowAllResult += OnShowAllResult;
            m_iUiLogic.MoudlPlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate += RefreshFengShuiLevel;

            if (null != m_uiStartFindAcupointBtn)
            {
                AddClickEvent(m_uiStartFindAcupointBtn.gameObject, onClickStartFindAcupointBtn);
            }

            if (null != m_btnLeftChangeMap)
            {
                AddClickEvent(m_btnLeftChangeMap, onClickLeftChangeMap);
            }

            if (null != m_btnRightChangMap)
            {
                AddClickEvent(m_btnRightChangMap, onClickRightChangMap);
            }

            if (null != m_btnAntiqueAppraisal)
            {
                AddClickEvent(m_btnAntiqueAppraisal, onClickAntiqueAppraisal);
            }

            if (null != m_btnGeomanticArt)
            {
                AddClickEvent(m_btnGeomanticArt, OnClickFengshuiTips);
            }

            // Sweep is offered only when the VIP level reaches SweepExploreOpen and
            // ComparisonLevel accepts nSweepExploreLevelOpen; otherwise the button is hidden but
            // still gets its click handler.
            bool bSweepOpen = false;
            if (m_iUiLogic.MoudlPlay.RoleInfo.VipLevel >= GameConfigData.Get().SweepExploreOpen
                && m_iUiLogic.MoudlPlay.RoleInfo.ComparisonLevel(GameConfigData.Get().nSweepExploreLevelOpen))
            {
                bSweepOpen = true;
            }

            ToolsForUI.FastSetActive(m_btnSweep,bSweepOpen);
            ToolsForUI.AddClickEvent(m_btnSweep, OnClickSweep);

            if (m_uiItemEffectPanel != null)
            {
                // The effect panel needs UiLogic set before its Init, so this order must be kept.
                m_uiItemEffectPanel.UiLogic = UiLogic;
                m_uiItemEffectPanel.Init();
            }

            if (m_uiGeomanticArtExpUpEfffect != null)
            {
                m_uiGeomanticArtExpUpEfffect.UiLogic = UiLogic;
                m_uiGeomanticArtExpUpEfffect.Init();
            }

            if (m_uiGeomanticArtLevelUpEfffect != null)
            {
                m_uiGeomanticArtLevelUpEfffect.UiLogic = UiLogic;
                m_uiGeomanticArtLevelUpEfffect.Init();
            }

            // The area marker pool is created last, parented to the map texture; each marker it
            // loads is initialized with the logic in OnAreaOrganPanelLoaded.
            m_lFindAcupointMapAreaOrganPanelList = new DynamicTable<UiFindAcupointMapAreaOrganPanel>(m_iUiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_DianxueDestinationModel.prefab", m_uiTextureMap.transform, OnAreaOrganPanelLoaded);


        }

        void OnAreaOrganPanelLoaded(UiFindAcupointMapAreaOrganPanel item)
        {
            item.Init(m_iUiLogic);
        }

        void OnClickToddlerActiveity(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenActivityParamUi(94000018);
            }
        }

        [BomberUiMethodEditor]
        void OnClickFengshuiHelp()
        {
            m_iUiLogic.FengshuiHelp();
        }

        [BomberUiMethodEditor]
        void OnClickClose()
        {
            UiLogic.Close();
        }

        [BomberUiMethodEditor]
        void OnClickAntiqueList()
        {
            m_iUiLogic.ShowMapDetail();
        }

        void OnClickEntrustActivity(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.OpenActivityParamUi(94000017);
            }
        }
        /// <summary>
        /// 界面释放方法。
        /// </summary>
        public override void Release()
        {
            // Timers are stopped first so no scheduled callback runs against panels and lists that
            // are cleared further down.
            TimeCallBack.StopAllSelf(objPlayMapTween);
            TimeCallBack.StopAllSelf(objPlayMapOtherTween);
            ToolsForUI.ClearPanelList(ref m_ltFindAcupointCompassList, m_iUiLogic);
            m_ltItemBaseList = null;
            TimeCallBack.StopAllSelf(this);
            TimeCallBack.StopAllSelf(refreshLastTimeObj);
            TimeCallBack.StopAllSelf(masterSayTimeObj);

            if (m_objExplorEffect != null)
            {
                // The same key flag that LoadUiEffect set is passed by ref here, so the effect
                // call can match the earlier load.
                RemoveUiEffect(91101135, m_objExplorEffect.transform, ref m_bMagnifierEffectKey);
            }

            if (m_objMasterActiveFailEffect != null)
            {
                RemoveUiEffect(91101146, m_objMasterActiveFailEffect.transform, ref m_bInitiativeFailEffectKey);
            }

            if (m_objUseCompassEffect)
            {
                RemoveUiEffect(91101136, m_objUseCompassEffect.transform, ref m_bBingEffectKey);
            }

            if (m_objBaGuaRotateEffect)
            {
                RemoveUiEffect(91101136, m_objBaGuaRotateEffect.transform, ref m_bBaGuaRotateEffectKey);
            }


            if (null != m_iUiLogic)
            {
                m_iUiLogic.EventStateChange -= RefreshFindAcupointMapState;
                m_iUiLogic.MoudlPlay.ItemLogic.EventOnBagUpdate -= UpdateBag;
            }
            // Clearing and nulling the marker pool; Init builds a new one on the next open.
            if(m_lFindAcupointMapAreaOrganPanelList != null)
            {
                m_lFindAcupointMapAreaOrganPanelList.Clear();
                m_lFindAcupointMapAreaOrganPanelList = null;
            }

            // Each fly-point object owns the one-second movement timer started in UpdateObjs and
            // its two variants, so those timers are stopped before ClearObjList removes the
            // objects.
            if (m_ltFlyPointList != null)
            {
                for (int i = 0; i < m_ltFlyPointList.Count; i++)
                {
                    TimeCallBack.StopAllSelf(m_ltFlyPointList[i]);
                }
            }

            if (m_ltFlyPointMasterPassiveList != null)
            {
                for (int i = 0; i < m_ltFlyPointMasterPassiveList.Count; i++)
                {
                    TimeCallBack.StopAllSelf(m_ltFlyPointMasterPassiveList[i]);
                }
            }

            if (m_ltFlyPointMasterActiveList != null)
            {
                for (int i = 0; i < m_ltFlyPointMasterActiveList.Count; i++)
                {
                    TimeCallBack.StopAllSelf(m_ltFlyPointMasterActiveList[i]);
                }
            }

            // Share panels are removed through the logic and the list is nulled, so the next
            // RefreshShareInfo builds a fresh set.
            if (m_ltSharePanelList != null)
            {
                for (int i = 0; i < m_ltSharePanelList.Count; i++)
                {
                    m_iUiLogic.RemovePanel(m_ltSharePanelList[i].gameObject);
                }
                m_ltSharePanelList = null;
            }

            ToolsForUI.ClearObjList(ref m_ltFlyPointList, m_iUiLogic);
            ToolsForUI.ClearObjList(ref m_ltFlyPointMasterPassiveList, m_iUiLogic);
            ToolsForUI.ClearObjList(ref m_ltFlyPointMasterActiveList, m_iUiLogic);

            m_iUiLogic.MoudlPlay.FindAcupointLogic.EventRefreshBossShareInfo -= RefreshShareInfo;
            m_iUiLogic.MoudlPlay.FindAcupointLogic.EventRefreshFengshuiInfo -= RefreshFengshuiInfo;
            m_iUiLogic.EventFengshuiMasterSay -= OnFengshuiMasterSay;
            m_iUiLogic.EventShowAllResult -= OnShowAllResult;
            m_iUiLogic.MoudlPlay.RoleInfo.EventRoleFengShuiExpOrLevelUpdate -= RefreshFengShuiLevel;

            // Reset to eUnUse so that after the next open OnClickItem accepts clicks again before
            // any state refresh.
            lastStateType = UiFindAcupointMapLogic.EFindAcupointShowType.eUnUse;
            base .Release();
        }

        /// <summary>
        /// Handler for feng shui exp or level changes. It redraws the bar and level, plays the
        /// level-up effect only when the level changed, and plays the exp effect on every update;
        /// for example level 3 to 4 plays both, while exp 10 to 20 at the same level plays only the
        /// exp effect.
        /// </summary>
        void RefreshFengShuiLevel(int nOldLevel, int nNewLevel, int nOldExp, int nNewExp)
        {
            RefreshFengShui();
            if (nOldLevel != nNewLevel)
            {
                if (m_uiGeomanticArtLevelUpEfffect != null)
                {
                    m_uiGeomanticArtLevelUpEfffect.SetUpEffectShowSwitch(true);
                }
            }
            if (m_uiGeomanticArtExpUpEfffect != null)
            {
                m_uiGeomanticArtExpUpEfffect.SetUpEffectShowSwitch(true);
            }
        }

        /// <summary>
        /// Show完成后回调函数
        /// </summary>
        public override void ShowFinished()
        {
            // Clears any speech left from an earlier showing, runs the first full refresh with the
            // logic's current state, and starts a one-second repeating timer under
            // refreshLastTimeObj that updates the cooldown until Release stops it.
            base .ShowFinished();
            if (fengshuiChatLabel != null)
            {
                fengshuiChatLabel.text = string.Empty;
            }
            if (fengshuiChatPanel != null)
            {
                fengshuiChatPanel.SetActive(false);
            }
            RefreshFindAcupointMapState(m_iUiLogic.CurrType);
            RefreshFengshuiInfo();
            RefreshShareInfo();
            TimeCallBack.BeginForNormalCallBack(refreshLastTimeObj, 1.0f, RefreshFengshuiLastTime,TimeCallBack.E_Style.E_Style_Repeat);
        }
        #endregion

        #region private method

        /// <summary>
        /// Resets the baseline each state refresh starts from: notices, compass icon, effect roots
        /// and start button hidden, hide-when-finding objects shown, the not-finding tip shown and
        /// the help button hidden. The branches of RefreshFindAcupointMapState then switch on only
        /// what their state needs.
        /// </summary>
        void InitUIShow()
        {
            if (m_aNoticeObjList != null)
            {
                for (int i = 0; i < m_aNoticeObjList.Length; i++)
                {
                    if (m_aNoticeObjList[i] != null)
                    {
                        m_aNoticeObjList[i].SetActive(false);
                    }
                }
            }

            if (m_uiCompassIcon)
            {
                m_uiCompassIcon.gameObject.SetActive(false);
            }

            if (m_objExplorEffect)
            {
                m_objExplorEffect.SetActive(false);
            }

            if (m_objUseCompassEffect)
            {
                m_objUseCompassEffect.SetActive(false);
            }

            if (m_objBaGuaRotateEffect)
            {
                m_objBaGuaRotateEffect.SetActive(false);
            }

            if (m_uiStartFindAcupointBtn)
            {
                m_uiStartFindAcupointBtn.gameObject.SetActive(false);
            }

            for (int i = 0; m_objHideWhenFinding != null && i < m_objHideWhenFinding.Length; i++)
            {
                m_objHideWhenFinding[i].SetActive(true);
            }

            if (m_objMasterActiveFailEffect != null)
            {
                m_objMasterActiveFailEffect.SetActive(false);
            }

            if (fengshuiNotFindingTips != null)
            {
                fengshuiNotFindingTips.SetActive(true);
            }

            if (fengshuiHelpButton != null)
            {
                fengshuiHelpButton.SetActive(false);
            }
        }

        /// <summary>
        /// Shows the master's line for time seconds. Stopping masterSayTimeObj first makes a new
        /// line restart the countdown: a 2 s line followed 1 s later by another 2 s line stays up 3
        /// s in total instead of vanishing at 2 s.
        /// </summary>
        void OnFengshuiMasterSay(string content, float time)
        {
            if (fengshuiChatLabel != null)
            {
                fengshuiChatLabel.text = content;
            }
            if (fengshuiChatPanel != null)
            {
                fengshuiChatPanel.SetActive(true);
            }
            if (fengshuiChatBackground != null)
            {
                fengshuiChatBackground.UpdateAnchors();
            }

            TimeCallBack.StopAllSelf(masterSayTimeObj);
            TimeCallBack.BeginForNormalCallBack(masterSayTimeObj, time, (proxy) =>
            {
                if (fengshuiChatLabel != null)
                {
                    fengshuiChatLabel.text = string.Empty;
                }
                if (fengshuiChatPanel != null)
                {
                    fengshuiChatPanel.SetActive(false);
                }
            }, TimeCallBack.E_Style.Normal);
        }

        /// <summary>
        /// Cancels any running sequence, shows every area marker in its final active look at once,
        /// then after 3 s asks the logic to finish. That timer is owned by this, so a StopAllEffect
        /// or Release within those 3 s cancels the finish call.
        /// </summary>
        void OnShowAllResult()
        {
            StopAllEffect();

            DirectShowOrganList(m_iUiLogic.AreaInfoList);

            TimeCallBack.BeginForNormalCallBack(this, 3.0f, (proxy) =>
            {
                m_iUiLogic.FindAcupointFinsh();
            }, TimeCallBack.E_Style.Normal);
        }

        void RefreshFengshuiInfo()
        {
            // FSInfo decides the whole panel: present fills name, level, icon and cooldown, absent
            // hides the root.
            FindAcupointFengshuishiInfo info = m_iUiLogic.MoudlPlay.FindAcupointLogic.FSInfo;
            if (info != null)
            {
                if (fengshuiMasterRoot != null)
                {
                    fengshuiMasterRoot.SetActive(true);
                }
                if (fengshuiMasterName != null)
                {
                    fengshuiMasterName.text = info.name;
                }
                if (fengshuiMasterLevel != null)
                {
                    // The level is inserted into the text looked up by its string id.
                    fengshuiMasterLevel.text = CTools.GetTextByStrID(90095876, info.level.ToString());
                }
                RoleBase roleBase = null;
                // The head icon changes only when the career id is found in RoleBase.Dict;
                // otherwise the previous icon stays.
                if (RoleBase.Dict.TryGetValue(info.career, out roleBase)
                    && fengshuiMasterIcon != null)
                {
                    SetIcon(fengshuiMasterIcon, roleBase.GetHeadIconBySex((E_Sex)info.sex));
                }
                RefreshFengshuiLastTime();
            }
            else
            {
                if (fengshuiMasterRoot != null)
                {
                    fengshuiMasterRoot.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Runs both directly and as the repeating timer callback, which is why it takes an unused
        /// target argument. A lastTime above zero shows the countdown object and the formatted
        /// label, zero or below shows the other object; this method only reads lastTime and does
        /// not count it down itself.
        /// </summary>
        void RefreshFengshuiLastTime(object iTarget = null)
        {
            FindAcupointFengshuishiInfo info = m_iUiLogic.MoudlPlay.FindAcupointLogic.FSInfo;
            if (info != null)
            {
                int tempTime = info.lastTime;
                if (fengshuiCooldownObj != null)
                {
                    fengshuiCooldownObj.SetActive(tempTime > 0);
                }
                if (fengshuiNotCooldownObj != null)
                {
                    fengshuiNotCooldownObj.SetActive(tempTime <= 0);
                }
                if (fengshuiCooldownLabel != null)
                {
                    fengshuiCooldownLabel.text = CTools.Get00TimeFormat(tempTime);
                }
            }
        }

        /// <summary>
        /// Builds the share panels on the first call, or when the list is empty, then maps data
        /// entries onto them by index.
        /// </summary>
        void RefreshShareInfo()
        {
            List<FindAcupointShareInfo> datas = m_iUiLogic.GetShareList();
            if (m_ltSharePanelList == null || m_ltSharePanelList.Count == 0)
            {
                m_ltSharePanelList = new List<UiFindingAcupointSharePanel>();
                for (int i = 0; i < shareBossCount; i++)
                {
                    GameObject go = m_iUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_DianXueEntranceModle.prefab", shareBossTable.transform);
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        UiFindingAcupointSharePanel panel = go.GetComponent(typeof(UiFindingAcupointSharePanel)) as UiFindingAcupointSharePanel;
                        // Objects without the panel component are removed again, so the list can
                        // hold fewer than shareBossCount panels; the fill loop below follows the
                        // list's actual count.
                        if (panel != null)
                        {
                            panel.OnClickItemEvent += OnClickShareBoss;
                            m_ltSharePanelList.Add(panel);
                        }
                        else
                        {
                            m_iUiLogic.RemovePanel(go);
                        }
                    }
                }
            }
            // Panels beyond the data count get SetItem(null) so they no longer show stale entries
            // after the data shrinks.
            for (int i = 0; i < m_ltSharePanelList.Count; i++)
            {
                if (i < datas.Count)
                {
                    m_ltSharePanelList[i].SetItem(datas[i]);
                }
                else
                {
                    m_ltSharePanelList[i].SetItem(null);
                }
            }
            if (shareBossTable != null)
            {
                shareBossTable.Reposition();
            }
        }

        void OnClickShareBoss(FindAcupointShareInfo info)
        {
            m_iUiLogic.ShowShareInfo(info);
        }

        /// <summary>
        /// Rebuilds the compass list only for update, add or remove changes in bag type 1, and not
        /// while the result is shown, so counts follow the bag without disturbing the result view.
        /// </summary>
        void UpdateBag(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (bagInfo.BagType == 1)
            {
                if (eType == E_BagUpdateType.update || eType == E_BagUpdateType.Add || eType == E_BagUpdateType.Remove)
                {
                    if (lastStateType != UiFindAcupointMapLogic.EFindAcupointShowType.eResultShow)
                    {
                        FreshCompassList();
                    }
                }
            }
        }

        /// <summary>
        /// 点击道具后刷新界面状态
        /// </summary>
        private void RefreshFindAcupointMapState(UiFindAcupointMapLogic.EFindAcupointShowType eStateType, FindAcupointAreaOperateState oState = FindAcupointAreaOperateState.ShowDefault)
        {
            // Every state starts from InitUIShow's baseline and a fresh feng shui bar before its
            // own branch runs.
            InitUIShow();
            RefreshFengShui();

            if (eStateType == UiFindAcupointMapLogic.EFindAcupointShowType.eInit)
            {
                for (int i = 0; m_objHideWhenFinding != null && i < m_objHideWhenFinding.Length; i++)
                {
                    m_objHideWhenFinding[i].SetActive(true);
                }

                // The map is set only when the play module has a world template loaded.
                if (m_iUiLogic != null && m_iUiLogic.MoudlPlay != null && m_iUiLogic.MoudlPlay.World != null
                    && m_iUiLogic.MoudlPlay.World.DatWorldTemplate != null)
                {
                    SetMap();
                }

                if (m_aNoticeObjList != null && m_aNoticeObjList.Length >= 1 && m_aNoticeObjList[0] != null)
                {
                    m_aNoticeObjList[0].SetActive(true);
                }

                GameConfigData.WorldExplorWord[] arrWords = GameConfigData.Get().arrWorldExplorWord;
                if (arrWords != null)
                {
                    int nWeightTotal = 0;
                    GameConfigData.WorldExplorWord wordData = arrWords[0];
                    for (int i = 0; i < arrWords.Length; i++)
                    {
                        nWeightTotal += arrWords[i].weight;
                    }
                    int weight = UnityEngine.Random.Range(0, nWeightTotal);
                    nWeightTotal = 0;
                    for (int i = 0; i < arrWords.Length; i++)
                    {
                        nWeightTotal += arrWords[i].weight;
                        if (weight <= nWeightTotal)
                        {
                            wordData = arrWords[i];
                            break;
                        }
                    }
                }
                // Old area markers are cleared so a new round starts with an empty map before the
                // compass list is rebuilt.
                m_lFindAcupointMapAreaOrganPanelList.Clear();
                FreshCompassList();
            }
            else if (eStateType == UiFindAcupointMapLogic.EFindAcupointShowType.eUserUI)
            {
                // Map switching is disabled once an item is in use or a result is showing.
                CommonDesigner.SetObjectVisable(m_btnLeftChangeMap, false);
                CommonDesigner.SetObjectVisable(m_btnRightChangMap, false);

                // Returning here leaves the result view on screen and also skips the update of
                // lastStateType at the end, so it stays eResultShow.
                if (lastStateType == UiFindAcupointMapLogic.EFindAcupointShowType.eResultShow)
                {
                    return;
                }

                for (int i = 0; m_objHideWhenFinding != null && i < m_objHideWhenFinding.Length; i++)
                {
                    m_objHideWhenFinding[i].SetActive(true);
                }

                if (m_uiCompassIcon)
                {
                    m_uiCompassIcon.gameObject.SetActive(true);
                }

                if (m_uiItemEffectPanel != null)
                {
                    m_uiItemEffectPanel.SetUpEffectShowSwitch(true);
                }

                if (m_uiStartFindAcupointBtn)
                {
                    m_uiStartFindAcupointBtn.gameObject.SetActive(true);
                }

                if (m_objExplorEffect)
                {
                    m_objExplorEffect.SetActive(true);
                    LoadUiEffect(91101135, m_objExplorEffect.transform, ref m_bMagnifierEffectKey);
                }

                if (m_iUiLogic != null && m_iUiLogic.MoudlPlay != null && m_iUiLogic.MoudlPlay.World != null 
                    && m_iUiLogic.MoudlPlay.World.DatWorldTemplate != null)
                {
                    SetMap();
                }

                if (m_aNoticeObjList != null && m_aNoticeObjList.Length >= 1 && m_aNoticeObjList[0] != null)
                {
                    m_aNoticeObjList[0].SetActive(true);
                }
                m_lFindAcupointMapAreaOrganPanelList.Clear();

                // With no chosen compass the refresh stops here, before the icon, list, player
                // marker, leader notices and lastStateType are updated.
                if (m_iUiLogic == null || m_iUiLogic.CurrChooseCompass == null)
                {
                    return;
                }

                if (m_uiCompassIcon != null)
                {
                    m_uiCompassIcon.alpha = 1.0f;
                    // para4 of the chosen compass is used as the icon sprite name.
                    SetIcon(m_uiCompassIcon, m_iUiLogic.CurrChooseCompass.para4);
                }

		        FreshCompassList();
            }
            else if (eStateType == UiFindAcupointMapLogic.EFindAcupointShowType.eResultShow)
            {
                CommonDesigner.SetObjectVisable(m_btnLeftChangeMap, false);
                CommonDesigner.SetObjectVisable(m_btnRightChangMap, false);

                for (int i = 0; m_objHideWhenFinding != null && i < m_objHideWhenFinding.Length; i++)
                {
                    m_objHideWhenFinding[i].SetActive(false);
                }

                RefreshConsume();

                CTeamTargetFindAcupoint target = m_iUiLogic.FindAcupointTarget;
                // The map is redrawn only when the logic has a target for this round.
                if (target != null)
                {
                    SetMap();
                }

                if (oState == FindAcupointAreaOperateState.find)
                {
                    PlayFindPointEffect();
                }
                else if (oState == FindAcupointAreaOperateState.activeFail)
                {
                    PlayMasterActiveEffect();
                }
                else
                {
                    DirectShowOrganList(m_iUiLogic.AreaInfoList);
                    ShowNotice();
                }
                if (fengshuiNotFindingTips != null)
                {
                    fengshuiNotFindingTips.SetActive(false);
                }
                if (fengshuiHelpButton != null)
                {
                    fengshuiHelpButton.SetActive(true);
                }
            }
            else if (eStateType == UiFindAcupointMapLogic.EFindAcupointShowType.eUnUse)
            {

            }
            // The player marker is created once, after the map texture exists, and reused by later
            // refreshes.
            if (!m_objSelf && m_uiTextureMap && m_iUiLogic != null)
            {
                m_objSelf = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_MYModel.prefab", m_uiTextureMap.transform);
            }

            if (m_objSelf && m_iUiLogic != null && m_iUiLogic.MoudlPlay != null 
                && m_iUiLogic.MoudlPlay.World != null && m_iUiLogic.MoudlPlay.World.Self != null)
            {
                // The player's Unity position is converted to a server position and its x and z
                // become the 2D map point. The marker turns by 45 degrees plus the player's yaw,
                // so a yaw of 90 gives a z rotation of 135.
                Vector3 vec3SelfPos = m_iUiLogic.MoudlPlay.World.GetServerPosByUnity(m_iUiLogic.MoudlPlay.World.Self.Position);
                m_objSelf.transform.localPosition = m_MapHelper.ConvertSceneToMapped(new Vector2(vec3SelfPos.x, vec3SelfPos.z));
                m_objSelf.transform.localRotation = Quaternion.Euler(0, 0, 45.0f + m_iUiLogic.MoudlPlay.World.Self.TransEularRotate.y);
            }

            // Leader and member notices are chosen from team data; a player with no team and no
            // leader gets neither.
            if (m_iUiLogic != null && m_iUiLogic.MoudlPlay != null 
                && m_iUiLogic.MoudlPlay.TeamLogic != null)
            {
                if (m_iUiLogic.MoudlPlay.TeamLogic.SelfIsLeader())
                {
                    if (m_aNoticeObjList != null && m_aNoticeObjList.Length >= 2 && m_aNoticeObjList[1] != null)
                    {
                        m_aNoticeObjList[1].SetActive(true);
                    }
                }
                else if (m_iUiLogic.MoudlPlay.TeamLogic.MyTeamInfo != null 
                    && m_iUiLogic.MoudlPlay.TeamLogic.MyTeamInfo.leaderMember != null)
                {
                    if (m_aNoticeObjList != null && m_aNoticeObjList.Length >= 3 && m_aNoticeObjList[2] != null)
                    {
                        m_aNoticeObjList[2].SetActive(true);
                    }
                }
            }

            // Recorded last, so the early returns above leave the previous state in place.
            lastStateType = eStateType;
        }

        /// <summary>
        /// Cancels every timer owned by this, which includes the effect sequences and
        /// OnShowAllResult's finish call, then destroys all three fly-point lists.
        /// </summary>
        void StopAllEffect()
        {
            TimeCallBack.StopAllSelf(this);
            ToolsForUI.ClearObjList(ref m_ltFlyPointList, m_iUiLogic);
            ToolsForUI.ClearObjList(ref m_ltFlyPointMasterPassiveList, m_iUiLogic);
            ToolsForUI.ClearObjList(ref m_ltFlyPointMasterActiveList, m_iUiLogic);
        }

        /// <summary>
        /// Timeline from the call: at once the compass icon is shown; at 1 s it fades over 1 s
        /// while the compass and bagua effects load; at 2 s one fly point per changed area starts;
        /// at 3 s markers appear in the normal state with the notice; at 4.5 s the fly points go;
        /// at 5 s the passive master sequence begins. By then every earlier step has fired, so the
        /// StopAllEffect that sequence calls cancels nothing pending.
        /// </summary>
        void PlayFindPointEffect()
        {
            StopAllEffect();
            if (m_uiCompassIcon)
            {
                m_uiCompassIcon.gameObject.SetActive(true);
            }
           TimeCallBack.DelegateNormalCallBack c =  ( proxy)=>
            {
                if (m_uiCompassIcon)
                {
                    m_uiCompassIcon.alpha = 1.0f;
                    TweenAlpha.Begin(m_uiCompassIcon.gameObject, 1.0f, 0.0f);
                }

                if (m_objUseCompassEffect)
                {
                    m_objUseCompassEffect.SetActive(true);
                    LoadUiEffect(91101136, m_objUseCompassEffect.transform, ref m_bBingEffectKey);
                }

                if (m_objBaGuaRotateEffect)
                {
                    m_objBaGuaRotateEffect.SetActive(true);
                    LoadUiEffect(91101136, m_objBaGuaRotateEffect.transform, ref m_bBaGuaRotateEffectKey);
                }
            };
            TimeCallBack.BeginForNormalCallBack(this, 1.0f, c ,TimeCallBack.E_Style.Normal);
            TimeCallBack.DelegateNormalCallBack d = (proxy) =>
            {
                ToolsForUI.AddObjList(ref m_ltFlyPointList, m_iUiLogic, m_iUiLogic.ChangedAreaList.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_tuowei.prefab", m_uiTextureMap.transform, UpdateObjs);
            };
            TimeCallBack.BeginForNormalCallBack(this, 2.0f, d, TimeCallBack.E_Style.Normal);
            TimeCallBack.DelegateNormalCallBack e =  (proxy) =>

            {
                PlayShowOrganList(m_iUiLogic.AreaInfoList, FindAcupointAreaState.normal);
                ShowNotice();
            };
            TimeCallBack.BeginForNormalCallBack(this, 3.0f, e,TimeCallBack.E_Style.Normal);

            TimeCallBack.DelegateNormalCallBack f   = (proxy)=>
            {
                ToolsForUI.ClearObjList(ref m_ltFlyPointList, m_iUiLogic);
            };
            TimeCallBack.BeginForNormalCallBack(this, 4.5f, f, TimeCallBack.E_Style.Normal);
            TimeCallBack.DelegateNormalCallBack g  = (proxy) =>
            {
                PlayMasterPassiveEffect();
            };
            TimeCallBack.BeginForNormalCallBack(this, 5.0f, g, TimeCallBack.E_Style.Normal);
        }

        /// <summary>
        /// Kept as a field so UpdatePassiveObjs can look up the area by fly-point index; it is
        /// cleared and refilled on each passive sequence.
        /// </summary>
        List<FindAcupointAreaInfo> passiveList = new List<FindAcupointAreaInfo>();
        /// <summary>
        /// Collects the areas in the Passive state and plays nothing when there are none. Otherwise
        /// fly points leave the master panel at once, markers switch to the Passive look at 1 s,
        /// fly points are removed at 2.5 s, and the master says a random success line for 2 s.
        /// </summary>
        void PlayMasterPassiveEffect()
        {
            StopAllEffect();

            passiveList.Clear();
            for (int i = 0; i < m_iUiLogic.AreaInfoList.Count; i++)
            {
                if (m_iUiLogic.AreaInfoList[i].state == FindAcupointAreaState.Passive)
                {
                    passiveList.Add(m_iUiLogic.AreaInfoList[i]);
                }
            }
            if (passiveList.Count > 0)
            {
                TimeCallBack.DelegateNormalCallBack b = (proxy) =>
                {
                    ToolsForUI.AddObjList(ref m_ltFlyPointMasterPassiveList, m_iUiLogic, passiveList.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_bei_guangdian.prefab", m_uiTextureMap.transform, UpdatePassiveObjs);
                    
                };
                TimeCallBack.BeginForNormalCallBack(this, 0.0f, b, TimeCallBack.E_Style.Normal);
                TimeCallBack.DelegateNormalCallBack c = (proxy) =>
                {
                    PlayShowOrganList(m_iUiLogic.AreaInfoList, FindAcupointAreaState.Passive);
                };
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, c, TimeCallBack.E_Style.Normal);
                TimeCallBack.DelegateNormalCallBack d = (proxy) =>
                {
                    ToolsForUI.ClearObjList(ref m_ltFlyPointList, m_iUiLogic);
                    ToolsForUI.ClearObjList(ref m_ltFlyPointMasterPassiveList, m_iUiLogic);
                };
                TimeCallBack.BeginForNormalCallBack(this, 2.5f, d, TimeCallBack.E_Style.Normal);

                FindAcupointFengshuishiInfo info = m_iUiLogic.MoudlPlay.FindAcupointLogic.FSInfo;
                if (info != null)
                {
                    // Random.Range with int arguments excludes the upper bound, so with three
                    // texts the index is 0, 1 or 2.
                    int index = UnityEngine.Random.Range(0, info.Template.passive_succeed_txt.Length);
                    m_iUiLogic.SendMasterSay(info.Template.passive_succeed_txt[index].Txt, 2.0f);
                }
            }
        }

        /// <summary>
        /// With changed areas, fly points leave the master panel at once, markers switch to the
        /// Active look at 1 s and all fly points are removed at 2.5 s. With none, only the fail
        /// effect is shown and no timer is scheduled.
        /// </summary>
        void PlayMasterActiveEffect()
        {
            StopAllEffect();
            if (m_iUiLogic.ChangedAreaList.Length > 0)
            {
                TimeCallBack.DelegateNormalCallBack b = (proxy) =>
                {
                    ToolsForUI.AddObjList(ref m_ltFlyPointMasterActiveList, m_iUiLogic, m_iUiLogic.ChangedAreaList.Length, "Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_EFF_zhu_guangdian.prefab", m_uiTextureMap.transform, UpdateActiveObjs);
                };
                TimeCallBack.BeginForNormalCallBack(this, 0.0f, b, TimeCallBack.E_Style.Normal);
                TimeCallBack.DelegateNormalCallBack c = (proxy) =>
                {
                    PlayShowOrganList(m_iUiLogic.AreaInfoList, FindAcupointAreaState.Active);
                };
                TimeCallBack.BeginForNormalCallBack(this, 1.0f, c, TimeCallBack.E_Style.Normal);

                TimeCallBack.DelegateNormalCallBack d = (proxy) =>
                {
                    ToolsForUI.ClearObjList(ref m_ltFlyPointList, m_iUiLogic);
                    ToolsForUI.ClearObjList(ref m_ltFlyPointMasterPassiveList, m_iUiLogic);
                    ToolsForUI.ClearObjList(ref m_ltFlyPointMasterActiveList, m_iUiLogic);
                };
                TimeCallBack.BeginForNormalCallBack(this, 2.5f, d, TimeCallBack.E_Style.Normal);

    
            }
            else
            {
                if (m_objMasterActiveFailEffect != null)
                {
                    m_objMasterActiveFailEffect.SetActive(true);
                    LoadUiEffect(91101146, m_objMasterActiveFailEffect.transform, ref m_bInitiativeFailEffectKey);
                }
            }
        }

        /// <summary>
        /// Joins the area names with the ideographic comma and inserts them into a looked-up format
        /// text; names A, B and C become A、B、C, and an empty list gives an empty insertion.
        /// </summary>
        void ShowNotice()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_iUiLogic.AreaInfoList.Count; i++)
            {
                sb.Append(m_iUiLogic.AreaInfoList[i].m_strName);
                if (i < m_iUiLogic.AreaInfoList.Count - 1)
                {
                    sb.Append("、");
                }
            }
            m_iUiLogic.MoudlPlay.ShowNotice(string.Format(CTools.GetTextByStrID(90090716), sb), 0, true, false);
        }



        /// <summary>
        /// Spawn callback for the find sequence, called once per fly point with its index. The area
        /// is the one whose organSprId equals ChangedAreaList at that index; with no match the
        /// object stays where it spawned.
        /// </summary>
        void UpdateObjs(GameObject go, int nIndex)
        {
            if (go == null)
            {
                return;
            }

            FindAcupointAreaInfo changedAreaInfo = null;
            for (int i = 0; i < m_iUiLogic.AreaInfoList.Count; i++)
            {
                if (m_iUiLogic.AreaInfoList[i].organSprId == m_iUiLogic.ChangedAreaList[nIndex])
                {
                    changedAreaInfo = m_iUiLogic.AreaInfoList[i];
                    break;
                }
            }

            if (changedAreaInfo != null)
            {
                Vector3 aimPos = m_MapHelper.ConvertSceneToMapped(changedAreaInfo.m_v2Pos);
                // The compass icon's world position is brought into the map texture's local space
                // so start and target share one coordinate system.
                Vector3 fromPos = m_uiTextureMap.transform.InverseTransformPoint(m_uiCompassIcon.transform.position);
                Vector3 thirdPos = Vector3.zero;
                Vector3 dir = aimPos - fromPos;
                // OrthoNormalize normalizes dir and turns thirdPos into a unit vector
                // perpendicular to it.
                Vector3.OrthoNormalize(ref dir, ref thirdPos);
                // The control point lies beside the target at the full start-to-target distance,
                // on a side that alternates with index parity. From (0,0) to (100,0), index 0 and
                // index 1 get control points 100 units to opposite sides of (100,0), so
                // neighbouring trails bend apart.
                thirdPos = aimPos + thirdPos * Vector3.Distance(fromPos, aimPos) * (float)Math.Pow(-1, nIndex);
                go.transform.localPosition = fromPos;
                TimeCallBack.DelegateFactorCallBack c = (obj,factor) =>
                {
                    // Nested Lerp gives a curve that starts at fromPos for factor 0 and ends at
                    // aimPos for factor 1; at 0.5 it sits at half fromPos plus a quarter of the
                    // control point and a quarter of aimPos.
                    go.transform.localPosition = Vector3.Lerp(fromPos, Vector3.Lerp(thirdPos, aimPos, factor), factor);
                };
                // The movement timer is owned by the fly point itself and lasts one second;
                // calling the callback with 0 places the object at the start immediately.
                TimeCallBack.BeginForFactorCallBack(go, 1.0f, c);
                c(null, 0);
            }
        }

        /// <summary>
        /// Same curve as UpdateObjs, starting at the master panel, but the area comes straight from
        /// passiveList by index, so passiveList must not change between filling and the spawn
        /// callbacks.
        /// </summary>
        void UpdatePassiveObjs(GameObject go, int nIndex)
        {
            if (go == null)
            {
                return;
            }

            FindAcupointAreaInfo changedAreaInfo = passiveList[nIndex];
            if (changedAreaInfo != null)
            {
                Vector3 aimPos = m_MapHelper.ConvertSceneToMapped(changedAreaInfo.m_v2Pos);
                Vector3 fromPos = m_uiTextureMap.transform.InverseTransformPoint(fengshuiMasterRoot.transform.position);
                Vector3 thirdPos = Vector3.zero;
                Vector3 dir = aimPos - fromPos;
                Vector3.OrthoNormalize(ref dir, ref thirdPos);
                thirdPos = aimPos + thirdPos * Vector3.Distance(fromPos, aimPos) * (float)Math.Pow(-1, nIndex);
                go.transform.localPosition = fromPos;
                TimeCallBack.DelegateFactorCallBack c = (obj, factor) =>
                {
                    go.transform.localPosition = Vector3.Lerp(fromPos, Vector3.Lerp(thirdPos, aimPos, factor), factor);
                };
                TimeCallBack.BeginForFactorCallBack(go, 1.0f, c);
                c(null, 0);
            }
        }

        /// <summary>
        /// Same area lookup as UpdateObjs by ChangedAreaList, with the curve starting at the master
        /// panel instead of the compass icon.
        /// </summary>
        void UpdateActiveObjs(GameObject go, int nIndex)
        {
            if (go == null)
            {
                return;
            }

            FindAcupointAreaInfo changedAreaInfo = null;
            for (int i = 0; i < m_iUiLogic.AreaInfoList.Count; i++)
            {
                if (m_iUiLogic.AreaInfoList[i].organSprId == m_iUiLogic.ChangedAreaList[nIndex])
                {
                    changedAreaInfo = m_iUiLogic.AreaInfoList[i];
                    break;
                }
            }

            if (changedAreaInfo != null)
            {
                Vector3 aimPos = m_MapHelper.ConvertSceneToMapped(changedAreaInfo.m_v2Pos);
                Vector3 fromPos = m_uiTextureMap.transform.InverseTransformPoint(fengshuiMasterRoot.transform.position);
                Vector3 thirdPos = Vector3.zero;
                Vector3 dir = aimPos - fromPos;
                Vector3.OrthoNormalize(ref dir, ref thirdPos);
                thirdPos = aimPos + thirdPos * Vector3.Distance(fromPos, aimPos) * (float)Math.Pow(-1, nIndex);
                go.transform.localPosition = fromPos;
                TimeCallBack.DelegateFactorCallBack c = (obj, factor) =>
                {
                    go.transform.localPosition = Vector3.Lerp(fromPos, Vector3.Lerp(thirdPos, aimPos, factor), factor);
                };
                TimeCallBack.BeginForFactorCallBack(go, 1.0f, c);
                c(null, 0);
            }
        }


        /// <summary>
        /// 刷新点穴道具列表
        /// </summary>
        void FreshCompassList()
        {
            if (m_iUiLogic != null && m_aTable)
            {
                // Checked before ClearPanelList, which takes the list by ref and may leave it
                // null; the null check below then creates a new list.
                bool bIsFirstLoaded = m_ltFindAcupointCompassList == null;

                ToolsForUI.ClearPanelList(ref m_ltFindAcupointCompassList, UiLogic);

                if (m_ltFindAcupointCompassList == null)
                {
                    m_ltFindAcupointCompassList = new List<UiFindAcupointMapCompassPanel>();
                }
                m_ltItemBaseList = m_iUiLogic.GetFindAcupointCompassList(false);

                // First pass: one panel per configured item id in config order, even when the
                // player has none of it; the second pass below runs only inside this check, so no
                // panels are built without the config.
                if (GameConfigData.Get().arrAcupointItem != null)
                {
                    List<int> modelIdList = new List<int>(GameConfigData.Get().arrAcupointItem);
                    GameObject go = null;
                    UiFindAcupointMapCompassPanel item = null;
                    CNormalItemInfo info = null;
                    CNormalItemInfo itemInfo = null;
                    for (int i = 0; i < modelIdList.Count; i++)
                    {
                        go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_dianxueitemModel.prefab", m_aTable.transform);
                        // A failed load or a prefab without the panel component stops the whole
                        // pass, leaving the panels built so far.
                        if (go == null)
                        {
                            break;
                        }

                        item = go.GetComponent<UiFindAcupointMapCompassPanel>();
                        if (item == null)
                        {
                            UiLogic.RemovePanel(go);
                            break;
                        }

                        bool bChooseState = m_iUiLogic.CurrChooseCompass != null && m_iUiLogic.CurrChooseCompass.iId == modelIdList[i];

                        itemInfo = m_iUiLogic.MoudlPlay.ItemLogic.GetNormalItemByModelId(modelIdList[i]);
                        if (itemInfo != null)
                        {
                            // A new info is built for display, with its count taken from
                            // GetItemCountIgnoreBind rather than from the single found item.
                            info = new CNormalItemInfo(itemInfo.nModelId, false);
                            info.nCount = m_iUiLogic.MoudlPlay.ItemLogic.GetItemCountIgnoreBind(modelIdList[i]);
                        }
                        else
                        {
                            info = null;
                        }
                        if (info == null)
                        {
                            item.SetData(modelIdList[i], false, bChooseState, OnClickItem);
                        }
                        else
                        {
                            // IsCompassCanUse returning 0 marks the item as usable; any other
                            // value shows it as unusable.
                            item.SetData(info, m_iUiLogic.IsCompassCanUse(info) == 0, bChooseState, OnClickItem);
                        }


                        m_ltFindAcupointCompassList.Add(item);
                    }

     
                    // Second pass: items from the logic's list that are not already among the
                    // configured ids, skipping null entries, appended after the configured ones.
                    if (m_ltItemBaseList != null)
                    {
                        for (int i = 0; i < m_ltItemBaseList.Count; i++)
                        {
                            if (m_ltItemBaseList[i] != null)
                            {
                                if (modelIdList.IndexOf(m_ltItemBaseList[i].nModelId) != -1)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                            go = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DianxueMapWindow/DianxueMapWindow_dianxueitemModel.prefab", m_aTable.transform);
                            if (go == null)
                            {
                                break;
                            }

                            item = go.GetComponent<UiFindAcupointMapCompassPanel>();
                            if (item == null)
                            {
                                UiLogic.RemovePanel(go);
                                break;
                            }

                            bool bChooseState = m_iUiLogic.CurrChooseCompass != null && m_iUiLogic.CurrChooseCompass.iId == m_ltItemBaseList[i].aModelData.iId;
                            item.SetData(m_ltItemBaseList[i], m_iUiLogic.IsCompassCanUse(m_ltItemBaseList[i]) == 0, bChooseState, OnClickItem);

                            m_ltFindAcupointCompassList.Add(item);
                        }
                    }
                }

                m_aTable.Reposition();

                if (m_uiScrollView)
                {
                    m_uiScrollView.disableDragIfFits = true;

                    // The scroll position is reset only on the first build, so later rebuilds
                    // after bag changes keep the player's scroll.
                    if (bIsFirstLoaded)
                    {
                        m_uiScrollView.ResetPosition();
                    }
                }

            }
        }

        /// <summary>
        /// Clicks are ignored unless the last recorded state is eUnUse or eInit, so nothing can be
        /// chosen while an item is in use or a result is showing. A panel with a counted item is
        /// passed to ChooseMeterial.
        /// </summary>
        void OnClickItem(UiFindAcupointMapCompassPanel panel)
        {
            //检查状态
            if (lastStateType != UiFindAcupointMapLogic.EFindAcupointShowType.eUnUse &&
                lastStateType != UiFindAcupointMapLogic.EFindAcupointShowType.eInit)
            {
                return;
            }

            //第一个特殊按钮（无道具）不管是否有数量都打开tips
            if (panel.m_aInfoModel == null || panel.m_aInfoModel.nCount <= 0)
            {
                if (panel.m_aInfoData != null)
                {
                    m_iUiLogic.MoudlPlay.ItemLogic.ItemTipsLogic.OpenWithItemData(panel.m_aInfoData, UiLogic, null, false, false, true, false, 1);
                }
            }
            else
            {
                if (m_iUiLogic != null)
                {
                    m_iUiLogic.ChooseMeterial(panel.m_aInfoModel);
                }
            }
        }


        /// <summary>
        /// 显示定穴具体方位的图标
        /// </summary>
        void DirectShowOrganList(List<FindAcupointAreaInfo> areaInfoList)
        {
            m_lFindAcupointMapAreaOrganPanelList.Resize(areaInfoList.Count, true);
            if(areaInfoList == null)
            {
                return;
            }

            for (int i = 0; i < areaInfoList.Count; i++)
            {
                FindAcupointAreaInfo info = areaInfoList[i];
                if (info == null)
                {
                    continue;
                }
                UiFindAcupointMapAreaOrganPanel panel = m_lFindAcupointMapAreaOrganPanelList[i];
                if (null != panel)
                {
                    panel.transform.localPosition = m_MapHelper.ConvertSceneToMapped(info.m_v2Pos);
                    panel.transform.localRotation = Quaternion.Euler(0, 0, 45);
                    panel.SetInfo(info, FindAcupointAreaState.Active);
                }
            }
        }

        /// <summary>
        /// Same placement as DirectShowOrganList, but with the caller's state, so the find, passive
        /// and active sequences can show the markers in different looks.
        /// </summary>
        void PlayShowOrganList(List<FindAcupointAreaInfo> areaInfoList, FindAcupointAreaState state)
        {
            m_lFindAcupointMapAreaOrganPanelList.Resize(areaInfoList.Count, true);
            if (areaInfoList == null)
            {
                return;
            }

            for (int i = 0; i < areaInfoList.Count; i++)
            {
                FindAcupointAreaInfo info = areaInfoList[i];
                if (info == null)
                {
                    continue;
                }
                UiFindAcupointMapAreaOrganPanel panel = m_lFindAcupointMapAreaOrganPanelList[i];
                if (null != panel)
                {
                    panel.transform.localPosition = m_MapHelper.ConvertSceneToMapped(info.m_v2Pos);
                    panel.transform.localRotation = Quaternion.Euler(0, 0, 45);
                    panel.SetInfo(info, state);
                }
            }
        }

        /// <summary>
        /// 动态创建地图
        /// </summary>
        void SetMap()
        {
            int mapId = 0;
            if (m_iUiLogic != null && m_iUiLogic.aSelectMapInfo != null)
            {
                mapId = m_iUiLogic.aSelectMapInfo.nMapId;
            }
            else
            {
                return;
            }
            if (m_MapHelper != null)
            {
                if (m_MapHelper.DatWorld == null || m_MapHelper.DatWorld.iId != mapId)
                {
                    m_MapHelper.Setup(mapId);
                    m_MapHelper.LoadMap(OnMapLoaded);

                    PlayMapTween(true, InitMap);
                }
            }
        }

        /// <summary>
        /// Compares the feng shui level with the map's requirement: with 5 required and level 4 the
        /// map drops to m_fMapTextureAlpha, the not-open switch shows and the requirement text
        /// takes the second color tag. It then shows the side buttons only when neighbouring maps
        /// exist, labels them with their names, and refreshes anchors, cost and collections.
        /// </summary>
        void InitMap()
        {
            if (m_iUiLogic == null || m_iUiLogic.aSelectMapInfo == null || m_iUiLogic.aSelectMapInfo.TempLate == null)
            {
                return;
            }

            WorldData data = m_iUiLogic.aSelectMapInfo.TempLate;
            int nNeedFengshuiLevel = data.fjdx_fengshui;
            bool bEnough = m_iUiLogic.MoudlPlay.RoleInfo.FengShuiLevel >= nNeedFengshuiLevel;
            if (m_uiTextureMap != null)
            {
                m_uiTextureMap.alpha = bEnough ? 1.0f : m_fMapTextureAlpha;
            }
                
            CommonDesigner.SetObjectVisable(m_objUnOpenSwitch, !bEnough);
            CommonDesigner.SetObjectVisable(m_objOpenSwitch, bEnough);

            if (m_uiAcupointMapNeedLevelDepict != null)
            {
                m_uiAcupointMapNeedLevelDepict.text = (bEnough ? "[2e632b]" : "[900C00]") +  CTools.GetTextByStrID(90099299, nNeedFengshuiLevel);
            }

            if (m_uiAcupointOutPutDepict != null)
            {
                m_uiAcupointOutPutDepict.text = CTools.GetTextByStrID(data.nFindAcupointOutPutDepict);
            }

            if (m_uiMapName != null)
            {
                m_uiMapName.text = data.name;
            }

            bool bShowLeftButton = m_iUiLogic.aUpMapInfo != null;
            CommonDesigner.SetObjectVisable(m_btnLeftChangeMap, bShowLeftButton);

            if (m_uiLeftChangeMapText != null && bShowLeftButton && m_iUiLogic.aUpMapInfo.TempLate != null)
            {
                m_uiLeftChangeMapText.text = m_iUiLogic.aUpMapInfo.TempLate.name;
            }

			bool bShowRightButton = m_iUiLogic.aDownMapInfo != null;
            CommonDesigner.SetObjectVisable(m_btnRightChangMap, bShowRightButton);

            if (m_uiRightChangeMapText != null && bShowRightButton && m_iUiLogic.aDownMapInfo.TempLate != null)
            {
                m_uiRightChangeMapText.text = m_iUiLogic.aDownMapInfo.TempLate.name;
            }

            //刷新锚点
            if (m_arrRefreshAnchor != null)
            {
                for (int i = 0; i < m_arrRefreshAnchor.Length; i++)
                {
                    if (m_arrRefreshAnchor[i] != null)
                    {
                        m_arrRefreshAnchor[i].UpdateAnchors();
                    }
                }
            }

            RefreshConsume();
            RefreshFindAcupointCollect();
        }

        /// <summary>
        /// Writes the cost as held/required, wrapping the held value in an extra color tag when it
        /// is short. With 30 held and 50 required the text is [ffefd8][ff0000]30[-]/50; with 80
        /// held it is [ffefd8]80/50.
        /// </summary>
        void RefreshConsume()
        {
            if (m_uiAcupointNeedItemDepict != null)
            {
                if (m_iUiLogic == null || m_iUiLogic.aSelectMapInfo == null || m_iUiLogic.aSelectMapInfo.TempLate == null)
                {
                    return;
                }

                WorldData data = m_iUiLogic.aSelectMapInfo.TempLate;

                int nMy = m_iUiLogic.MoudlPlay.RoleInfo.Physical;
                int nCost = data.nFindAcupointNeedPhysical;

                m_uiAcupointNeedItemDepict.text = "[ffefd8]" + (nMy >= nCost ? nMy.ToString() : ("[ff0000]" + nMy + "[-]")) + "/" + nCost;
            }
        }

        /// <summary>
        /// The bar shows exp as a fraction of the current level's exp from FengShuiData, e.g. 150
        /// of 600 gives 0.25. With no data for the level the divisor stays 1.
        /// </summary>
        void RefreshFengShui()
        {
            if (m_iUiLogic.MoudlPlay.RoleInfo != null)
            {
                int nFengShuiExp = m_iUiLogic.MoudlPlay.RoleInfo.FengShuiExp;
                int nFengShuiLevel = m_iUiLogic.MoudlPlay.RoleInfo.FengShuiLevel;

                int nFengShuiExpMax = 1;

                FengShuiData fengShuiData = FengShuiData.GetFengshuiData(nFengShuiLevel);

                if (fengShuiData != null)
                {
                    nFengShuiExpMax = fengShuiData.exp;
                }

                if (m_uiGeomanticArtExpBar != null)
                {
                    m_uiGeomanticArtExpBar.value = (float)nFengShuiExp / nFengShuiExpMax;
                }

                if (m_uiGeomanticArtLevel != null)
                {
                    m_uiGeomanticArtLevel.text = nFengShuiLevel.ToString();
                }
            }
        }

        /// <summary>
        /// Fills the collection panels in order from the map's theme ids; with four panels and two
        /// ids, the first two are set up and the last two hidden. A null panel ends the loop,
        /// leaving any later panels unchanged.
        /// </summary>
        void RefreshFindAcupointCollect()
        {
            if (m_iUiLogic == null || m_iUiLogic.aSelectMapInfo == null || m_iUiLogic.aSelectMapInfo.TempLate == null)
            {
                return;
            }
            int[] arrThemeId = m_iUiLogic.aSelectMapInfo.TempLate.arrFindAcupointCollect;

            if (arrThemeId == null || m_ltFindAcupointAntiqueCollect == null)
            {
                return;
            }

            GameObject go = null;
            UiFindAcupointAntiqueCollectPanel panel = null;
            for (int i = 0; i < m_ltFindAcupointAntiqueCollect.Count; i++)
            {
                panel = m_ltFindAcupointAntiqueCollect[i];
                if (panel == null)
                {
                    break;
                }

                if (i >= arrThemeId.Length)
                {
                    CommonDesigner.SetObjectVisable(panel.gameObject, false);
                    continue;
                }

                CommonDesigner.SetObjectVisable(panel.gameObject, true);

                panel.UiLogic = UiLogic;
                panel.Init();
                panel.SetUp(arrThemeId[i], OnClickAntiqueCollider);
            }
        }

        /// <summary>
        /// Opens the detail UI only for a theme whose collection is open, otherwise shows a notice.
        /// The handler is removed before being added so reopening the same UI does not attach it
        /// twice.
        /// </summary>
        void OnClickAntiqueCollider(CAntiqueCollectThemeInfo info)
        {
            if (m_iUiLogic != null)
            {
                if (info != null && info.IsOpenCollect())
                {
                    aUiAntiqueCollect = m_iUiLogic.MoudlPlay.OpenUiForType(E_UIForType.Antique_CollectDetail, info.nThemeId, 0);
                    if (aUiAntiqueCollect != null)
                    {                        
                        aUiAntiqueCollect.EventClose -= CloseAntiqueCollectSencen;
                        aUiAntiqueCollect.EventClose += CloseAntiqueCollectSencen; 
                    }
                }
                else
                {
                    m_iUiLogic.MoudlPlay.ShowNotice(90099605, 0);
                }
            }
        }

        /// <summary>
        /// Detaches itself from the closed UI and refreshes the collection names, which may have
        /// changed while the detail was open.
        /// </summary>
        void CloseAntiqueCollectSencen()
        {
            if (aUiAntiqueCollect != null)
            {
                aUiAntiqueCollect.EventClose -= CloseAntiqueCollectSencen;
            }

            RefreshFindAcupointAntiqueCollect();
        }

        void RefreshFindAcupointAntiqueCollect()
        {
            if (m_ltFindAcupointAntiqueCollect != null)
            {
                for (int i = 0; i < m_ltFindAcupointAntiqueCollect.Count; i++)
                {
                    if (m_ltFindAcupointAntiqueCollect[i] != null)
                    {
                        m_ltFindAcupointAntiqueCollect[i].RefreshName();
                    }
                }
            }
        }

        /// <summary>
        /// A null result is ignored; a loaded object that is not a Texture gives null through the
        /// as cast and clears the map texture.
        /// </summary>
        void OnMapLoaded(UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return;
            }

            if (null != m_uiTextureMap) 
            {
                m_uiTextureMap.mainTexture = obj as Texture;           
            }
        }

        void onClickReChooseBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.ReChoose();
            }
        }

        /// <summary>
        /// Calls ChooseMeterial without an item, unlike OnClickItem, which passes the clicked item.
        /// </summary>
        void onClickStartFindAcupointBtn(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.ChooseMeterial();
            }
        }

        void OnClickFengshuiTips(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlPlay.LogicTreasure.FengshuiDetailLogic.Open();
            }
        }

        /// <summary>
        /// Hands the selected map's template to the sweep logic, opens it and closes this window;
        /// the selected map info must exist here because it is read without a check.
        /// </summary>
        void OnClickSweep(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlPlay.ChapterProgressMainLogic.ChapterProgressLogic.OneKeyFindAcupointShovelLogic.SetDataInfo(m_iUiLogic.aSelectMapInfo.TempLate, TreasureDataType.FindAcupoint);
                m_iUiLogic.MoudlPlay.ChapterProgressMainLogic.ChapterProgressLogic.OneKeyFindAcupointShovelLogic.Open();
                m_iUiLogic.Close();
            }
        }

        void onClickAntiqueAppraisal(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.MoudlPlay.OpenUiForType(E_UIForType.Antique_Badassessment,0,0);
            }
        }

        /// <summary>
        /// bChangeMap(false) moves to the next map and bChangeMap(true) in the handler below to the
        /// previous one; the map is redrawn only when the logic accepts the change.
        /// </summary>
        void onClickRightChangMap(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.bChangeMap(false))
                {
                    ChangeMap();
                }
            }
        }

        void onClickLeftChangeMap(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                if (m_iUiLogic.bChangeMap(true))
                {
                    ChangeMap();
                }
            }
        }

        void ChangeMap()
        {
            SetMap();
        }


        /// <summary>
        /// Runs the callback first, so in SetMap InitMap fills the texts before any tween starts.
        /// When going forward, the map tweens and the other tweens are reset at once, the map
        /// tweens play immediately and the other tweens play after m_fMapTweenerTime (0.2 s by
        /// default) under objPlayMapTween.
        /// </summary>
        void PlayMapTween(bool bForward, Action callBack)
        {
            if (callBack != null)
            {
                callBack();
            }

            if (m_ltMapTweener != null)
            {
                for (int i = 0; i < m_ltMapTweener.Count; i++)
                {
                    if (m_ltMapTweener[i] != null)
                    {
                        if (bForward)
                        {
                            m_ltMapTweener[i].ResetToBeginning();
                        }
                        m_ltMapTweener[i].Play(bForward);
                    }
                }

                // The other tweener list is read without a null check, so it must be assigned
                // whenever the map tweener list is.
                for (int i = 0; i < m_ltMapOtherTweener.Count; i++)
                {
                    if (m_ltMapOtherTweener[i] != null && bForward)
                    {
                        m_ltMapOtherTweener[i].ResetToBeginning();
                    }
                }

                TimeCallBack.BeginForNormalCallBack(objPlayMapTween, m_fMapTweenerTime, obj1 =>
                {
                    if (m_ltMapOtherTweener != null)
                    {
                        for (int i = 0; i < m_ltMapOtherTweener.Count; i++)
                        {
                            if (m_ltMapOtherTweener[i] != null)
                            {
                                m_ltMapOtherTweener[i].Play(bForward);
                            }
                        }
                    }
                });
            }
        }
        #endregion
    }
}

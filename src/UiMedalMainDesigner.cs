/*
 * Drives the medal window. The left side shows rank ladder icons, names, connecting effects, a
 * combat power value and three medal holes per rank up to the player's ladder level. The right
 * side switches between a property tab and a chest tab. Init casts the owning logic, subscribes to
 * medal, combat power and currency events, and calls SetUI, which cancels pending timed callbacks
 * and rebuilds both sides. When LogicMedal.bNeedPlayLadderUp is set, the ladder is first drawn up
 * to LastLadderLevel, then PlayRankLevelUp steps one rank at a time with TimeCallBack delays until
 * TopLadderLevel, while chest opening is guarded by bCanOpenBox between the server request and its
 * result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Net;
using message;

/// <summary>
/// Designer half of the medal window: it reads state through LogicMedal and passes user actions to
/// m_iUiLogic, which opens the change, help, bag and result windows.
/// </summary>
public class UiMedalMainDesigner : NGUIDesignerBase
{
    #region 左边的暴露对象，及变量定义
    [SerializeField]
    [Header("战力table")]
    UITable mGSTable;
    [SerializeField]
    [Header("战力")]
    UILabel mGSLabel;
    [SerializeField]
    [Header("tips")]
    GameObject mTipObj;
    [SerializeField]
    [Header("勋章挂点，按顺序关联")]
    Transform[] marrHook;
    [SerializeField]
    [Header("段位icon，按顺序关联")]
    UITexture[] marrRankIcon;
    [SerializeField]
    [Header("段位ICON特效，按顺序关联")]
    UiEffectLoadPanel[] marrRankEffect;
    [SerializeField]
    [Header("段位名字，按顺序关联")]
    UILabel[] marrRankName;
    [SerializeField]
    [Header("连线特效挂点，按顺序关联")]
    UiEffectLoadPanel[] marrEffectPanel;
    /// <summary>
    /// Name color for ranks above the current maximum in SetShowMedalByRankLadder; LableNormalColor
    /// is used for ranks already reached.
    /// </summary>
    readonly Color LableGrayColor = new Color(126 / 255.0f, 116 / 255.0f, 171 / 255.0f);
    readonly Color LableNormalColor = new Color(204 / 255.0f, 194 / 255.0f, 247 / 255.0f);

    #endregion

    #region 右边的暴露对象，及变量定义
    [SerializeField]
    [Header("获取勋章按钮")]
    UIToggle mMedalBoxBtn;
    [SerializeField]
    [Header("属性按钮")]
    UIToggle mPropertyBtn;

    /// <summary>
    /// Inspector group for the property tab: the upper table lists base properties from
    /// dic_Property, the lower table lists the current and next extra property entries.
    /// </summary>
    [Serializable]
    public class UIProperty
    {
        [SerializeField]
        [Header("自身节点")]
        public GameObject mSelfObj;

        [SerializeField]
        [Header("上-滚动条")]
        public UIScrollView mUpScrollView;
        [SerializeField]
        [Header("上-属性table")]
        public UITable mUpTable;
        [SerializeField]
        [Header("上-没有的提示")]
        public GameObject mNoTipObj;

        [SerializeField]
        [Header("下-滚动条")]
        public UIScrollView mDownScrollView;
        [SerializeField]
        [Header("下-属性table")]
        public UITable mDownTable;
    }
    [SerializeField]
    [Header("属性节点")]
    UIProperty mPropertyUI;


    /// <summary>
    /// Inspector group for the chest tab; mChestShowRoot and mCannotShow are switched as a pair
    /// depending on whether LogicMedal.oChestData exists.
    /// </summary>
    [Serializable]
    public class UIChest
    {
        [SerializeField]
        [Header("自身节点")]
        public GameObject mSelfObj;

        [SerializeField]
        [Header("宝箱名字")]
        public UILabel mChestName;
        [SerializeField]
        [Header("宝箱名字特效")]
        public UiEffectLoadPanel mNameEffectUI;
        [SerializeField]
        [Header("花费数量")]
        public UILabel mCostNum;
        [SerializeField]
        [Header("花费icon")]
        public RenlabexUISprite mCostIcon;
        [SerializeField]
        [Header("背包按钮")]
        public GameObject mBagBtn;
        [SerializeField]
        [Header("开启宝箱")]
        public GameObject mOpenBtn;
        [SerializeField]
        [Header("说明文字")]
        public UILabel mDes;
        [SerializeField]
        [Header("开宝箱特效")]
        public UiEffectLoadPanel mEffectUI;
        [SerializeField]
        [Header("播宝箱特效要隐藏的东西")]
        public GameObject mHideWithEffect;

        [SerializeField]
        [Header("不能激活提示")]
        public GameObject mCannotShow;
        [SerializeField]
        [Header("不能激活提示文字")]
        public UILabel mCannotShowLabel;

        [SerializeField]
        [Header("宝箱显示的根节点")]
        public GameObject mChestShowRoot;

        [SerializeField]
        [Header("宝箱可点击区域")]
        public GameObject mBoxClick;
    }
    [SerializeField]
    [Header("宝箱节点")]
    UIChest mChestUI;
    #endregion

    #region Refrence

    private RENLABEX.Ui.UiMedalMainLogic m_iUiLogic;

    /// <summary>
    /// Every access goes through m_iUiLogic, so this can only be used after Init has assigned it.
    /// </summary>
    RENLABEX.Game.CLogicMedal LogicMedal
    {
        get
        {
            return m_iUiLogic.mPlayMoudle.LogicMedal;
        }
    }

    #endregion

    #region Method
    /// <summary>
    /// Medal hole panels in spawn order; OnChangeSuc and RefreshHoleRedPoint index this list by
    /// hole index, so they expect one panel per hole from hole 0 upward.
    /// </summary>
    List<UiMedalItemPanel> ltMedalItem;
    List<UiMedalPropertyItemPanel> ltPropertyItem;
    List<UiMedalExtraPropertyItemPanel> ltExtraPropertyItem;

    /// <summary>
    /// Blocks OnClickOpenChest from sending another open request while one is pending; cleared when
    /// a request is sent and set again when results arrive or arrive empty, when the property tab
    /// opens, and on Release.
    /// </summary>
    bool bCanOpenBox = true;
    /// <summary>
    /// Tears down spawned panels first, then the event subscriptions, then every timer owner used
    /// by the chest, rank and hook animations, and finally the effect panels themselves.
    /// </summary>
    public override void Release()
    {
        ReleaseMedalItem();
        ReleasePropertyItem();
        ReleaseExtraPropertyItem();

        LogicMedal.OnGetNewNotify -= OnGetNewMedals;
        LogicMedal.OnChangeSucNotity -= OnChangeSuc;
        m_iUiLogic.mPlayMoudle.RoleInfo.EventRefreshGsValue -= OnRefreshGS;
        LogicMedal.OnRefreshUI -= SetUI;
        m_iUiLogic.mPlayMoudle.EventCoinNumChanged -= OnRefreshCost;
        LogicMedal.OnSellSucNotity -= OnSellSuc;

        // mChestUI, its name effect, gameObject, rank effects and hooks are the timer owners used
        // in OnGetNewMedals, PlayRankLevelUp, PlayTweenShowMedal and SetUI; stopping them keeps
        // delayed callbacks from reaching released panels.
        TimeCallBack.StopAllSelf(mChestUI);
        if (mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.RemoveUiEffect();
            mChestUI.mEffectUI.Release();
        }

        if (mChestUI.mNameEffectUI != null)
        {
            mChestUI.mNameEffectUI.RemoveUiEffect();
            mChestUI.mNameEffectUI.Release();
        }

        TimeCallBack.StopAllSelf(mChestUI.mNameEffectUI);

        TimeCallBack.StopAllSelf(gameObject);
        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; ++i)
            {
                if (marrRankEffect[i] != null)
                {
                    TimeCallBack.StopAllSelf(marrRankEffect[i].gameObject);
                    marrRankEffect[i].RemoveUiEffect();
                    marrRankEffect[i].Release();
                }
            }
        }

        if (marrEffectPanel != null)
        {
            for (int i = 0; i < marrEffectPanel.Length; ++i)
            {
                if (marrEffectPanel[i] != null)
                {
                    marrEffectPanel[i].RemoveUiEffect();
                    marrEffectPanel[i].Release();
                }
            }
        }

        if (marrHook != null)
        {
            for (int i = 0; i < marrHook.Length; ++i)
            {
                TimeCallBack.StopAllSelf(marrHook[i]);
            }
        }

        // Marks the promotion as seen, so closing the window mid-animation does not replay it on
        // the next open; SetLeftUI then draws the ladder up to TopLadderLevel.
        LogicMedal.bNeedPlayLadderUp = false;
        LogicMedal.LastLadderLevel = LogicMedal.TopLadderLevel;
        bCanOpenBox = true;

        base.Release();
    }

    /// <summary>
    /// Releases each panel before removing its GameObject, then empties the list; the list object
    /// is kept for reuse and a null list is skipped.
    /// </summary>
    private void ReleaseMedalItem()
    {
        if (ltMedalItem != null)
        {
            for (int i = 0; i < ltMedalItem.Count; ++i)
            {
                ltMedalItem[i].Release();
                UiLogic.RemovePanel(ltMedalItem[i].gameObject);
            }
            ltMedalItem.Clear();
        }
    }

    private void ReleasePropertyItem()
    {
        if (ltPropertyItem != null)
        {
            for (int i = 0; i < ltPropertyItem.Count; ++i)
            {
                ltPropertyItem[i].Release();
                UiLogic.RemovePanel(ltPropertyItem[i].gameObject);
            }
            ltPropertyItem.Clear();
        }
    }

    private void ReleaseExtraPropertyItem()
    {
        if (ltExtraPropertyItem != null)
        {
            for (int i = 0; i < ltExtraPropertyItem.Count; ++i)
            {
                ltExtraPropertyItem[i].Release();
                UiLogic.RemovePanel(ltExtraPropertyItem[i].gameObject);
            }
            ltExtraPropertyItem.Clear();
        }
    }
    /// <summary>
    /// OnGetNewNotify is not subscribed here; OnClickChest adds it, and SetUI reaches OnClickChest
    /// through SetRightUI.
    /// </summary>
    public override void Init()
    {
        base.Init();
        // Must run before anything reads LogicMedal, which goes through m_iUiLogic.
        m_iUiLogic = (RENLABEX.Ui.UiMedalMainLogic)UiLogic;

        LogicMedal.OnChangeSucNotity += OnChangeSuc;
        LogicMedal.OnRefreshUI += SetUI;
        LogicMedal.OnSellSucNotity += OnSellSuc;

        m_iUiLogic.mPlayMoudle.RoleInfo.EventRefreshGsValue += OnRefreshGS;
        m_iUiLogic.mPlayMoudle.EventCoinNumChanged += OnRefreshCost;
        SetUI();


    }
    /// <summary>
    /// Handles a successful change in one hole: redraws only that panel, plays the put-on effect
    /// when a medal was equipped (_newid above zero), refreshes every red point, and rebuilds the
    /// property tab only when it is visible.
    /// </summary>
    void OnChangeSuc(int _index, int _newid)
    {
        UiMedalItemPanel item = ltMedalItem[_index];

        item.SetUI(LogicMedal.ltShowMedals[_index], _index, OnSelectMedalHole);
        if (_newid > 0)
        {
            item.PlayPutOnEffect();
        }

        RefreshHoleRedPoint();

        //刷新属性
        if (mPropertyUI.mSelfObj.activeSelf)
        {
            SetPropertyUI();
        }
    }

    void OnSellSuc()
    {
        RefreshHoleRedPoint();
    }

    /// <summary>
    /// Both arguments are ignored; the label always shows the current GsValue.
    /// </summary>
    void OnRefreshGS(int _old, int _new)
    {
        SetGSValue();
    }

    private void SetGSValue()
    {
        if (mGSLabel != null)
        {
            mGSLabel.text = m_iUiLogic.mPlayMoudle.RoleInfo.GsValue.ToString();
        }
        if (mGSTable != null)
        {
            mGSTable.Reposition();
        }
    }

    /// <summary>
    /// Full rebuild, run from Init and from LogicMedal.OnRefreshUI.
    /// </summary>
    void SetUI()
    {
        // A promotion chain still running is stopped before the layout is rebuilt.
        TimeCallBack.StopAllSelf(gameObject);
        // Also cancels a pending name-effect callback from PlayRankLevelUp and every rank effect
        // and hook tween, so no old callback fires into the rebuilt panels.
        TimeCallBack.StopAllSelf(mChestUI.mNameEffectUI);
        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; ++i)
            {
                if (marrRankEffect[i] != null)
                {
                    TimeCallBack.StopAllSelf(marrRankEffect[i].gameObject);
                }
            }
        }
        if (marrHook != null)
        {
            for (int i = 0; i < marrHook.Length; ++i)
            {
                TimeCallBack.StopAllSelf(marrHook[i]);
            }
        }
        SetLeftUI();
        SetRightUI();

        //播放升段位的表现
        if (LogicMedal.bNeedPlayLadderUp)
        {
            // The 0.2 s delay starts the promotion after the left side has been drawn up to
            // LastLadderLevel; PlayRankLevelUp then reveals each higher rank in turn.
            TimeCallBack.BeginForNormalCallBack(gameObject, 0.2f, (object obj) =>
            {
                PlayRankLevelUp(LogicMedal.LastLadderLevel);
            }, TimeCallBack.E_Style.E_Style_Once);

        }
    }
    #region 左边的方法
    /// <summary>
    /// Draws ranks 0 up to LastLadderLevel without tweens; when LastLadderLevel equals
    /// TopLadderLevel, as Release and the end of PlayRankLevelUp leave it, the whole reached ladder
    /// appears at once.
    /// </summary>
    void SetLeftUI()
    {
        ReleaseMedalItem();

        SetGSValue();

        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; ++i)
            {
                if (marrRankEffect[i] != null)
                {
                    // Each effect panel is handed the owning UiLogic here, before PlayRankLevelUp
                    // or SetShowMedalByRankLadder switch it on.
                    marrRankEffect[i].UiLogic = UiLogic;
                }
            }
        }


        if (marrEffectPanel != null)
        {
            for (int i = 0; i < marrEffectPanel.Length; ++i)
            {
                if (marrEffectPanel[i] != null)
                {
                    marrEffectPanel[i].UiLogic = UiLogic;
                }
            }
        }

        ToolsForUI.AddClickEvent(mTipObj, OnClickTip);

        SetShowMedalByRankLadder(0, LogicMedal.LastLadderLevel, false);
    }

    /// <summary>
    /// Plays one promotion step from RoleRankLevel to RoleRankLevel + 1 and recurses until
    /// TopLadderLevel. Example: LastLadderLevel 2 and TopLadderLevel 4: step 2 reveals medals 6 to
    /// 8, step 3 reveals medals 9 to 11, then nextlevel 4 equals the top, so the flag is cleared
    /// and LastLadderLevel becomes 4.
    /// </summary>
    void PlayRankLevelUp(int RoleRankLevel)
    {
        UiEffectLoadPanel effectpanel = null;
        // A missing or out-of-range rank effect is tolerated; the timers then use the window's own
        // gameObject as owner.
        if (marrRankEffect != null && marrRankEffect.Length > RoleRankLevel && marrRankEffect[RoleRankLevel] != null)
        {
            effectpanel = marrRankEffect[RoleRankLevel];
            effectpanel.SetActive(true);
        }

        TimeCallBack.BeginForNormalCallBack
            (effectpanel != null ? effectpanel.gameObject : gameObject
            , 0.8f, (object obj) =>
            {
                if (effectpanel != null)
                {
                    effectpanel.SetActive(false);
                }
                int nextlevel = RoleRankLevel + 1;
                // Updates the ladder from the old rank to the new one and tweens in the three
                // medals of RoleRankLevel.
                SetShowMedalByRankLadder(RoleRankLevel, nextlevel, true);

                // At 0.5 s the chest name effect is shown, but only while the chest tab is
                // visible; the 1.0 s callback below hides it again.
                TimeCallBack.BeginForNormalCallBack(mChestUI.mNameEffectUI, 0.5f, (object nextobj) =>
                {
                    TimeCallBack.StopAllSelf(mChestUI.mNameEffectUI);
                    if (mChestUI != null && mChestUI.mSelfObj.activeSelf && mChestUI.mNameEffectUI != null)
                    {
                        mChestUI.mNameEffectUI.SetActive(true);
                    }
                }, TimeCallBack.E_Style.E_Style_Once);

                TimeCallBack.BeginForNormalCallBack(effectpanel != null ? effectpanel.gameObject : gameObject
                , 1.0f, (object nextobj) =>
                {

                    if (mChestUI.mNameEffectUI != null)
                    {
                        mChestUI.mNameEffectUI.SetActive(false);
                    }
                    // Chest name and description switch to the table entry for the newly reached
                    // rank in the current ladder season; when no entry matches, the labels keep
                    // their previous text.
                    foreach (MedalChestData data in MedalChestData.Dict.Values)
                    {
                        if (data.nRank == nextlevel && data.nSeason == LogicMedal.LadderSeason)
                        {
                            SetLabelText(mChestUI.mChestName, data.ChestName);
                            SetLabelText(mChestUI.mDes, data.Chest_des);
                            break;
                        }
                    }

                    // Recursion ends at TopLadderLevel; a start level already at or above the top
                    // still animates exactly one step before the else branch runs.
                    if (nextlevel < LogicMedal.TopLadderLevel)
                    {
                        PlayRankLevelUp(nextlevel);
                    }
                    else
                    {
                        // Ending the chain resets the flag and level in LogicMedal, so a later
                        // SetUI does not replay the promotion.
                        TimeCallBack.StopAllSelf(effectpanel != null ? effectpanel.gameObject : gameObject);
                        LogicMedal.bNeedPlayLadderUp = false;
                        LogicMedal.LastLadderLevel = LogicMedal.TopLadderLevel;
                    }
                }, TimeCallBack.E_Style.E_Style_Once);
            }, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// Shows the ladder for ranks below endrank. Loops start at startrank - 1 so the previous rank
    /// is refreshed during a single animated step, and negative indices are skipped. With
    /// currentmaxlevel = endrank - 1, icons are active and names gray for i &gt; currentmaxlevel,
    /// and effect i is on when i + 1 &lt;= currentmaxlevel. Example: startrank 0, endrank 2 gives
    /// icons from index 2, normal names 0 and 1, only effect 0 on, medals 0 to 5.
    /// </summary>
    void SetShowMedalByRankLadder(int startrank, int endrank, bool bPlayeTween)
    {
        int currentmaxlevel = endrank - 1;
        //显示背景
        if (marrRankIcon != null)
        {
            for (int i = startrank - 1; i < marrRankIcon.Length; ++i)
            {
                if (i >= 0)
                {
                    UITexture currenticon = marrRankIcon[i];
                    if (currenticon != null)
                    {
                        ToolsForUI.FastSetActive(currenticon.gameObject, i > currentmaxlevel);
                    }
                }
            }
        }

        //设置文本颜色
        if (marrRankName != null)
        {
            for (int i = startrank - 1; i < marrRankName.Length; ++i)
            {
                if (i >= 0)
                {
                    UILabel lable = marrRankName[i];
                    if (lable != null)
                    {
                        lable.color = i > currentmaxlevel ? LableGrayColor : LableNormalColor;
                    }
                }
            }
        }

        //显示动态背景特效
        if (marrEffectPanel != null)
        {
            for (int i = startrank - 1; i < marrEffectPanel.Length; ++i)
            {
                if (i >= 0)
                {
                    UiEffectLoadPanel effect = marrEffectPanel[i];
                    if (effect != null)
                    {
                        effect.SetActive(currentmaxlevel >= i + 1);
                    }
                }
            }
        }
        //创建勋章
        if (LogicMedal.ltShowMedals != null)
        {
            //勋章的索引值也是position的值
            int startindex = startrank * 3;
            // Three holes per rank: ranks startrank to endrank - 1 map to holes startrank * 3 up
            // to endrank * 3 - 1.
            int endindex = endrank * 3;
            if (!bPlayeTween)
            {
                for (int i = startindex; i < endindex; ++i)
                {
                    CMedalHoleInfo holeinfo = LogicMedal.ltShowMedals[i];
                    // Null holes and holes in the ELOCK state get no panel on this instant path.
                    if (holeinfo != null && holeinfo.mHoleState != EMedaHoleState.ELOCK)
                    {
                        UiMedalItemPanel PutOnItem = ToolsForUI.LoadPanel<UiMedalItemPanel>
                            (UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_LeftTrans.prefab"
                            , marrHook[i]);
                        if (PutOnItem != null)
                        {
                            // PlayTween(false) shows the panel without its entry animation.
                            PutOnItem.PlayTween(false);
                            PutOnItem.SetUI(holeinfo, i, OnSelectMedalHole);
                            if (ltMedalItem == null)
                            {
                                ltMedalItem = new List<UiMedalItemPanel>();
                            }

                            ltMedalItem.Add(PutOnItem);
                        }
                    }
                }
            }
            else
            {
                // The tween path spawns the same hole range one hole at a time.
                PlayTweenShowMedal(startindex, endindex);
            }
        }
    }

    /// <summary>
    /// Spawns hole _start after 0.1 s with its entry tween and then schedules the next hole, so
    /// three holes take about 0.3 s; each timer is owned by that hole's hook, which SetUI and
    /// Release stop.
    /// </summary>
    void PlayTweenShowMedal(int _start, int _end)
    {
        if (_start >= _end)
            return;
        // Captured before the delay so the callback uses this hole even though _start is
        // incremented later.
        Transform ts = marrHook[_start];
        CMedalHoleInfo holeinfo = LogicMedal.ltShowMedals[_start];
        TimeCallBack.BeginForNormalCallBack(ts, 0.1f, (object _obj) =>
        {
            TimeCallBack.StopAllSelf(ts);
            UiMedalItemPanel PutOnItem = ToolsForUI.LoadPanel<UiMedalItemPanel>
            (UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_LeftTrans.prefab"
            , ts);
            if (PutOnItem != null)
            {
                PutOnItem.SetUI(holeinfo, _start, OnSelectMedalHole);
                PutOnItem.PlayTween(true);
                if (ltMedalItem == null)
                {
                    ltMedalItem = new List<UiMedalItemPanel>();
                }
                ltMedalItem.Add(PutOnItem);
            }
            PlayTweenShowMedal(++_start, _end);
            
        }, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// A medal panel passes its hole index here, and the change window opens for that hole.
    /// </summary>
    void OnSelectMedalHole(int _index)
    {
        m_iUiLogic.OpenChangeWindow(_index);
    }

    void OnClickTip(GameObject go)
    {
        m_iUiLogic.OpenHelpTip();
    }

    #endregion
    /// <summary>
    /// 右边的种种
    /// </summary>
    void SetRightUI()
    {
        // Every rebuild ends on the chest tab, because the chest toggle is forced on and its click
        // handler is called directly.
        if (mPropertyBtn != null)
        {
            ToolsForUI.AddClickEvent(mPropertyBtn.gameObject, OnClickProperty);
        }

        if (mMedalBoxBtn != null)
        {

            ToolsForUI.AddClickEvent(mMedalBoxBtn.gameObject, OnClickChest);
            mMedalBoxBtn.value = true;
            OnClickChest(mMedalBoxBtn.gameObject);

        }
    }
    #region 属性面板
    /// <summary>
    /// Switches to the property tab: the toggles are set by hand, the chest result subscription is
    /// dropped and the chest effects are hidden before the property panel is rebuilt.
    /// </summary>
    void OnClickProperty(GameObject go)
    {
        mPropertyBtn.value = true;
        mMedalBoxBtn.value = false;
        //不看宝箱就不需要监听刷新宝箱
        LogicMedal.OnGetNewNotify -= OnGetNewMedals;
        // Cancels the 1.5 s opening callback from OnGetNewMedals, so a pending result window is
        // not shown; bCanOpenBox is reset below so the chest can be opened again later.
        TimeCallBack.StopAllSelf(mChestUI);
        if (mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.UiLogic = UiLogic;
            mChestUI.mEffectUI.SetActive(false);
        }
        if (mChestUI.mNameEffectUI != null)
        {
            mChestUI.mNameEffectUI.UiLogic = UiLogic;
            mChestUI.mNameEffectUI.SetActive(false);
        }
        if (mPropertyUI != null)
        {
            ToolsForUI.FastSetActive(mPropertyUI.mSelfObj, true);
        }
        if (mChestUI != null)
        {
            ToolsForUI.FastSetActive(mChestUI.mSelfObj, false);
        }
        bCanOpenBox = true;
        SetPropertyUI();
    }

    /// <summary>
    /// Rebuilds the property tab from scratch. The upper table gets one panel per dic_Property
    /// entry, or the no-property tip when the dictionary is null or empty. The lower table gets up
    /// to two panels, the current extra property flagged true and the next one flagged false, each
    /// only when its data exists.
    /// </summary>
    void SetPropertyUI()
    {
        ReleasePropertyItem();
        ReleaseExtraPropertyItem();

        if (mPropertyUI != null)
        {
            //基础属性
            if (LogicMedal.dic_Property != null && LogicMedal.dic_Property.Count > 0)
            {
                if (mPropertyUI.mNoTipObj != null)
                {
                    mPropertyUI.mNoTipObj.SetActive(false);
                }

                if (mPropertyUI.mUpTable)
                {
                    foreach (KeyValuePair<int, int> kv in LogicMedal.dic_Property)
                    {
                        UiMedalPropertyItemPanel theitem = ToolsForUI.LoadPanel<UiMedalPropertyItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab"
                            , mPropertyUI.mUpTable.transform);
                        if (theitem != null)
                        {
                            theitem.SetData(kv.Key, kv.Value);
                            if (ltPropertyItem == null)
                            {
                                ltPropertyItem = new List<UiMedalPropertyItemPanel>();
                            }
                            ltPropertyItem.Add(theitem);
                        }
                    }
                    // Tables are repositioned after all children exist and the scroll views are
                    // reset afterwards, so the scroll bounds match the new content.
                    mPropertyUI.mUpTable.Reposition();
                }

                if (mPropertyUI.mUpScrollView != null)
                {
                    mPropertyUI.mUpScrollView.ResetPosition();
                }
            }
            else
            {
                if (mPropertyUI.mNoTipObj != null)
                {
                    mPropertyUI.mNoTipObj.SetActive(true);
                }
            }

            //激活属性
            if (mPropertyUI.mDownTable != null)
            {
                if (LogicMedal.ExtraProperty.oExtraPropertyData != null)
                {
                    UiMedalExtraPropertyItemPanel theitem1 = ToolsForUI.LoadPanel<UiMedalExtraPropertyItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab"
                        , mPropertyUI.mDownTable.transform);
                    if (theitem1 != null)
                    {
                        if (ltExtraPropertyItem == null)
                        {
                            ltExtraPropertyItem = new List<UiMedalExtraPropertyItemPanel>();
                        }
                        ltExtraPropertyItem.Add(theitem1);

                        theitem1.UiLogic = UiLogic;
                        theitem1.SetData(LogicMedal.ExtraProperty, true, MedalType.Medal);
                    }
                }

                if (LogicMedal.NextExtraProperty.oExtraPropertyData != null)
                {
                    UiMedalExtraPropertyItemPanel theitem2 = ToolsForUI.LoadPanel<UiMedalExtraPropertyItemPanel>(UiLogic, "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab"
                        , mPropertyUI.mDownTable.transform);
                    if (theitem2 != null)
                    {
                        if (ltExtraPropertyItem == null)
                        {
                            ltExtraPropertyItem = new List<UiMedalExtraPropertyItemPanel>();
                        }
                        ltExtraPropertyItem.Add(theitem2);

                        theitem2.UiLogic = UiLogic;
                        theitem2.SetData(LogicMedal.NextExtraProperty, false, MedalType.Medal);
                    }
                }
                mPropertyUI.mDownTable.Reposition();
            }

            if (mPropertyUI.mDownScrollView != null)
            {
                mPropertyUI.mDownScrollView.ResetPosition();
            }
        }
    }
    #endregion
    #region 宝箱面板
    /// <summary>
    /// Removing before adding keeps a single OnGetNewNotify subscription however often the tab is
    /// clicked or SetUI runs.
    /// </summary>
    void OnClickChest(GameObject go)
    {

        LogicMedal.OnGetNewNotify -= OnGetNewMedals;
        LogicMedal.OnGetNewNotify += OnGetNewMedals;
        mPropertyBtn.value = false;
        mMedalBoxBtn.value = true;
        if (mPropertyUI != null)
        {
            ToolsForUI.FastSetActive(mPropertyUI.mSelfObj, false);
        }
        if (mChestUI != null)
        {
            ToolsForUI.FastSetActive(mChestUI.mSelfObj, true);
        }
        SetChestUI();
    }
    /// <summary>
    /// Shows the chest when LogicMedal.oChestData exists, otherwise the cannot-activate hint with a
    /// fixed text ID; mHideWithEffect is shown again in case an opening effect hid it.
    /// </summary>
    void SetChestUI()
    {
        if (mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.UiLogic = UiLogic;
        }
        if (mChestUI.mNameEffectUI != null)
        {
            mChestUI.mNameEffectUI.UiLogic = UiLogic;
        }

        if (mChestUI.mHideWithEffect != null)
        {
            ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, true);
        }
        if (LogicMedal != null)
        {
            if (LogicMedal.oChestData != null)
            {
                ToolsForUI.FastSetActive(mChestUI.mChestShowRoot, true);
                ToolsForUI.FastSetActive(mChestUI.mCannotShow, false);
                // During a pending promotion the labels show the chest for LastLadderLevel
                // instead, so the name matches the rank drawn before PlayRankLevelUp advances it.
                if (!LogicMedal.bNeedPlayLadderUp)
                {
                    SetLabelText(mChestUI.mDes, LogicMedal.oChestData.Chest_des);
                    SetLabelText(mChestUI.mChestName, LogicMedal.oChestData.ChestName);
                }
                else
                {
                    foreach (MedalChestData data in MedalChestData.Dict.Values)
                    {
                        if (data.nRank == LogicMedal.LastLadderLevel && data.nSeason == LogicMedal.LadderSeason)
                        {
                            SetLabelText(mChestUI.mChestName, data.ChestName);
                            SetLabelText(mChestUI.mDes, data.Chest_des);
                            break;
                        }
                    }
                }

                // The cost label is filled by calling the currency handler directly with the
                // current gold bean balance; the old-value argument is not read.
                int currentPlayCost = m_iUiLogic.mPlayMoudle.RoleInfo.GetCurrencyNum(E_CoinType.Ecoin_GoldBean, true);

                OnRefreshCost(E_CoinType.Ecoin_GoldBean, 0, currentPlayCost);

                // The open button and the box area both lead to the same handler.
                ToolsForUI.AddClickEvent(mChestUI.mBagBtn, OnClickOpenBag);
                ToolsForUI.AddClickEvent(mChestUI.mOpenBtn, OnClickOpenChest);
                ToolsForUI.AddClickEvent(mChestUI.mBoxClick, OnClickOpenChest);

            }
            else
            {
                ToolsForUI.FastSetActive(mChestUI.mChestShowRoot, false);
                ToolsForUI.FastSetActive(mChestUI.mCannotShow, true);
                SetLabelText(mChestUI.mCannotShowLabel, 90098891);

                //不能激活
            }

        }

    }

    /// <summary>
    /// Only gold bean changes update the label. The cost is wrapped in NGUI color markup: red when
    /// the new balance is below the cost, white otherwise. Example: cost 100 and balance 80 give
    /// red text, balance 100 gives white.
    /// </summary>
    void OnRefreshCost(E_CoinType _type, int _old, int _new)
    {
        if (_type == E_CoinType.Ecoin_GoldBean && LogicMedal.oChestData != null)
        {
            // opencost[0] is read without a length check, so chest data must carry at least one
            // cost entry; later entries are never read.
            int currentCostNum = LogicMedal.oChestData.opencost[0].nValue;
            string currentStr = string.Empty;
            if (_new < currentCostNum)
            {
                currentStr = "[FF0000FF]" + currentCostNum + "[-]";
            }
            else
            {
                currentStr = "[FFFFFFFF]" + currentCostNum + "[-]";
            }
            SetLabelText(mChestUI.mCostNum
                , currentStr);

            ItemBaseData data;
            // The icon is only updated when the cost item ID exists in ItemBaseData; otherwise the
            // previous icon stays.
            if (ItemBaseData.Dict.TryGetValue(LogicMedal.oChestData.opencost[0].nID, out data))
            {
                SetIcon(mChestUI.mCostIcon, data.icon);
            }
        }
    }
    void OnClickOpenBag(GameObject go)
    {
        m_iUiLogic.OpenBagWindow();
    }

    /// <summary>
    /// Also called with null from the result window's continue button; go is not read. In a battle
    /// server it only shows a notice. The balance is read again instead of taken from the label,
    /// and bCanOpenBox is cleared only once the request is sent, so a refused click can be retried.
    /// </summary>
    void OnClickOpenChest(GameObject go)
    {

        if (bCanOpenBox)
        {
            if (m_iUiLogic.mPlayMoudle.bInBattleServer)
            {
                //在战斗中
                m_iUiLogic.mPlayMoudle.ShowNotice(90099269);
                return;
            }
            int currentCostNum = LogicMedal.oChestData.opencost[0].nValue;
            if (m_iUiLogic.mPlayMoudle.RoleInfo.GetCurrencyNum(E_CoinType.Ecoin_GoldBean, true) >= currentCostNum)
            {
                COpenMedalChestMsg1323 msg = new COpenMedalChestMsg1323();
                ATPackage.Instance.SendToServer(msg, m_iUiLogic.mPlayMoudle.Master.NetGame);
                bCanOpenBox = false;
            }
            else
            {
                m_iUiLogic.mPlayMoudle.ShowNotice(90098444);
            }
        }

    }
    #endregion

    /// <summary>
    /// Pairs list position i with hole i in ltShowMedals, following the same ordering expectation
    /// as OnChangeSuc.
    /// </summary>
    void RefreshHoleRedPoint()
    {
        if (ltMedalItem != null)
        {
            for (int i = 0; i < ltMedalItem.Count; ++i)
            {
                UiMedalItemPanel item = ltMedalItem[i];
                item.RfreshRedPoint(LogicMedal.ltShowMedals[i].bShowRedPoint);
            }
        }
    }

    /// <summary>
    /// Result of a chest open: _lt holds obtained item IDs and _ltSold the IDs shown with a
    /// currency conversion. A null list, or two empty lists, only re-enable opening. Otherwise the
    /// open effect plays for 1.5 s, and bCanOpenBox stays false until ShowGetMulitWindow ends,
    /// which blocks repeat opens during the effect.
    /// </summary>
    void OnGetNewMedals(List<int> _lt, List<int> _ltSold)
    {
        if(_lt == null || _ltSold == null)
        {
            bCanOpenBox = true;
            return;
        }
        if (_lt.Count == 0 && _ltSold.Count == 0)
        {
            bCanOpenBox = true;
            return;
        }
        // The effect only shows while the chest root is visible, but mHideWithEffect is hidden
        // either way and restored in the callback.
        if (mChestUI != null && mChestUI.mChestShowRoot.activeSelf && mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.SetActive(true);
        }
        ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, false);
        TimeCallBack.BeginForNormalCallBack(mChestUI, 1.5f, (object obj) =>
        {
            TimeCallBack.StopAllSelf(mChestUI);
            ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, true);
            if (mChestUI != null && mChestUI.mChestShowRoot.activeSelf && mChestUI.mEffectUI != null)
            {
                mChestUI.mEffectUI.SetActive(false);
            }
            ShowGetMulitWindow(_lt, _ltSold);
           
        }, TimeCallBack.E_Style.E_Style_Once);
    }
    /// <summary>
    /// Builds one entry of count 1 per ID, obtained items first and converted ones after, then
    /// opens the multi-item result window.
    /// </summary>
    void ShowGetMulitWindow(List<int> _lt, List<int> _ltSold)
    {
        RefreshHoleRedPoint();
        List<UiGetMulit_ItemLogic.TheItemInfo> ltGetMulitInfo = new List<UiGetMulit_ItemLogic.TheItemInfo>();
        for (int i = 0; i < _lt.Count; ++i)
        {
            UiGetMulit_ItemLogic.TheItemInfo iteminfo = new UiGetMulit_ItemLogic.TheItemInfo();
            iteminfo.ItemID = _lt[i];
            iteminfo.isLock = false;
            iteminfo.num = 1;

            ltGetMulitInfo.Add(iteminfo);
        }

        for (int i = 0; i < _ltSold.Count; ++i)
        {
            UiGetMulit_ItemLogic.TheItemInfo iteminfo = new UiGetMulit_ItemLogic.TheItemInfo();
            iteminfo.ItemID = _ltSold[i];
            iteminfo.isLock = false;
            iteminfo.num = 1;
            //分解直接是金币
            iteminfo.ChangeToID = CTools.GetCurrencyId(E_CoinType.Ecoin_Money);

            ltGetMulitInfo.Add(iteminfo);
        }

        // The right button opens another chest at once; because bCanOpenBox is set to true at the
        // end of this method, that call passes the guard.
        UiMessageBoxWithItemLogic.DelegateBtnCallback onOpen = () =>
        {
            //继续开宝箱
            OnClickOpenChest(null);
        };
        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.btnRight = new UiMessageBoxWithItemLogic.BtnDesc
            (CTools.GetTextByStrID(90098973), onOpen);

        // The left button has no callback.
        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.btnLeft = new UiMessageBoxWithItemLogic.BtnDesc
            (CTools.GetTextByStrID(90098972), null);

        string msg = CTools.GetTextByStrID(90098980,LogicMedal.oChestData.ChestName.Txt);
        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.OpenWithMedalItems(91203465, ltGetMulitInfo, null, MedalType.Medal);
        bCanOpenBox = true;
    }
    #endregion

}

/*
 * Drives the union medal window: the left side lays out medal holes in pairs per rank, with rank
 * icons, names and connecting effects, and the right side switches between an attribute tab and a
 * chest tab that spends medal currency to open a chest. Init casts the logic object, subscribes to
 * the medal module's events and calls SetUI. SetUI rebuilds both sides and, when the module flags
 * a rank-up, starts a timed chain that reveals the newly reached ranks one level at a time. All
 * delayed work runs through TimeCallBack timers keyed on specific objects, so SetUI and Release
 * stop those keys before rebuilding or tearing down. The bCanOpenBox flag blocks repeated chest
 * requests between sending the open message and handling its result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Net;
using message;

public class UiUnionMedalMainDesigner : NGUIDesignerBase
{

#region 左侧

    /// <summary>
    /// Holds the combat power label and is repositioned after each text change, so the layout
    /// follows the new width.
    /// </summary>
    [UnityEngine.Header("战力table")]
    [UnityEngine.SerializeField]
    private UITable mGSTable = null;

    [UnityEngine.Header("战力")]
    [UnityEngine.SerializeField]
    private UILabel mGSLabel = null;

    /// <summary>
    /// Clicking this object opens the help tip; SetLeftUI attaches the handler.
    /// </summary>
    [UnityEngine.Header("tips")]
    [UnityEngine.SerializeField]
    private GameObject mTipObj = null;

    /// <summary>
    /// One anchor per medal hole, indexed like ltShowMedals. Rank r owns holes 2r and 2r+1, so rank
    /// 2 uses hooks 4 and 5.
    /// </summary>
    [UnityEngine.Header("勋章挂点，按顺序关联")]
    [UnityEngine.SerializeField]
    private Transform[] marrHook = null;

    /// <summary>
    /// Indexed by rank slot; SetShowMedalByRankLadder shows icon i only while LadderLevel &lt;= i.
    /// </summary>
    [UnityEngine.Header("段位icon，按顺序关联")]
    [UnityEngine.SerializeField]
    private UITexture[] marrRankIcon = null;

    /// <summary>
    /// Indexed by rank level. PlayRankLevelUp shows entry RoleRankLevel for 0.8 seconds and uses
    /// its GameObject as the key of the chain's timers.
    /// </summary>
    [UnityEngine.Header("段位ICON特效，按顺序关联")]
    [UnityEngine.SerializeField]
    private UiEffectLoadPanel[] marrRankEffect = null;

    /// <summary>
    /// Entry i is tinted LableGrayColor while LadderLevel &lt;= i and LableNormalColor otherwise.
    /// </summary>
    [UnityEngine.Header("段位名字，按顺序关联")]
    [UnityEngine.SerializeField]
    private UILabel[] marrRankName = null;

    /// <summary>
    /// Entry i is active only when the drawn rank range reaches past i and LadderLevel exceeds i +
    /// 1.
    /// </summary>
    [UnityEngine.Header("连线特效挂点，按顺序关联")]
    [UnityEngine.SerializeField]
    private UiEffectLoadPanel[] marrEffectPanel = null;

#endregion

#region 右侧
    /// <summary>
    /// Forced on whenever SetRightUI runs, so every full refresh lands on the chest tab.
    /// </summary>
    [UnityEngine.Header("获取勋章按钮")]
    [UnityEngine.SerializeField]
    private UIToggle mMedalBoxBtn = null;

    [UnityEngine.Header("属性按钮")]
    [UnityEngine.SerializeField]
    private UIToggle mPropertyBtn = null;

    [UnityEngine.Header("属性节点")]
    [UnityEngine.SerializeField]
    private UIProperty mPropertyUI = null;

    /// <summary>
    /// Groups the attribute tab. The upper table gets one row per dic_Property entry, and the lower
    /// table holds the current and next extra attribute rows.
    /// </summary>
    [System.Serializable]
    public class UIProperty
    {
        [UnityEngine.Header("自身节点")]
        [UnityEngine.SerializeField]
        public GameObject mSelfObj = null;

        [UnityEngine.Header("上-滚动条")]
        [UnityEngine.SerializeField]
        public UIScrollView mUpScrollView = null;

        [UnityEngine.Header("上-属性table")]
        [UnityEngine.SerializeField]
        public UITable mUpTable = null;

        [UnityEngine.Header("上-没有的提示")]
        [UnityEngine.SerializeField]
        public GameObject mNoTipObj = null;

        [UnityEngine.Header("下-滚动条")]
        [UnityEngine.SerializeField]
        public UIScrollView mDownScrollView = null;

        [UnityEngine.Header("下-属性table")]
        [UnityEngine.SerializeField]
        public UITable mDownTable = null;
    }
    
    [UnityEngine.Header("宝箱节点")]
    [UnityEngine.SerializeField]
    private UIChest mChestUI = null;

    /// <summary>
    /// Groups the chest tab widgets. The instance also serves as the key of the opening-effect
    /// timer, so stopping timers on mChestUI cancels a pending result window.
    /// </summary>
    [System.Serializable]
    public class UIChest
    {
        [UnityEngine.Header("自身节点")]
        [UnityEngine.SerializeField]
        public GameObject mSelfObj = null;

        [UnityEngine.Header("宝箱名字")]
        [UnityEngine.SerializeField]
        public UILabel mChestName = null;

        [UnityEngine.Header("宝箱名字特效")]
        [UnityEngine.SerializeField]
        public UiEffectLoadPanel mNameEffectUI = null;

        [UnityEngine.Header("花费数量")]
        [UnityEngine.SerializeField]
        public UILabel mCostNum = null;

        [UnityEngine.Header("花费icon")]
        [UnityEngine.SerializeField]
        public RenlabexUISprite mCostIcon = null;

        [UnityEngine.Header("背包按钮")]
        [UnityEngine.SerializeField]
        public GameObject mBagBtn = null;

        [UnityEngine.Header("开启宝箱")]
        [UnityEngine.SerializeField]
        public GameObject mOpenBtn = null;

        [UnityEngine.Header("说明文字")]
        [UnityEngine.SerializeField]
        public UILabel mDes = null;

        [UnityEngine.Header("开宝箱特效")]
        [UnityEngine.SerializeField]
        public UiEffectLoadPanel mEffectUI = null;

        /// <summary>
        /// Hidden while the opening effect plays and restored when the 1.5 second timer fires.
        /// </summary>
        [UnityEngine.Header("播宝箱特效要隐藏的东西")]
        [UnityEngine.SerializeField]
        public GameObject mHideWithEffect = null;

        [UnityEngine.Header("不能激活提示")]
        [UnityEngine.SerializeField]
        public GameObject mCannotShow = null;

        [UnityEngine.Header("不能激活提示文字")]
        [UnityEngine.SerializeField]
        public UILabel mCannotShowLabel = null;

        /// <summary>
        /// Shown only when the module has chest data; otherwise mCannotShow takes its place.
        /// </summary>
        [UnityEngine.Header("宝箱显示的根节点")]
        [UnityEngine.SerializeField]
        public GameObject mChestShowRoot = null;

        /// <summary>
        /// Wired to the same handler as mOpenBtn, so clicking the chest itself also opens it.
        /// </summary>
        [UnityEngine.Header("宝箱可点击区域")]
        [UnityEngine.SerializeField]
        public GameObject mBoxClick = null;
    }

    /// <summary>
    /// Covers the left side when the player is not in a union or has ladder level 0.
    /// </summary>
    [UnityEngine.Header("遮罩节点")]
    [UnityEngine.SerializeField]
    private GameObject mMarkObj = null;

#endregion

#region field

    /// <summary>
    /// Set in Init from base.UiLogic. Every access to LogicUnionMedal goes through it, so nothing
    /// that reads the module may run before Init.
    /// </summary>
    private UiUnionMedalMainLogic m_iUiLogic;

    /// <summary>
    /// Medal panels in load order. The list is created lazily, emptied by ReleaseMedalItem and
    /// refilled on every SetLeftUI.
    /// </summary>
    private List<UiMedalItemPanel> ltMedalItem;

    /// <summary>
    /// Upper attribute rows, rebuilt from scratch by each SetPropertyUI.
    /// </summary>
    private List<UiMedalPropertyItemPanel> ltPropertyItem;

    /// <summary>
    /// Lower table rows for the current and the next extra attribute, rebuilt by each
    /// SetPropertyUI.
    /// </summary>
    private List<UiMedalExtraPropertyItemPanel> ltExtraPropertyItem;

    /// <summary>
    /// Byte RGB 126, 116, 171 scaled to 0..1 by dividing by 255; the three-argument Color
    /// constructor leaves alpha at 1.
    /// </summary>
    private Color LableGrayColor = new Color((float)(126.0 / byte.MaxValue), (float)(116.0 / byte.MaxValue), (float)(171.0 / byte.MaxValue));

    /// <summary>
    /// Byte RGB 204, 194, 247 scaled the same way, used for reached ranks.
    /// </summary>
    private Color LableNormalColor = new Color((float)(204.0 / byte.MaxValue), (float)(194.0 / byte.MaxValue), (float)(247.0 / byte.MaxValue));

    /// <summary>
    /// False from sending an open request until the result is handled, the attribute tab is chosen
    /// or the window is released. OnClickOpenChest ignores clicks while it is false.
    /// </summary>
    private bool bCanOpenBox = true;
    #endregion

    /// <summary>
    /// Resolved on each access through m_iUiLogic, so it throws a NullReferenceException if used
    /// before Init.
    /// </summary>
    private ClogicUnionMedal LogicUnionMedal
    {
        get
        {
            return m_iUiLogic.mPlayMoudle.LogicUnionMedal;
        }
    }

#region 初始化/释放
    /// <summary>
    /// Tears down spawned panels, detaches every event handler, stops all timers and releases the
    /// effect panels, then resets the rank-up state before the base release.
    /// </summary>
    public override void Release()
    {
        ReleaseMedalItem();
        ReleasePropertyItem();
        ReleaseExtraPropertyItem();

        // Removes every handler added in Init or OnClickChest. OnGetNewNotify is removed even when
        // the attribute tab already detached it, because removing an absent delegate does nothing.
        LogicUnionMedal.OnGetNewNotify -= OnGetNewMedals;
        LogicUnionMedal.OnChangeSucNotity -= OnChangeSuc;
        m_iUiLogic.mPlayMoudle.RoleInfo.EventRefreshGsValue -= OnRefreshGS;
        LogicUnionMedal.OnRefreshUI -= SetUI;
        m_iUiLogic.mPlayMoudle.EventCoinNumChanged -= OnRefreshCost;
        LogicUnionMedal.OnSellSucNotity -= OnSellSuc;

        // Stops the pending result-window timer before the effects it touches are released.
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

        // Each rank effect's timers are stopped before the effect is removed, so a running rank-up
        // step cannot reactivate a released panel.
        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; i ++)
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
            for (int i = 0; i < marrEffectPanel.Length; i ++)
            {
                if (marrEffectPanel[i] != null)
                {
                    marrEffectPanel[i].RemoveUiEffect();
                    marrEffectPanel[i].Release();
                }
            }
        }

        // Hook timers belong to PlayTweenShowMedal; stopping them drops holes that are still
        // waiting to appear.
        if (marrHook != null)
        {
            for (int i = 0; i < marrHook.Length; i ++)
            {
                TimeCallBack.StopAllSelf(marrHook[i]);
            }
        }

        // Clearing the flag and moving LastLadderLevel to the top level makes the next opening
        // draw every reached rank at once instead of replaying the chain.
        LogicUnionMedal.bNeedPlayLadderUp = false;
        LogicUnionMedal.LastLadderLevel = LogicUnionMedal.TopLadderLevel;
        bCanOpenBox = true;

        base.Release();
    }

    /// <summary>
    /// Releases each panel, removes its GameObject through the UI logic, then empties the list but
    /// keeps the instance.
    /// </summary>
    private void ReleaseMedalItem()
    {
        if (ltMedalItem != null)
        {
            for (int i = 0; i < ltMedalItem.Count; i ++)
            {
                ltMedalItem[i].Release();
                base.UiLogic.RemovePanel(ltMedalItem[i].gameObject);
            }
            ltMedalItem.Clear();
        }
    }

    private void ReleasePropertyItem()
    {
        if (ltPropertyItem != null)
        {
            for (int i = 0; i < ltPropertyItem.Count; i ++)
            {
                ltPropertyItem[i].Release();
                base.UiLogic.RemovePanel(ltPropertyItem[i].gameObject);
            }
            ltPropertyItem.Clear();
        }
    }

    private void ReleaseExtraPropertyItem()
    {
        if (ltExtraPropertyItem != null)
        {
            for (int i = 0; i < ltExtraPropertyItem.Count; i ++)
            {
                ltExtraPropertyItem[i].Release();
                base.UiLogic.RemovePanel(ltExtraPropertyItem[i].gameObject);
            }
            ltExtraPropertyItem.Clear();
        }
    }

    /// <summary>
    /// base.Init runs first so base.UiLogic is available for the cast.
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_iUiLogic = (UiUnionMedalMainLogic)base.UiLogic;

        // OnGetNewNotify is not subscribed here; OnClickChest attaches it when the chest tab
        // opens.
        LogicUnionMedal.OnChangeSucNotity += OnChangeSuc;

        LogicUnionMedal.OnRefreshUI += SetUI;

        LogicUnionMedal.OnSellSucNotity += OnSellSuc;

        m_iUiLogic.mPlayMoudle.RoleInfo.EventRefreshGsValue += OnRefreshGS;

        m_iUiLogic.mPlayMoudle.EventCoinNumChanged += OnRefreshCost;

        // Initial build. The same method is bound to OnRefreshUI, so module refreshes rebuild the
        // whole window.
        SetUI();
    }

#endregion

#region 通知事件

    /// <summary>
    /// Redraws the panel at _index from ltShowMedals[_index], and plays the put-on effect only for
    /// a positive new id. Red points are refreshed on all panels, and the attribute tab is rebuilt
    /// only while it is visible.
    /// </summary>
    private void OnChangeSuc(int _index, int _newid)
    {
        UiMedalItemPanel uipanel = ltMedalItem[_index];
        uipanel.SetUI(LogicUnionMedal.ltShowMedals[_index],
                      _index,
                      OnSelectMedalHole);
        if (_newid > 0)
        {
            uipanel.PlayPutOnEffect();
        }

        RefreshHoleRedPoint();

        if (mPropertyUI.mSelfObj.activeSelf)
        {
            SetPropertyUI();
        }
    }
	
	/// <summary>
	/// A sale only changes red points, so the layout is left as it is.
	/// </summary>
	private void OnSellSuc()
	{
		RefreshHoleRedPoint();
	}

    /// <summary>
    /// Both values are ignored; the label is reread from RoleInfo.
    /// </summary>
    private void OnRefreshGS(int _old, int _new)
    {
        SetGSValue();
    }
#endregion
    
#region SetUI
	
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
    /// Rebuilds both sides, then, if a rank-up is pending, waits 0.2 seconds and starts
    /// PlayRankLevelUp from LastLadderLevel. SetLeftUI only draws holes up to LastLadderLevel, so
    /// the chain supplies the rest.
    /// </summary>
    private void SetUI()
    {
        // A rank-up chain still running is stopped before the layout is rebuilt.
        TimeCallBack.StopAllSelf(gameObject);
        // The chest-name flash timer is keyed on mNameEffectUI and must be stopped along with the
        // others.
        TimeCallBack.StopAllSelf(mChestUI.mNameEffectUI);
        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; i ++)
            {
                if (marrRankEffect[i] != null)
                {
                    TimeCallBack.StopAllSelf(marrRankEffect[i].gameObject);
                }
            }
        }
        if (marrHook != null)
        {
            for (int i = 0; i < marrHook.Length; i ++)
            {
                TimeCallBack.StopAllSelf(marrHook[i]);
            }
        }
        // SetRightUI always ends on the chest tab, which also calls SetChestUI.
        SetLeftUI();
        SetRightUI();
        if (LogicUnionMedal.bNeedPlayLadderUp)
        {
            // Keyed on this GameObject, so a later SetUI or Release cancels the delayed start.
            TimeCallBack.BeginForNormalCallBack(gameObject, 0.2f,
                                        obj =>
                                        {
                                            PlayRankLevelUp(LogicUnionMedal.LastLadderLevel);
                                        });
        }
    }

    /// <summary>
    /// Tears down the medal panels, refreshes combat power, gives each effect panel the UI logic
    /// before any is activated, and draws ranks 0 up to LastLadderLevel without tweens. With
    /// LastLadderLevel 2 that loads holes 0 through 3 at once.
    /// </summary>
    private void SetLeftUI()
    {
        ReleaseMedalItem();

		SetGSValue();

        if (marrRankEffect != null)
        {
            for (int i = 0; i < marrRankEffect.Length; i ++)
            {
                if (marrRankEffect[i] != null)
                {
                    marrRankEffect[i].UiLogic = this.UiLogic;
                }
            }
        }

        if (marrEffectPanel != null)
        {
            for (int i = 0; i < marrEffectPanel.Length; i ++)
            {
                if (marrEffectPanel[i] != null)
                {
                    marrEffectPanel[i].UiLogic = this.UiLogic;
                }
            }
        }


        // Attaches the help-tip click on every rebuild.
        ToolsForUI.AddClickEvent(mTipObj,OnClickTip);

        SetShowMedalByRankLadder(0,
                                 LogicUnionMedal.LastLadderLevel, 
                                 false);

        // The mask is shown when the player has no union or LadderLevel is 0, and hidden
        // otherwise.
        if (!m_iUiLogic.mPlayMoudle.LogicUnion.InUnion() || LogicUnionMedal.LadderLevel == 0)
        {
            CommonDesigner.SetObjectVisable(mMarkObj, true);
        }
        else
        {
            CommonDesigner.SetObjectVisable(mMarkObj, false);
        }
    }

    /// <summary>
    /// Plays one rank step and recurses until TopLadderLevel is reached. It shows the level's
    /// effect, reveals that level's two holes with tweens after 0.8 seconds, flashes the chest name
    /// and then switches the chest labels to the next rank.
    /// </summary>
    private void PlayRankLevelUp(int RoleRankLevel)
    {
        UiEffectLoadPanel effectpanel = null;

        // The length check keeps a level beyond the effect array from indexing out of range.
        // Without an effect the chain still runs, keyed on this GameObject.
        if (marrRankEffect != null && marrRankEffect.Length > RoleRankLevel && 
            marrRankEffect[RoleRankLevel] != null)
        {
            effectpanel = marrRankEffect[RoleRankLevel];
            effectpanel.SetActive(true);
        }

        // After 0.8 seconds the rank effect is hidden and the holes of this level appear with
        // tweens; for example, level 1 reveals holes 2 and 3.
        TimeCallBack.BeginForNormalCallBack(effectpanel != null ? effectpanel.gameObject : gameObject, 0.8f,
                                            obj =>
                                            {
                                                if (effectpanel != null)
                                                {
                                                    effectpanel.SetActive(false);
                                                }

                                                int nextlevel = RoleRankLevel + 1;

                                                SetShowMedalByRankLadder(RoleRankLevel,
                                                                         nextlevel, 
                                                                         true);

                                                // The name flash starts 0.5 seconds after the reveal
                                                // and shows only while the chest tab is active.
                                                TimeCallBack.BeginForNormalCallBack(mChestUI.mNameEffectUI, 0.5f,
                                                                                    nextobj =>
                                                                                    {
                                                                                        TimeCallBack.StopAllSelf(mChestUI.mNameEffectUI);
                                                                                        if (mChestUI != null && mChestUI.mSelfObj.activeSelf && mChestUI.mNameEffectUI != null)
                                                                                        {
                                                                                            mChestUI.mNameEffectUI.SetActive(true);
                                                                                        }
                                                                                    });

                                                // Fires 1.0 second after the reveal, 1.8 seconds
                                                // after the call. It hides the name flash and shows
                                                // the chest that belongs to nextlevel in the current
                                                // season.
                                                TimeCallBack.BeginForNormalCallBack(effectpanel != null ? effectpanel.gameObject : this.gameObject, 1.0f,
                                                                    nextobj =>
                                                                    {
                                                                        if (mChestUI.mNameEffectUI != null)
                                                                        {
                                                                            mChestUI.mNameEffectUI.SetActive(false);
                                                                        }
                                                                        // Takes the first chest entry that matches both rank
                                                                        // and season; if none matches, the labels keep their
                                                                        // previous text.
                                                                        foreach (MedalChestData thedata in AData<MedalChestData>.Dict.Values)
                                                                        {
                                                                            if (thedata.nRank == nextlevel && thedata.nSeason == LogicUnionMedal.LadderSeason)
                                                                            {
                                                                                SetLabelText(mChestUI.mChestName, thedata.ChestName);

                                                                                SetLabelText(mChestUI.mDes, thedata.Chest_des);
                                                                                break;
                                                                            }
                                                                        }

                                                                        // With LastLadderLevel 1 and TopLadderLevel 3, the
                                                                        // chain plays level 1 and then level 2. After level
                                                                        // 2, nextlevel is 3, so it ends.
                                                                        if (nextlevel < LogicUnionMedal.TopLadderLevel)
                                                                        {
                                                                            PlayRankLevelUp(nextlevel);
                                                                        }
                                                                        else
                                                                        {
                                                                            // Ending stops the chain's timers and records the
                                                                            // top level as shown, so a later SetUI does not
                                                                            // restart it.
                                                                            TimeCallBack.StopAllSelf(effectpanel != null ? effectpanel.gameObject : gameObject);

                                                                            LogicUnionMedal.bNeedPlayLadderUp = false;
                                                                            LogicUnionMedal.LastLadderLevel = LogicUnionMedal.TopLadderLevel;
                                                                        }
                                                                    });
                                            });

    }

    /// <summary>
    /// Refreshes rank widgets from index startrank - 1 to the end of each array, then loads medal
    /// panels for holes startrank*2 up to endrank*2 - 1. The loops start one slot early so the
    /// previous rank is redrawn too; the i &gt;= 0 test skips slot -1 when startrank is 0.
    /// </summary>
    private void SetShowMedalByRankLadder(int startrank,
                                          int endrank,
                                          bool bPlayeTween)
    {
        int endindex = endrank - 1;

        if (marrRankIcon != null)
        {
            for (int i = startrank - 1; i < marrRankIcon.Length; i ++)
            {
                if (i >= 0)
                {
                    UITexture uitexture = marrRankIcon[i];
                    if (uitexture != null)
                    {
                        // With LadderLevel 2, icons 0 and 1 are hidden and icons 2 onward are
                        // shown.
                        ToolsForUI.FastSetActive(uitexture.gameObject, LogicUnionMedal.LadderLevel <= i);
                    }
                }
            }
        }

        if (marrRankName != null)
        {
            for (int i = startrank - 1; i < marrRankName.Length; i ++)
            {
                if (i >= 0)
                {
                    UILabel uilabel = marrRankName[i];
                    if (uilabel != null)
                    {
                        uilabel.color = LogicUnionMedal.LadderLevel <= i ? LableGrayColor : LableNormalColor;
                    }
                }
            }
        }

        if (marrEffectPanel != null)
        {
            for (int i = startrank - 1; i < marrEffectPanel.Length; i ++)
            {
                if (i >= 0)
                {
                    UiEffectLoadPanel uipanel = marrEffectPanel[i];
                    if (uipanel != null)
                    {
                        // Endrank 3 gives endindex 2. With LadderLevel 3, entries 0 and 1 are
                        // active and entry 2 is off, since 2 >= 3 fails.
                        uipanel.SetActive(endindex >= (i + 1) && LogicUnionMedal.LadderLevel > (i + 1));
                    }
                }
            }
        }

        #region medal item

        if (LogicUnionMedal.ltShowMedals != null )
        {
            // Two holes per rank: startrank 1 and endrank 3 cover holes 2 to 5.
            int start = startrank * 2;
            int end = endrank * 2;


            // The immediate path loads every hole in one pass and skips null and locked entries.
            // The tween path hands the range to PlayTweenShowMedal.
            if (!bPlayeTween)
            {
                for (int i = start; i < end; i ++)
                {
                    CMedalHoleInfo holdinfo = LogicUnionMedal.ltShowMedals[i];
                    if (holdinfo != null && holdinfo.mHoleState != EMedaHoleState.ELOCK)
                    {
                        // marrHook needs at least end entries, because the hook index equals the
                        // hole index.
                        Transform ts = marrHook[i];
                        UiMedalItemPanel uipanel = ToolsForUI.LoadPanel<UiMedalItemPanel>(UiLogic,"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/HuiZhangWindow_LeftTrans.prefab",ts);
                        if (uipanel != null)
                        {
                            uipanel.PlayTween(false);
                            uipanel.SetUI(holdinfo,
                                          i,
                                          OnSelectMedalHole);

                            if (ltMedalItem == null)
                            {
                                ltMedalItem = new List<UiMedalItemPanel>();
                            }
                            ltMedalItem.Add(uipanel);
                        }
                    }
                }
            }
            else
            {
                PlayTweenShowMedal(start,end);
            }
        }

        #endregion

    }

    /// <summary>
    /// Loads one hole every 0.1 seconds by recursing from inside each timer, keyed on that hole's
    /// hook. For the range 4 to 6, hole 4 loads at 0.1 seconds and hole 5 at 0.2 seconds, then the
    /// call returns once _start reaches 6.
    /// </summary>
    private void PlayTweenShowMedal(int _start, int _end)
    {
        if (_start >= _end)
        {
            return;
        }

        // The hook and hole info are captured before the delay, so the callback uses this index's
        // values.
        Transform ts = marrHook[_start];
        CMedalHoleInfo holeinfo = LogicUnionMedal.ltShowMedals[_start];

        TimeCallBack.BeginForNormalCallBack(ts, 0.1f,
                                            _obj =>
                                            {
                                                // Clears this hook's timer before loading the panel.
                                                TimeCallBack.StopAllSelf(ts);
                                                UiMedalItemPanel uipanel = ToolsForUI.LoadPanel<UiMedalItemPanel>(UiLogic,"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/HuiZhangWindow_LeftTrans.prefab",ts);
                                                if (uipanel != null)
                                                {
                                                    uipanel.SetUI(holeinfo, _start, OnSelectMedalHole);
                                                    uipanel.PlayTween(true);
                                                    if (ltMedalItem == null)
                                                    {
                                                        ltMedalItem = new List<UiMedalItemPanel>();
                                                    }
                                                    
                                                    ltMedalItem.Add(uipanel);
                                                }

                                                // The pre-increment passes the next index, and the
                                                // empty-range check at the top ends the recursion.
                                                PlayTweenShowMedal(++_start, _end);
                                            });
    }

    /// <summary>
    /// The hole index reported by the panel goes straight to the change window.
    /// </summary>
    private void OnSelectMedalHole(int _index)
    {
        m_iUiLogic.OpenChangeWindow(_index);
    }

    private void OnClickTip(GameObject go)
    {
        m_iUiLogic.OpenHelpTip();
    }

    /// <summary>
    /// Click handlers are attached on each rebuild. The chest toggle is then forced on and its
    /// handler called directly, so the chest tab is shown after every SetUI.
    /// </summary>
    private void SetRightUI()
    {
        if (mPropertyBtn != null)
        {
            ToolsForUI.AddClickEvent(mPropertyBtn.gameObject,
                                     OnClickProperty);
        }

        if (mMedalBoxBtn != null)
        {
            ToolsForUI.AddClickEvent(mMedalBoxBtn.gameObject,
                                     OnClickChest);

            mMedalBoxBtn.value = true;
            OnClickChest(mMedalBoxBtn.gameObject);
        }
    }

#region 右侧属性


    /// <summary>
    /// Switches to the attribute tab: sets both toggles, detaches chest results, hides the chest
    /// effects and swaps the visible roots before rebuilding the attribute rows.
    /// </summary>
    private void OnClickProperty(GameObject go)
    {
		mPropertyBtn.value = true;
		mMedalBoxBtn.value = false;

        // Chest results are not handled while this tab is shown, and the pending result timer
        // keyed on mChestUI is stopped.
        LogicUnionMedal.OnGetNewNotify -= OnGetNewMedals;

        TimeCallBack.StopAllSelf(mChestUI);

        if (mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.UiLogic = this.UiLogic;
            mChestUI.mEffectUI.SetActive(false);
        }

        if (mChestUI.mNameEffectUI != null)
        {
            mChestUI.mNameEffectUI.UiLogic = this.UiLogic;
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

        // A pending result may have been dropped above, so the flag is reset to let the chest be
        // opened again later.
        bCanOpenBox = true;

        SetPropertyUI();
    }

    /// <summary>
    /// Rebuilds both tables from scratch on each call, then repositions them and resets the scroll
    /// views.
    /// </summary>
    private void SetPropertyUI()
    {
        ReleasePropertyItem();
        ReleaseExtraPropertyItem();

        if (mPropertyUI != null)
        {
            // The no-entry tip is shown when dic_Property is null or empty.
            if (LogicUnionMedal.dic_Property != null && 
                LogicUnionMedal.dic_Property.Count > 0)
            {
                if (mPropertyUI.mNoTipObj != null)
                {
                    mPropertyUI.mNoTipObj.SetActive(false);
                }

                if (mPropertyUI.mUpTable)
                {
                    // One row per entry, with its key and value passed to SetData; dictionary
                    // order sets the row order.
                    foreach (KeyValuePair<int, int> thekv in LogicUnionMedal.dic_Property)
                    {
						UiMedalPropertyItemPanel uipanel = ToolsForUI.LoadPanel<UiMedalPropertyItemPanel>(UiLogic,"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab",mPropertyUI.mUpTable.transform);
                        if (uipanel != null)
                        {
                            uipanel.SetData(thekv.Key,
                                            thekv.Value);

                            if (ltPropertyItem == null)
                            {
                                ltPropertyItem = new List<UiMedalPropertyItemPanel>();
                            }

                            ltPropertyItem.Add(uipanel);
                        }
                    }

                    // Repositioning after all rows are added lays them out in one pass.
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

            // The current extra attribute row is passed true and the next one false; each row is
            // skipped when its data object is null.
            if (mPropertyUI.mDownTable != null)
            {
                if (LogicUnionMedal.ExtraProperty.oUnionExtraPropertyData != null)
                {
					UiMedalExtraPropertyItemPanel panel = ToolsForUI.LoadPanel<UiMedalExtraPropertyItemPanel>(UiLogic,"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab",mPropertyUI.mDownTable.transform);
                    if (panel != null)
                    {
                        if (ltExtraPropertyItem == null)
                        {
                            ltExtraPropertyItem = new List<UiMedalExtraPropertyItemPanel>();
                        }
                        ltExtraPropertyItem.Add(panel);
                        // The UI logic is assigned before SetData.
                        panel.UiLogic = this.UiLogic;
                        panel.SetData(LogicUnionMedal.ExtraProperty, true,MedalType.Medal);
                    }
                }

                if (LogicUnionMedal.NextExtraProperty.oUnionExtraPropertyData != null)
                {
					UiMedalExtraPropertyItemPanel panel = ToolsForUI.LoadPanel<UiMedalExtraPropertyItemPanel>(UiLogic,"Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_activeModel.prefab",mPropertyUI.mDownTable.transform);
                    if (panel != null)
                    {
                        if (ltExtraPropertyItem == null)
                        {
                            ltExtraPropertyItem = new List<UiMedalExtraPropertyItemPanel>();
                        }
                        ltExtraPropertyItem.Add(panel);
                        panel.UiLogic = this.UiLogic;
                        panel.SetData(LogicUnionMedal.NextExtraProperty, false,MedalType.Medal);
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

#region 右侧宝箱

    /// <summary>
    /// Removing before adding keeps exactly one subscription, since SetRightUI calls this handler
    /// on every SetUI.
    /// </summary>
    private void OnClickChest(GameObject go)
    {
        LogicUnionMedal.OnGetNewNotify -= OnGetNewMedals;
        LogicUnionMedal.OnGetNewNotify += OnGetNewMedals;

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
	/// Gives the UI logic to the effect panels, restores mHideWithEffect, and then fills the chest
	/// area or shows the cannot-open text.
	/// </summary>
	private void SetChestUI()
	{
		if (mChestUI.mEffectUI != null)
		{
			mChestUI.mEffectUI.UiLogic = this.UiLogic;
		}

		if (mChestUI.mNameEffectUI != null)
		{
			mChestUI.mNameEffectUI.UiLogic = this.UiLogic;
		}

		if (mChestUI.mHideWithEffect != null)
		{
			ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, true);
		}

		if (LogicUnionMedal != null)
		{
			if (LogicUnionMedal.oChestData != null)
			{
				ToolsForUI.FastSetActive(mChestUI.mChestShowRoot, true);
				ToolsForUI.FastSetActive(mChestUI.mCannotShow, false);

                // During a pending rank-up, the chest of LastLadderLevel for the current season is
                // shown instead of oChestData, so the name advances with each chain step.
                if (!LogicUnionMedal.bNeedPlayLadderUp)
                {
                    SetLabelText(mChestUI.mDes, LogicUnionMedal.oChestData.Chest_des);
				
                    SetLabelText(mChestUI.mChestName, LogicUnionMedal.oChestData.ChestName);
                }
                else
                {
                    foreach (MedalChestData thedata in AData<MedalChestData>.Dict.Values)
                    {
                        if (thedata.nRank == LogicUnionMedal.LastLadderLevel && thedata.nSeason == LogicUnionMedal.LadderSeason)
                        {
                            SetLabelText(mChestUI.mChestName, thedata.ChestName);

                            SetLabelText(mChestUI.mDes, thedata.Chest_des);
                            break;
                        }
                    }
                }
				
				// Passing 0 as the old value has no effect, because OnRefreshCost reads only the
				// type and the new amount.
				int money = m_iUiLogic.mPlayMoudle.RoleInfo.GetCurrencyNum(E_CoinType.Medal, true);
				OnRefreshCost(E_CoinType.Medal, 0,money);

				ToolsForUI.AddClickEvent(mChestUI.mBagBtn, OnClickOpenBag);
				ToolsForUI.AddClickEvent(mChestUI.mOpenBtn, OnClickOpenChest);
				ToolsForUI.AddClickEvent(mChestUI.mBoxClick, OnClickOpenChest);



			}
			else
			{
				ToolsForUI.FastSetActive(mChestUI.mChestShowRoot, false);
				ToolsForUI.FastSetActive(mChestUI.mCannotShow, true);
                SetLabelText(mChestUI.mCannotShowLabel, 90098891);
			}
		}
	}

    /// <summary>
    /// Runs on currency change events and from SetChestUI; other coin types and missing chest data
    /// are ignored.
    /// </summary>
    private void OnRefreshCost(E_CoinType _type, int _old, int _new)
    {
        if (_type == E_CoinType.Medal && LogicUnionMedal.oChestData != null)
        {
            // Only the first cost entry is used. This assumes opencost is non-empty.
            int cost = LogicUnionMedal.oChestData.opencost[0].nValue;
            string col = string.Empty;
            if (_new < cost)
            {
                // NGUI colour tags make the cost red when the balance is below it and white
                // otherwise. A cost of 50 with a balance of 30 gives [FF0000FF]50[-].
                col = "[FF0000FF]" + cost + "[-]";
            }
            else
            {
                col = "[FFFFFFFF]" + cost + "[-]";
            }
            SetLabelText(mChestUI.mCostNum, col);
			
			ItemBaseData itemdata;
			// The icon comes from the item table entry for the cost item; an unknown id leaves the
			// icon unchanged.
			if(AData<ItemBaseData>.Dict.TryGetValue(LogicUnionMedal.oChestData.opencost[0].nID, out itemdata))
			{
                SetIcon(mChestUI.mCostIcon, itemdata.icon);
			}
        }
    }

    private void OnClickOpenBag(GameObject go)
    {
        m_iUiLogic.OpenBagWindow();
    }

    /// <summary>
    /// Checks in order: the pending-request flag, the battle-server state, the balance against the
    /// cost, then the union reward check, and only then sends the open request.
    /// </summary>
    private void OnClickOpenChest(GameObject go)
    {
        if (bCanOpenBox)
        {
            // In a battle server a notice is shown and nothing is sent.
            if (m_iUiLogic.mPlayMoudle.bInBattleServer)
            {
                m_iUiLogic.mPlayMoudle.ShowNotice(90099269, 0);
				return;
            }

            // The balance is read fresh here rather than from the label, with the same true
            // argument that SetChestUI uses.
            int cost = LogicUnionMedal.oChestData.opencost[0].nValue;
            if (m_iUiLogic.mPlayMoudle.RoleInfo.GetCurrencyNum(E_CoinType.Medal,true) >= cost)
            {
                // A failed union reward check returns without a notice from this method and leaves
                // the flag unchanged.
                if (!m_iUiLogic.mPlayMoudle.LogicUnion.CheckUnionReward(CLogicUnion.ERewardLimitFunction.Medal))
                {
                    return;
                }

                COpenUnionMedalChestMsg1527 reqmsg = new COpenUnionMedalChestMsg1527();
                ATPackage.Instance.SendToServer(reqmsg,m_iUiLogic.mPlayMoudle.Master.NetGame);

                // The flag stays false until OnGetNewMedals, the attribute tab or Release resets
                // it.
                bCanOpenBox = false;
			}
            else
            {
                m_iUiLogic.mPlayMoudle.ShowNotice(90094245, 0);
            }
        }
    }

    /// <summary>
    /// Pairs panel i with ltShowMedals[i], so ltShowMedals must be at least as long as ltMedalItem.
    /// </summary>
    private void RefreshHoleRedPoint()
    {
        if (ltMedalItem != null)
        {
            for (int i = 0; i < ltMedalItem.Count; i ++)
            {
                UiMedalItemPanel panel = ltMedalItem[i];

                panel.RfreshRedPoint(LogicUnionMedal.ltShowMedals[i].bShowRedPoint);
            }
        }
    }



    /// <summary>
    /// Handles the chest result. An empty result re-enables opening at once; otherwise the opening
    /// effect plays and the result window follows after 1.5 seconds.
    /// </summary>
    private void OnGetNewMedals(List<int> _lt,List<int>_ltSold)
    {
        // A null or empty result resets the flag immediately, with no effect and no window.
        if (_lt == null || _ltSold == null)
        {
            bCanOpenBox = true;
            return;
        }

        if (_lt.Count == 0 && _ltSold.Count == 0)
        {
            bCanOpenBox = true;
            return;
        }

        // play effect
        if (mChestUI != null && mChestUI.mChestShowRoot.activeSelf && mChestUI.mEffectUI != null)
        {
            mChestUI.mEffectUI.SetActive(true);
        }
        // Hidden whether or not the effect shows, which needs an active chest root. After 1.5
        // seconds both are restored and the result window opens.
        ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, false);
        // open message box
        TimeCallBack.BeginForNormalCallBack(mChestUI, 1.5f,
                                            obj =>
                                            {
                                                TimeCallBack.StopAllSelf(mChestUI);
                                                ToolsForUI.FastSetActive(mChestUI.mHideWithEffect, true);
                                                if (mChestUI != null && mChestUI.mChestShowRoot.activeSelf && mChestUI.mEffectUI != null)
                                                {
                                                    mChestUI.mEffectUI.SetActive(false);
                                                }
                                                ShowGetMulitWindow(_lt,_ltSold);
                                            });
    }

    /// <summary>
    /// Refreshes red points and lists each new medal as one item. Each sold medal becomes one item
    /// whose conversion target is the silver currency id. The method then sets the button actions
    /// and opens the window.
    /// </summary>
    private void ShowGetMulitWindow(List<int>_lt,List<int> _ltSold)
    {
        RefreshHoleRedPoint();

        List<UiGetMulit_ItemLogic.TheItemInfo> ltItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();
        for (int i = 0; i < _lt.Count; i ++)
        {
            UiGetMulit_ItemLogic.TheItemInfo theitem = new UiGetMulit_ItemLogic.TheItemInfo();
            theitem.ItemID = _lt[i];
            theitem.isLock = false;
            theitem.num = 1;
            ltItem.Add(theitem);
        }

        for (int i = 0; i < _ltSold.Count; i ++)
        {
            UiGetMulit_ItemLogic.TheItemInfo theitem = new UiGetMulit_ItemLogic.TheItemInfo();
            theitem.ItemID = _ltSold[i];
            theitem.isLock = false;
            theitem.num = 1;
            theitem.ChangeToID = CTools.GetCurrencyId(E_CoinType.Silver);
            ltItem.Add(theitem);
        }

        // The right button calls OnClickOpenChest again; its go argument is not read, so null is
        // passed.
        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.btnRight = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098973),
                                                                                                   () =>
                                                                                                   {
                                                                                                       OnClickOpenChest(null);
                                                                                                   });

        // The left button has no action.
        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.btnLeft = new UiMessageBoxWithItemLogic.BtnDesc(CTools.GetTextByStrID(90098972), null);

        string tips = CTools.GetTextByStrID(90098980, LogicUnionMedal.oChestData.ChestName.Txt);

        m_iUiLogic.mPlayMoudle.GetMulit_ItemLogic.OpenWithMedalItems(91203465,
                                                                     ltItem, null,MedalType.Medal);

        // Reset after the window opens, so the right button's repeat open passes the flag check.
        bCanOpenBox = true;
    }

#endregion

#endregion

}

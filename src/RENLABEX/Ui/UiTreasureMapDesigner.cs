/*
 * Drives a treasure-map activity window: debris slots, map textures, a completion count, reward
 * previews, a clew counter and an end-time countdown. Init casts UiLogic to UiTreasureMapLogic and
 * subscribes to the activity's treasure-refresh event and the bag-update event. It then wires the
 * buttons and calls SetUpTime and RefreshUI; Release removes those subscriptions. RefreshUI reads
 * m_Logic.TreasureMapInfo, and when m_Logic.BRecoverRequest is set it delays the debris redraw
 * behind the recover-effect coroutine. Button handlers forward to m_Logic, and Update advances the
 * countdown about once a second while bstarttick is true.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using LitJson;
using UnityEngine;

namespace RENLABEX.Ui
{
    #region UiTreasureMap

    public class UiTreasureMapDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// One serialized debris slot. bActive holds the value RefreshDebris computes: true while
        /// the slot's item is absent from the map's current debris list. It drives the visibility
        /// of the mask and labels, and the reward button checks it.
        /// </summary>
        [Serializable]
        public class TreasureMapDebris
        {
            [HideInInspector]
            public bool bActive;

            [SerializeField]
            [Header("碎片名称")]
            UILabel m_uiDebrisName;

            [SerializeField]
            [Header("拥有碎片数量")]
            UILabel m_uiDebrisNum;

            [SerializeField]
            [Header("半透蒙版")]
            GameObject m_uiMask;

            [SerializeField]
            [Header("点击复原按钮")]
            GameObject m_uiBtnRecover;

            [SerializeField]
            [Header("复原单个特效")]
            UiEffectLoadPanel m_recoverDebrisEffect;

            /// <summary>
            /// Set by SetUp; it receives the item id and bActive when this slot's recover button is
            /// clicked.
            /// </summary>
            public Action<int, bool> EventOnClick;

            int itemId;

            /// <summary>
            /// Fills the slot from item data and plays the single-piece recover effect when itemId
            /// equals recoverId. Labels, mask, bActive and the callback change only if the id is
            /// found in AData&lt;ItemBaseData&gt;.Dict. An unknown id leaves all of them as they
            /// were.
            /// </summary>
            public void SetUp(int itemId, int count, bool bActive, Action<int, bool> EventOnClick,int recoverId)
            {
                this.itemId = itemId;
                // The recover-effect check runs before the item lookup, so it fires even for an id
                // missing from the item table.
                if (itemId == recoverId)
                {
                    if (m_recoverDebrisEffect != null)
                    {
                        m_recoverDebrisEffect.SetActive(true);
                        CGameMaster.Instance.AudioPlay.Play(91901632, CLogicAudioPlay.AudioType.Effect);
                    }
                }
                ItemBaseData itemBaseData;
                if (AData<ItemBaseData>.Dict.TryGetValue(itemId, out itemBaseData))
                {
                    if (m_uiDebrisName != null)
                    {
                        m_uiDebrisName.text = itemBaseData.name;
                    }
                    if (m_uiDebrisNum != null)
                    {
                        m_uiDebrisNum.text = CTools.GetTextByStrID(90174758 ,count);
                    }

                    // The mask and both labels share one visibility flag: with bActive true, all
                    // three are shown.
                    this.bActive = bActive;
                    CTools.SetActive(m_uiMask, bActive);
                    CTools.SetActive(m_uiDebrisName.gameObject, bActive);
                    CTools.SetActive(m_uiDebrisNum.gameObject, bActive);
                    this.EventOnClick = EventOnClick;
                    ToolsForUI.AddClickEvent(m_uiBtnRecover, OnRecoverBtnClick);
                }
            }

            /// <summary>
            /// Forwards the itemId and bActive stored by the latest successful SetUp.
            /// </summary>
            void OnRecoverBtnClick(GameObject go)
            {
                if (EventOnClick != null)
                {
                    EventOnClick(itemId, bActive);
                }
            }

            public void Release()
            {
                if (m_recoverDebrisEffect != null)
                {
                    m_recoverDebrisEffect.Release();
                }
            }
        }

        [SerializeField]
        [Header("活动标题图片")]
        UITexture m_uiTexTitle;

        [SerializeField]
        [Header("活动底板图片")]
        UITexture m_uiTexBg;

        [SerializeField]
        [Header("藏宝图图片")]
        UITexture m_uiTexTreasureMap;

        [SerializeField]
        [Header("活动时间倒计时")]
        UILabel m_uiTimeL;

        [SerializeField]
        [Header("藏宝图完成次数")]
        UILabel m_uiFinishCount;

        [SerializeField]
        [Header("藏宝图碎片数组")]
        TreasureMapDebris[] m_arrDebris;

        [SerializeField]
        [Header("藏宝图拼图网格")]
        GameObject m_uiTreasureMapMesh;

        [SerializeField]
        [Header("藏宝图复原特效")]
        UiEffectLoadPanel m_uiEffectRecover;

        [SerializeField]
        [Header("藏宝图复原后奖励物品")]
        UiCommonSmallItemPanel[] m_allTheRewardInfo;

        [SerializeField]
        [Header("复原奖励领取按钮")]
        GameObject m_uiBtnGetBtn;

        [SerializeField]
        [Header("兑换按钮")]
        GameObject m_uiBtnConversion;
        
        [SerializeField]
        [Header("使用线索按钮")]
        GameObject m_uiBtnUseClew;

        [SerializeField]
        [Header("当前拥有线索数量")]
        UILabel m_uiClewCountL;

        [SerializeField]
        [Header("查看排行榜按钮")]
        GameObject m_uiBtnOpenRank;

        [SerializeField]
        [Header("关闭按钮")]
        GameObject m_uiBtnClose;

        [SerializeField]
        [Header("排行榜面板")]
        UiTreasureMapRankPanel m_uiTreasureMapRankPanel;

        /// <summary>
        /// Set in Init from UiLogic. If the cast yields null, Init returns early and Release skips
        /// its cleanup.
        /// </summary>
        UiTreasureMapLogic m_Logic;

        /// <summary>
        /// aEnd holds the activity end time from SetUpTime, and aNow is refreshed on each tick.
        /// isFinish is written through ref by GetTheTimeLeftBetweenTwoPoint.
        /// </summary>
        DateTime aNow;
        DateTime aEnd;
        bool isFinish;

        /// <summary>
        /// Seconds the whole-map recover effect plays before RefreshDebris redraws the slots.
        /// </summary>
        public float recoverEffectTime = 1.5f;

        /// <summary>
        /// bstarttick enables the countdown in Update. timeSpace counts seconds down to the next
        /// countdown refresh and starts at 1.
        /// </summary>
        bool bstarttick;
        Coroutine EffectCoroutine;
        float timeSpace = 1f;

        public override void Init()
        {
            m_Logic = (UiTreasureMapLogic)UiLogic;
            if (m_Logic == null)
                return;
            // Removing each handler before adding it keeps a single subscription if Init runs
            // again on this panel.
            m_Logic.MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh -= RefreshUI;
            m_Logic.MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh += RefreshUI;
            m_Logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
            m_Logic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagUpdate;


            ToolsForUI.AddClickEvent(m_uiBtnGetBtn, OnGetRewardBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnConversion, OnConversionBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnUseClew, OnUseClewBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnOpenRank, OnOpenRankBtnClick);
            ToolsForUI.AddClickEvent(m_uiBtnClose, OnCloseBtnClick);

            if (m_uiEffectRecover != null)
                m_uiEffectRecover.SetActive(false);
            // The rank panel stays hidden until the rank button opens it.
            CTools.SetActive(m_uiTreasureMapRankPanel.gameObject, false);

            // Shows the bag count of ClewItemId; OnBagUpdate keeps it current afterwards.
            if (m_uiClewCountL != null)
            {
                m_uiClewCountL.text = CTools.GetTextByStrID(90174758,
                                    m_Logic.MoudlePlay.ItemLogic.GetItemCount(m_Logic.TreasureMapInfo.ClewItemId));
            }
                
            SetUpTime();
            RefreshUI();

            // base.Init runs last, after the events, buttons and displays are set.
            base.Init();
        }

        public override void Release()
        {
            // Cleanup runs only when Init obtained a logic: it unsubscribes, stops any pending
            // recover coroutine and releases child effects.
            if (m_Logic != null)
            {
                m_Logic.MoudlePlay.LogicOperateActivity.EventTreasureInfoRefresh -= RefreshUI;
                m_Logic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagUpdate;
                
                if (m_uiTreasureMapRankPanel != null)
                {
                    m_uiTreasureMapRankPanel.Release();
                }
                if (EffectCoroutine != null)
                {
                    StopCoroutine(EffectCoroutine);
                }
                if (m_uiEffectRecover != null)
                {
                    m_uiEffectRecover.Release();
                }
                for (int i = 0; i < m_arrDebris.Length; i++)
                {
                    m_arrDebris[i].Release();
                }
            }
            base.Release();
        }
        
        /// <summary>
        /// 刷新显示
        /// </summary>
        private void RefreshUI()
        {
            // A pending recover request restarts the effect coroutine, stopping any earlier one so
            // that only one delayed redraw is queued. Without a request, the slots are redrawn at
            // once. The textures and counts below update immediately in both cases.
            if (m_Logic.BRecoverRequest)
            {
                if (EffectCoroutine != null)
                {
                    StopCoroutine(EffectCoroutine);
                }
                EffectCoroutine = StartCoroutine(RecoverTreasureMap());
            }
            else
            {
                RefreshDebris();
            }

            SetTextureByUrl(m_uiTexTitle, m_Logic.TreasureMapInfo.titlePicId);
            SetTextureByUrl(m_uiTexBg, m_Logic.TreasureMapInfo.bgPicId);
            SetTextureByUrl(m_uiTexTreasureMap, m_Logic.TreasureMapInfo.mapPicId);
            if (m_uiFinishCount != null)
            {
                m_uiFinishCount.text = CTools.GetTextByStrID(90174757,
                                    m_Logic.TreasureMapInfo.CurAchieveCount);
            }
            // Every reward panel is hidden first, so panels past the current LtItemNeeds count
            // stay hidden. Entry i then fills panel i, so LtItemNeeds must not be longer than
            // m_allTheRewardInfo. Example: 3 needs and 5 panels leave panels 3 and 4 hidden.
            for (int i = 0; i < m_allTheRewardInfo.Length; i++)
            {
                if (m_allTheRewardInfo[i] != null)
                    m_allTheRewardInfo[i].gameObject.SetActive(false);
            }

            if (m_Logic.TreasureMapInfo.LtItemNeeds != null)
            {
                for (int i = 0; i < m_Logic.TreasureMapInfo.LtItemNeeds.Count; i++)
                {
                    if (m_allTheRewardInfo[i] == null)
                        continue;
                    m_allTheRewardInfo[i].SetActive(true);
                    m_allTheRewardInfo[i].UiLogic = UiLogic;
                    m_allTheRewardInfo[i].Init();
                    int itemIndex = m_Logic.TreasureMapInfo.LtItemNeeds[i].nItemDataID;
                    int itemNum = m_Logic.TreasureMapInfo.LtItemNeeds[i].nNumber;
                    ItemBaseData aItemData = AData<ItemBaseData>.Dict[itemIndex];

                    m_allTheRewardInfo[i].SetNomalItemNums(E_WeightOrLevel.Weight,
                        CGameMaster.Instance.MoudlePlay.RoleInfo.nWeight, aItemData, itemNum);
                    m_allTheRewardInfo[i].AddClickEvent(CGameMaster.Instance.MoudlePlay, UiLogic);
                }
            }
            // The recover flags are cleared at the end of every refresh, whether or not a recovery
            // was handled.
            m_Logic.RecoverDebrisId = -1;
            m_Logic.BRecoverRequest = false;
        }

        /// <summary>
        /// Plays the whole-map recover sound and effect, waits recoverEffectTime seconds (1.5 by
        /// default), then redraws the slots. The wait also happens when m_uiEffectRecover is null.
        /// </summary>
        System.Collections.IEnumerator RecoverTreasureMap()
        {
            if (m_uiEffectRecover != null)
            {
                CGameMaster.Instance.AudioPlay.Play(91901633, CLogicAudioPlay.AudioType.Effect);
                m_uiEffectRecover.SetActive(true);
            }

            yield return new UnityEngine.WaitForSeconds(recoverEffectTime);

            RefreshDebris();
        }

        /// <summary>
        /// Slot i shows LtAllDebrisList[i], and slots past that list's count keep their previous
        /// state. A slot is active when its item is not in LtCurDebrisList. The puzzle mesh hides
        /// once both lists have equal counts: with 9 pieces in all and 9 current it hides, and with
        /// 5 current it stays visible.
        /// </summary>
        void RefreshDebris()
        {
            for (int i = 0; i < m_arrDebris.Length; i++)
            {
                if (i < m_Logic.TreasureMapInfo.LtAllDebrisList.Count)
                {
                    int itemId = m_Logic.TreasureMapInfo.LtAllDebrisList[i];
                    bool bActive = !m_Logic.TreasureMapInfo.LtCurDebrisList.Contains(itemId);
                    int count = m_Logic.MoudlePlay.ItemLogic.GetItemCount(itemId);

                    m_arrDebris[i].SetUp(itemId, count, bActive, OnDebrisClick, m_Logic.RecoverDebrisId);
                }
            }
            if (m_Logic.TreasureMapInfo.LtAllDebrisList.Count == m_Logic.TreasureMapInfo.LtCurDebrisList.Count)
            {
                CTools.SetActive(m_uiTreasureMapMesh, false);
            }
            else
            {
                CTools.SetActive(m_uiTreasureMapMesh, true);
            }
        }

        /// <summary>
        /// Converts the server time and the activity end time from milliseconds. When more than 365
        /// whole days remain, the label is hidden and ticking never starts. Otherwise the label
        /// shows the remaining time, or the finished text when isFinish comes back true. Only the
        /// unfinished case sets bstarttick. Example: 400 days left hides the label, while 2 days
        /// left shows it and starts ticking.
        /// </summary>
        private void SetUpTime()
        {
            aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
            aEnd = CTools.ConvertIntMsDateTime(m_Logic.TreasureMapInfo.EndTime);
            if (m_uiTimeL != null)
            {
                if ((aEnd - aNow).Days > 365)
                {
                    m_uiTimeL.FastSetActive(false);
                }
                else
                {
                    m_uiTimeL.FastSetActive(true);
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136
                        , CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                    if (isFinish)
                    {
                        m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    }
                    else
                    {
                        bstarttick = true;
                    }
                }
            }

        }

        /// <summary>
        /// A value that parses as an integer is used as a texture id; any other string is
        /// downloaded. Example: "42" calls SetTexture with id 42. A null tex does nothing.
        /// </summary>
        private void SetTextureByUrl(UITexture tex, string url)
        {
            if (tex != null)
            {
                int id = 0;
                if (int.TryParse(url, out id))
                {
                    SetTexture(tex, id, false);
                }
                else
                {
                    DownLoadTheTexture(tex, url);
                }
            }
        }

        /// <summary>
        /// Ignores which bag or update type changed and simply recounts ClewItemId.
        /// </summary>
        private void OnBagUpdate(CBagInfo bagInfo, E_BagUpdateType eType)
        {
            if (m_uiClewCountL != null)
            {
                m_uiClewCountL.text = CTools.GetTextByStrID(90174758,
                               m_Logic.MoudlePlay.ItemLogic.GetItemCount(m_Logic.TreasureMapInfo.ClewItemId));
            }
        }

        /// <summary>
        /// Only active slots open the recover prompt; clicks on inactive slots do nothing.
        /// </summary>
        private void OnDebrisClick(int itemId, bool bActive)
        {
            if (bActive)
            {
                m_Logic.OpenRecoverMessageBox(itemId);
            }

        }

        /// <summary>
        /// Sends the reward request to m_Logic only when no slot is active, meaning every listed
        /// piece is in the current list. Otherwise it shows a notice text.
        /// </summary>
        private void OnGetRewardBtnClick(GameObject go)
        {
            bool bDebrisLack = true;
            for (int i = 0; i < m_arrDebris.Length; ++i)
            {
                if (m_arrDebris[i].bActive)
                {
                    bDebrisLack = false;
                    break;
                }
            }
            if (bDebrisLack)
            {
                m_Logic.GetRecoverReward();
            }
            else
            {
                m_Logic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90174763), 0);
            }
        }

        private void OnConversionBtnClick(GameObject go)
        {
            m_Logic.ConversionDebris();
        }

        private void OnUseClewBtnClick(GameObject go)
        {
            m_Logic.UseClew();
        }

        /// <summary>
        /// The rank panel is shown before it receives the logic and runs Init, so it is set up
        /// again on every opening.
        /// </summary>
        private void OnOpenRankBtnClick(GameObject go)
        {
            CTools.SetActive(m_uiTreasureMapRankPanel.gameObject, true);
            m_uiTreasureMapRankPanel.UiLogic = m_Logic;
            m_uiTreasureMapRankPanel.Init();
        }

        private void OnCloseBtnClick(GameObject go)
        {
            if (m_Logic != null)
            {
               m_Logic.Close();
            }
        }

        /// <summary>
        /// Each frame subtracts Time.deltaTime from timeSpace; once it reaches zero or below, it
        /// resets to 1 and recomputes the remaining time, so the label refreshes about once a
        /// second. When isFinish comes back true, the label switches to the finished text and
        /// ticking stops.
        /// </summary>
        private void Update()
        {
            if (!bstarttick)
                return;
            if (timeSpace <= 0)
            {
                timeSpace = 1;

                aNow = CTools.ConvertIntMsDateTime(CGameMaster.Instance.CurServerTimeMS);
                if (m_uiTimeL != null)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90190136
                        , CTools.GetTheTimeLeftBetweenTwoPoint(aNow, aEnd, ref isFinish));
                }
                if (isFinish)
                {
                    m_uiTimeL.text = CTools.GetTextByStrID(90161349);
                    bstarttick = false;
                }
            }
            else
            {
                timeSpace -= Time.deltaTime;
            }
        }
    }

    #endregion
}

/*
 * Defines the content panels of the reward window and the row panel that draws each reward entry.
 * UiUnionWarSeasonAwardParPanel is the base: it stores the logic and shows or hides its game
 * object. The season part panel lists Zone rewards and shows a 3D model picked from the season
 * config. The week part panel lists Season rewards with a claim callback and redraws its rows when
 * the logic reports a changed reward state. Both build one UiUnionWarSeasonRewardItemPanel per
 * reward model, and each row fills a table with small item icons and shows one of three
 * claim-state objects.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class UiUnionWarSeasonAwardParPanel : NGUIPanelBase
    {
        /// <summary>
        /// Kept alongside base.UiLogic so subclasses get the logic as its concrete type; only SetUp
        /// assigns it.
        /// </summary>
        public UiUnionWarSeasonRewardLogic m_aUiLogic;

        public UiUnionWarSeasonAwardParPanel()
        {
        }

        public virtual void SetUp(UiUnionWarSeasonRewardLogic aUiLogic)
        {
            base.UiLogic = aUiLogic;
            this.m_aUiLogic = aUiLogic;
        }

        /// <summary>
        /// Only activates the game object; subclasses add table layout and model loading on top.
        /// </summary>
        public virtual void UpdateShow()
        {
            CTools.SetActive(base.gameObject, true);
        }

        /// <summary>
        /// Does nothing in this base; the week part panel overrides it, while the season part panel
        /// keeps this empty version.
        /// </summary>
        public virtual void RefreshAwardState(CUnionWarRewardInfo info)
        {
        }

        public virtual void Hide()
        {
            CTools.SetActive(base.gameObject, false);
        }
    }

    public class UiUnionWarSeasonRewardItemPanel : NGUIPanelBase
    {
        private UiUnionWarSeasonRewardLogic m_Logic;
        [SerializeField][Tooltip("段位标题")]
        public UILabel m_uilevelname;
        [SerializeField][Tooltip("Table挂点")]
        public UITable m_uiAward;
        [SerializeField][Tooltip("领取")]
        private GameObject m_uiBtnGet;
        [SerializeField][Tooltip("已经领取")]
        private GameObject m_uiAlreadyGet;
        [SerializeField][Tooltip("不能领取")]
        private GameObject m_uiUnGet;
        /// <summary>
        /// Icon panels for the current model's items, rebuilt on each SetData.
        /// </summary>
        private List<UiCommonSmallItemPanel> m_SmallItemPanel;
        private UnionWardSeasonRewardModle m_SeasonRewardModle;
        /// <summary>
        /// Called with the reward type as an int and this row's index when the claim button is
        /// clicked; it may be null, in which case clicks do nothing.
        /// </summary>
        private Action<int, int> EventOnClick;
        private E_UnionWarRewardState m_eRewardState;
        private E_UnionWarRewardType m_eRewardType;
        /// <summary>
        /// Position of this row in its parent's reward list, passed back through EventOnClick.
        /// </summary>
        private int m_nIndex = -1;

        public UiUnionWarSeasonRewardItemPanel()
        {
        }

        /// <summary>
        /// Per-icon callback for AddPanelList: nIndex picks the entry of ltItem this icon shows, so
        /// m_SeasonRewardModle must already be set, as SetData does. Click handling is only hooked
        /// up when m_Logic exists.
        /// </summary>
        private void AddSmallNeedItem(UiCommonSmallItemPanel aPanel, int nIndex)
        {
            if (this.m_Logic != null)
            {
                aPanel.UiLogic = this.m_Logic;
                aPanel.AddClickEvent(this.m_Logic.m_iMoudlePlay, this.m_Logic, null, false, BomberUiLogicBase.E_UIWindow_Level.Windows_Layer_HighLevel);
            }
            aPanel.transform.localPosition = Vector3.zero;
            aPanel.Init();
            ItemNeed need = this.m_SeasonRewardModle.ltItem[nIndex];
            // The icon's value comes from the play module's standard value for this item id and
            // number.
            aPanel.SetData(need.aItemData, CGameMaster.Instance.MoudlePlay.GetItemStandardValue(E_WeightOrLevel.Item, need.nItemDataID, need.nNumber), false, false);
        }

        private void OnClickGetAward(GameObject go)
        {
            if (this.EventOnClick != null)
            {
                this.EventOnClick(((int) this.m_eRewardType), this.m_nIndex);
            }
        }

        public override void Release()
        {
            this.m_nIndex = -1;
            this.m_eRewardType = E_UnionWarRewardType.None;
            this.m_eRewardState = E_UnionWarRewardState.UnGet;
            // Icon panels are only cleared when a logic is attached, since ClearPanelList is
            // handed base.UiLogic.
            if (base.UiLogic != null)
            {
                ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref this.m_SmallItemPanel, base.UiLogic);
            }
            base.Release();
        }

        public override void Init()
        {
            // Must run before SetData: SetData passes m_Logic to the icon panel helpers, and
            // UpdateAwardState does nothing while it is null.
            this.m_Logic = (UiUnionWarSeasonRewardLogic) base.UiLogic;
            base.Init();
        }

        public void SetData(UnionWardSeasonRewardModle aModel, Action<int, int> _callBack, E_UnionWarRewardType eRewardType, int nIndex, E_UnionWarRewardState eRewardState)
        {
            // A null model or item list makes the whole call a no-op, leaving the previous type,
            // state, callback and icons in place.
            if ((aModel != null) && (aModel.ltItem != null))
            {
                this.m_eRewardType = eRewardType;
                this.m_eRewardState = eRewardState;
                this.m_nIndex = nIndex;
                this.EventOnClick = _callBack;
                this.m_SeasonRewardModle = aModel;
                if (this.m_uilevelname != null)
                {
                    string text = string.Empty;
                    // A title is shown only for a single-rank entry, and ranges get an empty
                    // title. The rank is offset into the rank table's keys, e.g. rank 3 looks up
                    // key 75000503, and a missing key also leaves the title empty.
                    if (aModel.nStartRank == aModel.nEndRank)
                    {
                        int key = aModel.nStartRank + 75000500;
                        UnionWarRankData data = null;
                        if (LiteExtra.AData<UnionWarRankData>.Dict.TryGetValue(key, out data))
                        {
                            text = CTools.GetTextByStrID(data.nName);
                        }
                    }
                    this.m_uilevelname.text = text;
                }
                if (this.m_uiAward != null)
                {
                    // Old icons are cleared first. Then one icon per entry of ltItem is created
                    // under the table and filled by AddSmallNeedItem, and the table is
                    // repositioned to lay them out.
                    ToolsForUI.ClearPanelList<UiCommonSmallItemPanel>(ref this.m_SmallItemPanel, this.m_Logic);
                    ToolsForUI.AddPanelList<UiCommonSmallItemPanel>(ref this.m_SmallItemPanel, this.m_Logic, aModel.ltItem.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallIcon.prefab", this.m_uiAward.transform, new NGUIDesignerBase.DelegateNGUIDesignerUpdatePanel<UiCommonSmallItemPanel>(this.AddSmallNeedItem));
                    this.m_uiAward.Reposition();
                }
                this.UpdateAwardState();
                ToolsForUI.AddClickEvent(this.m_uiBtnGet, new UIEventListener.VoidDelegate(this.OnClickGetAward));
            }
        }

        public void UpdateAwardState()
        {
            // For IsCanGet, IsGet or UnGet only the matching object is shown and the other two are
            // hidden; nothing changes while Init has not set m_Logic.
            if (this.m_Logic != null)
            {
                CommonDesigner.SetObjectVisable(this.m_uiBtnGet, this.m_eRewardState == E_UnionWarRewardState.IsCanGet);
                CommonDesigner.SetObjectVisable(this.m_uiAlreadyGet, this.m_eRewardState == E_UnionWarRewardState.IsGet);
                CommonDesigner.SetObjectVisable(this.m_uiUnGet, this.m_eRewardState == E_UnionWarRewardState.UnGet);
            }
        }
    }

    public class UiUnionWarSeasonRewardSeasonPartPanel : UiUnionWarSeasonAwardParPanel
    {
        /// <summary>
        /// One of several model hooks that InitModelHook keys by ModelHookType; LoadModel leaves
        /// only the chosen one active.
        /// </summary>
        [SerializeField][Tooltip("坐骑模型挂点")]
        private Transform m_aModle;
        [SerializeField][Header("时装模型挂点")]
        private Transform RoleModelHookTs;
        [SerializeField][Header("武器模型挂点")]
        private Transform WeaponModelHookTs;
        [SerializeField][Header("鬼宠模型挂点")]
        private Transform PetModelHookTs;
        [SerializeField][Header("背饰模型挂点")]
        private Transform BackAccModelHookTs;
        [SerializeField][Tooltip("当前赛季")]
        private UILabel m_uiSeason;
        [SerializeField][Tooltip("详细描述")]
        private UILabel m_uiAwardDescribe;
        [SerializeField][Tooltip("段位奖励table挂点")]
        private UITable m_uiTable;
        [SerializeField][Tooltip("滑动条")]
        private UIScrollView m_uiScrollView;
        /// <summary>
        /// Rows built by SetData from the Zone reward list.
        /// </summary>
        private List<UiUnionWarSeasonRewardItemPanel> m_ltRewardList;
        /// <summary>
        /// Rebuilt by each SetUp and set to null by Release; LoadModel reads it, so it must only
        /// run between the two.
        /// </summary>
        private Dictionary<ModelHookType, Transform> dic_modelhook;
        /// <summary>
        /// The single loaded model; LoadModel, Hide and Release destroy it before anything new is
        /// loaded.
        /// </summary>
        private CSpriteModel m_aSpriteModel;

        /// <summary>
        /// The season name and description come from the logic's season config. The Zone rewards
        /// are then turned into rows, and the table and scroll view are reset to their start.
        /// </summary>
        public override void SetUp(UiUnionWarSeasonRewardLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            this.InitModelHook();
            if (this.m_uiSeason != null)
            {
                this.m_uiSeason.text = CTools.GetTextByStrID(base.m_aUiLogic.UnionWarSeasonRewardInfo.SeasonConfigData.txt_name);
            }
            if (this.m_uiAwardDescribe != null)
            {
                this.m_uiAwardDescribe.text = CTools.GetTextByStrID(base.m_aUiLogic.UnionWarSeasonRewardInfo.SeasonConfigData.txt_des);
            }
            this.SetData(base.m_aUiLogic.GetRewardListByType(E_UnionWarRewardType.Zone));
            if (this.m_uiTable != null)
            {
                this.m_uiTable.Reposition();
            }
            if (this.m_uiScrollView != null)
            {
                this.m_uiScrollView.ResetPosition();
            }
        }

        private void InitModelHook()
        {
            // Clearing before Add keeps repeated SetUp calls from throwing on duplicate keys; null
            // hooks are stored too, and SetHookVisible skips them.
            if (this.dic_modelhook == null)
            {
                this.dic_modelhook = new Dictionary<ModelHookType, Transform>();
            }
            else
            {
                this.dic_modelhook.Clear();
            }
            this.dic_modelhook.Add(ModelHookType.Horse, this.m_aModle);
            this.dic_modelhook.Add(ModelHookType.Fashion, this.RoleModelHookTs);
            this.dic_modelhook.Add(ModelHookType.Weapon, this.WeaponModelHookTs);
            this.dic_modelhook.Add(ModelHookType.Pet, this.PetModelHookTs);
            this.dic_modelhook.Add(ModelHookType.Backacc, this.BackAccModelHookTs);
        }

        private void SetData(List<UnionWardSeasonRewardModle> ltRewardAward)
        {
            if ((this.m_uiTable != null) && (ltRewardAward != null))
            {
                // Old rows are cleared before a new list is made, so calling SetData again
                // replaces the rows rather than appending to them.
                ToolsForUI.ClearPanelList<UiUnionWarSeasonRewardItemPanel>(ref this.m_ltRewardList, base.m_aUiLogic);
                this.m_ltRewardList = new List<UiUnionWarSeasonRewardItemPanel>();
                UiUnionWarSeasonRewardItemPanel item = null;
                int count = ltRewardAward.Count;
                for (int i = 0; i < count; i++)
                {
                    item = base.m_aUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CampArenaAwardWindow_SeasonModel.prefab", this.m_uiTable.transform).GetComponent<UiUnionWarSeasonRewardItemPanel>();
                    if (item != null)
                    {
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        // UiLogic must be assigned before Init, which copies it into the row's own
                        // logic field that SetData then relies on.
                        item.UiLogic = base.m_aUiLogic;
                        item.Init();
                        // Rows here get no callback and always start as UnGet, so their claim
                        // button is hidden and clicks go nowhere.
                        item.SetData(ltRewardAward[i], null, E_UnionWarRewardType.Zone, i, E_UnionWarRewardState.UnGet);
                        this.m_ltRewardList.Add(item);
                    }
                }
            }
        }

        public override void Release()
        {
            if (this.dic_modelhook != null)
            {
                this.dic_modelhook.Clear();
                this.dic_modelhook = null;
            }
            this.ReleaseModel();
            if (this.m_ltRewardList != null)
            {
                // Each row is released before the list is cleared so that its icon panels are
                // freed too.
                for (int i = 0; i < this.m_ltRewardList.Count; i++)
                {
                    if (this.m_ltRewardList[i] != null)
                    {
                        this.m_ltRewardList[i].Release();
                    }
                }
                ToolsForUI.ClearPanelList<UiUnionWarSeasonRewardItemPanel>(ref this.m_ltRewardList, base.m_aUiLogic);
            }
            base.Release();
        }

        public override void UpdateShow()
        {
            base.UpdateShow();
            if (this.m_uiTable != null)
            {
                this.m_uiTable.Reposition();
            }
            if (this.m_uiScrollView != null)
            {
                this.m_uiScrollView.ResetPosition();
            }
            // Model loading is skipped when season_show is null; LoadModel also handles an empty
            // string.
            if (base.m_aUiLogic.UnionWarSeasonRewardInfo.SeasonConfigData.season_show != null)
            {
                this.LoadModel(base.m_aUiLogic.UnionWarSeasonRewardInfo.SeasonConfigData.season_show);
            }
        }

        /// <summary>
        /// Reads season_show as comma-separated type:id pairs and uses only the first pair. For
        /// "2:1001,4:7", type 2 selects the Fashion hook, which alone is made visible, and 1001 is
        /// looked up in the source table for the model path. A type of 0, an unparsable type or a
        /// pair without an id loads nothing. An unknown type gives a null hook, so every hook is
        /// hidden. If the id is not found, the hook stays shown with no model.
        /// </summary>
        private void LoadModel(string _show)
        {
            // Any previous model is destroyed first, even when the new string yields nothing to
            // load.
            this.ReleaseModel();
            if (!string.IsNullOrEmpty(_show))
            {
                string[] separator = _show.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (separator.Length > 0)
                {
                    string[] strArray2 = separator[0].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (strArray2.Length > 0)
                    {
                        int num;
                        int.TryParse(strArray2[0], out num);
                        if ((strArray2.Length > 1) && (num != 0))
                        {
                            int num2;
                            int.TryParse(strArray2[1], out num2);
                            Transform hook = this.dic_modelhook.ContainsKey((ModelHookType) num) ? this.dic_modelhook[(ModelHookType) num] : null;
                            this.SetHookVisible(hook);
                            SourceData data = null;
                            if (LiteExtra.AData<SourceData>.Dict.TryGetValue(num2, out data))
                            {
                                this.m_aSpriteModel = new CSpriteModel(null);
                                this.m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Auto;
                                this.m_aSpriteModel.Create("unionwarseasonmodel", data.SourcePath, true, 0);
                                BomberUiManager.Instance.Attach3DSpriteModel(base.UiLogic, this.m_aSpriteModel, hook, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Destroying the model here means each UpdateShow loads it afresh.
        /// </summary>
        public override void Hide()
        {
            this.ReleaseModel();
            base.Hide();
        }

        private void ReleaseModel()
        {
            if (this.m_aSpriteModel != null)
            {
                this.m_aSpriteModel.Destroy();
                this.m_aSpriteModel = null;
            }
        }

        /// <summary>
        /// Shows the hook equal to ts and hides every other non-null hook; passing null hides them
        /// all.
        /// </summary>
        private void SetHookVisible(Transform ts)
        {
            using (Dictionary<ModelHookType, Transform>.Enumerator enumerator = this.dic_modelhook.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Value != null)
                    {
                        if (ts == enumerator.Current.Value)
                        {
                            ts.gameObject.SetActive(true);
                        }
                        else
                        {
                            enumerator.Current.Value.gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// LoadModel casts the parsed type number straight to this enum, so None is 0 and is
        /// skipped there.
        /// </summary>
        private enum ModelHookType
        {
            None,
            Horse,
            Fashion,
            Weapon,
            Pet,
            Backacc
        }
    }

    public class UiUnionWarSeasonRewardWeekPartPanel : UiUnionWarSeasonAwardParPanel
    {
        [SerializeField][Tooltip("段位奖励table挂点")]
        private UITable m_uiTable;
        [SerializeField][Tooltip("滑动条")]
        private UIScrollView m_uiScrollView;
        /// <summary>
        /// Rows built from the Season reward list in the same order, so a row's index is its index
        /// in that list.
        /// </summary>
        private List<UiUnionWarSeasonRewardItemPanel> m_ltRewardList;

        public override void SetUp(UiUnionWarSeasonRewardLogic aUiLogic)
        {
            base.SetUp(aUiLogic);
            this.SetData(base.m_aUiLogic.GetRewardListByType(E_UnionWarRewardType.Season));
            // UpdateShow makes the panel active here; the designer hides it again after its first
            // refresh.
            this.UpdateShow();
        }

        private void SetData(List<UnionWardSeasonRewardModle> ltRewardAward)
        {
            if ((this.m_uiTable != null) && (ltRewardAward != null))
            {
                ToolsForUI.ClearPanelList<UiUnionWarSeasonRewardItemPanel>(ref this.m_ltRewardList, base.m_aUiLogic);
                this.m_ltRewardList = new List<UiUnionWarSeasonRewardItemPanel>();
                UiUnionWarSeasonRewardItemPanel item = null;
                int count = ltRewardAward.Count;
                for (int i = 0; i < count; i++)
                {
                    item = base.m_aUiLogic.AddPanelWithPath("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionBattlefieldWindow/CampArenaAwardWindow_WeekModel.prefab", this.m_uiTable.transform).GetComponent<UiUnionWarSeasonRewardItemPanel>();
                    if (item != null)
                    {
                        item.transform.localScale = Vector3.one;
                        item.transform.localPosition = Vector3.zero;
                        item.UiLogic = base.m_aUiLogic;
                        item.Init();
                        // Each row reports claims through GetReward and starts as UnGet until
                        // RefreshAwardState gives it a reported state.
                        item.SetData(ltRewardAward[i], new Action<int, int>(this.GetReward), E_UnionWarRewardType.Season, i, E_UnionWarRewardState.UnGet);
                        this.m_ltRewardList.Add(item);
                    }
                }
                this.m_uiTable.Reposition();
            }
        }

        public override void Release()
        {
            if (this.m_ltRewardList != null)
            {
                for (int i = 0; i < this.m_ltRewardList.Count; i++)
                {
                    if (this.m_ltRewardList[i] != null)
                    {
                        this.m_ltRewardList[i].Release();
                    }
                }
                ToolsForUI.ClearPanelList<UiUnionWarSeasonRewardItemPanel>(ref this.m_ltRewardList, base.m_aUiLogic);
            }
            base.Release();
        }

        private void GetReward(int rewardType, int rewardIndex)
        {
            // Hands the clicked row's type and index to the logic's GetSeasonReward; the rows
            // change only when a refresh comes back through RefreshAwardState.
            base.m_aUiLogic.GetSeasonReward(rewardType, rewardIndex);
        }

        public override void UpdateShow()
        {
            CTools.SetActive(base.gameObject, true);
            // The table and scroll view are reset on every show, so the list opens at its start.
            if (this.m_uiTable != null)
            {
                this.m_uiTable.Reposition();
            }
            if (this.m_uiScrollView != null)
            {
                this.m_uiScrollView.ResetPosition();
            }
            base.UpdateShow();
        }

        public override void RefreshAwardState(CUnionWarRewardInfo info)
        {
            // Acts only on Season-type info whose index is below the row count. Every row is
            // rebuilt: the row at RewardIndex takes the reported state and the rest are set to
            // UnGet. With four rows and RewardIndex 2 reported as IsGet, row 2 shows the
            // already-claimed object and rows 0, 1 and 3 show the cannot-claim one. A negative
            // index passes the check but matches no row, so all rows become UnGet.
            if (((info.RewardType == (int) E_UnionWarRewardType.Season) && (this.m_ltRewardList != null)) && (info.RewardIndex < this.m_ltRewardList.Count))
            {
                int count = this.m_ltRewardList.Count;
                for (int i = 0; i < count; i++)
                {
                    // Rows beyond the current length of the logic's Season list are left as they
                    // are.
                    if ((this.m_ltRewardList[i] != null) && (base.m_aUiLogic.GetRewardListByType(E_UnionWarRewardType.Season).Count > i))
                    {
                        if (info.RewardIndex == i)
                        {
                            // Calling SetData again also clears and recreates this row's icon
                            // panels.
                            this.m_ltRewardList[i].SetData(base.m_aUiLogic.GetRewardListByType(E_UnionWarRewardType.Season)[i], new Action<int, int>(this.GetReward), E_UnionWarRewardType.Season, i, (E_UnionWarRewardState) info.RewardState);
                        }
                        else
                        {
                            this.m_ltRewardList[i].SetData(base.m_aUiLogic.GetRewardListByType(E_UnionWarRewardType.Season)[i], new Action<int, int>(this.GetReward), E_UnionWarRewardType.Season, i, E_UnionWarRewardState.UnGet);
                        }
                    }
                }
                base.RefreshAwardState(info);
            }
        }

        public override void Hide()
        {
            CTools.SetActive(base.gameObject, false);
            base.Hide();
        }
    }
}

/*
 * Builds the "become strong" screens, which compare the player's combat power with recommended
 * values and link to the game functions that raise it. UiBecomeStrongInfoPanel reads the player's
 * power and the recommendation from UiBecomeStrongerLogic. It spawns one UiBecomeStrongItemPanel
 * per unlocked fight type, and each of those colours a progress bar by its fill state.
 * UiBecomeStrongTypePanel expands into UiBecomeStrongSubtypePanel children and reports selections
 * upward through a delegate. UiBecomeStrongOtherPanel shows one source entry with its star row.
 * UiBecomeStrongTipsDesiger lists each power tier, coloured by whether the player has reached it.
 * Each panel takes its logic object in Init, so Init must run before Setup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;


namespace RENLABEX.Ui
{
    /// <summary>
    /// Main info panel: shows the player's power and the recommended power, then fills a scrollable
    /// list of fight types and a row of level-to-power tier slots.
    /// </summary>
    public class UiBecomeStrongInfoPanel : NGUIPanelBase 
    {
        /// <summary>
        /// One flag per entry of m_ltLevelToGsPanel, passed by reference to the effect load and
        /// remove helpers so they can update each slot's state. It is sized in Init, so Init must
        /// run before Setup or Release index it.
        /// </summary>
        bool[] LevelToGsPanelKey;
        /// <summary>
        /// 我的战力
        /// </summary>
        [SerializeField]
        [Tooltip("我的战力")]
        private UILabel m_uiLabelMyselfGs = null;

        /// <summary>
        /// 推荐战力
        /// </summary>
        [SerializeField]
        [Tooltip("推荐战力")]
        private UILabel m_uiLabelRecommend = null;

        /// <summary>
        /// tips问号按钮
        /// </summary>
        [SerializeField]
        [Tooltip("tips问号按钮")]
        private GameObject m_objStrongTipsBtn = null;

        /// <summary>
        /// 列表ScrollView
        /// </summary>
        [SerializeField]
        [Tooltip("列表ScrollView")]
        private UIScrollView m_uiScrollViewBecomeStrong = null;

        /// <summary>
        /// 列表Tabel
        /// </summary>
        [SerializeField]
        [Tooltip("列表Tabel")]
        private UITable m_uiTableBecomeStrong = null;

        /// <summary>
        /// 等级对应战力列表
        /// </summary>
        [SerializeField]
        [Tooltip("等级对应战力列表")]
        private List<CLevelToGsPanel> m_ltLevelToGsPanel = new List<CLevelToGsPanel>();


        /// <summary>
        /// Typed copy of the base UiLogic, set in Init only when the cast applies; Setup returns
        /// early while it is null.
        /// </summary>
        private UiBecomeStrongerLogic m_iUiLogic = null;

        /// <summary>
        /// Spawned item panels, rebuilt on every Setup and set back to null after they are cleared.
        /// </summary>
        private List<UiBecomeStrongItemPanel> m_ltBecomeStrongItemPanel = null;

        /// <summary>
        /// The config's fight type list, filtered by role level and sorted in Init; OnSetStrongItem
        /// indexes it by row.
        /// </summary>
        private List<BecomeStrongFightType> m_ltBecomeStrongFightType = null;
        /// <summary>
        /// Recommended power data fetched in Setup and later passed to the tips window when the
        /// question mark is clicked.
        /// </summary>
        private StrongFightValueData m_aStrongFightValue = null;



        /// <summary>
        /// Gets the logic, wires the tips button, trims the fight type list to types the role has
        /// unlocked, sorts it, and then allocates the effect flags.
        /// </summary>
        public override void Init()
        {
            if (this.UiLogic != null)
            {
                this.m_iUiLogic = (UiBecomeStrongerLogic)this.UiLogic;
            }

            if (m_objStrongTipsBtn != null)
            {
                this.m_objStrongTipsBtn.gameObject.AddClickEvent(this.OnClickTips);
            }

            // The list comes straight from the shared config and is filtered with Remove, so the
            // removal acts on that list object itself.
            this.m_ltBecomeStrongFightType = GameConfigData.Get().ltBecomeStrongFightType;
            if (this.m_ltBecomeStrongFightType != null && this.m_ltBecomeStrongFightType.Count > 0)
            {
                // Walks from the last index down so a Remove does not shift the entries still to
                // be visited. For example, with limits [1, 30, 5] at level 10, index 1 is dropped
                // and [1, 5] remain.
                for (int i = m_ltBecomeStrongFightType.Count - 1; i < m_ltBecomeStrongFightType.Count && i >= 0; i--)
                {
                    if (this.m_ltBecomeStrongFightType[i].TheLimitLevel > CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel)
                    {
                        this.m_ltBecomeStrongFightType.Remove(m_ltBecomeStrongFightType[i]);
                    }
                }
            }
            // Runs even when the filter above was skipped, so it needs a non-null list from the
            // config.
            this.m_ltBecomeStrongFightType.Sort(this.SortBeomeStrong);
            base.Init();
            // New bool arrays start false in C#, so the loop below only makes that starting value
            // explicit.
            this.LevelToGsPanelKey = new bool[m_ltLevelToGsPanel.Count];
            for (int i = 0; i < LevelToGsPanelKey.Length; i++)
            {
                this.LevelToGsPanelKey[i] = false;
            }
        }

        /// <summary>
        /// Orders fight types by ascending nSortId, so ids 3, 1 and 2 come out as 1, 2, 3. When
        /// either argument is null, or the ids are equal, it returns 0.
        /// </summary>
        private int SortBeomeStrong(BecomeStrongFightType x, BecomeStrongFightType y)
        {
            int nIndex = 1;   
            if (x != null && y != null)
            {
                if (x.nSortId > y.nSortId)
                {
                    return nIndex;
                }
                else if (x.nSortId < y.nSortId)
                {
                    return -nIndex;
                }
            }
            return 0;
        }

        /// <summary>
        /// Refreshes the whole panel: labels first, then the fight type list, then the tier row. It
        /// does nothing until Init has set the logic.
        /// </summary>
        public void Setup()
        {
            if (this.m_iUiLogic == null)
            {
                return;
            }
            // Read once and reused below, both for the label and for every tier comparison.
            int nMySelfGs = this.m_iUiLogic.MoudlePlay.RoleInfo.GsValue;
            if (this.m_uiLabelMyselfGs != null)
            {
                this.m_uiLabelMyselfGs.text = nMySelfGs.ToString();
            }
            // Fetched before the recommend label is filled, because both level branches format its
            // default_fight_value.
            m_aStrongFightValue = this.m_iUiLogic.GetFightValueByLevel();
            if (this.m_uiLabelRecommend != null)
            {
                // The level type picks which level and which text id are shown. Normal uses
                // RoleLevel and TopLevel uses RolePeakLevel; both insert the level and the
                // recommended value into the text.
                E_LevelType levelType = this.m_iUiLogic.MoudlePlay.RoleInfo.CurrentLevelType;
                int levelValue = 0; 
                string strVal = string.Empty;
                
                switch (levelType)
                {
                    case E_LevelType.Normal:
                        levelValue = this.m_iUiLogic.MoudlePlay.RoleInfo.RoleLevel;
                        strVal = CTools.GetTextByStrID(90097605,levelValue,m_aStrongFightValue.default_fight_value.ToString());
                        break;
                    case E_LevelType.TopLevel:
                        levelValue = this.m_iUiLogic.MoudlePlay.RoleInfo.RolePeakLevel;
                        strVal = CTools.GetTextByStrID(90097604, levelValue, m_aStrongFightValue.default_fight_value.ToString());
                        break;
                    // Any other level type leaves strVal empty, so the recommend label is cleared.
                    default:
                        break;
                }
                this.m_uiLabelRecommend.text = strVal;
            }
            if (this.m_ltBecomeStrongFightType != null)
            {
                // Clears the old list and tier effects before rebuilding, so repeated Setup calls
                // do not stack rows.
                this.RemoveStrongList();
                this.m_ltBecomeStrongItemPanel = new List<UiBecomeStrongItemPanel>();
                if (this.m_uiTableBecomeStrong != null && this.m_uiScrollViewBecomeStrong != null)
                {
                    // Spawns one prefab row per fight type under the table; OnSetStrongItem fills
                    // each row by its index.
                    ToolsForUI.AddPanelList(ref this.m_ltBecomeStrongItemPanel, this.m_iUiLogic,
                        this.m_ltBecomeStrongFightType.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_FightingUpModel.prefab",
                        this.m_uiTableBecomeStrong.transform, this.OnSetStrongItem);
                    // The table is laid out again after the rows are added, and the scroll view is
                    // then reset to its start.
                    this.m_uiTableBecomeStrong.Reposition();
                    this.m_uiScrollViewBecomeStrong.ResetPosition();
                }
            }

            // Tier slots are filled only when the serialized slot count equals the config's list
            // of tier name ids, because the same index i addresses both lists.
            if (this.m_ltLevelToGsPanel != null)
            {
                List<int> ltLevelFightType = GameConfigData.Get().ltLevelFightType;
                if (ltLevelFightType != null && this.m_ltLevelToGsPanel.Count == ltLevelFightType.Count)
                {
                    for (int i = 0; i < this.m_ltLevelToGsPanel.Count; ++i)
                    {
                        // A tier counts as reached when the player's power is at least the
                        // threshold the logic gives for index i and the recommended data. Reached
                        // slots with an effect anchor get the glow effect. For example, power 5000
                        // against a threshold of 4800 makes the slot visible.
                        bool visable = nMySelfGs >= this.m_iUiLogic.GetCurFightLevelStateByType(i, m_aStrongFightValue);

                        // 播光
                        if(visable&&m_ltLevelToGsPanel[i].m_uiEffect!=null)
                        LoadUiEffect(91101134, m_ltLevelToGsPanel[i].m_uiEffect.transform, ref LevelToGsPanelKey[i]);

                        // Each slot gets its tier name text from the config id and the reached
                        // flag, whether it is reached or not.
                        this.m_ltLevelToGsPanel[i].Setup(CTools.GetTextByStrID(ltLevelFightType[i]), visable);
                    }
                }
            }
        }

        /// <summary>
        /// Row callback from AddPanelList: hands the row the shared logic, initialises it, then
        /// binds the fight type at the same index.
        /// </summary>
        private void OnSetStrongItem(UiBecomeStrongItemPanel aPanel, int nIndex)
        {
            // Rows whose index is beyond the fight type list are left unbound.
            if (aPanel != null && this.m_ltBecomeStrongFightType != null && this.m_ltBecomeStrongFightType.Count > nIndex)
            {
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();
                aPanel.Setup(this.m_ltBecomeStrongFightType[nIndex]);
            }
        }

        /// <summary>
        /// Tears down the glow effects and the spawned rows. Setup calls it before rebuilding, and
        /// Release calls it on close.
        /// </summary>
        private void RemoveStrongList()
        {
            if (this.m_ltLevelToGsPanel != null)
            {
                // Uses the same index for the slots and the flag array, so LevelToGsPanelKey must
                // already hold one flag per slot.
                for (int i = 0; i < this.m_ltLevelToGsPanel.Count; ++i)
                {
                    if(this.m_ltLevelToGsPanel[i].m_uiEffect!=null)
                    RemoveUiEffect(91101134, this.m_ltLevelToGsPanel[i].m_uiEffect.transform, ref LevelToGsPanelKey[i]);
                }
            }
            // 清空数据
            if (this.m_ltBecomeStrongItemPanel != null && this.m_iUiLogic != null)
            {
                // Needs the logic object, so rows spawned with it are cleared through the same
                // logic.
                ToolsForUI.ClearPanelList(ref this.m_ltBecomeStrongItemPanel, this.m_iUiLogic);
                this.m_ltBecomeStrongItemPanel = null;
            }
        }

        /// <summary>
        /// Opens the tips window with the recommended data from the last Setup; before any Setup
        /// that value is null.
        /// </summary>
        private void OnClickTips(GameObject go)
        {
            if (this.m_iUiLogic != null)
            {
                this.m_iUiLogic.OpenStrongTips(this.m_aStrongFightValue);
            }
        }

        /// <summary>
        /// Drops the data references first, then removes effects and rows. RemoveStrongList still
        /// has m_iUiLogic, which it needs to clear the rows.
        /// </summary>
        public override void Release()
        {
            this.m_aStrongFightValue = null;
            this.m_ltBecomeStrongFightType = null;
            this.RemoveStrongList();
            base.Release();
        }
    }

    /// <summary>
    /// One fight type row: icon, name, a progress bar for how much of that type the player has, a
    /// coloured state text, and a go button.
    /// </summary>
    public class UiBecomeStrongItemPanel : NGUIPanelBase 
    {
        /// <summary>
        /// icon
        /// </summary>
        [SerializeField]
        [Tooltip("icon")]
        private RenlabexUISprite m_uiSpriteIocn = null;

        /// <summary>
        /// name
        /// </summary>
        [SerializeField]
        [Tooltip("name")]
        private UILabel m_uiLabelName = null;

        /// <summary>
        /// progressBar
        /// </summary>
        [SerializeField]
        [Tooltip("progressBar")]
        private UIProgressBar m_uiProgressBar = null;

        /// <summary>
        /// 进度条icon
        /// </summary>
        [SerializeField]
        [Tooltip("进度条icon")]
        private RenlabexUISprite m_uiSpriteProgressBar = null;

        /// <summary>
        /// 当前所处状态
        /// </summary>
        [SerializeField]
        [Tooltip("当前所处状态")]
        private UILabel m_uiLabelCurState = null;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField]
        [Tooltip("前往按钮")]
        private UIButton m_uiBtnGo = null;

        /// <summary>
        /// The bound fight type; the go button reads its page function id.
        /// </summary>
        private BecomeStrongFightType m_aBecomeStrongFightType = null;

        /// <summary>
        /// Typed logic taken in Init; Setup calls it without a null check, so Init must come first.
        /// </summary>
        private UiBecomeStrongerLogic m_iUilgic = null;

        public override void Init()
        {
            if (this.UiLogic != null)
            {
                this.m_iUilgic = (UiBecomeStrongerLogic)this.UiLogic;
            }

            if (m_uiBtnGo != null)
            {
                this.m_uiBtnGo.gameObject.AddClickEvent(this.OnClickGo);
            }
            base.Init();
        }

        /// <summary>
        /// Binds a fight type: sets the icon and name, asks the logic for the fill ratio of this
        /// type, and then derives the state text and colour from that ratio. A null argument leaves
        /// the row unchanged.
        /// </summary>
        public void Setup(BecomeStrongFightType aBecomeStrongFightType)
        {
            if (aBecomeStrongFightType != null)
            {
                this.m_aBecomeStrongFightType = aBecomeStrongFightType;
                if(this.m_uiSpriteIocn != null)
                this.SetIcon(m_uiSpriteIocn, aBecomeStrongFightType.nSourceId);
                if (this.m_uiLabelName != null)
                {
                    this.m_uiLabelName.text = CTools.GetTextByStrID(aBecomeStrongFightType.nTxtId);
                }
                // The same ratio drives the bar value and, through GetCurFightState, the state and
                // colour shown below.
                float fScale = this.m_iUilgic.GetCurFightScale(this.m_aBecomeStrongFightType.m_eGSType);
                if (this.m_uiProgressBar != null)
                {
                    this.m_uiProgressBar.value = fScale;
                }
                if (this.m_uiLabelCurState != null)
                {
                    // The state enum value minus one indexes the colour table, so a state with
                    // value 1 reads entry 0.
                    E_CurFightState eCurFightState = this.m_iUilgic.GetCurFightState(fScale);
                    string[] rgbStrs = GameConfigData.Get().arrRecommendPromoteColour;

                    // When the table is missing or too short for this index, the colour stays 0,
                    // 0, 0, which is black.
                    int index = (int)eCurFightState - 1;
                    int color_r = 0, color_g = 0, color_b = 0;
                    if (rgbStrs != null && rgbStrs.Length > index)
                    {
                        // Each entry is a comma-separated RGB triple. An entry with fewer than
                        // three parts keeps black, and a non-numeric part makes int.Parse throw.
                        string[] rgb = rgbStrs[index].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (rgb != null && rgb.Length >= 3)
                        {
                            // The components are 0 to 255 integers and are divided by 255 below.
                            // For example, "255,128,0" becomes Color(1, about 0.502, 0).
                            color_r = int.Parse(rgb[0]);
                            color_g = int.Parse(rgb[1]);
                            color_b = int.Parse(rgb[2]);
                        }
                    }

                    string strText = string.Empty;
                    switch (eCurFightState)
                    {
                        case E_CurFightState.UnHave:
                            strText = CTools.GetTextByStrID(90097613);
                            break;
                        case E_CurFightState.HalfHave:
                            strText = CTools.GetTextByStrID(90097614);
                            break;
                        case E_CurFightState.LittleHave:
                            strText = CTools.GetTextByStrID(90097612);
                            break;
                        case E_CurFightState.Have:
                            strText = CTools.GetTextByStrID(90097611);
                            break;
                        default:
                            break;
                    }
                    this.m_uiLabelCurState.text = strText;
                    // The label and the progress bar sprite get the same colour, so the state text
                    // matches the bar.
                    this.m_uiLabelCurState.color = new Color((float)color_r/255f, (float)color_g/255f, (float)color_b/255f);
                    if (this.m_uiSpriteProgressBar != null)
                    {
                        this.m_uiSpriteProgressBar.color = new Color((float)color_r/255f, (float)color_g/255f, (float)color_b/255f);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the logic to open the page function of the bound fight type, using the PAGEFUNCTION
        /// kind.
        /// </summary>
        private void OnClickGo(GameObject go)
        {
            if (this.m_iUilgic != null)
            {
                this.m_iUilgic.ClickGo(m_aBecomeStrongFightType.nPageFunctionId, E_StrongFunctionType.PAGEFUNCTION);
            }
            
        }

        public override void Release()
        {
            this.m_aBecomeStrongFightType = null;
            base.Release();
        }
    }

    /// <summary>
    /// One source entry: icon, name, description, and a row of stars whose count comes from the
    /// data, plus a go button that opens that function.
    /// </summary>
    public class UiBecomeStrongOtherPanel : NGUIPanelBase 
    {
        /// <summary>
        /// icon
        /// </summary>
        [SerializeField]
        [Tooltip("icon")]
        private RenlabexUISprite m_uiSpriteIcon = null;

        /// <summary>
        /// name
        /// </summary>
        [SerializeField]
        [Tooltip("name")]
        private UILabel m_uiLabelName = null;

        /// <summary>
        /// des描述
        /// </summary>
        [SerializeField]
        [Tooltip("des描述")]
        private UILabel m_uiLabelDes = null;

        /// <summary>
        /// star Table
        /// </summary>
        [SerializeField]
        [Tooltip("star Table")]
        private UITable m_uiTableStar = null;

        /// <summary>
        /// 前往按钮
        /// </summary>
        [SerializeField]
        [Tooltip("前往按钮")]
        private UIButton m_uiBtnGo = null;

        /// <summary>
        /// The bound source data, exposed read-only so owners can tell which entry this panel
        /// shows.
        /// </summary>
        private StrongSourceData m_aStrongSourceData = null;
        public StrongSourceData aStrongSourceData
        {
            get { return m_aStrongSourceData; }
        }

        private UiBecomeStrongerLogic m_iUiLogic = null;

        /// <summary>
        /// Star panels spawned by SetStarInfo, cleared before each rebuild.
        /// </summary>
        private List<UiCommonStarPanel> m_ltCommonStarPanel = null;


        public override void Init()
        {
            if (this.UiLogic != null)
            {
                this.m_iUiLogic = (UiBecomeStrongerLogic)this.UiLogic;
            }

            if (m_uiBtnGo != null)
            {
                this.m_uiBtnGo.gameObject.AddClickEvent(this.OnClickGo);
            }
            base.Init();
        }

        /// <summary>
        /// Binds the data, fills the icon, name and description when those widgets are assigned,
        /// and then rebuilds the stars. A null argument leaves the panel unchanged.
        /// </summary>
        public void Setup(StrongSourceData aStrongSourceData)
        {
            if (aStrongSourceData != null)
            {
                this.m_aStrongSourceData = aStrongSourceData;

                if (this.m_uiSpriteIcon != null)
                {
                    this.SetIcon(m_uiSpriteIcon, aStrongSourceData.strong_function_icon.SourcePath);
                }
                if (this.m_uiLabelName != null)
                {
                    this.m_uiLabelName.text = aStrongSourceData.StringFunctionName;
                }
                if (this.m_uiLabelDes != null)
                {
                    this.m_uiLabelDes.text = aStrongSourceData.strong_function_text;
                }
                this.SetStarInfo();
            }
        }

        /// <summary>
        /// Clears the old stars, then spawns strong_function_star star prefabs under the table. For
        /// example, a value of 3 gives three lit stars. It returns without changes when the logic
        /// is missing.
        /// </summary>
        private void SetStarInfo()
        {
            if (this.m_iUiLogic == null)
            {
                return;
            }
            // Clearing first keeps repeated Setup calls from adding stars on top of the earlier
            // ones.
            this.RemoveStarPanel();
            this.m_ltCommonStarPanel = new List<UiCommonStarPanel>();
            if (this.m_aStrongSourceData != null && this.m_uiTableStar != null)
            {
                // The star count is passed as the panel count, and every star is set up by
                // OnSetOtherItem.
                ToolsForUI.AddPanelList(ref this.m_ltCommonStarPanel, this.m_iUiLogic,
                    this.m_aStrongSourceData.strong_function_star, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/TaskStar_Model.prefab",
                    this.m_uiTableStar.transform, this.OnSetOtherItem);
                this.m_uiTableStar.Reposition();
            }
        }

        /// <summary>
        /// Every star is set to ON whatever its index, so the stars only show the count.
        /// </summary>
        private void OnSetOtherItem(UiCommonStarPanel aPanel, int nIndex)
        {
            if (aPanel != null)
            {
                aPanel.UiLogic = this.UiLogic;
                aPanel.Init();
                aPanel.SetUp(EStarShowType.ON);
            }
        }
        /// <summary>
        /// Clears the star panels through the logic and nulls the list. If the logic is missing,
        /// the list is kept.
        /// </summary>
        private void RemoveStarPanel()
        {
            // 清空数据
            if (this.m_ltCommonStarPanel != null && this.m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref this.m_ltCommonStarPanel, this.m_iUiLogic);
                this.m_ltCommonStarPanel = null;
            }
        }


        /// <summary>
        /// Sends the entry's switching id and function type to the logic; it needs both the logic
        /// and bound data.
        /// </summary>
        private void OnClickGo(GameObject go)
        {

            if (this.m_iUiLogic != null && this.m_aStrongSourceData != null)
            {
                this.m_iUiLogic.ClickGo(this.m_aStrongSourceData.strong_function_switching, this.m_aStrongSourceData.StrongFunctionType);
            }
            
        }

        /// <summary>
        /// Stars are removed while m_iUiLogic is still set, because the clear needs it.
        /// </summary>
        public override void Release()
        {
            this.RemoveStarPanel();
            this.m_aStrongSourceData = null;
            base.Release();
        }
    }

    /// <summary>
    /// A selectable child entry under a type panel: shows the subcategory name in its normal and
    /// selected labels and raises EventSelectType when clicked.
    /// </summary>
    public class UiBecomeStrongSubtypePanel : NGUIPanelBase 
    {
        /// <summary>
        /// 子类型name
        /// </summary>
        [SerializeField]
        [Tooltip("子类型name")]
        private UILabel m_uiLabelChildName = null;

        /// <summary>
        /// 子类型选中name
        /// </summary>
        [SerializeField]
        [Tooltip("子类型选中name")]
        private UILabel m_uiLabelSelectChildName = null;
        
        /// <summary>
        /// 选中toggle
        /// </summary>
        [SerializeField]
        [Tooltip("选中toggle")]
        private UIToggle m_uiToggleSelect = null;

        private StrongFunctionTypeData m_aStrongFunctionTypeData = null;
        public StrongFunctionTypeData aStrongFunctionTypeData
        {
            get { return m_aStrongFunctionTypeData; }
        }

        /// <summary>
        /// Subscribers get this panel itself. UiBecomeStrongTypePanel adds its OnClickSubtype here
        /// for each child.
        /// </summary>
        public DelegateSelectType EventSelectType;
        public override void Init()
        {
            if (this.m_uiToggleSelect != null)
            {
                this.m_uiToggleSelect.gameObject.AddClickEvent(this.OnClickChildType);
                this.SetSelectState(false);
            }
            base.Init();
        }
        /// <summary>
        /// Writes the same subcategory name into both labels, so the text stays the same when the
        /// toggle changes state. A null argument is ignored.
        /// </summary>
        public void Setup(StrongFunctionTypeData aStrongFunctionTypeData)
        {
            if (aStrongFunctionTypeData != null)
            {
                this.m_aStrongFunctionTypeData = aStrongFunctionTypeData;
                if (this.m_uiLabelChildName != null)
                {
                    this.m_uiLabelChildName.text = aStrongFunctionTypeData.SubcategoryName;
                }
                if (this.m_uiLabelSelectChildName != null)
                {
                    this.m_uiLabelSelectChildName.text = aStrongFunctionTypeData.SubcategoryName;
                }
            }
        }

        public void SetSelectState(bool IsTrue)
        {
            if (this.m_uiToggleSelect != null)
            {
                this.m_uiToggleSelect.Set(IsTrue);
            }
        }

        /// <summary>
        /// Passes this panel to the listener, which reads aStrongFunctionTypeData to know the
        /// chosen subcategory.
        /// </summary>
        private void OnClickChildType(GameObject go)
        {
            if (EventSelectType != null)
			{
                EventSelectType(this);
            }
        }

        public delegate void DelegateSelectType(UiBecomeStrongSubtypePanel aPanel);
        public override void Release()
        {
            this.EventSelectType = null;
            base.Release();
        }
    }

    /// <summary>
    /// Serializable label pair for one power tier line in the tips window, set in the Inspector as
    /// part of a list.
    /// </summary>
    [Serializable]
    public class BecomeStrongFightPanel
    {
        public UILabel m_uiLabelFightName;
        public UILabel m_uiLabelFightValue;
        /// <summary>
        /// Writes a single label that holds the name and the value, in the given hex colour.
        /// </summary>
        public void Setup(string strColor, string strName, int nFightValue)
        {
            // NGUI markup: [c] keeps the label's own tint from changing the inline colour. For
            // example, ("ecac3d", "Tier", 1200) gives "[c][ecac3d]Tier:1200[/c]".
            string strShow = "[c][{0}]{1}:{2}[/c]";
            if (this.m_uiLabelFightName != null)
            {
                this.m_uiLabelFightName.text = string.Format(strShow, strColor, strName, nFightValue);
            }
        }
    }

    /// <summary>
    /// Tips window: shows the player's current power and each power tier with its threshold,
    /// highlighting the tiers the player has reached.
    /// </summary>
    public class UiBecomeStrongTipsDesiger : NGUIDesignerBase
    {
        /// <summary>
        /// 当前战斗力
        /// </summary>
        [SerializeField]
        [Tooltip("当前战斗力")]
        private UILabel m_uiLabelCurFight = null;

        /// <summary>
        /// 站立的等级列表
        /// </summary>
        [SerializeField]
        [Tooltip("站立的等级列表")]
        private List<BecomeStrongFightPanel> m_ltBecomeStrongFightPanel = new List<BecomeStrongFightPanel>();

        private UiBecomeStrongTipsLogic m_iUiLogic = null;

        public override void Init()
        {
            if (this.UiLogic != null)
            {
                this.m_iUiLogic = (UiBecomeStrongTipsLogic)this.UiLogic;
            }
            base.Init();
        }

        /// <summary>
        /// Fills the content when the show has finished, so every opening shows fresh values.
        /// </summary>
        public override void ShowFinished()
        {
            this.Setup();
            base.ShowFinished();
        }

        /// <summary>
        /// Fills the labels from the tips logic; nothing happens when the logic cast in Init did
        /// not apply.
        /// </summary>
        public void Setup()
        {
            if (this.m_iUiLogic != null)
            {
                if (this.m_uiLabelCurFight != null)
                {
                    // Joins the prefix text and the power number with the shared StringBuilderEx,
                    // clearing it first so earlier text is not kept.
                    this.m_uiLabelCurFight.text = StringBuilderEx.Instance.Clean().Append(CTools.GetTextByStrID(90190121)).Append(m_iUiLogic.nMySelfFight.ToString()).Get();
                }
                if (this.m_ltBecomeStrongFightPanel != null)
                {
                    List<int> LevelFightPanel = GameConfigData.Get().ltLevelFightType;
                    // The serialized lines and the config's tier name ids must have the same
                    // count, because one index addresses both.
                    if (LevelFightPanel != null && LevelFightPanel.Count == this.m_ltBecomeStrongFightPanel.Count)
                    {
                        for (int i = 0; i < this.m_ltBecomeStrongFightPanel.Count; ++i)
                        {
                            if (this.m_ltBecomeStrongFightPanel[i] != null)
                            {
                                string strColor = string.Empty;
                                // The threshold for tier i comes from the tips logic.
                                int nFightValue = this.m_iUiLogic.GetCurFightLevelStateByType(i);
                                // Reaching the threshold exactly counts as reached. For example,
                                // power 3000 with a threshold of 3000 takes the first colour.
                                if (this.m_iUiLogic.nMySelfFight >= nFightValue)
                                {
                                    strColor = "ecac3d";
                                }
                                else
                                {
                                    strColor = "acb7d4";
                                }
                                this.m_ltBecomeStrongFightPanel[i].Setup(strColor, CTools.GetTextByStrID(LevelFightPanel[i]), nFightValue);
                            }
                        }
                    }
                    else
                    {
                        // A count mismatch fills no lines and only logs this error.
                        LiteCommon.BLog.E("检查是否挂点丢了");
                    }
                }
            }
        }
    }


    /// <summary>
    /// Expandable category entry: toggles its child subtype list and reports both its own click and
    /// a child selection through EventSelectType.
    /// </summary>
    public class UiBecomeStrongTypePanel : NGUIPanelBase 
    {
        /// <summary>
        /// name
        /// </summary>
        [SerializeField]
        [Tooltip("name")]
        private UILabel m_uiLabelTypeName = null;

        /// <summary>
        /// name
        /// </summary>
        [SerializeField]
        [Tooltip("name")]
        private UILabel m_uiLabelSelectTypeName = null;

        /// <summary>
        /// 选中toggle
        /// </summary>
        [SerializeField]
        [Tooltip("选中toggle")]
        private UIToggle m_uiToggleSelect = null;

        /// <summary>
        /// table
        /// </summary>
        [SerializeField]
        [Tooltip("table")]
        private UITable m_uiTableChild = null;
        /// <summary>
        /// 上箭头
        /// </summary>
        [SerializeField]
        [Tooltip("上箭头")]
        private GameObject m_objUpArrow = null;

        /// <summary>
        /// 下箭头
        /// </summary>
        [SerializeField]
        [Tooltip("下箭头")]
        private GameObject m_objDownArrow = null;


        private StrongFunctionTypeData m_aStrongFunctionTypeData = null;
        public StrongFunctionTypeData aStrongFunctionTypeData
        {
            get { return m_aStrongFunctionTypeData; }
        }

        /// <summary>
        /// Spawned children. A non-empty list means the entry is open, and SetChildTypeInfo uses
        /// this to toggle between open and closed.
        /// </summary>
        private List<UiBecomeStrongSubtypePanel> m_ltBercomeStrongSubtypePanel = null;

        /// <summary>
        /// Raised with this panel and a data item, either its own data on a toggle click or a
        /// child's data on a child selection.
        /// </summary>
        public DelegateSelectType EventSelectType;

        private UiBecomeStrongerLogic m_iUiLogic = null;
        /// <summary>
        /// Takes the logic and wires the toggle. Because no data is bound yet, SetSelectState
        /// leaves the arrows as they are, so both arrows are then hidden.
        /// </summary>
        public override void Init()
        {
            if (this.UiLogic != null)
            {
                this.m_iUiLogic = (UiBecomeStrongerLogic)this.UiLogic;
            }

            if (this.m_uiToggleSelect != null)
            {
                this.m_uiToggleSelect.gameObject.AddClickEvent(this.OnClickToggle);
                this.SetSelectState(false);
            }
            if (this.m_objUpArrow != null)
            {
                this.m_objUpArrow.gameObject.SetObjectVisable( false);
            }
            if (this.m_objDownArrow != null)
            {
                this.m_objDownArrow.gameObject.SetObjectVisable(false);
            }
            base.Init();
        }

        /// <summary>
        /// Binds the category and sets both name labels. Arrows appear only when the category has
        /// children, shown by a first subcategory id that is not 0.
        /// </summary>
        public void Setup(StrongFunctionTypeData aStrongFunctionTypeData)
        {
            if (this.m_iUiLogic == null)
            {
                return;
            }
            this.m_aStrongFunctionTypeData = aStrongFunctionTypeData;
            if (this.m_uiLabelTypeName != null)
            {
                this.m_uiLabelTypeName.text = aStrongFunctionTypeData.SubcategoryName;
            }
            if (this.m_uiLabelSelectTypeName != null)
            {
                this.m_uiLabelSelectTypeName.text = aStrongFunctionTypeData.SubcategoryName;
            }

            // When the subcategory array is null, the arrows keep their hidden state from Init.
            if (this.m_aStrongFunctionTypeData.arrSubcategory_id != null)
            {
                // Only the first id is checked, so an array such as [0, 5] counts as having no
                // children.
                bool IsHasChild = this.m_aStrongFunctionTypeData.arrSubcategory_id.Length > 0 &&
                                this.m_aStrongFunctionTypeData.arrSubcategory_id[0] != 0;

                this.SetSelectArrow(IsHasChild);
            }
        }

        /// <summary>
        /// With IsClick true the up arrow shows and the down arrow hides; with false it is the
        /// reverse. When HasChild is false nothing changes.
        /// </summary>
        private void SetSelectArrow(bool HasChild, bool IsClick=false)
        {
            if (HasChild)
            {
                if (this.m_objUpArrow != null)
				{
                    this.m_objUpArrow.gameObject.SetObjectVisable(IsClick);
                }
                if (this.m_objDownArrow != null)
				{
                    this.m_objDownArrow.gameObject.SetObjectVisable(!IsClick);
                }
            }
        }

        /// <summary>
        /// True while the child list is open, meaning the list exists and has panels in it.
        /// </summary>
        public bool IsHasChild()
        {
            if (this.m_ltBercomeStrongSubtypePanel != null && this.m_ltBercomeStrongSubtypePanel.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Toggles the children: an open list is collapsed, and a closed one is rebuilt and its
        /// first child auto-selected. It does nothing until data has been bound.
        /// </summary>
        public void SetChildTypeInfo()
        {
            if (aStrongFunctionTypeData != null)
            {
                // The open or closed state is read from the spawned list, not from the toggle.
                if (this.IsHasChild())
                {
                    this.RemoveChildItemList();
                }
                else
                {
                    this.RemoveSubtypeList();
                    if (this.m_uiTableChild != null)
                    {
                        this.m_ltBercomeStrongSubtypePanel = new List<UiBecomeStrongSubtypePanel>();
                        int nPlayerLevel = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleLevel;
                        // Keeps only subcategories the role level has reached. For example, at
                        // level 20, children needing levels 10 and 30 leave only the first.
                        List<StrongFunctionTypeData> ltValide = new List<StrongFunctionTypeData>();
                        for (int i = 0; i < m_aStrongFunctionTypeData.arrSubcategory_id.Length; i++)
                        {
                            int nID = m_aStrongFunctionTypeData.arrSubcategory_id[i];
                            // Each id is looked up in the shared StrongFunctionTypeData table, so
                            // every id in the array must have an entry there.
                            StrongFunctionTypeData d = AData<StrongFunctionTypeData>.Dict[nID];
                            if (nPlayerLevel >= d.subcategory_level)
                            {
                                ltValide.Add(d);
                            }
                        }

                        // Spawns one child per valid entry. The lambda captures ltValide, so row
                        // nIndex binds the nIndex-th kept subcategory.
                        ToolsForUI.AddPanelList(ref this.m_ltBercomeStrongSubtypePanel, this.m_iUiLogic,
                            ltValide.Count, "Assets/Source_UI/UISource/Source_Prefab/package_ui_Strong_StrongMainWindow/StrongMainWindow_SmallModel.prefab",
                            this.m_uiTableChild.transform, (aPanel, nIndex) =>
                            {
                                // The bound checks against the full id array, and since ltValide
                                // is never longer, every spawned row also falls inside ltValide.
                                if (aPanel != null && this.m_aStrongFunctionTypeData != null && m_aStrongFunctionTypeData.arrSubcategory_id.Length > nIndex)
                                {
                                    aPanel.UiLogic = this.UiLogic;
                                    aPanel.Init();
                                    // Each child reports its clicks to this panel, which marks it
                                    // selected and forwards the event with the child's data.
                                    aPanel.EventSelectType += this.OnClickSubtype;
                                    aPanel.Setup(ltValide[nIndex]);
                                }
                            });

                        this.m_uiTableChild.Reposition();
                    }
                    // Runs after the table is rebuilt, so the first child is selected and reported
                    // at once.
                    this.SetSelectSubtype();
                }

            }
        }

        /// <summary>
        /// Collapses the entry: removes the children, clears the toggle, and then shows the down
        /// arrow.
        /// </summary>
        public void RemoveChildItemList()
        {
            this.RemoveSubtypeList();
            this.SetSelectState(false);
            // Must come after SetSelectState, which has just shown the up arrow; this call sets
            // the down arrow visible again.
            this.SetSelectArrow(true);
        }

        /// <summary>
        /// Sets the toggle and then shows the up arrow, but only when the bound category has
        /// children.
        /// </summary>
        public void SetSelectState(bool bIsTrue)
        {
            if (this.m_uiToggleSelect != null)
            {
                this.m_uiToggleSelect.Set(bIsTrue);
            }
            // Expects arrSubcategory_id to be non-null once data is bound, because its Length is
            // read.
            bool IsHasChild = this.m_aStrongFunctionTypeData != null && this.m_aStrongFunctionTypeData.arrSubcategory_id.Length > 0 &&
                                this.m_aStrongFunctionTypeData.arrSubcategory_id[0] != 0;
            this.SetSelectArrow(IsHasChild, true);
        }

        /// <summary>
        /// Selecting the first child sends its data upward without a user click.
        /// </summary>
        private void SetSelectSubtype()
        {
            // 默认选中第一项
            if (this.m_ltBercomeStrongSubtypePanel != null && this.m_ltBercomeStrongSubtypePanel.Count > 0)
            {
                this.OnClickSubtype(this.m_ltBercomeStrongSubtypePanel[0]);
            }
        }

        /// <summary>
        /// Marks the child selected and forwards this parent together with the child's data.
        /// </summary>
        private void OnClickSubtype(UiBecomeStrongSubtypePanel aPanel)
        {
            if (aPanel != null)
            {
                aPanel.SetSelectState(true);
                if (this.EventSelectType != null)
				{
                    this.EventSelectType(this, aPanel.aStrongFunctionTypeData);
                }
            }

        }

        private void RemoveSubtypeList()
        {
            // 清空数据
            if (this.m_ltBercomeStrongSubtypePanel != null && this.m_iUiLogic != null)
            {
                ToolsForUI.ClearPanelList(ref this.m_ltBercomeStrongSubtypePanel, this.m_iUiLogic);
                this.m_ltBercomeStrongSubtypePanel = null;
            }
        }

        /// <summary>
        /// A toggle click reports this entry's own data, so listeners can tell it apart from a
        /// child selection.
        /// </summary>
        private void OnClickToggle(GameObject go)
        {
            if (this.EventSelectType != null)
            {
                this.EventSelectType(this, this.m_aStrongFunctionTypeData);
            }
        }

        /// <summary>
        /// Clears data and listeners, then removes the children before m_iUiLogic is nulled, since
        /// RemoveSubtypeList returns early without it.
        /// </summary>
        public override void Release()
        {
            this.m_aStrongFunctionTypeData = null;
            this.EventSelectType = null;
            this.RemoveSubtypeList();
            this.m_iUiLogic = null;
            base.Release();
        }

        public delegate void DelegateSelectType(UiBecomeStrongTypePanel panel, StrongFunctionTypeData  m_aStrongFunctionTypeData);
    }
}

/*
 * Drives the equipment strengthen panel: a scrolling list of equipment cells and, for the chosen
 * cell, its icon, stars, stage, current and next-level properties, the materials and coin the next
 * level costs, and the strengthen buttons. All data comes from the UiEquipStrengthenLogic taken
 * from UiLogic in Init. The panel redraws through RefreshEquipItems, RefreshEquipInfo and
 * RefreshStrengthenConsumes when that logic raises choose or strengthen events, or when coins or
 * the bag change. A successful strengthen starts a timed chain of star effects, which
 * OnChooseEquip cuts short through the StopAll flag and by stopping the callbacks keyed on
 * effectTimeObj. Release undoes every subscription Init makes.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;

namespace RENLABEX.Ui
{
  [BomberUiPanelEditor]
  public class UiEquipStrengthenDesigner : NGUIDesignerBase
  {
    #region SerializeField
    //装备区域
    [SerializeField, Tooltip("左侧显示内容总挂点")]
    GameObject leftRoot;

    [SerializeField, Tooltip("无装备时显示的界面")]
    GameObject emptyEquipObj;

    [SerializeField, Tooltip("装备列表挂点Table")]
    UITable m_uiEquipListTable;

    [SerializeField, Tooltip("装备列表")]
    UiEquipStrengthenItemPanel[] equipItemPanels = null;

    [SerializeField, Tooltip("装备列表滚动区域")]
    UIScrollView equipItemScroll;

    [SerializeField, Tooltip("装备槽图标")]
    UISprite equipCellIcon;

    [SerializeField, Tooltip("装备槽品框")]
    UISprite equipCellQuality;

    [SerializeField, Tooltip("装备星级")]
    UiEquipStarPanel equipCellStars;

    [SerializeField, Tooltip("装备框段数文本")]
    UILabel equipCellStage;

    [SerializeField, Tooltip("装备框星数文本")]
    UILabel equipCellLevel;

    [SerializeField, Tooltip("装备槽图标标签")]
    RenlabexUISprite equipCellTag;

    //属性列表
    [SerializeField, Header("属性显示部分"), Tooltip("所有属性Table")]
    UITable propTable;

    [SerializeField, Tooltip("所有属性")]
    UiEquipStrengthenPropPanel[] props;

    [SerializeField, Tooltip("强化达到装备上限提示")]
    UILabel equipCanntStrongLabel;

    //强化部分
    [SerializeField, Header("消耗道具和按钮显示")]
    [Header("强化按钮")]
    GameObject strongthenBtn;

    [SerializeField,Header("一键强化按钮")]
    GameObject oneKeyStrongthenBtn;

    [SerializeField, Tooltip("等级不足不能强化的提示文字")]
    UILabel levelNotEnoughLabel;

    [SerializeField, Tooltip("消耗物品Table")]
    UITable consumeItemsTable;

    [SerializeField, Tooltip("消耗银币数量")]
    UILabel silverConsumeLabel;

    [SerializeField, Tooltip("等级已满显示的对象")]
    GameObject levelIsTopObj;

    [SerializeField, Tooltip("等级未满显示的对象")]
    GameObject levelIsNotTopObj;


    //强化特效
    [SerializeField,Header("特效")]
    [Tooltip("升星补间")]
    TweenPosition starUpTweenPos;

    /// <summary>
    /// Init overwrites this with 0.2, so whatever the Inspector holds has no effect; it is the
    /// delay between the start effect and the tail flight.
    /// </summary>
    [SerializeField,Header("升星特效播放时长")]
    float m_fStar1Time = 0.4f;
    [SerializeField,Tooltip("升星特效")]
    GameObject starUpEffect;

    [SerializeField,Tooltip("升星拖尾特效")]
    GameObject starUpTailEffect;

    [SerializeField,Tooltip("升星终结特效")]
    GameObject starUpEndEffect;

    /// <summary>
    /// Init also overwrites this with 0.01; it is the delay between the end effect and the stage-up
    /// check in StageUpEffect.
    /// </summary>
    [SerializeField,Header("升星第三部分特效时长")]
    float m_fStar3Time = 0.01f;
    [SerializeField, Tooltip("升阶特效")]
    GameObject stageUpEffect;

    /// <summary>
    /// Delay after the stage-up effect starts before OnEffectEnd and the final redraw run.
    /// </summary>
    [SerializeField,Header("升阶特效时长")]
    float m_fStageTime = 1.0f;
    #endregion

    /// <summary>
    /// Each of these four flags is passed by ref to LoadUiEffect and RemoveUiEffect with its own
    /// effect id, so a load and its matching remove share one flag.
    /// </summary>
    bool  bUpEffectTemp = false;
    bool  bUpTailEffectTemp = false;
    bool  bUpEndEffectTemp = false;
    bool  bStageUpEffectTemp = false;
    /// <summary>
    /// Set by RefreshEquipInfo to the list panel whose cell matches CurrEquip; the success handlers
    /// call PlayEffect on it.
    /// </summary>
    UiEquipStrengthenItemPanel m_CurrSelectItem;
    /// <summary>
    /// Built in Init only when consumeItemsTable is assigned, so every use of it checks for null.
    /// </summary>
    DynamicTable<UIConsumeItemPanel> consumeItems;
    UiEquipStrengthenLogic m_iLogic;
    /// <summary>
    /// Wires the panel to the logic and must run before ShowFinished, because every refresh reads
    /// m_iLogic, which is set here.
    /// </summary>
    public override void Init()
    {
      base.Init();

      // The cast is not checked, so the subscriptions below assume UiLogic is a
      // UiEquipStrengthenLogic.
      m_iLogic = UiLogic as UiEquipStrengthenLogic;
      m_iLogic.EventChooseEquip += OnChooseEquip;
      m_iLogic.EventStrongthenSuccess += OnEquipStrengthenSucceed;
      //绑定事件
      m_iLogic.EventOneKeyStrongthenSuccess += OnEquipOneKeyStrengthenSucceed;
      // Coin and bag changes only affect the cost display, so both handlers just call
      // RefreshStrengthenConsumes.
      m_iLogic.MoudlePlay.EventCoinNumChanged += OnConsumeItemsChanged;
      m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate += OnBagItemChanged;

      //时间不好控，使用默认时间
      m_fStar1Time = 0.2f;
      m_fStar3Time = 0.01f;

      if (consumeItemsTable != null)
      {
        // Each consume panel the table creates is passed to OnConsumeItemPanelLoaded, which hooks
        // its click to OnClickEquipCost.
        consumeItems = new DynamicTable<UIConsumeItemPanel>(m_iLogic,
          "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equipment_StrengthenWindow/equipmentstrengthenmaterial_Model.prefab",
          consumeItemsTable.transform, OnConsumeItemPanelLoaded);
      }

      // Each list panel gets the same UiLogic before its own Init, so its clicks and data go to
      // this panel's logic.
      if (equipItemPanels != null)
      {
        for (int i = 0; i < equipItemPanels.Length; i++)
        {
          if (equipItemPanels[i] != null)
          {
            equipItemPanels[i].UiLogic = UiLogic;
						equipItemPanels[i].Init();
          }
        }
      }
      // Starts the list scrolled to the top with the scrollbar shown.
      if(equipItemScroll && equipItemScroll.verticalScrollBar)
      { equipItemScroll.verticalScrollBar.value = 0;
        equipItemScroll.verticalScrollBar.gameObject.SetActive(true);}

      ToolsForUI.AddClickEvent(oneKeyStrongthenBtn, OnClickOneKeyStrengthen);

      // The tail and end effects start hidden; they are only shown partway through the star effect
      // chain.
      if (starUpTailEffect != null)
      { starUpTailEffect.SetActive(false);}
      if (starUpEndEffect != null)
      { starUpEndEffect.SetActive(false);}
      if (starUpEndEffect != null)
      { starUpEndEffect.SetActive(false);}

      // Lets the item logic trigger a list redraw; Release sets this back to null.
      m_iLogic.MoudlePlay.ItemLogic.StrengThenRedPoint = RefreshEquipItems;
    }

    /// <summary>
    /// OnChooseEquip runs first so StopAll is set and any leftover effects are hidden before the
    /// list and details are drawn.
    /// </summary>
    public override void ShowFinished()
    {
      OnChooseEquip();

      if (equipItemScroll != null)
      { equipItemScroll.ResetPosition();}

      RefreshEquipItems();
      RefreshEquipInfo();
      base.ShowFinished();
    }

    /// <summary>
    /// Pushes CellList into the fixed list panels by index; cells beyond the panel count are
    /// dropped, null cells are skipped, and panels past the end of CellList keep their old content.
    /// </summary>
    void RefreshEquipItems()
    {
      if (m_iLogic.EquipList != null)
      {
        if (equipItemPanels != null)
        {
          for (int i = 0; i < m_iLogic.CellList.Count; i++)
          {
            if (m_iLogic.CellList[i] != null)
            {
              if (m_iLogic.CellList[i] != null)
              {if (equipItemPanels.Length > i){
              equipItemPanels[i].SetItem(m_iLogic.CellList[i]);
                equipItemPanels[i].OnClickEvent = OnClickEquipItem;}}
            }
          }
        }
        // Reposition is needed after SetItem so the UITable lays out the panels again.
        if (m_uiEquipListTable != null){
        m_uiEquipListTable.Reposition();}
      }
    }

    /// <summary>
    /// A false result does nothing. On success StopAll must be cleared before ShowStarUpEffect, or
    /// each effect step would return at once; RefreshEquipInfo runs before PlayEffect so
    /// m_CurrSelectItem points at the current equipment.
    /// </summary>
    void OnEquipStrengthenSucceed(bool bSuccess, CEquipItemCell aEquip)
    {
      if (bSuccess)
      {StopAll = false;
        ShowStarUpEffect();
        RefreshEquipItems();
        RefreshEquipInfo();
        if (m_CurrSelectItem)
        { m_CurrSelectItem.PlayEffect();}
      }
    }

    /// <summary>
    /// Same flow as a single strengthen, but it also scrolls the list so the current equipment
    /// stays in view.
    /// </summary>
    void OnEquipOneKeyStrengthenSucceed(bool bSuccess, CEquipItemCell aEquip)
    {
      if (bSuccess)
      {StopAll = false;
        ShowStarUpEffect();

        RefreshEquipItems();

        if (equipItemScroll && equipItemScroll.verticalScrollBar)
        {
          float scrollposition = 0;

          // The first five rows need no scrolling; only positions past them move the scrollbar.
          int itemalinewithoutbottom = 5;

          int equippos = 0;

          int equipitemcount = equipItemPanels.Length;


          // equippos is the 1-based position of the panel showing CurrEquip, or 0 when none
          // matches, which leaves the scrollbar at 0.
          for (int i = 0; i < equipitemcount; i++)
          {
            if (equipItemPanels[i].cellInfo == m_iLogic.CurrEquip)
            {
              equippos = i + 1;
              break;
            }
          }
          if (equippos > itemalinewithoutbottom)
          {
            // Example: 12 panels with CurrEquip in the eighth gives (8 - 5) / (12 - 5) = 3/7,
            // about 0.43 of the scroll range.
            scrollposition = (float)(equippos - itemalinewithoutbottom) / (float)(equipitemcount - itemalinewithoutbottom);
          }

          equipItemScroll.verticalScrollBar.value = scrollposition;
        }
        RefreshEquipInfo();

        if (m_CurrSelectItem)
        { m_CurrSelectItem.PlayEffect(); }
      }
    }

    #region//特效播放
    void Update(){}

    /// <summary>
    /// First step of the star effect chain: restart the start effect, then after m_fStar1Time fly
    /// the tail effect toward a star.
    /// </summary>
    void ShowStarUpEffect()
    {
      if(StopAll)
      { return;}
      // Turning the object off before loading and turning it on again restarts the effect even if
      // it is still playing.
      if (starUpEffect != null)
      { starUpEffect.SetActive(false);}

      if (starUpEffect != null)
      { LoadUiEffect(91101023,starUpEffect.transform, ref bUpEffectTemp);
      starUpEffect.SetActive(true);}
      if (starUpTailEffect != null)
      { starUpTailEffect.SetActive(false);}

      // Pending callbacks under effectTimeObj are stopped first, so repeated successes do not
      // stack several chains.
      TimeCallBack.StopAllSelf(effectTimeObj);

      // The target star index is GetStrengthenStars of strengthenLevel - 1, read from CurrEquip
      // when the timer fires, not when it is set.
      TimeCallBack.DelegateNormalCallBack aCallBack = (object a) =>{
      ShowStarUpTailEffect(EquipStrengthData.GetStrengthenStars(m_iLogic.CurrEquip.strengthenLevel - 1));
      };
      TimeCallBack.BeginForNormalCallBack(effectTimeObj, m_fStar1Time, aCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// Second step: tweens the tail effect from its start position to the given star in
    /// equipCellStars, and moves to ShowStarUpEndEffect when the tween ends.
    /// </summary>
    void ShowStarUpTailEffect(int index)
    {
      if(StopAll)
      { return;}
      // An index outside m_arrStars, or a missing star row, ends the chain here, and the end and
      // stage-up steps never run.
      if (index < 0 || equipCellStars == null || equipCellStars.m_arrStars == null || equipCellStars.m_arrStars.Length <= index)
      { return;}

      if(equipCellStars.m_arrStars[index] == null)
      { return;}

      // The tween is reset and its target set to the star's local position, so each run flies from
      // the same start point.
      if(starUpTweenPos != null)
      { starUpTweenPos.ResetToBeginning();
        starUpTweenPos.to = equipCellStars.m_arrStars[index].transform.localPosition;
        starUpTweenPos.PlayForward();
        // Removing before adding keeps exactly one onFinished handler, however many times this
        // runs.
        EventDelegate.Remove(starUpTweenPos.onFinished, ShowStarUpEndEffect);
        EventDelegate.Add(starUpTweenPos.onFinished, ShowStarUpEndEffect);}
      else
      { ShowStarUpEndEffect();}

      if(starUpTailEffect != null)
      { starUpTailEffect.SetActive(false);}
 
      if(starUpTailEffect != null)
      { LoadUiEffect(91101021,starUpTailEffect.transform, ref bUpTailEffectTemp);
        starUpTailEffect.SetActive(true);

        // Clearing trails and particles drops what was drawn at the previous position.
        // Without it, the reused tail would streak from its last location.
        TrailRenderer[] trails = starUpTailEffect.GetComponentsInChildren<TrailRenderer>();
        for (int i = 0; i < trails.Length; ++i)
        {
          trails[i].Clear();
        }
        ParticleSystem[] particles = starUpTailEffect.GetComponentsInChildren<ParticleSystem>();
        for (int i = 0; i < particles.Length; ++i)
        {
          particles[i].Clear();
        }}

 
      if (starUpEndEffect != null)
      { starUpEndEffect.SetActive(false);}
    }

    /// <summary>
    /// Third step: snaps the tween to its end, shows the end effect, then after m_fStar3Time checks
    /// for a stage change.
    /// </summary>
    void ShowStarUpEndEffect()
    {
      if(StopAll)
      { return;}
      // The handler removes itself so later tween finishes do not call it again.
      if(starUpTweenPos != null)
      { starUpTweenPos.value = starUpTweenPos.to;
        EventDelegate.Remove(starUpTweenPos.onFinished, ShowStarUpEndEffect);
      }
 
      if (starUpTailEffect != null)
      { starUpTailEffect.SetActive(false);}
 
      if (starUpEndEffect != null)
      { starUpEndEffect.SetActive(false); }

      if (starUpEndEffect != null)
      { LoadUiEffect(91101022,starUpEndEffect.transform, ref bUpEndEffectTemp);
      starUpEndEffect.SetActive(true);}

      TimeCallBack.DelegateNormalCallBack aCallBack = (object a) =>{
      if(StopAll)
      { return;}
      StageUpEffect();
      };
      TimeCallBack.BeginForNormalCallBack(effectTimeObj, m_fStar3Time, aCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// Plays the stage-up effect, then after m_fStageTime hides the effects and redraws the list
    /// and details.
    /// </summary>
    void ShowStageUpEffect()
    {
      if(StopAll)
      { return;}
      if (stageUpEffect != null)
      { stageUpEffect.SetActive(false); }

      if (stageUpEffect != null)
      { LoadUiEffect(91101024,stageUpEffect.transform, ref bStageUpEffectTemp);
      stageUpEffect.SetActive(true);}
 
      // This callback has no StopAll check; OnChooseEquip instead stops it through
      // TimeCallBack.StopAllSelf on effectTimeObj.
      TimeCallBack.DelegateNormalCallBack aCallBack = (object a) =>{
      OnEffectEnd();
      RefreshEquipItems();
      RefreshEquipInfo();
  };
      TimeCallBack.BeginForNormalCallBack(effectTimeObj, m_fStageTime, aCallBack, TimeCallBack.E_Style.E_Style_Once);
    }

    /// <summary>
    /// Final branch of the chain. When the new star count is 0, the star row is first drawn full
    /// (10 of 10) and the stage-up effect plays; any other count just ends the chain.
    /// </summary>
    void StageUpEffect()
    {
      if(StopAll)
      { return;}
      if (equipCellStars){
      if (m_iLogic.CurrEquip.GetStrengthenStars() == 0){
      equipCellStars.SetStar(10, 10);
      ShowStageUpEffect();}
      else
      { OnEffectEnd();}}
      else
      { OnEffectEnd();}
    }

    /// <summary>
    /// Hides the start, tail and stage-up effects; the end effect is left as it is.
    /// </summary>
    void OnEffectEnd()
    {
      if (starUpEffect != null)
      { starUpEffect.SetActive(false);}
      if (starUpTailEffect != null)
      { starUpTailEffect.SetActive(false);}
      if (stageUpEffect != null)
      { stageUpEffect.SetActive(false);}
    }
    #endregion



    void OnConsumeItemPanelLoaded(UIConsumeItemPanel item)
    {
      item.OnClickEvent += OnClickEquipCost;
    }

    /// <summary>
    /// Selecting a list item only tells the logic; the redraw comes back through EventChooseEquip
    /// and OnChooseEquip.
    /// </summary>
    void OnClickEquipItem(CEquipItemCell cellInfo)
    {
      m_iLogic.ChooseEquip(cellInfo);
    }

    /// <summary>
    /// A click on a consume panel asks the logic to acquire that item, with the count that panel
    /// reports as needed.
    /// </summary>
    void OnClickEquipCost(int itemId, int _neednum)
    {
      m_iLogic.ToGetCostItem(itemId, _neednum);
    }

    /// <summary>
    /// Checks costs locally before asking the logic to strengthen. Coin is checked first, then each
    /// material in table order; the first shortfall opens the matching acquire flow and stops.
    /// </summary>
    [BomberUiMethodEditor]
    void OnClickStrengthen()
    {RefreshEquipItems();
      RefreshEquipInfo();
      if (m_iLogic.CurrEquip != null)
      {
        // The cost row is the one for the next level, strengthenLevel + 1.
        EquipStrengthData aData = EquipStrengthData.GetStrengthData(m_iLogic.CurrEquip.strengthenLevel + 1);
        //判断银子是否充足
        int  nCurCoin = m_iLogic.MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Gold);
        // The coin cost is the first silverCost entry, or 0 when that array is null, empty or
        // starts with null, so the coin check then always passes.
        int costcointype = aData.silverCost!=null &&  aData.silverCost.Length > 0 && aData.silverCost[0] != null ? aData.silverCost[0].nNumber:0;
        if (costcointype > nCurCoin)
        {
          m_iLogic.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Gold, costcointype);
          return;
        }

        //判断材料是否充足
     
        for (int i = 0; i < aData.costs.Length; i++)
        {
          int itemcountigonebind = 0;
          itemcountigonebind = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aData.costs[i].nItemDataID, true);

          int needitemnum = aData.costs[i].nNumber;

          // Example: need 5 and own 2 asks ToGetCostItem for the missing 3.
          if (needitemnum > itemcountigonebind)
          {
            m_iLogic.ToGetCostItem(aData.costs[i].nItemDataID, needitemnum - itemcountigonebind);
            return;
          }
        }

        // Reached only when coin and every material in aData.costs are enough.
        m_iLogic.StrongthenEquip();
      }
    }

    /// <summary>
    /// Unlike OnClickStrengthen, it does no local cost check and leaves everything to
    /// OneKeyStrongthenEquip.
    /// </summary>
    void OnClickOneKeyStrengthen(GameObject obj)
    {
      RefreshEquipItems();
      RefreshEquipInfo();
      if (m_iLogic != null)
      {
        m_iLogic.OneKeyStrongthenEquip();
      }
    }

    /// <summary>
    /// Asks the logic to acquire item 50000001 with a needed count of 0; RefreshStrengthenConsumes
    /// counts the same item id for the coin label.
    /// </summary>
    [BomberUiMethodEditor]
    void OnClickGetSilver()
    {
      m_iLogic.ToGetCostItem(50000001, 0);
    }

    [BomberUiMethodEditor]
    void OnClickShowEquipTips()
    {
      // Created on first use and reused afterwards; Release closes it.
      if (m_aItemTipsLogic == null)
      { m_aItemTipsLogic = new UiItemTipsLogic(CGameMaster.Instance.MoudlePlay); }
      m_aItemTipsLogic.OpenWithItemInfo((CEquipItemInfo)(m_iLogic.CurrEquip as CItemBaseCell).Meta, UiLogic, null, false, true, false, false, true);
    }

    UiItemTipsLogic m_aItemTipsLogic;

    /// <summary>
    /// Redraws the detail side for CurrEquip. With no equipment or no Meta it shows the empty view
    /// and clears every list selection; otherwise it fills the icon, stars and texts, properties
    /// and costs, then picks which button or notice to show.
    /// </summary>
    void RefreshEquipInfo()
    {
      if (m_iLogic == null)
      {
        return;
      }
      if (m_iLogic.CurrEquip != null && (m_iLogic.CurrEquip as CItemBaseCell).Meta != null)
      {
        if (leftRoot != null)
        { leftRoot.SetActive(true); }
        if (emptyEquipObj != null)
        { emptyEquipObj.SetActive(false); }
        if ((m_iLogic.CurrEquip as CItemBaseCell).Meta != null)
        {
          if (equipCellIcon != null)
          {
            SetIcon(equipCellIcon,(m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.icon);
            SetEquipTag(equipCellTag,(m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData);
          }

          if (equipCellQuality != null)
          {
            SetQualityIcon(equipCellQuality, (m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.quality);
          }
        }

        if (equipCellStars)
        {
          equipCellStars.SetStar(m_iLogic.CurrEquip.GetStrengthenStars(), 10);
        }

        if (equipCellLevel)
        {
          equipCellLevel.text = CTools.GetTextByStrID(90095243, string.Empty + m_iLogic.CurrEquip.GetStrengthenStars());
        }

        if (equipCellStage)
        {
          equipCellStage.text = CTools.GetTextByStrID(90095003, string.Empty + m_iLogic.CurrEquip.GetStrengthenStage());
        }

        //装备属性
        RefreshEquipProperties();

        //强化消耗
        RefreshStrengthenConsumes();

        // Every button and notice is hidden first, so only the branch taken below decides what
        // ends up visible.
        if (strongthenBtn != null)
        { strongthenBtn.SetActive(false); }

        if (levelIsTopObj != null)
        { levelIsTopObj.SetActive(false); }
        if (equipCellStars.transform.parent != null)
        { equipCellStars.transform.parent.gameObject.SetActive(true); }
        if (levelIsNotTopObj != null)
        { levelIsNotTopObj.SetActive(false); }
        if (levelNotEnoughLabel != null)
        { levelNotEnoughLabel.gameObject.SetActive(false); }


        // No strengthen data for the next level means the top level is reached, and the else
        // branch shows levelIsTopObj and hides the star row.
        EquipStrengthData aData = EquipStrengthData.GetStrengthData(m_iLogic.CurrEquip.strengthenLevel + 1);

        if (aData != null)
        {
          if (levelIsNotTopObj != null)
          { levelIsNotTopObj.SetActive(true); }

          bool bLevelNotEnough = false;
          // upgrade_lim above 1000000 is compared, minus 1000000, with RolePeakLevel; otherwise it
          // is compared with RoleLevel. Example: 1000050 is short when RolePeakLevel is below 50.
          if (aData.upgrade_lim > 1000000)
          {
            bLevelNotEnough = m_iLogic.MoudlePlay.RoleInfo.RolePeakLevel < aData.upgrade_lim - 1000000;
          }
          else
          { bLevelNotEnough = m_iLogic.MoudlePlay.RoleInfo.RoleLevel < aData.upgrade_lim; }

          if (bLevelNotEnough)
          {
            if (levelNotEnoughLabel != null)
            {
              if (aData.upgrade_lim > 1000000)
              {
                levelNotEnoughLabel.text = CTools.GetTextByStrID(90095005, string.Empty + (aData.upgrade_lim - 1000000));
              }
              else
              {
                levelNotEnoughLabel.text = CTools.GetTextByStrID(90095001, string.Empty + aData.upgrade_lim);
              }
              levelNotEnoughLabel.gameObject.SetActive(true);
            }
          }
          else
          {
            if (strongthenBtn != null)
            { strongthenBtn.SetActive(true); }
            // Even with the button shown, the cap notice appears when the next level would pass
            // the equipment's upgrade_max_level.
            if ((m_iLogic.CurrEquip as CItemBaseCell).Meta != null && m_iLogic.CurrEquip.strengthenLevel + 1 > (m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level
              && equipCanntStrongLabel != null)
            {
              ToolsForUI.FastSetActive(equipCanntStrongLabel, true);
            }

          }
          if (consumeItemsTable != null)
          { consumeItemsTable.Reposition(); }
        }
        else
        {
          if (levelIsTopObj != null)
          { levelIsTopObj.SetActive(true); }
          if (equipCellStars.transform.parent != null)
          { equipCellStars.transform.parent.gameObject.SetActive(false); }
        }

      }
      else
      {
        if (leftRoot != null)
        { leftRoot.SetActive(false); }//装备cell也要隐藏
        if (emptyEquipObj != null)
        { emptyEquipObj.SetActive(true); }

        if(equipItemPanels!= null)
        {
        for (int i = 0; i < equipItemPanels.Length; i++)
        { equipItemPanels[i].SetSelected(false);}}
      }
      // Marks the panel whose cellInfo is the same reference as CurrEquip; when none matches,
      // m_CurrSelectItem keeps its previous value.
      if (equipItemPanels != null)
      {
        for (int i = 0; i < equipItemPanels.Length; i++)
        {
          if (equipItemPanels[i].cellInfo == m_iLogic.CurrEquip)
          {
            equipItemPanels[i].SetSelected(true);
            m_CurrSelectItem = equipItemPanels[i];
          }
          else
          { equipItemPanels[i].SetSelected(false); }
        }
      }
    }

    /// <summary>
    /// Set by OnChooseEquip and cleared by the two success handlers; each effect step returns early
    /// while it is true.
    /// </summary>
    bool StopAll = false;

    /// <summary>
    /// StopAll is set before anything else, so any effect step still queued returns at once; then
    /// pending timers are stopped and all four effect objects hidden.
    /// </summary>
    void OnChooseEquip()
    {StopAll = true;
      RefreshEquipInfo();

      //清空强化特效
      TimeCallBack.StopAllSelf(effectTimeObj);
      if (starUpEffect != null)
      { starUpEffect.SetActive(false); }
      if (starUpTailEffect != null)
      { starUpTailEffect.SetActive(false); }
      if (starUpEndEffect != null)
      { starUpEndEffect.SetActive(false); }


      if (stageUpEffect != null)
      { stageUpEffect.SetActive(false); }
    }

    /// <summary>
    /// Works out current and next-level properties through GetCaculatedEquip and hands them to
    /// RefreshEquipPropItems.
    /// </summary>
    void RefreshEquipProperties()
    {
      if (m_iLogic.CurrEquip != null && (m_iLogic.CurrEquip as CItemBaseCell).Meta != null)
      {

        // The level is clamped to upgrade_max_level, so a level above the cap is shown with the
        // capped properties.
        int strengthenLevel = Mathf.Min(m_iLogic.CurrEquip.strengthenLevel, (m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level);

        CEquipItemInfo equipItemInfo = m_iLogic.MoudlePlay.ItemLogic.GetCaculatedEquip((m_iLogic.CurrEquip as CItemBaseCell).Meta as CEquipItemInfo, strengthenLevel);
        CEquipItemInfo nextItemInfo = null;
        // Next-level properties exist only below the cap; at the cap nextItemInfo stays null and
        // the cap notice shows the maximum stage and stars.
        if ((m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level > m_iLogic.CurrEquip.strengthenLevel)
        {
          nextItemInfo = m_iLogic.MoudlePlay.ItemLogic.GetCaculatedEquip((m_iLogic.CurrEquip as CItemBaseCell).Meta as CEquipItemInfo, m_iLogic.CurrEquip.strengthenLevel + 1);
        }

        if (nextItemInfo != null)
        {
          RefreshEquipPropItems(equipItemInfo.ltPropBase, equipItemInfo.ltPropStrengthenAddBase, nextItemInfo.ltPropBase, nextItemInfo.ltPropStrengthenAddBase);
        }
        else
        {
          RefreshEquipPropItems(equipItemInfo.ltPropBase, equipItemInfo.ltPropStrengthenAddBase, null, null);
        }

        if (equipCanntStrongLabel != null)
        {
          if (nextItemInfo != null)
          { equipCanntStrongLabel.gameObject.SetActive(false); }
          else
          {
            equipCanntStrongLabel.gameObject.SetActive(true);
            equipCanntStrongLabel.text =   CTools.GetTextByStrID(90095002,
              EquipStrengthData.GetStrengthenStage((m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level),
              EquipStrengthData.GetStrengthenStars((m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level));
          }
        }
      }
      else
      {
        // With no equipment every property row is cleared so no stale values remain.
        for (int i = 0; i < props.Length; ++i)
        {
          if (props[i] != null)
          { props[i].Clear(); }
        }
      }
      if (propTable != null)
      { propTable.Reposition(); }
    }

    /// <summary>
    /// Fills each property row from baseProps by index; rows past baseProps.Count are cleared.
    /// addProps and the next lists are read at the same indexes, so they must be at least as long.
    /// </summary>
    void RefreshEquipPropItems(List<CEquipItemPropInfo> baseProps, List<CEquipItemPropInfo> addProps, List<CEquipItemPropInfo> nextBaseProps, List<CEquipItemPropInfo> nextAddProps)
    {
      for (int i = 0; i < props.Length; ++i)
      {
        if (baseProps.Count > i)
        {
          // Mirrors the nextItemInfo check in RefreshEquipProperties, so the null next lists are
          // never indexed.
          if (m_iLogic.CurrEquip.strengthenLevel + 1 > (m_iLogic.CurrEquip as CItemBaseCell).Meta.aModelData.equip.upgrade_max_level)
          { props[i].SetInfo(baseProps[i], addProps[i], null, null); }
          else
          { props[i].SetInfo(baseProps[i], addProps[i], nextBaseProps[i], nextAddProps[i]); }
        }
        else
        {
          props[i].Clear();
        }
      }
    }

    void OnConsumeItemsChanged(E_CoinType coinType, int lastValue, int newValue)
    {
      RefreshStrengthenConsumes();
    }

    void OnBagItemChanged(CBagInfo bagInfo, E_BagUpdateType eType)
    {
      RefreshStrengthenConsumes();
    }

    /// <summary>
    /// 刷新升级消耗的道具
    /// </summary>
    void RefreshStrengthenConsumes()
    {
      // With no current equipment the cost display is left unchanged.
      if (m_iLogic == null || m_iLogic.CurrEquip == null)
      { return; }

      EquipStrengthData aData = EquipStrengthData.GetStrengthData(m_iLogic.CurrEquip.strengthenLevel + 1);


      if (aData != null)
      {
        if (consumeItems != null)
        {
          // Resizes the pool to one panel per cost entry; panels beyond the cost list get
          // SetItems(-1, 0, 0).
          consumeItems.Resize(aData.costs.Length, true);

          for (int i = 0; i < consumeItems.Count; ++i)
          {
            if (aData.costs.Length > i)
            {
              int itemcountigonebind = 0;
              itemcountigonebind = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(aData.costs[i].nItemDataID, true);

              int neednum = aData.costs[i].nNumber;

              consumeItems[i].SetItems(aData.costs[i].nItemDataID, itemcountigonebind, neednum);
            }
            else
            {
              consumeItems[i].SetItems(-1, 0, 0);
            }
          }
        }


        if (consumeItemsTable != null)
        { consumeItemsTable.Reposition(); }
        //银币
        if (silverConsumeLabel != null)
        {
          int itemcountigonebind = 0;
          // The coin label compares the cost with the bag count of item 50000001, not with the
          // currency that OnClickStrengthen checks.
          itemcountigonebind = m_iLogic.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(50000001, true);

          int neednum = aData.silverCost!=null && aData.silverCost.Length > 0 && aData.silverCost[0] != null ? aData.silverCost[0].nNumber :0;

          // When short, the number is wrapped in text 90095078 instead of being shown bare.
          bool bEnough = neednum <= itemcountigonebind;
          if (bEnough)
          {
            silverConsumeLabel.text = neednum + "";
          }
          else
          {
            silverConsumeLabel.text = CTools.GetTextByStrID(90095078, neednum + "");
          }
        }
      }
    }

    /// <summary>
    /// Undoes Init: the effects are removed with the same ids and flags they were loaded with,
    /// panels and pools are released, timers stopped, and every handler and delegate set in Init is
    /// removed.
    /// </summary>
    public override void Release()
    {
      if (starUpTailEffect != null)
      { RemoveUiEffect(91101021,starUpTailEffect.transform, ref bUpTailEffectTemp); }
      if (starUpEndEffect != null)
      { RemoveUiEffect(91101022,starUpEndEffect.transform, ref bUpEndEffectTemp); }
      if (starUpEffect != null)
      { RemoveUiEffect(91101023,starUpEffect.transform, ref bUpEffectTemp); }
      if (stageUpEffect != null)
      { RemoveUiEffect(91101024,stageUpEffect.transform, ref bStageUpEffectTemp); }

      if (equipItemPanels != null)
      {
        for (int i = 0; i < equipItemPanels.Length; i++)
        {
          equipItemPanels[i].Release();
        }
      }
      if (consumeItems != null)
      { consumeItems.Clear(); consumeItems = null; }

      if (m_aItemTipsLogic != null)
      { m_aItemTipsLogic.Close(); m_aItemTipsLogic = null; }

      //清空强化特效
      TimeCallBack.StopAllSelf(effectTimeObj);

      // These removals must match the subscriptions in Init exactly, or the logic would keep
      // calling into this released panel.
      m_iLogic.EventChooseEquip -= OnChooseEquip;
      m_iLogic.EventStrongthenSuccess -= OnEquipStrengthenSucceed;
      m_iLogic.EventOneKeyStrongthenSuccess -= OnEquipOneKeyStrengthenSucceed;
      m_iLogic.MoudlePlay.EventCoinNumChanged -= OnConsumeItemsChanged;
      m_iLogic.MoudlePlay.ItemLogic.EventOnBagUpdate -= OnBagItemChanged;
      m_iLogic.MoudlePlay.ItemLogic.StrengThenRedPoint = null;

      ToolsForUI.AddClickEvent(oneKeyStrongthenBtn, null);
      m_CurrSelectItem = null;
      base.Release();
    }
     /// <summary>
     /// Shared key for every TimeCallBack call here, so a single StopAllSelf cancels the whole
     /// effect chain.
     /// </summary>
     object effectTimeObj = new object();
  }
}

/*
 * Drives the details view of a selected national treasure. It tracks which list index is selected
 * and checks item costs locally before sending level-up, grade-up, chart upgrade, random chart
 * stunt and use requests to the server. It also computes a combat score from configuration and
 * server treasure data. Selection changes flow into the treasure list logic and out through the
 * delegates and events that the view subscribes to. GetGsValue fills five per-source property
 * dictionaries and sums them into a total, and Close discards them. Open must register the prefabs
 * before the base open, and Close resets the selection to -1.
 */
namespace RENLABEX.Ui
{
    using RENLABEX.Data;
    using RENLABEX.Game;
    using RENLABEX.Net;
    using LiteExtra;
    using LitJson;
    using message;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Holds no view objects itself. It reaches the view only through its delegate members, and
    /// reaches game state through the CMoudlePlay passed to the constructor.
    /// </summary>
    public class UiNationalTreasureDetailsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Coin types shown in the currency bar, filled by InitLogic from the menu button config.
        /// It stays null if that config entry is missing.
        /// </summary>
        private List<E_CoinType> m_ltShowCurrency;
        /// <summary>
        /// Per-source property totals keyed by property ID, rebuilt on each GetGsValue call: basic,
        /// training (strengthen plus advanced), inlay (gems plus activated extras), chart, and
        /// their sum. Each is created on first use and set back to null by ClearProperty.
        /// </summary>
        private Dictionary<int, IdAndFloatValue> m_dicBasicProperty;
        private Dictionary<int, IdAndFloatValue> m_dicTrainProperty;
        private Dictionary<int, IdAndFloatValue> m_dicInlayProperty;
        private Dictionary<int, IdAndFloatValue> m_dicChartProperty;
        private Dictionary<int, IdAndFloatValue> m_dicAllProperty;
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// -1 means nothing is selected. The value is an index into the treasure list, not a data
        /// ID, and the action methods convert it with the ByIndxe lookups before using it.
        /// </summary>
        private int m_nCurrSelectItemIdx = -1;
        /// <summary>
        /// The same paths are repeated as literals in Open, so a renamed prefab must be changed in
        /// both places.
        /// </summary>
        private const string strNationalTreasureDetailsWindow = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_DetailsWindow.prefab";
        public const string strNationalTreasureModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureMainWindow_TreasureModel.prefab";
        public const string strNationalTreasurePropertyModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab";
        public const string strNationalTreasureItemCurrencySmallModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab";
        public const string strNationalTreasureExtraPropertyModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_ExtraPropertyModel.prefab";
        public const string strNationalTreasureChartHoleModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartHoleModel.prefab";
        public const string strNationalTreasureChartStuntModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel.prefab";
        public const string strNationalTreasureChartStuntIconModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel_icon.prefab";
        public const string strNationalTreasureChartStuntPreviewModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel.prefab";
        public const string strNationalTreasureChartStuntPreviewIconModel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel_icon.prefab";

        /// <summary>
        /// Plain public delegate fields, unlike the two event members, so outside code can invoke
        /// them or replace every subscriber with one assignment. Each is null-checked where this
        /// class raises it.
        /// </summary>
        public DelegateChangeUiStage EventChangeUiStage;

        public event DelegateCheckedNationalTreasureItem EventCheckedNationalTreasureItem;

        public DelegateDisposeGuide EventDisposeGuide;

        public DelegateInlayEffectAniPlayFinished EventInlayEffectAniPlayFinished;

        public event DelegateSelectedNationalTreasureItem EventSelectedNationalTreasureItem;

        public DelegateSetNationalTreasureButtonActive EventSetNationalTreasureButtonActive;

        public UiNationalTreasureDetailsLogic(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Empties and drops all five property dictionaries. GetGsValue recreates any that are
        /// null, so a score calculation after this still works and only costs new allocations.
        /// </summary>
        private void ClearProperty()
        {
            if (this.m_dicBasicProperty != null)
            {
                this.m_dicBasicProperty.Clear();
                this.m_dicBasicProperty = null;
            }
            if (this.m_dicTrainProperty != null)
            {
                this.m_dicTrainProperty.Clear();
                this.m_dicTrainProperty = null;
            }
            if (this.m_dicInlayProperty != null)
            {
                this.m_dicInlayProperty.Clear();
                this.m_dicInlayProperty = null;
            }
            if (this.m_dicChartProperty != null)
            {
                this.m_dicChartProperty.Clear();
                this.m_dicChartProperty = null;
            }
            if (this.m_dicAllProperty != null)
            {
                this.m_dicAllProperty.Clear();
                this.m_dicAllProperty = null;
            }
        }

        /// <summary>
        /// Raises EventDisposeGuide only while a guide is running whose token appears in the
        /// configured guide-task field. It passes the list index of the configured guide treasure,
        /// not its data ID.
        /// </summary>
        public void DisposeGuide()
        {
            if ((this.MoudlePlay.UIGuideLogic.CurState == UiGuideLogic.State.Runing) && NationalTreasureConfigData.Get().strGuideTaskField.Contains(this.MoudlePlay.UIGuideLogic.GuideToken))
            {
                int nGuideTreasureIndex = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureIndexByDataID(NationalTreasureConfigData.Get().nGuideTreasureID);
                if (this.EventDisposeGuide != null)
                {
                    this.EventDisposeGuide(nGuideTreasureIndex);
                }
            }
        }

        /// <summary>
        /// Chart upgrade needs two checks before the request is sent. Every hole must have reached
        /// the level limit from the level-up row for the current chart level, and every consumed
        /// item must be held in the required count. A missing server record or level-up row ends
        /// the method silently.
        /// </summary>
        public void DoChartUpgrade()
        {
            int currTreasureID = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(this.CurrSelectItemIdx);
            Treasure nationalTreasureSvrByID = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(currTreasureID);
            if (nationalTreasureSvrByID != null)
            {
                int level = nationalTreasureSvrByID.chartInfo.level;
                NationalTreasureChartLevelUpData nationalTreasureChartLevelUpData;
                if (this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out nationalTreasureChartLevelUpData, currTreasureID, level))
                {
                    if (!this.MoudlePlay.NationalTreasureLogic.CheckAllHoleLevel(currTreasureID, nationalTreasureChartLevelUpData.nLevelUpLimit))
                    {
                        // The notice text is formatted with the required hole level taken from the
                        // level-up row.
                        this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162105, new object[] { nationalTreasureChartLevelUpData.nLevelUpLimit }), 0, true, false);
                    }
                    else
                    {
                        // Stops at the first short item. The notice appears only when that item
                        // has an ItemBaseData entry, but the method returns on any shortfall, so
                        // no request is sent either way. This check uses GetItemCount with false,
                        // while the other cost checks use GetItemCountIgnoreBind with true.
                        foreach (IdAndIntValue value2 in nationalTreasureChartLevelUpData.ltLevelUpConsume)
                        {
                            if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCount(value2.nID, false) < value2.nValue)
                            {
                                ItemBaseData data;
                                if (AData<ItemBaseData>.Dict.TryGetValue(value2.nID, out data))
                                {
                                    this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104), 0, true, false);
                                }
                                return;
                            }
                        }
                        this.SendCTreasureChartLevelUpMsg1717(currTreasureID);
                    }
                }
            }
        }

        /// <summary>
        /// Grade-up reads the strengthen row for the selected index, and that row's nAdvancedUp
        /// picks the advanced row whose consumption list is checked. A missing strengthen row, a
        /// negative nAdvancedUp or a missing advanced row ends the method with nothing sent.
        /// </summary>
        public void DoGradeUp()
        {
            NationalTreasureAdvancedData data2;
            NationalTreasureData nationalTreasureDataByIndxe = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(this.m_nCurrSelectItemIdx);
            if (nationalTreasureDataByIndxe != null)
            {
                NationalTreasureStrengthenData data;
                if (this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenDataByIndxe(out data, this.m_nCurrSelectItemIdx) && (data.nAdvancedUp >= 0))
                {
                    if (!this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureAdvancedData(out data2, data.nAdvancedUp))
                    {
                        return;
                    }
                    foreach (IdAndIntValue value2 in data2.ltAdvancedUpConsume)
                    {
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(value2.nID, true) < value2.nValue)
                        {
                            ItemBaseData data3;
                            if (AData<ItemBaseData>.Dict.TryGetValue(value2.nID, out data3))
                            {
                                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104), 0, true, false);
                            }
                            return;
                        }
                    }
                    this.SendCTreasureGradeUpMsg1705(nationalTreasureDataByIndxe.iId);
                }
            }
        }

        /// <summary>
        /// Checks the level-up cost from the strengthen row for the selected index and returns on
        /// the first short item.
        /// </summary>
        public void DoLevelUp()
        {
            NationalTreasureStrengthenData data;
            NationalTreasureData nationalTreasureDataByIndxe = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(this.m_nCurrSelectItemIdx);
            if (nationalTreasureDataByIndxe != null)
            {
                if (this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenDataByIndxe(out data, this.m_nCurrSelectItemIdx))
                {
                    foreach (IdAndIntValue value2 in data.ltTreasureLvlupConsume)
                    {
                        if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(value2.nID, true) < value2.nValue)
                        {
                            ItemBaseData data2;
                            if (AData<ItemBaseData>.Dict.TryGetValue(value2.nID, out data2))
                            {
                                this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162104), 0, true, false);
                            }
                            return;
                        }
                    }
                }
                // This send sits outside the strengthen-row check. When no strengthen row is
                // found, the cost check is skipped and the request is still sent.
                this.SendCTreasureLevelUpMsg1703(nationalTreasureDataByIndxe.iId);
            }
        }

        /// <summary>
        /// The random chart stunt cost comes from the treasure config's ltRandomSkillCondition, not
        /// from a level-dependent row, and a shortfall shows its own notice text.
        /// </summary>
        public void DoRandomChartStunt()
        {
            NationalTreasureData nationalTreasureDataByIndxe = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(this.CurrSelectItemIdx);
            if (nationalTreasureDataByIndxe != null)
            {
                foreach (IdAndIntValue value2 in nationalTreasureDataByIndxe.ltRandomSkillCondition)
                {
                    if (this.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(value2.nID, true) < value2.nValue)
                    {
                        ItemBaseData data;
                        if (AData<ItemBaseData>.Dict.TryGetValue(value2.nID, out data))
                        {
                            this.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90162127), 0, true, false);
                        }
                        return;
                    }
                }
                this.SendCRandomTreasureChartStuntStockMsg1740(nationalTreasureDataByIndxe.iId);
            }
        }

        /// <summary>
        /// Sends the use request without any local check. The current index is passed to the ID
        /// lookup as it is, even -1.
        /// </summary>
        public void DoUseTreasure()
        {
            int nTreasureID = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(this.CurrSelectItemIdx);
            this.SendCUseTreasureMsg1742(nTreasureID);
        }

        /// <summary>
        /// Fills the caller's list with the selected treasure's stunt stock: nID is the stunt ID,
        /// and nValue is 1 if CheckStuntActivateByID reports it active, else 0. The list is created
        /// if null and always cleared first. With no server record, no chart or no stock, the
        /// caller gets an empty list.
        /// </summary>
        public void GetStuntList(ref List<IdAndIntValue> ltStunt)
        {
            if (ltStunt == null)
            {
                ltStunt = new List<IdAndIntValue>();
            }
            ltStunt.Clear();
            Treasure nationalTreasureSvrByIndex = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByIndex(this.CurrSelectItemIdx);
            if (((nationalTreasureSvrByIndex != null) && (nationalTreasureSvrByIndex.chartInfo != null)) && ((nationalTreasureSvrByIndex.chartInfo.stuntStocks != null) && (nationalTreasureSvrByIndex.chartInfo.stuntStocks.Count != 0)))
            {
                for (int i = 0; i < nationalTreasureSvrByIndex.chartInfo.stuntStocks.Count; i++)
                {
                    int nID = nationalTreasureSvrByIndex.chartInfo.stuntStocks[i];
                    bool flag = this.MoudlePlay.NationalTreasureLogic.CheckStuntActivateByID(nationalTreasureSvrByIndex.id, nID);
                    IdAndIntValue item = new IdAndIntValue {
                        nID = nID,
                        nValue = flag ? 1 : 0
                    };
                    ltStunt.Add(item);
                }
                // Puts active stunts first, then sorts by descending ID within each group. For
                // example (5,0),(3,1),(7,1) becomes (7,1),(3,1),(5,0).
                ltStunt.Sort(new Comparison<IdAndIntValue>(this.SortStunt));
            }
        }

        /// <summary>
        /// Returns -1 when the selected index has no config or server record. Otherwise it returns
        /// the combat score as a whole number held in a float. The five property dictionaries keep
        /// the breakdown from the last call.
        /// </summary>
        public float GetGsValue()
        {
            NationalTreasureData nationalTreasureDataByIndxe;
            float num = 0f;
            nationalTreasureDataByIndxe = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataByIndxe(this.m_nCurrSelectItemIdx);
            if (nationalTreasureDataByIndxe == null)
            {
                return -1f;
            }
            Treasure nationalTreasureSvrByID = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(nationalTreasureDataByIndxe.iId);
            if (nationalTreasureSvrByID == null)
            {
                return -1f;
            }
            NationalTreasureChartLevelUpData data = null;
            // The chart row is looked up only when chart info exists and grade is at least 1.
            // Otherwise data stays null and the basic attributes are not scaled.
            if ((nationalTreasureSvrByID.chartInfo != null) && (nationalTreasureSvrByID.grade >= 1))
            {
                this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartLevelUpData(out data, nationalTreasureDataByIndxe.iId, nationalTreasureSvrByID.chartInfo.level);
            }
            NationalTreasureStrengthenData data2 = null;
            this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenData(out data2, nationalTreasureDataByIndxe.iId, nationalTreasureSvrByID.level);
            NationalTreasureAdvancedData data3 = null;
            this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureAdvancedData(out data3, nationalTreasureDataByIndxe.iId, nationalTreasureSvrByID.grade);
            if (this.m_dicBasicProperty == null)
            {
                this.m_dicBasicProperty = new Dictionary<int, IdAndFloatValue>();
            }
            this.m_dicBasicProperty.Clear();
            // The chart percentage scales only the basic attributes; a factor of 1.2 on a basic
            // attribute of 100 gives 120. Training, inlay and chart values are added unscaled.
            float num2 = (data != null) ? data.fAttributesErcentage : 1f;
            foreach (IdAndIntValue value2 in nationalTreasureDataByIndxe.ltBasicAttributes)
            {
                float fPropertyValue = num2 * value2.nValue;
                this.PutInDicProperty(ref this.m_dicBasicProperty, value2.nID, fPropertyValue);
            }
            if (this.m_dicTrainProperty == null)
            {
                this.m_dicTrainProperty = new Dictionary<int, IdAndFloatValue>();
            }
            this.m_dicTrainProperty.Clear();
            // Training merges the strengthen row for the current level and the advanced row for
            // the current grade into one dictionary. An attribute found in both is summed, so 30 +
            // 20 gives 50. Null rows and null entries are skipped.
            if ((data2 != null) && (data2.ltTreasureAttribute != null))
            {
                for (int i = 0; i < data2.ltTreasureAttribute.Count; i++)
                {
                    IdAndIntValue value3 = data2.ltTreasureAttribute[i];
                    if (value3 != null)
                    {
                        this.PutInDicProperty(ref this.m_dicTrainProperty, value3.nID, value3.nValue);
                    }
                }
            }
            if ((data3 != null) && (data3.ltTreasureAttribute != null))
            {
                for (int j = 0; j < data3.ltTreasureAttribute.Count; j++)
                {
                    IdAndIntValue value4 = data3.ltTreasureAttribute[j];
                    if (value4 != null)
                    {
                        this.PutInDicProperty(ref this.m_dicTrainProperty, value4.nID, value4.nValue);
                    }
                }
            }
            if (this.m_dicInlayProperty == null)
            {
                this.m_dicInlayProperty = new Dictionary<int, IdAndFloatValue>();
            }
            this.m_dicInlayProperty.Clear();
            // Each inlaid stone is resolved from its item ID to ItemBaseData, then from para5 to
            // FiveElementsGemData, and the gem's properties are added. A stone that fails any
            // lookup adds nothing.
            if ((nationalTreasureSvrByID.elementStoneGroups != null) && (nationalTreasureSvrByID.elementStoneGroups.Count > 0))
            {
                foreach (ElementStoneGroup group in nationalTreasureSvrByID.elementStoneGroups)
                {
                    if ((group.stone != null) && (group.stone.Count > 0))
                    {
                        foreach (ElementStone stone in group.stone)
                        {
                            ItemBaseData data4;
                            FiveElementsGemData data5;
                            if (AData<ItemBaseData>.Dict.TryGetValue(stone.itemId, out data4) && (AData<FiveElementsGemData>.Dict.TryGetValue(data4.para5, out data5) && ((data5.ltProperties != null) && (data5.ltProperties.Count > 0))))
                            {
                                foreach (IdAndIntValue value5 in data5.ltProperties)
                                {
                                    this.PutInDicProperty(ref this.m_dicInlayProperty, value5.nID, value5.nValue);
                                }
                            }
                        }
                    }
                }
            }
            // Extra attributes are parallel lists matched by index, so condition k gates attribute
            // k. They are used only when both lists exist and have equal length. Active ones go
            // into the inlay dictionary, not a separate one.
            List<IdAndIntValue> ltActivationAttributesCondition = nationalTreasureDataByIndxe.ltActivationAttributesCondition;
            List<IdAndIntValue> ltActivationAttributes = nationalTreasureDataByIndxe.ltActivationAttributes;
            if (((ltActivationAttributesCondition != null) && (ltActivationAttributes != null)) && (ltActivationAttributesCondition.Count == ltActivationAttributes.Count))
            {
                for (int k = 0; k < ltActivationAttributes.Count; k++)
                {
                    int nID = ltActivationAttributesCondition[k].nID;
                    int nValue = ltActivationAttributesCondition[k].nValue;
                    if (this.MoudlePlay.NationalTreasureLogic.CheckExtraPropertyActivate(nationalTreasureDataByIndxe.iId, nID, nValue))
                    {
                        IdAndIntValue value6 = ltActivationAttributes[k];
                        if (value6 != null)
                        {
                            this.PutInDicProperty(ref this.m_dicInlayProperty, value6.nID, value6.nValue);
                        }
                    }
                }
            }
            if (this.m_dicChartProperty == null)
            {
                this.m_dicChartProperty = new Dictionary<int, IdAndFloatValue>();
            }
            this.m_dicChartProperty.Clear();
            // m_dicChartProperty is cleared here, so below grade 1 it stays empty and adds nothing
            // to the total below. From grade 1 it is filled by GetNationalTreasureChartPropertyByID.
            if (nationalTreasureSvrByID.grade >= 1)
            {
                this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureChartPropertyByID(nationalTreasureDataByIndxe.iId, ref this.m_dicChartProperty);
            }
            if (this.m_dicAllProperty == null)
            {
                this.m_dicAllProperty = new Dictionary<int, IdAndFloatValue>();
            }
            this.m_dicAllProperty.Clear();
            // Merges the four source dictionaries into the total, adding together equal property
            // IDs from different sources.
            foreach (IdAndFloatValue value7 in this.m_dicBasicProperty.Values)
            {
                this.PutInDicProperty(ref this.m_dicAllProperty, value7.nID, value7.fValue);
            }
            foreach (IdAndFloatValue value8 in this.m_dicTrainProperty.Values)
            {
                this.PutInDicProperty(ref this.m_dicAllProperty, value8.nID, value8.fValue);
            }
            foreach (IdAndFloatValue value9 in this.m_dicInlayProperty.Values)
            {
                this.PutInDicProperty(ref this.m_dicAllProperty, value9.nID, value9.fValue);
            }
            foreach (IdAndFloatValue value10 in this.m_dicChartProperty.Values)
            {
                this.PutInDicProperty(ref this.m_dicAllProperty, value10.nID, value10.fValue);
            }
            // Each total property is weighted by its PropertyData value for the player's career,
            // and the results are summed. A property without config adds nothing, and so does
            // every property when the player or role data is missing, which makes the score 0.
            foreach (IdAndFloatValue value11 in this.m_dicAllProperty.Values)
            {
                PropertyData data6 = null;
                AData<PropertyData>.Dict.TryGetValue(value11.nID, out data6);
                if ((data6 != null) && ((this.m_iMoudlePlay.World.Self != null) && (this.m_iMoudlePlay.World.Self.DataRoleBase != null)))
                {
                    num += data6.GetValueByCareer(this.m_iMoudlePlay.World.Self.DataRoleBase.career) * value11.fValue;
                }
            }
            // The int cast truncates toward zero. For example 120 × 2.5 + 10 × 0.07 = 300.7
            // becomes 300.
            return (float) ((int) num);
        }

        /// <summary>
        /// Fills the currency list here rather than in Open.
        /// </summary>
        public override void InitLogic()
        {
            base.InitLogic();
            this.InitShowCurrencyList(79000154);
        }

        /// <summary>
        /// Leaves m_ltShowCurrency unchanged when the button ID has no config entry.
        /// </summary>
        private List<E_CoinType> InitShowCurrencyList(int nBtnID)
        {
            MeunButtonData data = null;
            if (AData<MeunButtonData>.Dict.TryGetValue(nBtnID, out data))
            {
                this.m_ltShowCurrency = this.GetCurrencyType(data.ltCurrency);
            }
            return null;
        }

        /// <summary>
        /// Maps each currency ID to a coin type through CTools and drops IDs that map to None. The
        /// result keeps input order and may be shorter than the input or empty.
        /// </summary>
        private List<E_CoinType> GetCurrencyType(params int[] currencyId)
        {
            List<E_CoinType> ltCoinType = new List<E_CoinType>();
            E_CoinType eCoinType = E_CoinType.None;
            for (int i = 0; i < currencyId.Length; i++)
            {
                eCoinType = CTools.GetCurrencyType(currencyId[i]);
                if (eCoinType != E_CoinType.None)
                {
                    ltCoinType.Add(eCoinType);
                }
            }
            return ltCoinType;
        }

        public void OnBtnHelpClick()
        {
            this.MoudlePlay.UICommonExplainLogic.Open(E_HelpExplain.NationalTreasure);
        }

        /// <summary>
        /// Ignored while nothing is selected. Otherwise it re-checks the current index, which
        /// raises the checked event, then asks the view to switch to the check stage.
        /// </summary>
        public void OnClickCheck()
        {
            if (this.CurrSelectItemIdx >= 0)
            {
                this.CheckNationalTreasure(this.CurrSelectItemIdx);
                this.ChangeUiStage(E_NationalTreasureUIStage.E_NationalTreasureCheck);
            }
        }

        public void OpenChartRuteTipsUI()
        {
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureChartRuleTipsLogic.Open();
        }

        public void OpenNationalTreasureJewelUI(int nNationalTreasureID, int nGroupIndex, int nStoneIndex)
        {
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureJewelLogic.OpenNationalTreasureJewelUI(nNationalTreasureID, nGroupIndex, nStoneIndex);
        }

        public void OpenNationalTreasurePropertyInfo()
        {
            int dataId = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(this.CurrSelectItemIdx);
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasurePropsLogic.Open(dataId);
        }

        public void OpenNationalTreasureStuntInfo()
        {
            int dataId = this.MoudlePlay.NationalTreasureLogic.GetNationalTreasureDataIDByIndxe(this.CurrSelectItemIdx);
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureStuntInfoLogic.Open(dataId);
        }

        /// <summary>
        /// Resets the stage to None, then registers the window prefab as the UI resource and the
        /// item models as panels. base.Open comes last, after every resource is registered. The
        /// money model registered here has no matching constant.
        /// </summary>
        public override void Open()
        {
            this.NationalTreasureUIStage = E_NationalTreasureUIStage.E_NationalTreasureNone;
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/ui_NationalTreasure_DetailsWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureMainWindow_TreasureModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_PropertyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_CurrencySmallModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailsWindow_ExtraPropertyModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartHoleModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartSkillModel_icon.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_NationalTreasureWindow/NationalTreasureDetailWindow_ChartLeftModel_icon.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// After this reset, the next SelectedNationalTreasure call with any index other than -1
        /// counts as a change, even for the index used before closing.
        /// </summary>
        public override void Close()
        {
            this.m_nCurrSelectItemIdx = -1;
            this.ClearProperty();
            base.Close();
        }

        /// <summary>
        /// Adds to an existing entry in place, which compiles only because IdAndFloatValue is a
        /// reference type. The first value for an ID creates the entry. The dictionary must not be
        /// null.
        /// </summary>
        private void PutInDicProperty(ref Dictionary<int, IdAndFloatValue> dicProperty, int nPropID, float fPropertyValue)
        {
            if (dicProperty.ContainsKey(nPropID))
            {
                dicProperty[nPropID].fValue += fPropertyValue;
            }
            else
            {
                IdAndFloatValue item = new IdAndFloatValue {
                    nID = nPropID,
                    fValue = fPropertyValue
                };
                dicProperty.Add(item.nID, item);
            }
        }

        /// <summary>
        /// The same accumulation for integer values.
        /// </summary>
        private void PutInDicProperty(ref Dictionary<int, IdAndIntValue> dicProperty, int nPropID, int nPropertyValue)
        {
            if (dicProperty.ContainsKey(nPropID))
            {
                dicProperty[nPropID].nValue += nPropertyValue;
            }
            else
            {
                IdAndIntValue item = new IdAndIntValue {
                    nID = nPropID,
                    nValue = nPropertyValue
                };
                dicProperty.Add(item.nID, item);
            }
        }

        /// <summary>
        /// Clears the selection, hides the check button and returns the list logic to its
        /// container. Unlike Close, it keeps the property dictionaries.
        /// </summary>
        public void ResetNationalTreasureList()
        {
            this.m_nCurrSelectItemIdx = -1;
            this.SetCheckNationalTreasureButton(false);
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.BackToContainer();
        }

        /// <summary>
        /// Each Send method wraps only the treasure ID in its message and sends it over the game
        /// connection. No reply is awaited here.
        /// </summary>
        private void SendCRandomTreasureChartStuntStockMsg1740(int nTreasureID)
        {
            CRandomTreasureChartStuntStockMsg1740 message = new CRandomTreasureChartStuntStockMsg1740 {
                treasureId = nTreasureID
            };
            ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame, null);
        }

        private void SendCTreasureChartLevelUpMsg1717(int nTreasureID)
        {
            CTreasureChartLevelUpMsg1717 message = new CTreasureChartLevelUpMsg1717 {
                treasureId = nTreasureID
            };
            ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame, null);
        }

        private void SendCTreasureGradeUpMsg1705(int nTreasureID)
        {
            CTreasureGradeUpMsg1705 message = new CTreasureGradeUpMsg1705 {
                treasureId = nTreasureID
            };
            ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame, null);
        }

        private void SendCTreasureLevelUpMsg1703(int nTreasureID)
        {
            CTreasureLevelUpMsg1703 message = new CTreasureLevelUpMsg1703 {
                treasureId = nTreasureID
            };
            ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame, null);
        }

        private void SendCUseTreasureMsg1742(int nTreasureID)
        {
            CUseTreasureMsg1742 message = new CUseTreasureMsg1742 {
                treasureId = nTreasureID
            };
            ATPackage.Instance.SendToServer(message, CGameMaster.Instance.NetGame, null);
        }

        private void SetCheckNationalTreasureButton(bool bActive)
        {
            if (this.EventSetNationalTreasureButtonActive != null)
            {
                this.EventSetNationalTreasureButtonActive(bActive);
            }
        }

        /// <summary>
        /// Comparison for List.Sort: higher nValue first, with ties broken by higher nID. It
        /// returns 0 only for equal pairs, so distinct IDs always get a fixed order.
        /// </summary>
        private int SortStunt(IdAndIntValue a, IdAndIntValue b)
        {
            if (a.nValue > b.nValue)
            {
                return -1;
            }
            if (a.nValue < b.nValue)
            {
                return 1;
            }
            if (a.nID > b.nID)
            {
                return -1;
            }
            if (a.nID < b.nID)
            {
                return 1;
            }
            return 0;
        }

        public void ChangeUiStage(E_NationalTreasureUIStage eUiStage)
        {
            if (this.EventChangeUiStage != null)
            {
                this.EventChangeUiStage(eUiStage);
            }
        }

        public void ShowCheckNationalTreasureButton()
        {
            this.SetCheckNationalTreasureButton(true);
        }

        public void ShowTreasureInlayEffect(int nFiveElementType)
        {
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.ShowTreasureInlayEffect(nFiveElementType);
        }

        /// <summary>
        /// Acts only when the index changes, so reselecting the current item raises no event.
        /// CheckNationalTreasure has no such guard.
        /// </summary>
        public void SelectedNationalTreasure(int nIdx)
        {
            if (this.m_nCurrSelectItemIdx != nIdx)
            {
                this.m_nCurrSelectItemIdx = nIdx;
                this.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.SelectedNationalTreasure(nIdx);
                if (this.EventSelectedNationalTreasureItem != null)
                {
                    this.EventSelectedNationalTreasureItem(nIdx);
                }
            }
        }

        /// <summary>
        /// Wraps from the last index to 0; with 5 treasures, index 4 goes to 0 and index 2 goes to
        /// 3. It goes through CheckNationalTreasure, so the checked event fires rather than the
        /// selected one.
        /// </summary>
        public void SelectedNationalTreasureNext()
        {
            int num = this.m_nCurrSelectItemIdx;
            if (this.m_nCurrSelectItemIdx == (this.MoudlePlay.NationalTreasureLogic.LtNationalTreasureLocal.Count - 1))
            {
                num = 0;
            }
            else
            {
                num = this.m_nCurrSelectItemIdx + 1;
            }
            this.CheckNationalTreasure(num);
        }

        public void SelectNationalTreasurePlayAni(UiNationalTreasureLogic.ETreasureAniState eState)
        {
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.SelectNationalTreasurePlayAni(eState);
        }

        /// <summary>
        /// Wraps from index 0 to the last index; with 5 treasures, 0 goes to 4.
        /// </summary>
        public void SelectedNationalTreasurePrev()
        {
            int nIdx = this.m_nCurrSelectItemIdx;
            if (this.m_nCurrSelectItemIdx == 0)
            {
                nIdx = this.MoudlePlay.NationalTreasureLogic.LtNationalTreasureLocal.Count - 1;
            }
            else
            {
                nIdx = this.m_nCurrSelectItemIdx - 1;
            }
            this.CheckNationalTreasure(nIdx);
        }

        public void TreasureInlayEffectAniPlayFinished(int nIndex)
        {
            if (this.EventInlayEffectAniPlayFinished != null)
            {
                this.EventInlayEffectAniPlayFinished(nIndex);
            }
        }

        /// <summary>
        /// Sets the index unconditionally and forwards it to the treasure list logic before raising
        /// the checked event. The list logic is therefore updated before subscribers run.
        /// </summary>
        public void CheckNationalTreasure(int nIdx)
        {
            this.m_nCurrSelectItemIdx = nIdx;
            this.MoudlePlay.NationalTreasureLogic.UINationalTreasureLogic.CheckNationalTreasure(nIdx);
            if (this.EventCheckedNationalTreasureItem != null)
            {
                this.EventCheckedNationalTreasureItem(nIdx);
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public int CurrSelectItemIdx
        {
            get
            {
                return this.m_nCurrSelectItemIdx;
            }
        }

        public List<E_CoinType> ShowCurrency
        {
            get
            {
                return this.m_ltShowCurrency;
            }
        }

        /// <summary>
        /// Set to None on each Open and not changed anywhere else in this class. ChangeUiStage only
        /// raises the delegate.
        /// </summary>
        public E_NationalTreasureUIStage NationalTreasureUIStage { get; set; }

        public delegate void DelegateChangeUiStage(E_NationalTreasureUIStage eUiStage);

        public delegate void DelegateCheckedNationalTreasureItem(int nIdx);

        public delegate void DelegateDisposeGuide(int nGuideTreasureIndex);

        public delegate void DelegateInlayEffectAniPlayFinished(int nIndex);

        public delegate void DelegateSelectedNationalTreasureItem(int nIdx);

        public delegate void DelegateSetNationalTreasureButtonActive(bool bActive);
    }
}

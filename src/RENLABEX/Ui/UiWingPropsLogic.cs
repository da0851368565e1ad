/*
 * Sums the player's wing attributes and combat power into one list for an attribute tips window,
 * then queues that window's prefabs and opens it. Open walks every wing record and then the two
 * spirit property sets. Each contribution goes through AddProp, which merges values that share an
 * attribute id in a dictionary. That dictionary is copied into the public Props list only after
 * all sources are read. Every Open clears the totals first, so reopening rebuilds them from
 * current game state.
 */
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiWingPropsLogic : BomberUiLogicBase
    {
        /// <summary>
        /// Running total per attribute id while Open gathers sources; only AddProp writes to it, so
        /// values that share an id are summed and not overwritten.
        /// </summary>
        Dictionary<int, int> _dictProps = new Dictionary<int, int>();
        /// <summary>
        /// Flattened copy of the summed dictionary, built at the end of Open and exposed through
        /// Props for the window to list.
        /// </summary>
        List<IdAndIntValue> _ltProps = new List<IdAndIntValue>();
        // 战力
        int _gs;

        public List<IdAndIntValue> Props { get {return _ltProps; } }

        public int Gs { get { return _gs; } }
        
        #region string

        const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/ui_BeiShi_AttributeTipsWindow.prefab";


        public const string const_strPropPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BeiShiWindow/BeiShiAttributeTipsWindow_AttributeModel.prefab";

        #endregion

        /// <summary>
        /// The three accumulators are reset here, so values from an earlier opening never leak into
        /// a new one.
        /// </summary>
        public override void Open()
        {
            _gs = 0;
            _dictProps.Clear();
            _ltProps.Clear();

            List<CLogicWing.CWingInfo> _ltWings = CGameMaster.Instance.MoudlePlay.LogicWing.Wings;
            for (int i = 0; i < _ltWings.Count; i++)
            {
                CLogicWing.CWingInfo child = _ltWings[i];
                // Power is added before the template check, so a wing without template data still
                // counts toward combat power even though its attributes are skipped.
                _gs += child.Power;
                WingsData model = child.GetTemplateData();
                if (model == null)
                    continue;

                // Base attributes count only for wings that are open; a closed wing can still add
                // washed attributes below.
                if (_ltWings[i].IsOpen && model.InitAttrs != null)
                {
                    for (int j = 0; j < model.InitAttrs.Count; j++)
                    {
                        var prop = model.InitAttrs[j];
                        AddProp(prop.nID, prop.nValue);
                    }
                }

                // Washed and enhancement attributes apply only to wings of the upgrade type.
                if (model.Type == WingsData.E_WingType.Upgrade)
                {
                    // 洗练属性
                    if (child.Props != null)
                        for (int j = 0; j < child.Props.Length; j++)
                        {
                            var prop = child.Props[j];

                            WingsLianhuaData childData = null;
                            // Washed entries whose id has no refining row are skipped. For a known
                            // id, the row maps it to an attribute id and the stored value is added
                            // under that id.
                            if (WingsLianhuaData.Dict.TryGetValue(prop.id, out childData))
                            {
                                AddProp(childData.rebuild_attribute_value, prop.value);
                            }
                        }
                    // Enhancement attributes are looked up by wing id and current level, so they
                    // change as the level rises; missing rows add nothing.
                    if (child.IsOpen == true)
                    {
                        //强化属性
                        WingsQianghuaData model2 = WingsQianghuaData.GetByWingIdAndLevel(child.Id, child.Level);
                        if (model2 != null)
                            if (model2.QianghuaPropertys != null)
                            {
                                for (int j = 0; j < model2.QianghuaPropertys.Count; j++)
                                {
                                    var prop = model2.QianghuaPropertys[j];
                                    AddProp(prop.nID, prop.nValue);
                                }
                            }
                    }
                }
            }
            // 精灵属性
            Dictionary<int, float> dictPolyspirit = CGameMaster.Instance.MoudlePlay.LogicWing.GetAllPolyspiritProperties();
            // The power for this source is added only when it has at least one property, so an
            // empty or null set adds neither attributes nor power.
            if (dictPolyspirit != null && dictPolyspirit.Count > 0)
            {
                _gs += CGameMaster.Instance.MoudlePlay.LogicWing.GetAllPolyspiritPropsPower();
                var _atr = dictPolyspirit.Keys.GetEnumerator();
                while (_atr.MoveNext())
                {
                    float _value = dictPolyspirit[_atr.Current];
                    // Float values are truncated toward zero, so 12.7 adds 12 and -3.9 adds -3.
                    AddProp(_atr.Current, (int)_value);
                }
            }

            // 精灵羽翼属性
            Dictionary<int, float> dictSoulFeather = CGameMaster.Instance.MoudlePlay.LogicWing.GetAllSoulFeatherProperties();
            if (dictSoulFeather != null && dictSoulFeather.Count > 0)
            {
                _gs += CGameMaster.Instance.MoudlePlay.LogicWing.GetAllSoulFeatherPropsPower();
                var _atr1 = dictSoulFeather.Keys.GetEnumerator();
                while (_atr1.MoveNext())
                {
                    float _value = dictSoulFeather[_atr1.Current];
                    AddProp(_atr1.Current, (int)_value);
                }
            }

            // Runs after every source is merged, so each attribute id appears in the list exactly
            // once with its final sum.
            var _atr2 = _dictProps.Keys.GetEnumerator();
            while (_atr2.MoveNext())
            {
                int _nValue = _dictProps[_atr2.Current];
                IdAndIntValue _prop = new IdAndIntValue();
                _prop.nID = _atr2.Current;
                _prop.nValue = _nValue;
                _ltProps.Add(_prop);
            }
            // Resources are queued before base.Open, which presumably uses them to load the window
            // and its row prefab.
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strPropPanelPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// Merges a value into the running total for an id; adding 5 and then 7 under the same id
        /// leaves 12.
        /// </summary>
        void AddProp(int id, int value)
        {
            if (_dictProps.ContainsKey(id))
                _dictProps[id] += value;
            else
                _dictProps[id] = value;
        }
    }
}

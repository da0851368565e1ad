/*
 * Backs the lingzhuang strengthening window with data models and commands. Open builds one part
 * model per entry in the item logic's Lingzhuangs, paired by index with the equipped item cells,
 * then selects index 0, which fills UpgradeLingzhuangModel with that part's levels, costs and
 * properties. Clicking a part runs LingzhuangSelectCommand, which calls SelectByIndex. The upgrade
 * button runs LingzhuangUpLevelCommand, which checks currency and materials and then sends one of
 * two server messages. Level changes arrive through EventLingzhuangStarUpLevel and are pushed into
 * the models, whose notifications drive the view.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using UnityEngine;
using message;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 神器强化逻辑类
    /// </summary>
    public class UiLingzhuangStrengthenLogic : UiFrameViewLogic
    {
        #region 工具静态类
        /// <summary>
        /// 神器工具类
        /// </summary>
        public static class UiLingzhuangTools
        {
            /// <summary>
            /// 根据神器位置获取神器部位名称ui文本
            /// </summary>
            /// <param name="position"></param>
            /// <returns></returns>
            public static string GetPartNameByPosition(int position)
            {
                // The text id is a fixed base plus the position, so each position reads its own
                // part name string.
                return CTools.GetTextByStrID(90161714 + position);
            }
            /// <summary>
            /// 根据未装备神器Id获取icon
            /// </summary>
            /// <param name="position"></param>
            /// <returns></returns>
            public static SourceData GetPartIconById(int position)
            {
                SourceData icon = null;
                // The icon id is a fixed base plus the argument. TryGetValue leaves icon null when
                // no such source row exists. LingzhuangPartModel.Make passes the part Id here, not
                // its position.
                AData<SourceData>.Dict.TryGetValue(91204239 + position, out icon);
                return icon;
            }
        }

        #endregion

        #region 模块内部数据类
        /// <summary>
        /// 灵装部位数据类
        /// </summary>
        public class LingzhuangPartModel : DataModel
        {
            /// <summary>
            /// 消息编码枚举
            /// </summary>
            public enum MSG_CODE
            {
                /// <summary>
                /// Select is the code that the list model binds to LingzhuangSelectCommand.
                /// SelectChange is sent by ChangeSelectState after the flag changes.
                /// </summary>
                Select = 0, //选择该位置灵装
                SelectChange = 1 //选择灵装的状态改变
            }

            #region 属性

            /// <summary>
            /// 灵装位置
            /// </summary>
            private int _position;

            /// <summary>
            /// 灵装位置
            /// </summary>
            public int Position
            {
                get
                {
                    return _position;
                }
            }

            /// <summary>
            /// 当前神器等级
            /// </summary>
            private int _level;

            /// <summary>
            /// 当前神器等级
            /// </summary>
            public int Level
            {
                get
                {
                    return _level;
                }
            }

            /// <summary>
            /// 神器子等级属性
            /// </summary>
            private int _subLevel;

            /// <summary>
            /// 神器子等级属性
            /// </summary>
            public int SubLevel
            {
                get
                {
                    return _subLevel;
                }
            }

            /// <summary>
            /// 装备品质
            /// </summary>
            private int _equipQuality;

            /// <summary>
            /// 装备品质
            /// </summary>
            public int EquipQuality
            {
                get
                {
                    return _equipQuality;
                }
            }

            /// <summary>
            /// 装备图标
            /// </summary>
            private SourceData _equipIcon;

            /// <summary>
            /// 装备图标
            /// </summary>
            public SourceData EquipIcon
            {
                get
                {
                    return _equipIcon;
                }
            }

            /// <summary>
            /// 装备数据
            /// </summary>
            private ItemBaseData _itemData;

            /// <summary>
            /// 装备数据
            /// </summary>
            public ItemBaseData ItemData
            {
                get
                {
                    return _itemData;
                }
            }

            /// <summary>
            /// 装备名字
            /// </summary>
            private string _equipName;

            /// <summary>
            /// 装备名字
            /// </summary>
            public string EquipName
            {
                get
                {
                    return _equipName;
                }
            }

            /// <summary>
            /// 装备是否已装备
            /// </summary>
            private bool _equiped;

            /// <summary>
            /// 装备是否已装备
            /// </summary>
            public bool Equiped
            {
                get
                {
                    return _equiped;
                }
            }

            /// <summary>
            /// 是否被选中
            /// </summary>
            private bool _selected;

            /// <summary>
            /// 是否被选中
            /// </summary>
            public bool Selected
            {
                get
                {
                    return _selected;
                }
            }
            #endregion

            /// <summary>
            /// 制造数据
            /// </summary>
            /// <param name="part">灵装数据</param>
            /// <param name="info">装备数据</param>
            public void Make(CLingzhuangInfo part, CEquipItemInfo info)
            {
                // A null item info, model data or equip entry counts as an empty slot: quality 1,
                // the default part icon looked up by part Id, not equipped, and no item data.
                _position = part.Position;
                if (info == null || info.aModelData == null || info.aModelData.equip == null)
                {
                    _equipQuality = 1;
                    _equipIcon = UiLingzhuangTools.GetPartIconById(part.Id);
                    _equiped = false;
                    _itemData = null;
                }
                else {
                    _equipQuality = info.aModelData.quality;
                    _equipIcon = info.aModelData.icon;
                    _equiped = true;
                    _itemData = info.aModelData;
                }
                // The name always comes from the position text, whether or not anything is
                // equipped.
                _equipName = UiLingzhuangTools.GetPartNameByPosition(_position);
                if (part != null) {
                    _level = part.Level;
                    _subLevel = part.SubLevel;
                }
            }

            /// <summary>
            /// 更新灵装数据
            /// </summary>
            /// <param name="part"></param>
            public void UpdateLingzhuangInfo(CLingzhuangInfo part)
            {
                // If part is null, the old levels are kept, but ChangeNotify still fires.
                if (part != null)
                {
                    _level = part.Level;
                    _subLevel = part.SubLevel;
                }
                ChangeNotify();
            }

            /// <summary>
            /// 切换选中状态
            /// </summary>
            /// <param name="selected"></param>
            public void ChangeSelectState(bool selected)
            {
                // Only the flag changes here, and listeners are told through the SelectChange code
                // rather than a full ChangeNotify.
                _selected = selected;
                CustomNotify((byte)LingzhuangPartModel.MSG_CODE.SelectChange);
            }
        }
        /// <summary>
        /// 灵装列表数据类
        /// </summary>
        public class LingzhuangPartListModel : DataModel
        {
            /// <summary>
            /// 灵装部位数组
            /// </summary>
            private LingzhuangPartModel[] _lingzhuangParts;

            /// <summary>
            /// 灵装部位数组
            /// </summary>
            public LingzhuangPartModel[] LingzhuangParts
            {
                get
                {
                    return _lingzhuangParts;
                }
            }

            /// <summary>
            /// 选择位置索引
            /// </summary>
            private int _selectIndex = -1;

            /// <summary>
            /// 选择位置索引
            /// </summary>
            public int SelectIndex
            {
                get
                {
                    return _selectIndex;
                }
            }

            /// <summary>
            /// 根据位置索引选择部位
            /// </summary>
            /// <param name="index"></param>
            public void SelectByIndex(int index)
            {
                // An out-of-range index fails CTools.Assert and leaves the previous selection
                // unchanged.
                if (CTools.Assert(index >= 0 && index < LingzhuangParts.Length, "index out of range!!!"))
                {
                    _selectIndex = index;
                }
            }

            /// <summary>
            /// 获取当前选中的灵装部位
            /// </summary>
            /// <returns></returns>
            public LingzhuangPartModel GetSelected()
            {
                // With nothing selected (-1) this returns null. SelectByIndex avoids that case by
                // testing SelectIndex before calling it.
                if (CTools.Assert(_selectIndex >= 0 && _selectIndex < LingzhuangParts.Length, "index out of range!!!"))
                {
                    return LingzhuangParts[_selectIndex];
                }
                return null;
            }

            /// <summary>
            /// 制造数据
            /// </summary>
            /// <param name="lingzhuangs"></param>
            /// <param name="equips"></param>
            /// <param name="selectCommand"></param>
            public void Make(CLingzhuangInfo[] lingzhuangs, CEquipItemCell[] equips, LingzhuangSelectCommand selectCommand)
            {
                // The array length follows lingzhuangs, and equips is read at the same index, so
                // equips must have at least as many cells.
                _lingzhuangParts = new LingzhuangPartModel[lingzhuangs.Length];
                for (int i = 0; i < _lingzhuangParts.Length; i++)
                {
                    _lingzhuangParts[i] = new LingzhuangPartModel();
                    // A Meta that is not a CEquipItemInfo casts to null, and the part is then
                    // built as an empty slot.
                    _lingzhuangParts[i].Make(lingzhuangs[i], equips[i].Meta as CEquipItemInfo);
                    // Every part shares the one select command under the Select code.
                    _lingzhuangParts[i].BindCommand((byte)LingzhuangPartModel.MSG_CODE.Select, selectCommand);
                }
            }

            /// <summary>
            /// 重置
            /// </summary>
            public override void Reset()
            {
                // Resetting to -1 matters because SelectByIndex returns early when asked for the
                // index already selected. Without the reset, the SelectByIndex(0) in the next Open
                // would do nothing.
                base.Reset();
                _selectIndex = -1;
                _lingzhuangParts = null;
            }
        }
        /// <summary>
        ///灵装强化数据类
        /// </summary>
        public class UpgradeLingzhuangModel : DataModel
        {

            /// <summary>
            /// 消息编码枚举
            /// </summary>
            public enum MSG_CODE
            {
                /// <summary>
                /// Upgrade is bound to LingzhuangUpLevelCommand in Open. UpgradeSuccess carries
                /// whether the sub level changed, GuiLingEffect carries 1 or 2, and UpdateCoin is
                /// sent on any coin change.
                /// </summary>
                Upgrade = 0, //灵装强化
                UpgradeSuccess = 1, //灵装强化成功
                GuiLingEffect = 2, //播放转移特效 1普通阶级  2满阶满级
                UpdateCoin = 3
            }

            #region 属性

            /// <summary>
            /// 神器位置
            /// </summary>
            private int _position;

            /// <summary>
            /// 神器位置
            /// </summary>
            public int Positon
            {
                get
                {
                    return _position;
                }
            }

            /// <summary>
            /// 神器Id
            /// </summary>
            private int _id;

            /// <summary>
            /// 下个等级属性预览
            /// </summary>
            private IdAndIntValue[] _preProps;

            /// <summary>
            /// 下个等级属性预览
            /// </summary>
            public IdAndIntValue[] PreProps
            {
                get
                {
                    return _preProps;
                }
            }

            /// <summary>
            /// 神器等级属性
            /// </summary>
            private int _level;

            /// <summary>
            /// 神器等级属性
            /// </summary>
            public int Level
            {
                get
                {
                    return _level;
                }
            }

            /// <summary>
            /// 神器子等级属性
            /// </summary>
            private int _subLevel;

            /// <summary>
            /// 神器子等级属性
            /// </summary>
            public int SubLevel
            {
                get
                {
                    return _subLevel;
                }
            }

            /// <summary>
            /// 装备品质
            /// </summary>
            private int _equipQuality;

            /// <summary>
            /// 装备品质
            /// </summary>
            public int EquipQuality
            {
                get
                {
                    return _equipQuality;
                }
            }

            /// <summary>
            /// 装备图标
            /// </summary>
            private SourceData _equipIcon;

            /// <summary>
            /// 装备图标
            /// </summary>
            public SourceData EquipIcon
            {
                get
                {
                    return _equipIcon;
                }
            }

            /// <summary>
            /// 装备数据
            /// </summary>
            private ItemBaseData _itemData;

            /// <summary>
            /// 装备数据
            /// </summary>
            public ItemBaseData ItemData
            {
                get
                {
                    return _itemData;
                }
            }

            /// <summary>
            /// 神器属性组
            /// </summary>
            private IdAndIntValue[] _props;

            /// <summary>
            /// 神器属性组
            /// </summary>
            public IdAndIntValue[] Props
            { 
                get
                {
                    return _props;
                }
            }

            /// <summary>
            /// 材料组
            /// </summary>
            private ItemNeed[] _materials;

            /// <summary>
            /// 材料组
            /// </summary>
            public ItemNeed[] Materials
            {
                get
                {
                    return _materials;
                }
            }

            /// <summary>
            /// 货币
            /// </summary>
            private ItemNeed _currency;

            /// <summary>
            /// 货币
            /// </summary>
            public ItemNeed Currency
            {
                get
                {
                    return _currency;
                }
            }

            /// <summary>
            /// 魂是否已解锁
            /// </summary>
            private bool _hunOpen;

            /// <summary>
            /// 魂是否已解锁
            /// </summary>
            public bool HunOpen
            {
                get
                {
                    return _hunOpen;
                }
            }

            /// <summary>
            /// 魂等级
            /// </summary>
            private int _hunLevel;

            /// <summary>
            /// 魂等级
            /// </summary>
            public int HunLevel
            {
                get
                {
                    return _hunLevel;
                }
            }

            /// <summary>
            /// 魂属性
            /// </summary>
            private IdAndIntValue _hunProp;

            /// <summary>
            /// 魂属性
            /// </summary>
            public IdAndIntValue HunProp
            {
                get
                {
                    return _hunProp;
                }
            }

            /// <summary>
            /// 魂是否满阶满级
            /// </summary>
            private bool _fullLevel;

            /// <summary>
            /// 魂是否满阶满级
            /// </summary>
            public bool FullLevel
            {
                get
                {
                    return _fullLevel;
                }
            }

            #endregion


            /// <summary>
            /// 生成数据
            /// </summary>
            /// <param name="part"></param>
            /// <param name="info"></param>
            public void Make(CLingzhuangInfo part, CEquipItemInfo info)
            {
                // The Id taken here keys the default icon and also the SpiritualEquipData and
                // EquipSoulData lookups in _MakeCurrencyAndMaterial.
                _position = part.Position;
                _id = part.Id;
                // Like LingzhuangPartModel.Make, the empty branch clears _itemData, so no item from
                // an earlier selection remains after switching to an empty slot.
                if (info == null || info.aModelData == null || info.aModelData.equip == null)
                {
                    _equipQuality = 1;
                    _equipIcon = UiLingzhuangTools.GetPartIconById(_id);
                    _itemData = null;
                }
                else
                {
                    _equipQuality = info.aModelData.quality;
                    _equipIcon = info.aModelData.icon;
                    _itemData = info.aModelData;
                }
                // Costs and properties are rebuilt before ChangeNotify, so listeners see the new
                // values.
                _MakeCurrencyAndMaterial(part);
                ChangeNotify();
            }

            /// <summary>
            /// 生成货币、材料、属性数据
            /// </summary>
            /// <param name="part"></param>
            private void _MakeCurrencyAndMaterial(CLingzhuangInfo part)
            {
                if (part != null)
                {
                    _level = part.Level;
                    _subLevel = part.SubLevel;
                }
                // Level and sub level are combined as level * 6 + sub level and compared with the
                // configured limit. For example, level 1 sub level 5 gives 11, and the soul counts
                // as open once this total reaches soul_attri_diamonds_limit.
                if (_level * 6 + _subLevel >= GameConfigData.Get().soul_attri_diamonds_limit)
                {
                    _hunOpen = true;
                }
                else
                {
                    _hunOpen = false;
                }
                _hunLevel = part.HunLevel;
                SpiritualEquipData equipData = null;
                // If no SpiritualEquipData row exists for the Id, the properties, costs and
                // previews keep their earlier values.
                if (AData<SpiritualEquipData>.Dict.TryGetValue(_id, out equipData))
                {
                    _props = equipData.GetAttributeAddByLevel(_level, _subLevel);
                    // Current properties always come from the star level. Below the soul limit,
                    // costs and the next-level preview come from SpiritualEquipData; at or above
                    // it, costs and the soul property come from EquipSoulData at the current soul
                    // level.
                    if (!_hunOpen)
                    {
                        _materials = equipData.GetMaterialConsumeByLevel(_level, _subLevel);
                        _currency = equipData.GetCurrencyConsumeByLevel(_level, _subLevel);
                        _preProps = equipData.GetNextAttributeAddByLevel(_level, _subLevel);
                    }
                    else
                    {
                        _materials = EquipSoulData.GetMaterialConsumeByLevel(_id, _hunLevel);
                        _currency = EquipSoulData.GetCurrencyConsumeByLevel(_id, _hunLevel);
                        _hunProp = EquipSoulData.GetAttribute(_id, _hunLevel);
                    }
                }

                // Full level means there is no EquipSoulData row for the next soul level. This is
                // checked even when the soul is not yet open.
                if (EquipSoulData.GetDataByIdAndLevel(_id, _hunLevel + 1) == null)
                {
                    _fullLevel = true;
                }
                else
                {
                    _fullLevel = false;
                }
            }

            /// <summary>
            /// 更新灵装数据
            /// </summary>
            /// <param name="part"></param>
            public void UpdateLingzhuang(CLingzhuangInfo part)
            {
                // The old levels are saved before the rebuild so the effect choice below can
                // compare them with the new ones.
                int levelBef = _level;
                int subLevelBef = _subLevel;
                _MakeCurrencyAndMaterial(part);
                ChangeNotify();
                //播放强化成功特效
                CustomNotify((byte)MSG_CODE.UpgradeSuccess, subLevelBef != _subLevel);
                //播放归灵特效
                int upgradeIndex = 0;
                // Index 2 is chosen when the part reaches level 1 sub level 5 from a lower sub
                // level, for example 1/4 to 1/5. Index 1 is chosen when the level goes from 0 to
                // 1, for example 0/5 to 1/0. A change such as 0/2 to 0/3 sends no GuiLingEffect.
                if (_level == 1 && _subLevel == 5 && subLevelBef < 5)
                {
                    //强化满阶满级
                    upgradeIndex = 2;
                }
                else if (_level == 1 && levelBef == 0)
                {
                    //普通强化
                    upgradeIndex = 1;
                }
                if (upgradeIndex > 0)
                {
                    CustomNotify((byte)MSG_CODE.GuiLingEffect,upgradeIndex);
                }
            }
        }

        #endregion

        #region 命令
        /// <summary>
        /// 选择神器命令类
        /// </summary>
        public class LingzhuangSelectCommand : Command
        {
            /// <summary>
            /// The owning window logic. Selection goes through it so that the upgrade model is
            /// rebuilt along with the list selection.
            /// </summary>
            private UiLingzhuangStrengthenLogic _logic;

            /// <summary>
            /// 构造方法
            /// </summary>
            /// <param name="logic"></param>
            public LingzhuangSelectCommand(UiLingzhuangStrengthenLogic logic)
            {
                _logic = logic;
            }
            public override void Excute(DataModel model, params object[] pars)
            {
                // The part's Position becomes an array index by subtracting 1, so Position 1
                // selects index 0.
                _logic.SelectByIndex((model as LingzhuangPartModel).Position - 1);
            }
        }

        /// <summary>
        /// 神器升级命令类
        /// </summary>
        public class LingzhuangUpLevelCommand : Command
        {
            public override void Excute(DataModel model, params object[] pars)
            {
                // The costs are compared with counts from GetItemCountIgnoreBind, called with true
                // as the second argument, before any message is sent.
                UpgradeLingzhuangModel dataModel = model as UpgradeLingzhuangModel;
                if(dataModel != null)
                {
                    //钻石判定
                    if (dataModel.Currency != null && CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(dataModel.Currency.nItemDataID, true) < dataModel.Currency.nNumber)
                    {
                        // Too little currency shows one notice and stops. This check is skipped
                        // when no currency cost is set.
                        CGameMaster.Instance.MoudlePlay.ShowNotice(90094272, 0);
                        return;
                    }
                    //材料判定
                    if (dataModel.Materials != null)
                    {
                        // Materials are checked in order, and the first one that falls short shows
                        // a different notice and stops.
                        for (int i = 0; i < dataModel.Materials.Length; i++)
                        {
                            if (CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind(dataModel.Materials[i].nItemDataID, true) < dataModel.Materials[i].nNumber)
                            {
                                CGameMaster.Instance.MoudlePlay.ShowNotice(90090652, 0);
                                return;
                            }
                        }
                    }
                }
                // An open soul sends the soul level-up request; otherwise the star-up request is
                // sent. Both messages carry only the part position.
                if (dataModel.HunOpen)
                {
                    CReqLevelUpEquipSoulMsg1622 msg = new CReqLevelUpEquipSoulMsg1622();
                    msg.pos = (model as UpgradeLingzhuangModel).Positon;
                    ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
                }
                else
                {
                    CSpiritualEquipStarUpMsg1573 msg = new CSpiritualEquipStarUpMsg1573();
                    msg.pos = (model as UpgradeLingzhuangModel).Positon;
                    ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
                }
            }
        }
        #endregion

        #region 变量

        /// <summary>
        /// ui编辑器路径
        /// </summary>
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/ui_Equip_PourSoulWindow.prefab";

        /// <summary>
        /// 神器模型路径
        /// </summary>
        public const string const_strEquipPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_equipModel.prefab";

        /// <summary>
        /// 材料模型路径
        /// </summary>
        public const string const_strMaterialPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_itemModel.prefab";

        /// <summary>
        /// 星星模型路径
        /// </summary>
        public const string const_strStarPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoulWindow_equipDiamond.prefab";

        /// <summary>
        /// 属性1模型路径
        /// </summary>
        public const string const_strProperty1Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoul_PropertyModel1.prefab";

        /// <summary>
        /// 属性2模型路径
        /// </summary>
        public const string const_strProperty2Path = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Equip_PourSoulWindow/Equip_PourSoul_PropertyModel2.prefab";

        /// <summary>
        /// 神器部位列表数据类
        /// </summary>
        private LingzhuangPartListModel _partListModel = new LingzhuangPartListModel();

        /// <summary>
        /// 灵装强化数据类
        /// </summary>
        private UpgradeLingzhuangModel _upgradeModel = new UpgradeLingzhuangModel();

        /// <summary>
        /// 选择灵装命令
        /// </summary>
        private LingzhuangSelectCommand _selectCommand;

        /// <summary>
        /// 灵装升级命令
        /// </summary>
        private LingzhuangUpLevelCommand _upgradeCommand;


        #endregion



        #region 属性

        /// <summary>
        /// 选择装备的信息
        /// </summary>
        private CEquipItemInfo m_cEquipItemInfo;

        /// <summary>
        /// 选择装备的信息
        /// </summary>
        public CEquipItemInfo EquipItemInfo
        {
            get
            {
                return m_cEquipItemInfo;
            }
        }

        /// <summary>
        /// 神器列表
        /// </summary>
        public LingzhuangPartListModel PartListModel
        {
            get
            {
                return _partListModel;
            }
        }

        /// <summary>
        /// 神器强化数据
        /// </summary>
        public UpgradeLingzhuangModel UpgradeModel
        {
            get
            {
                return _upgradeModel;
            }
        }

        #endregion

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // The commands are created once per logic instance and kept across openings, while the
            // upgrade command is bound again on every Open.
            if (_selectCommand == null)
            {
                _selectCommand = new LingzhuangSelectCommand(this);
            }
            if (_upgradeCommand == null)
            {
                _upgradeCommand = new LingzhuangUpLevelCommand();
            }
            _upgradeModel.BindCommand((byte)UpgradeLingzhuangModel.MSG_CODE.Upgrade, _upgradeCommand);
            CLogicItem logicItem = CGameMaster.Instance.MoudlePlay.ItemLogic;
            // This handler is added on every Open and removed in Close, so Open and Close must
            // stay paired, or the handler would run twice per event.
            logicItem.EventLingzhuangStarUpLevel += OnStarUpLevel;
            // The part list must be built before SelectByIndex(0), which reads the parts and fills
            // the upgrade model from the selected one.
            _partListModel.Make(logicItem.Lingzhuangs, logicItem.Equipeds, _selectCommand);
            // Sets the equip info from cell 0 before any selection. SelectByIndex replaces it when
            // the selection changes.
            m_cEquipItemInfo = logicItem.Equipeds[0].Meta as CEquipItemInfo;
            // This only takes effect because SelectIndex is -1 at this point, either from its
            // initializer or from the Reset in Close.
            SelectByIndex(0);
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strEquipPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strMaterialPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strStarPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_strProperty1Path, TUiResourceType.EPanel, false);
            AddNeedResources(const_strProperty2Path, TUiResourceType.EPanel, false);
            // Coin changes are listened to only while the window is open, matching the removal in
            // Close.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged += OnCoinChange;
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Close undoes Open: it removes both handlers, resets both models (the part list goes
            // back to no selection) and drops the equip info before the base closes.
            CGameMaster.Instance.MoudlePlay.EventCoinNumChanged -= OnCoinChange;
            _partListModel.Reset();
            _upgradeModel.Reset();
            m_cEquipItemInfo = null;
            CGameMaster.Instance.MoudlePlay.ItemLogic.EventLingzhuangStarUpLevel -= OnStarUpLevel;
            base.Close();
        }

        /// <summary>
        /// 监听神器强化成功
        /// </summary>
        /// <param name="info"></param>
        private void OnStarUpLevel(CLingzhuangInfo info)
        {
            // When the changed part is the selected one, both its list entry and the upgrade model
            // are refreshed, so the success and effect notices play. Other parts update only their
            // list entry.
            LingzhuangPartModel selectedPart = _partListModel.GetSelected();
            if (selectedPart != null && selectedPart.Position == info.Position)
            {
                selectedPart.UpdateLingzhuangInfo(info);
                _upgradeModel.UpdateLingzhuang(info);
            }
            else
            {
                LingzhuangPartModel[] lingzhuangPartModels = _partListModel.LingzhuangParts;
                // Parts are matched by Position and the loop stops at the first match. An unknown
                // position changes nothing.
                for(int i = 0; i < lingzhuangPartModels.Length; i++)
                {
                    if(lingzhuangPartModels[i].Position == info.Position)
                    {
                        lingzhuangPartModels[i].UpdateLingzhuangInfo(info);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 通过索引选择神器
        /// </summary>
        /// <param name="select"></param>
        public void SelectByIndex(int select)
        {
            // Selecting the current index again does nothing, so repeated clicks do not rebuild
            // the upgrade model.
            if (_partListModel.SelectIndex == select)
            {
                return;
            }
            LingzhuangPartModel lastPart = null;
            // The previous part is read before the index changes so it can be unhighlighted
            // afterwards. With no previous selection (-1) there is none.
            if (_partListModel.SelectIndex >= 0)
            {
                lastPart = _partListModel.GetSelected();
            }
            _partListModel.SelectByIndex(select);
            LingzhuangPartModel selectedPart = _partListModel.GetSelected();
            if (selectedPart != null)
            {
                // The equipped cell is fetched by the selection index, while the part data is
                // fetched by the selected part's Position.
                CItemBaseCell equipedItem = CGameMaster.Instance.MoudlePlay.ItemLogic.GetEquipedByIndex(select);
                m_cEquipItemInfo = equipedItem.Meta as CEquipItemInfo;
                CLingzhuangInfo lingzhuangInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLingzhuangByPosition(selectedPart.Position);
                _upgradeModel.Make(lingzhuangInfo, equipedItem.Meta as CEquipItemInfo);
            }
            // The new part is highlighted before the old one is cleared, and each sends its own
            // SelectChange notice.
            selectedPart.ChangeSelectState(true);
            if (lastPart != null)
            {
                lastPart.ChangeSelectState(false);
            }
        }

        /// <summary>
        /// 断线重连刷新界面
        /// </summary>
        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
            // After a reconnect, only the equip info and the upgrade model are rebuilt from the
            // item logic. The part list keeps the models made in Open.
            LingzhuangPartModel selectedPart = _partListModel.GetSelected();
            if (selectedPart != null)
            {
                CItemBaseCell equipedItem = CGameMaster.Instance.MoudlePlay.ItemLogic.GetEquipedByIndex(_partListModel.SelectIndex);
                m_cEquipItemInfo = equipedItem.Meta as CEquipItemInfo;
                CLingzhuangInfo lingzhuangInfo = CGameMaster.Instance.MoudlePlay.ItemLogic.GetLingzhuangByPosition(selectedPart.Position);
                _upgradeModel.Make(lingzhuangInfo, equipedItem.Meta as CEquipItemInfo);
            }
        }

        /// <summary>
        /// 监听货币变化
        /// </summary>
        /// <param name="coinType"></param>
        /// <param name="lastValue"></param>
        /// <param name="newValue"></param>
        private void OnCoinChange(E_CoinType coinType, int lastValue, int newValue)
        {
            // The coin type and amounts are ignored, so any change sends UpdateCoin to listeners
            // of the upgrade model.
            _upgradeModel.CustomNotify((byte)UpgradeLingzhuangModel.MSG_CODE.UpdateCoin);
        }

    }

}

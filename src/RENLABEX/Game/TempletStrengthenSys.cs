/*
 * Holds per-template enhancement functions and computes what the inlay function has granted.
 * CTempletSysInfo files each function object by type and id. CTemplateInlayFunctionInfo keeps one
 * CTemplateInlayComponent for the current module of its configured module group, and that
 * component keeps one CTempletInlayHoleInfo per configured hole. Message data flows in through
 * SetupInlayInfo or RefreshInlayInfo, and properties and skills are then summed from AData config
 * tables. Modules before the current one count in full; the current one counts in full only at
 * grade 1, and otherwise only its filled holes count.
 */
namespace RENLABEX.Game {
    using System.Collections.Generic;
    using RENLABEX.Data;
    using message;
    using LiteExtra;
    using LiteCommon;

    /// <summary>
    /// Inlay function for one template. FunctionData.arrModuleIdGroup lists module ids in order,
    /// and TempInlayComp tracks which of them is current, its grade and its filled holes.
    /// </summary>
    public class CTemplateInlayFunctionInfo : TempFuncBase {
        public CTemplateInlayComponent TempInlayComp;
        /// <summary>
        /// Reused result of GetAllPropertiesAwarded. Callers receive this same instance each time,
        /// and it is cleared on each rebuild.
        /// </summary>
        Dictionary<int, float> _DictPropInfo;
        public CTemplateInlayFunctionInfo(int funcid) : base(funcid) {
            m_eType = E_FuncTemplateType.Inaly;
        }

        public void SetupInlayInfo(TempletInlayFunctionInfo info) {
            // A null argument logs and returns, leaving any earlier component in place.
            if (info == null) {
                BLog.E("TempletInlayFunctionInfo  is Null");
                return;
            }
            TempInlayComp = new CTemplateInlayComponent();
            // Only the first entry of the list is used.
            if (info.templetInlayInfo != null && info.templetInlayInfo.Count > 0) {
                TempletInlayInfo s2c = info.templetInlayInfo[0];
                if (s2c != null) {
                    TempInlayComp.SetupInfo(s2c);
                } else {
                    // A null first entry falls back to a blank component for the first module in
                    // the group.
                    if (FunctionData.arrModuleIdGroup != null) {
                        TempInlayComp.SetupInfoByData(FunctionData.arrModuleIdGroup[0]);
                    } else {
                        BLog.E(string.Format("funcid：{0} have no comp", FunctionId));
                    }
                }
            } else {
                // Missing or empty inlay data falls back the same way. When the group is absent
                // there is no log, and the component is left with CompId 0 and no slot dictionary.
                if (FunctionData.arrModuleIdGroup != null) {
                    TempInlayComp.SetupInfoByData(FunctionData.arrModuleIdGroup[0]);
                }
            }
        }

        public void RefreshInlayInfo(TempletInlayInfo newInlayInfo) {
            if (TempInlayComp == null) {
                TempInlayComp = new CTemplateInlayComponent();
            }
            TempInlayComp.SetupInfo(newInlayInfo);
            // Flags the next GetAllPropertiesAwarded call to rebuild its totals.
            m_bNeedRefreshPorpAward = true;
        }

        bool m_bNeedRefreshPorpAward;
        /// <summary>
        /// Returns the 1-based position of the current module in the group, or 1 when it is not
        /// found. Example: group [101, 102, 103] with CompId 103 gives 3.
        /// </summary>
        public override int GetAllComponentTotalLv() {
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; ++i) {
                if (FunctionData.arrModuleIdGroup[i] == TempInlayComp.CompId) {
                    return i + 1;
                }
            }
            return 1;
        }

        public override Dictionary<int, float> GetAllPropertiesAwarded() {
            if (_DictPropInfo == null) {
                _DictPropInfo = new Dictionary<int, float>();
                m_bNeedRefreshPorpAward = true;
            }
            // The stored totals are returned as they are only while no rebuild is flagged. The
            // first call always rebuilds, because creating the dictionary sets the flag.
            if (!m_bNeedRefreshPorpAward) {
                return _DictPropInfo;
            }
            _DictPropInfo.Clear();
            // Grade 1 is excluded here because the current module is then added in full below, and
            // adding its filled holes as well would count them twice.
            if (TempInlayComp.Grade != 1) {
                foreach (var item in TempInlayComp.TempletInlayHole) {
                    if (!item.Value.IsEmpty()) {
                        List<IdAndIntValue> ltProp = item.Value.InlayHoleData.ltProperty;
                        for (int i = 0; i < ltProp.Count; i++) {
                            if (_DictPropInfo.ContainsKey(ltProp[i].nID)) {
                                _DictPropInfo[ltProp[i].nID] += ltProp[i].nValue;
                            } else {
                                _DictPropInfo.Add(ltProp[i].nID, ltProp[i].nValue);
                            }
                        }
                    }
                }
            }
            int nCompId = TempInlayComp.CompId;
            // Collects the modules that count in full: every module before the current one, plus
            // the current one when its grade is 1. If CompId is not in the group, all modules are
            // collected. Example: group [A, B, C] with CompId B gives [A] at grade 0 and [A, B] at
            // grade 1.
            List<int> lstReadId = new List<int>();
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; ++i) {
                if (FunctionData.arrModuleIdGroup[i] == nCompId) {
                    if (TempInlayComp.Grade != 1) {
                        break;
                    } else {
                        lstReadId.Add(FunctionData.arrModuleIdGroup[i]);
                        break;
                    }
                } else {
                    lstReadId.Add(FunctionData.arrModuleIdGroup[i]);
                }
            }
            FuncTemplateInlayData td = null;
            for (int i = 0; i < lstReadId.Count; ++i) {
                // A missing config row logs and stops the loop, so later modules in the list add
                // nothing.
                AData<FuncTemplateInlayData>.Dict.TryGetValue(lstReadId[i], out td);
                if (td == null) {
                    BLog.E("Not found comp id ： " + lstReadId[i]);
                    break;
                }
                for (int j = 0; j < td.arrHoleId.Length; ++j) {
                    // Each preview result is copied out before the next preview call, because both
                    // preview methods clear and reuse one shared dictionary.
                    var tmpDict = GetPreviewPropByHoleId(td.arrHoleId[j]);
                    foreach (var item in tmpDict) {
                        if (_DictPropInfo.ContainsKey(item.Key)) {
                            _DictPropInfo[item.Key] += item.Value;
                        } else {
                            _DictPropInfo.Add(item.Key, item.Value);
                        }
                    }

                }
                // Adds the module's own properties on top of the sums of all its holes.
                var tmpDictionary = GetPreviewPropByCompId(td.iId);
                foreach (var item in tmpDictionary) {
                    if (_DictPropInfo.ContainsKey(item.Key)) {
                        _DictPropInfo[item.Key] += item.Value;
                    } else {
                        _DictPropInfo.Add(item.Key, item.Value);
                    }
                }

            }
            return _DictPropInfo;
        }
        /// <summary>
        /// Shared by both preview methods. Each call clears it, so a dictionary returned earlier is
        /// emptied by the next call to either method.
        /// </summary>
        Dictionary<int, float> _DictPreviewPropInfo;
        /// <summary>
        /// Sums the configured properties of one hole, merging repeated property ids. An unknown
        /// hole id logs and returns the empty dictionary.
        /// </summary>
        public Dictionary<int, float> GetPreviewPropByHoleId(int holeId) {
            if (_DictPreviewPropInfo == null) {
                _DictPreviewPropInfo = new Dictionary<int, float>();
            }
            _DictPreviewPropInfo.Clear();

            FuncTemplateInlayHoleData tdInlay = null;
            AData<FuncTemplateInlayHoleData>.Dict.TryGetValue(holeId, out tdInlay);
            if (tdInlay == null) {
                BLog.E("holeDate not contains id  , id： " + holeId);
                return _DictPreviewPropInfo;
            }
            List<IdAndIntValue> ltProp = tdInlay.ltProperty;
            for (int i = 0; i < ltProp.Count; i++) {
                if (_DictPreviewPropInfo.ContainsKey(ltProp[i].nID)) {
                    _DictPreviewPropInfo[ltProp[i].nID] += ltProp[i].nValue;
                } else {
                    _DictPreviewPropInfo.Add(ltProp[i].nID, ltProp[i].nValue);
                }
            }
            return _DictPreviewPropInfo;
        }
        /// <summary>
        /// Works like the hole preview but reads a module's own property list. An unknown module id
        /// logs and returns the empty dictionary.
        /// </summary>
        public Dictionary<int, float> GetPreviewPropByCompId(int CompId) {
            if (_DictPreviewPropInfo == null) {
                _DictPreviewPropInfo = new Dictionary<int, float>();
            }
            _DictPreviewPropInfo.Clear();
            FuncTemplateInlayData td = null;
            AData<FuncTemplateInlayData>.Dict.TryGetValue(CompId, out td);
            if (td == null) {
                BLog.E("Not Found id ： " + CompId);
                return _DictPreviewPropInfo;
            }
            for (int i = 0; i < td.ltProp.Count; ++i) {
                if (_DictPreviewPropInfo.ContainsKey(td.ltProp[i].nID)) {
                    _DictPreviewPropInfo[td.ltProp[i].nID] += td.ltProp[i].nValue;
                } else {
                    _DictPreviewPropInfo.Add(td.ltProp[i].nID, td.ltProp[i].nValue);
                }
            }
            return _DictPreviewPropInfo;
        }

        /// <summary>
        /// Concatenates the active skills of every module in the group regardless of progress,
        /// skipping ids with no config row. Repeated skill ids are kept.
        /// </summary>
        public override List<int> GetAllSkills() {
            List<int> skill = new List<int>();
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; ++i) {
                int id = FunctionData.arrModuleIdGroup[i];
                FuncTemplateInlayData td = null;
                AData<FuncTemplateInlayData>.Dict.TryGetValue(id, out td);
                if (td != null) {
                    skill.AddRange(td.arrActiveSkills);
                }
            }
            return skill;
        }

        /// <summary>
        /// Collects skills up to the current module: its own skills are included only at grade 1,
        /// and the loop stops there. Example: group [A, B, C] with CompId B gives A's skills at
        /// grade 0 and A's plus B's at grade 1. A CompId outside the group gives all three.
        /// </summary>
        public override List<int> GetAllSkillsAwarded() {
            List<int> skill = new List<int>();
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; ++i) {
                int id = FunctionData.arrModuleIdGroup[i];
                if (id == TempInlayComp.CompId && TempInlayComp.Grade != 1) {
                    break;
                }
                FuncTemplateInlayData td = null;
                AData<FuncTemplateInlayData>.Dict.TryGetValue(id, out td);
                if (td != null) {
                    skill.AddRange(td.arrActiveSkills);
                }
                if (id == TempInlayComp.CompId) {
                    break;
                }
            }
            return skill;
        }
        /// <summary>
        /// Releases the component's holes and drops the component reference.
        /// </summary>
        public void Release() {
            if (TempInlayComp != null)
                TempInlayComp.Release();
            TempInlayComp = null;
        }
    }

    /// <summary>
    /// Current state of one module: its id, grade, failure count and config row, plus one hole slot
    /// per configured hole id, keyed by hole id.
    /// </summary>
    public class CTemplateInlayComponent {
        public int CompId;
        public int Grade;
        public int FailNum;
        public Dictionary<int, CTempletInlayHoleInfo> TempletInlayHole;
        public FuncTemplateInlayData TempData;
        /// <summary>
        /// Hole slots are rebuilt only when the module changes or no config row is held yet. For
        /// the same module, existing slot contents are kept.
        /// </summary>
        internal void SetupInfo(TempletInlayInfo newInlayInfo) {
            CompId = newInlayInfo.moduleId;
            Grade = newInlayInfo.grade;
            FailNum = newInlayInfo.failNum;
            if (TempData == null || TempData.iId != newInlayInfo.moduleId) {
                InitInlayHoleData();
            }
            List<TempletInlayHoleInfo> lhole = newInlayInfo.templetInlayHoleInfo;
            // Hole ids that the config does not list are ignored.
            if (lhole != null) {
                for (int i = 0; i < lhole.Count; ++i) {
                    if (TempletInlayHole.ContainsKey(lhole[i].holeId)) {
                        List<IntIntKeyVal> lItem = lhole[i].useItemList;
                        for (int j = 0; j < lItem.Count; ++j) {
                            // Items are added only while the slot is empty, so a slot takes at
                            // most one item per setup, and a slot that already holds one keeps it.
                            // Example: useItemList [(5, 1), (6, 1)] on an empty slot stores only
                            // (5, 1).
                            if (TempletInlayHole[lhole[i].holeId].IsEmpty()) {
                                IdAndIntValue item = new IdAndIntValue();
                                item.nID = lItem[j].key;
                                item.nValue = lItem[j].value;
                                TempletInlayHole[lhole[i].holeId].AddHoleItem(item);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets a blank state for the given module: grade 0, no failures and all holes empty.
        /// </summary>
        public void SetupInfoByData(int moduleId) {
            CompId = moduleId;
            Grade = 0;
            FailNum = 0;
            InitInlayHoleData();
        }

        /// <summary>
        /// Releases any old slots before clearing, then creates one empty slot per hole id in the
        /// module's config row. A missing row leaves TempData null and no slots. A repeated hole id
        /// in the row makes Dictionary.Add throw.
        /// </summary>
        public void InitInlayHoleData() {
            if (TempletInlayHole == null) {
                TempletInlayHole = new Dictionary<int, CTempletInlayHoleInfo>();
            } else {
                foreach (var item in TempletInlayHole) {
                    item.Value.Release();
                }
            }
            TempletInlayHole.Clear();
            AData<FuncTemplateInlayData>.Dict.TryGetValue(CompId, out TempData);
            if (TempData != null) {
                for (int i = 0; i < TempData.arrHoleId.Length; ++i) {
                    CTempletInlayHoleInfo holeinfo = new CTempletInlayHoleInfo();
                    holeinfo.HoleId = TempData.arrHoleId[i];
                    TempletInlayHole.Add(holeinfo.HoleId, holeinfo);
                }
            }
        }
        /// <summary>
        /// 是否可以升级！
        /// </summary>
        public bool IsCanUpGrade() {
            // Grade 1 never upgrades. Otherwise every slot must hold an item, and a module with no
            // slots counts as upgradable.
            if (Grade == 1) {
                return false;
            }
            foreach (var item in TempletInlayHole) {
                if (item.Value.IsEmpty()) {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Releases each slot and drops the dictionary.
        /// </summary>
        public void Release() {
            foreach (var item in TempletInlayHole) {
                item.Value.Release();
            }
            TempletInlayHole = null;
        }
    }

    /// <summary>
    /// One hole slot, holding its hole id and the items placed in it.
    /// </summary>
    public class CTempletInlayHoleInfo {
        public int HoleId;
        public List<IdAndIntValue> UseItemList;
        public CTempletInlayHoleInfo() {
            UseItemList = new List<IdAndIntValue>();
        }
        /// <summary>
        /// 增加孔位 道具
        /// </summary>
        public void AddHoleItem(IdAndIntValue item) {
            UseItemList.Add(item);
        }
        /// <summary>
        /// 孔位是否为空！
        /// </summary>
        public bool IsEmpty() {
            // A released slot has a null list, so it reports not empty.
            if (UseItemList != null && UseItemList.Count == 0)
                return true;
            return false;
        }
        FuncTemplateInlayHoleData _inlayHoleData;

        /// <summary>
        /// Config row for the hole, looked up on first read. A missing row stays null and is looked
        /// up again on the next read.
        /// </summary>
        public FuncTemplateInlayHoleData InlayHoleData {
            get {
                if (_inlayHoleData == null) {
                    AData<FuncTemplateInlayHoleData>.Dict.TryGetValue(HoleId, out _inlayHoleData);
                }
                return _inlayHoleData;
            }
        }
        /// <summary>
        /// Clears the slot, so it reports not empty and loses its config row.
        /// </summary>
        public void Release() {
            HoleId = 0;
            UseItemList = null;
            _inlayHoleData = null;
        }
    }

    /// <summary>
    /// Per-template container that files function objects by type, with each dictionary keyed by
    /// FunctionId.
    /// </summary>
    public class CTempletSysInfo {
        public int nId = -1;
        public List<int> OpenFunctionId;
        public bool NeedRefreshSystemDynamicData;
        public Dictionary<int, CTemplateStrengthenFunctionInfo> TempletStrengthenFunction;//强化等级
        public Dictionary<int, CTemplateDevourFunctionInfo> TempletDevourFunction;// 吞噬培养
        public Dictionary<int, CTemplateInlayFunctionInfo> TempletInlayFunction;//重铸模块

        public CTempletSysInfo() {
            OpenFunctionId = new List<int>();
            TempletStrengthenFunction = new Dictionary<int, CTemplateStrengthenFunctionInfo>();
            TempletDevourFunction = new Dictionary<int, CTemplateDevourFunctionInfo>();
            TempletInlayFunction = new Dictionary<int, CTemplateInlayFunctionInfo>();
        }
        /// <summary>
        /// Dispatches on eType and casts. An object whose cast fails, whose id is already filed, or
        /// whose type matches none of the three cases is ignored, so the first object filed for an
        /// id wins.
        /// </summary>
        public void AddFuncInfo(TempFuncBase info) {
            switch (info.eType) {
                case E_FuncTemplateType.Strength:
                    CTemplateStrengthenFunctionInfo strength = info as CTemplateStrengthenFunctionInfo;
                    if (strength != null && !TempletStrengthenFunction.ContainsKey(strength.FunctionId)) {
                        TempletStrengthenFunction.Add(strength.FunctionId, strength);
                    }
                    break;
                case E_FuncTemplateType.Inaly:
                    CTemplateInlayFunctionInfo funcinfo = info as CTemplateInlayFunctionInfo;
                    if (funcinfo != null && !TempletInlayFunction.ContainsKey(funcinfo.FunctionId)) {
                        TempletInlayFunction.Add(funcinfo.FunctionId, funcinfo);
                    }
                    break;
                case E_FuncTemplateType.Swallow:
                    CTemplateDevourFunctionInfo dein = info as CTemplateDevourFunctionInfo;
                    if (dein != null && !TempletDevourFunction.ContainsKey(dein.FunctionId)) {
                        TempletDevourFunction.Add(dein.FunctionId, dein);
                    }
                    break;
            }
        }
        /// <summary>
        /// Searches strengthen, then inlay, then devour functions and returns the first match, or
        /// null if none has the id.
        /// </summary>
        public TempFuncBase GetFuncInfoById(int _nFuncId) {
            if (TempletStrengthenFunction.ContainsKey(_nFuncId)) {
                return TempletStrengthenFunction[_nFuncId];
            }
            if (TempletInlayFunction.ContainsKey(_nFuncId)) {
                return TempletInlayFunction[_nFuncId];
            }
            if (TempletDevourFunction.ContainsKey(_nFuncId)) {
                return TempletDevourFunction[_nFuncId];
            }
            return null;
        }
        /// <summary>
        /// Releases every filed function, skipping null entries, and drops all collections.
        /// </summary>
        public void Release() {
            OpenFunctionId = null;
            if (TempletStrengthenFunction != null) {
                foreach (var item in TempletStrengthenFunction) {
                    if (item.Value != null) {
                        item.Value.Release();
                    }
                }
                TempletStrengthenFunction = null;
            }
            if (TempletDevourFunction != null) {
                foreach (var item in TempletDevourFunction) {
                    if (item.Value != null) {
                        item.Value.Release();
                    }
                }
                TempletDevourFunction = null;
            }
            if (TempletInlayFunction != null) {
                foreach (var item in TempletInlayFunction) {
                    if (item.Value != null) {

                        item.Value.Release();
                    }
                }
                TempletInlayFunction = null;
            }
        }
    }

    /// <summary>
    /// Base for template functions. It holds the id, finds its config row lazily and supplies
    /// defaults that subclasses override.
    /// </summary>
    public class TempFuncBase {
        FuncTemplateData funcData;

        public TempFuncBase(int functionId) {
            FunctionId = functionId;
        }
        public int FunctionId { get; private set; }
        /// <summary>
        /// A missing config row logs and stays null, so every later read repeats the lookup and the
        /// log.
        /// </summary>
        public FuncTemplateData FunctionData {
            get {
                if (funcData == null) {
                    AData<FuncTemplateData>.Dict.TryGetValue(FunctionId, out funcData);
                    if (funcData == null) {
                        BLog.E("get funcTemplateData fail with id: " + FunctionId);
                    }
                }
                return funcData;
            }
        }

        /// <summary>
        /// Set by subclass constructors. AddFuncInfo files objects by this value.
        /// </summary>
        protected E_FuncTemplateType m_eType;
        public E_FuncTemplateType eType {
            get {
                return m_eType;
            }
        }

        /// <summary>
        /// Defaults used when a subclass does not override: 0 for the level and null for the
        /// collections, so callers must handle null.
        /// </summary>
        public virtual int GetAllComponentTotalLv() {
            return 0;
        }

        public virtual Dictionary<int, float> GetAllPropertiesAwarded() {
            return null;
        }
        public virtual List<int> GetAllSkills() {
            return null;
        }
        public virtual List<int> GetAllSkillsAwarded() {
            return null;
        }
    }

    /// <summary>
    /// 属性详情
    /// </summary>
    public class TempPropDetail {
        public int PropId;
        public float PropValue;
        public float ChangeValue;
        public TempPropDetail(int propid, float propValue, float changeValue = 0f) {
            PropId = propid;
            PropValue = propValue;
            ChangeValue = changeValue;
        }
        /// <summary>
        /// Overwrites the id and change value from the message entry and leaves PropValue as it
        /// was.
        /// </summary>
        public void SetChangeValue(IdAndFloatValue propInfo) {
            PropId = propInfo.nID;
            ChangeValue = propInfo.fValue;
        }
    }

}

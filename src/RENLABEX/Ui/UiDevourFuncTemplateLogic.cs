/*
 * Drives the devour (swallow) function panel of a template system. It resolves the panel's
 * function info lazily from the template logic and reads its sub-panel prefab paths on Open. It
 * sends devour requests, either with items picked in the select window or as a plain upgrade. It
 * also builds the property preview list, the per-skill unlock map and the combat-power value from
 * that info. Open must run before OpenSelectPanel so the select paths are filled, and Close drops
 * the cached info so the next use resolves it again.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using BomberUiLogicBase = RENLABEX.Ui.BomberUiLogicBase;
using E_UIWindow_Level = RENLABEX.Ui.BomberUiLogicBase.E_UIWindow_Level;
using TUiResourceType = RENLABEX.Ui.BomberUiLogicBase.TUiResourceType;

namespace RENLABEX.Ui
{
    public class UiDevourFuncTemplateLogic: UiFuncTemplateBase
    {
        /// <summary>
        /// Cached result of TempDevourFunctionInfo. It stays valid until Close sets it back to
        /// null.
        /// </summary>
        private CTemplateDevourFunctionInfo _tempDevourFunInfo;

        public CMoudlePlay m_iMoudlePlay;
        public CTemplateDevourFunctionInfo TempDevourFunctionInfo
        {
            get
            {
                // Looked up by SystemTemplateID and FuncTemplateID on first access. The "as" cast
                // leaves the field null when the found info is not a devour info, and a null
                // result is tried again on the next access.
                if (_tempDevourFunInfo == null)
                {
                    _tempDevourFunInfo = m_iMoudlePlay.LogicTemplateSys.GetFuncInfoById(SystemTemplateID, FuncTemplateID) as CTemplateDevourFunctionInfo;
                }
                return _tempDevourFunInfo;
            }
        }

        /// <summary>
        /// Called by GeneratePropAwardPreview with the merged list from
        /// GetAlreadyHadPropDetailsList. When nothing is subscribed, the preview is not built at
        /// all.
        /// </summary>
        public System.Action<List<TempPropDetail>> RefreshPropAwardAction;

        /// <summary>
        /// Scratch map used twice within one GetAlreadyHadPropDetailsList call: first for the
        /// awarded properties, then for the next-step award.
        /// </summary>
        private Dictionary<int, float> _dictPropInfo;
        private Dictionary<int, float> _dictPreviewPropInfo;
        /// <summary>
        /// Reused list that GetAlreadyHadPropDetailsList clears and refills. Every call returns
        /// this same instance, so a list a caller kept earlier changes on the next call.
        /// </summary>
        private List<TempPropDetail> _ltPropDetailsList;
        /// <summary>
        /// Reused map that GetSkillAwardState clears and refills, and returns as the same instance
        /// each time.
        /// </summary>
        private Dictionary<int, bool> m_dictSkillState;

        public string strPropAwardPath = "";
        public string strSkillTitlePath = "";
        public string strSkillIconPath = "";
        public string strItemConsumePath = "";
        public string strSelectDesignerPath = "";
        public string strSelectPanelPath = "";

        public UiDevourFuncTemplateLogic(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            base.Open();
            // Slots 1 to 6 of arrUiPath map to these six paths in order. The array must have at
            // least seven entries or this step throws.
            strPropAwardPath = FuncTemplateDat.arrUiPath[1].strValue;
            strSkillTitlePath = FuncTemplateDat.arrUiPath[2].strValue;
            strSkillIconPath = FuncTemplateDat.arrUiPath[3].strValue;
            strItemConsumePath = FuncTemplateDat.arrUiPath[4].strValue;
            strSelectDesignerPath = FuncTemplateDat.arrUiPath[5].strValue;
            strSelectPanelPath = FuncTemplateDat.arrUiPath[6].strValue;
        }

        public override void Close()
        {
            // Forces the function info to be looked up again on the next open, because the panel
            // may be reused for other template IDs.
            _tempDevourFunInfo = null;
            base.Close();
        }

        public void OpenSelectPanel()
        {
            CTempletDevourComponent tempDevourComp = TempDevourFunctionInfo.TempletDevourComp;

            // The designer and panel paths are set up before OpenWithParams so the select window
            // opens with them. The callback receives the component ID and the chosen item IDs.
            m_iMoudlePlay.LogicTemplateSys.UiFunctionDevourSelectWndLogic.SetupParas(new object[] { strSelectDesignerPath, strSelectPanelPath });
            m_iMoudlePlay.LogicTemplateSys.UiFunctionDevourSelectWndLogic.OpenWithParams(tempDevourComp, RequestCTempletDevourMsg);
        }

        void RequestCTempletDevourMsg(int compId, List<int> consumeList)
        {
            message.ReqTempletSwallowInfo msg = new message.ReqTempletSwallowInfo();

            msg.moduleId = compId;

            // Each chosen ID becomes its own key/value entry with a count of 1. An ID that is
            // chosen twice therefore appears as two entries, not as one entry with a count of 2.
            for (int i = 0; i < consumeList.Count; i++)
            {
                message.IntIntKeyVal item = new message.IntIntKeyVal();
                item.key = consumeList[i];
                item.value = 1;
                msg.itemIds.Add(item);
            }
            m_iMoudlePlay.LogicTemplateSys.RequestCTempletDevourMsg(SystemTemplateID, FuncTemplateID, msg, 0);
        }

        /// <summary>
        /// 请求吞噬升级
        /// </summary>
        public void RequestDevourUpGrade()
        {
            message.ReqTempletSwallowInfo msg = new message.ReqTempletSwallowInfo();

            // The upgrade request names only the component and adds no itemIds. It differs from
            // the select-window request by passing 1 instead of 0 as the final argument.
            msg.moduleId = TempDevourFunctionInfo.TempletDevourComp.ComponentId;

            m_iMoudlePlay.LogicTemplateSys.RequestCTempletDevourMsg(SystemTemplateID, FuncTemplateID, msg, 1);
        }

        /// <summary>
        /// 属性加成预览
        /// </summary>
        public void GeneratePropAwardPreview()
        {
            // Builds the list only when a listener is subscribed.
            if (RefreshPropAwardAction != null)
            {
                RefreshPropAwardAction(GetAlreadyHadPropDetailsList());
            }
        }

        /// <summary>
        /// Merges the properties already awarded with the award of the next step. For example,
        /// awarded {101: 50} plus a next award of [101→20, 102→5] gives 101 with ChangeValue 20 and
        /// a new 102 entry built as (102, 0, 5), ordered 101 then 102. At max level, only the
        /// awarded entries are returned.
        /// </summary>
        public List<TempPropDetail> GetAlreadyHadPropDetailsList()
        {
            if (_ltPropDetailsList == null)
            {
                _ltPropDetailsList = new List<TempPropDetail>();
            }
            _ltPropDetailsList.Clear();

            //获取所有达到吞噬阶数的属性
            _dictPropInfo = null;
            // The awarded properties are copied into a new dictionary, so the Clear below does not
            // empty the dictionary that GetAllPropertiesAwarded returned.
            _dictPropInfo = new Dictionary<int, float>(TempDevourFunctionInfo.GetAllPropertiesAwarded());           
            foreach (var item in _dictPropInfo)
            {
                TempPropDetail propDetail = new TempPropDetail(item.Key, item.Value, 0);
                _ltPropDetailsList.Add(propDetail);
            }
            // The map is emptied here so it can be reused to hold the next-step award.
            _dictPropInfo.Clear();

            if (!TempDevourFunctionInfo.TempletDevourComp.IsMaxLevel())
            {
                // When an upgrade is possible, the preview shows the upgrade award. Otherwise it
                // shows the award of the next devour.
                if (TempDevourFunctionInfo.TempletDevourComp.IsCanUpGrade())
                {
                    List<IdAndIntValue> ltPropAward = TempDevourFunctionInfo.TempletDevourComp.DevourData.ltUpgradePropAward;
                    if (ltPropAward != null)
                    {
                        foreach (var propertyAward in ltPropAward)
                        {
                            // Null entries are skipped. Each nID may appear only once in the list,
                            // because Dictionary.Add throws on a repeated key.
                            if (propertyAward != null)
                                _dictPropInfo.Add(propertyAward.nID, propertyAward.nValue);
                        }
                    }
                }
                else
                {
                    List<IdAndIntValue> ltPropAward = TempDevourFunctionInfo.TempletDevourComp.DevourData.ltDevourPropAward;
                    if (ltPropAward != null)
                    {
                        foreach (var propertyAward in ltPropAward)
                        {
                            if (propertyAward != null)
                                _dictPropInfo.Add(propertyAward.nID, propertyAward.nValue);
                        }
                    }
                }
                // For each award, the existing entry with the same PropId gets ChangeValue set to
                // the award. An award with no matching entry is appended with 0 in place of the
                // owned value.
                foreach (var item in _dictPropInfo)
                {
                    bool bHadSame = false;
                    foreach (TempPropDetail item1 in _ltPropDetailsList)
                    {
                        if (item1.PropId == item.Key)
                        {
                            item1.ChangeValue = item.Value;
                            bHadSame = true;
                            break;
                        }
                    }
                    if (!bHadSame)
                    {
                        TempPropDetail propDetail = new TempPropDetail(item.Key, 0, item.Value);
                        _ltPropDetailsList.Add(propDetail);
                    }

                }
            }

            // Sorts by ascending PropId so rows keep a stable order whatever order the
            // dictionaries were enumerated in.
            _ltPropDetailsList.Sort((TempPropDetail a, TempPropDetail b) => {
                return a.PropId.CompareTo(b.PropId);
            });

            return _ltPropDetailsList;
        }


        //获取技能是否达到要求
        public Dictionary<int, bool> GetSkillAwardState()
        {
            // The map is created once and cleared on every call, so stale skills from an earlier
            // call never remain.
            if (m_dictSkillState == null)
                m_dictSkillState = new Dictionary<int, bool>();
            m_dictSkillState.Clear();
            List<int> allSkillList = TempDevourFunctionInfo.GetAllSkills();
            List<int> allSkillAwardList = TempDevourFunctionInfo.GetAllSkillsAwarded();

            for (int i = 0; i < allSkillList.Count; i++)
            {
                // The ContainsKey guard keeps only the first occurrence of a skill ID that
                // GetAllSkills lists more than once. Without it, Add would throw on the repeat.
                if (!m_dictSkillState.ContainsKey(allSkillList[i]))
                {
                    // A skill maps to true only if GetAllSkillsAwarded also contains it. For
                    // example, all [3, 7] with awarded [7] gives {3: false, 7: true}.
                    if (allSkillAwardList.Contains(allSkillList[i]))
                    {
                        m_dictSkillState.Add(allSkillList[i], true);
                    }
                    else
                    {
                        m_dictSkillState.Add(allSkillList[i], false);
                    }
                }
            }

            return m_dictSkillState;
        }
        //战斗力计算
        public float GetGsValue()
        {
            // Combat power is computed from the awarded properties only, using the role's career
            // type, and is returned as a float with no rounding.
            return CTools.GetGsValueByProperty(TempDevourFunctionInfo.GetAllPropertiesAwarded(), m_iMoudlePlay.RoleInfo.CareerType);
        }

    }
}

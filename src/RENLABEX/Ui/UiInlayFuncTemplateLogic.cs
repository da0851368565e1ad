/*
 * Drives the inlay function window. Open lets the base resolve the template data, then caches
 * sub-view paths taken from arrUiPath at fixed E_InlayUiData indices. OpenSelectPanel opens the
 * shared inlay item list for a hole, with RequestCTempletInlayMsg as its callback, so a chosen
 * item becomes an inlay request sent through LogicTemplateSys. GenPropAwardPreview combines
 * current property totals with upgrade or hole previews and pushes the rows to
 * RefreshPropAwardAction. Skill activation and gs value are derived from the same function info.
 */
using UnityEngine;

using LiteCommon;
using LiteExtra;

using message;

using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiInlayFuncTemplateLogic : UiFuncTemplateBase
    {
        public string strHolePath = "";
        public string strPropAwardPath = "";
        public string strSkillTitlePath = "";
        public string strSkillIconPath = "";
        public string strItemConsumePath = "";
        public string strSelectDesignerPath = "";
        public string strSelectPanelPath = "";

        public CMoudlePlay m_iMoudlePlay;

        CTemplateInlayFunctionInfo _tempInlayFunInfo;

        /// <summary>
        /// Looked up on first access and cached. The cache is not reset by Close, and if the result
        /// is not a CTemplateInlayFunctionInfo, the as-cast yields null and the lookup repeats on
        /// the next access.
        /// </summary>
        public CTemplateInlayFunctionInfo TempInlayFunctionInfo
        {
            get
            {
               if (_tempInlayFunInfo == null)
               {
                   _tempInlayFunInfo = m_iMoudlePlay.LogicTemplateSys.GetFuncInfoById(this.SystemTemplateID, this.FuncTemplateID) as CTemplateInlayFunctionInfo;
               }
               return _tempInlayFunInfo;
            }
        }
        /// <summary>
        /// Receives the rows built by GenPropAwardPreview.
        /// </summary>
        public System.Action<List<TempPropDetail>> RefreshPropAwardAction;
        /// <summary>
        /// Reused scratch dictionary that holds the totals first and the preview values afterwards.
        /// </summary>
        Dictionary<int, float> _dictPropInfo;
        Dictionary<int, float> _dictPreviewPropInfo;
        /// <summary>
        /// The same list instance is returned by every GetAlreadyHadPropDetailsList call, with its
        /// contents replaced each time.
        /// </summary>
        List<TempPropDetail> _ltPropDetailsList;

        Dictionary<int, bool> m_dictSkillState;

        public UiInlayFuncTemplateLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }
        public override void Open()
        {
            // Each E_InlayUiData value is used as an index into the arrUiPath that base.Open
            // validated.
            base.Open();
            strHolePath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.EHole].strValue;
            strPropAwardPath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.EPropAward].strValue;
            strSkillTitlePath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.ESkillTitle].strValue;
            strSkillIconPath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.ESkillIcon].strValue;
            strItemConsumePath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.EItemConsume].strValue;
            strSelectDesignerPath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.ESelectList].strValue;
            strSelectPanelPath = FuncTemplateDat.arrUiPath[(int)E_InlayUiData.ESelectListPanel].strValue;
        }

        public override void Close()
        {
            m_dictSkillState = null;
            base.Close();
        }
        /// <summary>
        /// The default -1 has to be a real key of the component's hole dictionary, or the call logs
        /// and returns. The list window gets its designer and panel paths through SetupParas before
        /// OpenWithParams reads them.
        /// </summary>
        public void OpenSelectPanel(int selectHoleId = -1)
        {
            Dictionary<int, CTempletInlayHoleInfo> dictTempletInlayHole = TempInlayFunctionInfo.TempInlayComp.TempletInlayHole;
            if (!dictTempletInlayHole.ContainsKey(selectHoleId))
            {
                BLog.E("数据错误 此组件不包含空id " + selectHoleId);
                return;
            }
            CTempletInlayHoleInfo aHoleInfo = dictTempletInlayHole[selectHoleId];
            m_iMoudlePlay.LogicTemplateSys.UiFunctionInlayListLogic.SetupParas(new object[]{strSelectDesignerPath,strSelectPanelPath});
            m_iMoudlePlay.LogicTemplateSys.UiFunctionInlayListLogic.OpenWithParams(aHoleInfo, RequestCTempletInlayMsg);
        }

        /// <summary>
        /// A filled hole shows only totals, plus the component upgrade preview when upgrading is
        /// possible. An empty hole also merges that hole's inlay preview, unless the upgrade
        /// preview takes over.
        /// </summary>
        public void GenPropAwardPreview(int selectHoleId = -1)
        {
            Dictionary<int, CTempletInlayHoleInfo> dictTempletInlayHole = TempInlayFunctionInfo.TempInlayComp.TempletInlayHole;
            List<TempPropDetail> ltPropDetailList = null;
            if (!dictTempletInlayHole.ContainsKey(selectHoleId))
            {
                BLog.E("数据错误 此组件不包含空id " + selectHoleId);
                return;
            }
            CTempletInlayHoleInfo aHoleInfo = dictTempletInlayHole[selectHoleId];
            if (!aHoleInfo.IsEmpty())
            {
                ltPropDetailList = GetAlreadyHadPropDetailsList();
            }
            else
            {
                ltPropDetailList = GetAlreadyHadPropDetailsList(selectHoleId);

            }
            if (RefreshPropAwardAction != null)
            {
                RefreshPropAwardAction(ltPropDetailList);
            }
        }


        /// <summary>
        /// Builds one row per total property with change 0, then merges a preview: the upgrade
        /// preview when the component can upgrade, otherwise the hole preview when a hole id is
        /// given. Preview values set ChangeValue on the matching row, or add a row with base 0.
        /// Example: totals {1:10} and preview {1:5, 2:3} give rows (1,10,5) and (2,0,3), sorted by
        /// property id.
        /// </summary>
        public List<TempPropDetail> GetAlreadyHadPropDetailsList(int selectHoleId = -1)
        {
            if (_ltPropDetailsList == null)
            {
                _ltPropDetailsList = new List<TempPropDetail>();
            }
            _ltPropDetailsList.Clear();
            _dictPropInfo = null;
            // Copied through the Dictionary constructor, so the Clear below leaves the function
            // info's dictionary untouched.
            _dictPropInfo = new Dictionary<int, float>(GetTotalFunctionPropDetail());
            // 加载已有孔属性
            foreach (var item in _dictPropInfo)
            {
                TempPropDetail addItem = new TempPropDetail(item.Key, item.Value, 0);
                _ltPropDetailsList.Add(addItem);
            }
            // Emptied so it can be reused for the preview values.
            _dictPropInfo.Clear();
            if (TempInlayFunctionInfo.TempInlayComp.IsCanUpGrade())
            {
                //组件升级
                var itemDic = GetPreviewPropByCompId(TempInlayFunctionInfo.TempInlayComp.CompId);
                if (itemDic != null)
                {
                    foreach (var item in itemDic)
                    {
                        // Only one branch runs after the Clear, and the source is itself a
                        // dictionary, so Add meets no duplicate keys.
                        _dictPropInfo.Add(item.Key, item.Value);
                    }
                }
            }
            else if (selectHoleId != -1)// 非组件完成
            {
                //有替换属性
                var itemDic = GetPreviewPropByHoleId(selectHoleId);
                if (itemDic != null)
                {
                    foreach (var item in itemDic)
                    {
                        _dictPropInfo.Add(item.Key, item.Value);
                    }
                }
            }

            if (null != _dictPropInfo)
            {
                foreach (var item in _dictPropInfo)
                {
                    // bFind stays true when no existing row has this property id, which leads to a
                    // new row.
                    bool bFind = true;
                    foreach (var tempDetail in _ltPropDetailsList)
                    {
                        if (tempDetail.PropId == item.Key)
                        {
                            tempDetail.ChangeValue = item.Value;
                            bFind = false;
                            break;
                        }
                    }
                    if (bFind)
                    {
                        TempPropDetail addInfo = new TempPropDetail(item.Key ,0,item.Value);
                        _ltPropDetailsList.Add(addInfo);
                    }
                }
            }
      
            _ltPropDetailsList.Sort((a, b) =>
            {
                return a.PropId.CompareTo(b.PropId);
            });
            return _ltPropDetailsList;
        }

        /// <summary>
        /// Sends the component id, the hole id and a single item/count pair; LogicTemplateSys
        /// receives it together with the template ids.
        /// </summary>
        public void RequestCTempletInlayMsg(int  holeId, int itemId, int itemNum)
        {
           ReqTempletInlayInfo msg = new ReqTempletInlayInfo();
           msg.moduleId = TempInlayFunctionInfo.TempInlayComp.CompId;
           msg.holeId = holeId;
           IntIntKeyVal keyVal = new IntIntKeyVal();
           keyVal.key = itemId;
           keyVal.value = itemNum;
           msg.itemIds.Add(keyVal);
           m_iMoudlePlay.LogicTemplateSys.RequestCTempletInlayMsg(SystemTemplateID, FuncTemplateID, msg);
        }
        public void RequestCTempletInlayUpGradeMsg()
        {
            m_iMoudlePlay.LogicTemplateSys.RequestCTempletInlayUpGradeMsg(SystemTemplateID, FuncTemplateID, TempInlayFunctionInfo.TempInlayComp.CompId);
        }

        /// <summary>
        /// 获取总属性加成字典 分装在CTemplateInlayFunctionInfo里
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetTotalFunctionPropDetail()
        {
            if (TempInlayFunctionInfo == null)
            {
                BLog.E("镶嵌数据为空");
                return null;
            }
            return TempInlayFunctionInfo.GetAllPropertiesAwarded();
        }

        /// <summary>
        /// 根据孔ID获取预览属性字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetPreviewPropByHoleId(int holeId)
        {
            if (TempInlayFunctionInfo == null)
            {
                BLog.E("镶嵌数据为空");
                return null;
            }
            return TempInlayFunctionInfo.GetPreviewPropByHoleId(holeId);
        }

        /// <summary>
        /// 根据组件ID获取预览属性字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, float> GetPreviewPropByCompId(int CompId)
        {
            if (TempInlayFunctionInfo == null)
            {
                BLog.E("镶嵌数据为空");
                return null;
            }
            return TempInlayFunctionInfo.GetPreviewPropByCompId(CompId);
        }


        /// <summary>
        /// 获取技能激活状态字典
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, bool> GetSkillAwardState()
        {
            // Maps every skill of the function to whether it appears in the awarded list; a skill
            // listed twice is entered once. The same dictionary instance is returned on each call.
            if (null == m_dictSkillState)
            {
                m_dictSkillState = new Dictionary<int, bool>();
            }
            m_dictSkillState.Clear();
            List<int> allSkillList = TempInlayFunctionInfo.GetAllSkills();
            List<int> skillIdList = TempInlayFunctionInfo.GetAllSkillsAwarded();
            for (int i = 0; i < allSkillList.Count; i++)
            {
                if (!m_dictSkillState.ContainsKey(allSkillList[i]))
                {
                    if (skillIdList.Contains(allSkillList[i]))
                    {
                        m_dictSkillState.Add(allSkillList[i], true);
                    }
                    else
                    {
                        m_dictSkillState.Add(allSkillList[i],false);
                    }
                }
            }

            return m_dictSkillState;
        }

        /// <summary>
        /// 获取当前组件gs
        /// </summary>
        /// <returns></returns>
        public float GetGsValue()
        {
            // Derives gs from the total property dictionary together with the role's career type.
            return CTools.GetGsValueByProperty(GetTotalFunctionPropDetail() , m_iMoudlePlay.RoleInfo.CareerType);
        }
    }
}

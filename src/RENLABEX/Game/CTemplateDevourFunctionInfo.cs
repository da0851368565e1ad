/*
 * Tracks the single devour ("Swallow") component a template function currently has, and derives
 * from it the level, properties and skills earned so far. CTemplateDevourFunctionInfo holds one
 * CTempletDevourComponent. That component is filled from a server message through SetupDevourInfo
 * or RefreshSwallowInfo, or, when no message arrives, from the first id in
 * FunctionData.arrModuleIdGroup. The group is read as an ordered chain: ids before the current
 * ComponentId count as completed, the current one counts once upgraded, and ids after it are not
 * yet earned. The component looks up its FuncTemplateDevourData in AData by ComponentId on first
 * use and caches it until the next SetupComp or Release.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using message;

namespace RENLABEX.Game
{
    public class CTemplateDevourFunctionInfo : TempFuncBase
    {
        /// <summary>
        /// Created in the constructor and set to null only by Release; CanUpGrade is the one method
        /// here that accepts the null.
        /// </summary>
        public CTempletDevourComponent TempletDevourComp;

        //	属性字典信息
        private Dictionary<Int32, float> _DictPropInfo;

        /// <summary>
        /// Set by RefreshSwallowInfo and on the first call to GetAllPropertiesAwarded; while it is
        /// false, GetAllPropertiesAwarded returns the dictionary it built before without
        /// recomputing it.
        /// </summary>
        private bool m_bNeedRefreshPorpAward;

        public int OverflowExp { get; set; }

        /// <summary>
        /// The component object is created here so the SetupComp calls made later always have an
        /// instance to fill.
        /// </summary>
        public CTemplateDevourFunctionInfo(int funcid) : base(funcid)
        {
            m_eType            =   E_FuncTemplateType.Swallow;
            if (null == TempletDevourComp)
            {
                TempletDevourComp       =   new CTempletDevourComponent();
            }
        }

        public void SetupDevourInfo(TempletSwallowFunctionInfo info)
        {
            // Only the first entry of the server list is used. An absent or empty list falls back
            // to the static data, which gives zero experience and no upgrade.
            if (null != info.templetSwallowInfo && info.templetSwallowInfo.Count > 0)
            {
                TempletDevourComp.SetupComp(info.templetSwallowInfo[0]);
                return;
            }

            InitDevourByData();
        }

        /// <summary>
        /// 此算法要修改 是一vector组件还是只有一个组件
        /// </summary>
        public void InitDevourByData()
        {
            // An empty module group leaves the component with the id it already had, which is 0
            // after construction.
            if (FunctionData.arrModuleIdGroup.Length != 0)
            {
                TempletDevourComp.SetupComp(FunctionData.arrModuleIdGroup[0]);
            }
        }

        /// <summary>
        /// 刷新吞噬Ifo
        /// </summary>
        /// <param name="info"></param>
        public void RefreshSwallowInfo(TempletSwallowInfo info)
        {
            // Raising the flag first makes the next GetAllPropertiesAwarded call rebuild the
            // totals for the new component state.
            this.m_bNeedRefreshPorpAward          =    true;
            TempletDevourComp.SetupComp(info);
        }
        
        /// <summary>
        /// 当前的吞噬组件能否升级
        /// </summary>
        /// <returns></returns>
        public bool CanUpGrade()
        {
            // True when the current component has reached its full experience (Exp >= nFullExp),
            // and also after Release has set the component to null.
            if (null == TempletDevourComp || TempletDevourComp.IsCanUpGrade())
            {
                return true;
            }
            return false;
        }

        public override int GetAllComponentTotalLv()
        {
            // Returns the 1-based position of the current component in the module group, or 0 when
            // it is not in the group. With group [101, 102, 103] and ComponentId 102 the result is
            // 2.
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
            {
                if (FunctionData.arrModuleIdGroup[i] == TempletDevourComp.ComponentId)
                {
                    return i + 1; //ID从0 开始的，因此要 +1
                }
            }
            return 0; 
        }


        /// <summary>
        /// 得到当前组合下的属性集合
        /// </summary>
        /// <returns></returns>
        public override Dictionary<int, float> GetAllPropertiesAwarded()
        {
            // The same dictionary instance is returned on every call; its contents are cleared and
            // refilled whenever it is rebuilt.
            if (null == _DictPropInfo)
            {
                _DictPropInfo       =       new Dictionary<int, float>();
                m_bNeedRefreshPorpAward      =       true;
            }
     
            if (!this.m_bNeedRefreshPorpAward)
            {
                return _DictPropInfo;
            }

            _DictPropInfo.Clear();

            int currentdevourid = TempletDevourComp.ComponentId; //当前的ID

            // Collects every id before the current component, plus the current one when it is
            // upgraded. The loop stops at the current id, so later ids are left out. If the
            // current id is not in the group at all, every id is collected.
            List<int> list = new List<int>();
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
            {
                if (FunctionData.arrModuleIdGroup[i] != currentdevourid)
                {
                    list.Add(FunctionData.arrModuleIdGroup[i]);
                    continue;
                }

                if (TempletDevourComp.IsUpGrade)
                {
                    list.Add(FunctionData.arrModuleIdGroup[i]);
                }

                break;
            }

            FuncTemplateDevourData data = null;
            for (int i = 0; i < list.Count; i++)
            {
                // A missing table entry logs an error and ends the summing, so ids after it add
                // nothing.
                AData<FuncTemplateDevourData>.Dict.TryGetValue(list[i], out data);
                if (null == data)
                {
                    BLog.E("Not Found id ： " + list[i]);
                    break;
                }

                // Both the devour award and the upgrade award of each collected id are added, and
                // values for the same property id are summed.
                for (int j = 0; j < data.ltDevourPropAward.Count; j++)
                {
                    var prop = data.ltDevourPropAward[j];
                    if (_DictPropInfo.ContainsKey(prop.nID))
                        _DictPropInfo[prop.nID] += prop.nValue;
                    else
                    {
                        _DictPropInfo.Add(prop.nID, prop.nValue);
                    }
                }
                //升级奖励
                for (int j = 0; j < data.ltUpgradePropAward.Count; j++)
                {
                    var prop = data.ltUpgradePropAward[j];
                    if (_DictPropInfo.ContainsKey(prop.nID))
                        _DictPropInfo[prop.nID] += prop.nValue;
                    else
                    {
                        _DictPropInfo.Add(prop.nID, prop.nValue);
                    }
                }
            }

            // A component at full experience that is not yet upgraded adds its devour award but
            // not its upgrade award. Example: group [101, 102], current 102 full but not upgraded;
            // the totals are both of 101's awards plus 102's devour award.
            if ((TempletDevourComp.IsCanUpGrade()) && !TempletDevourComp.IsUpGrade)
            {
                //可以升级但还没有升级
                for (int i = 0; i < TempletDevourComp.DevourData.ltDevourPropAward.Count; i++)
                {
                    var prop = TempletDevourComp.DevourData.ltDevourPropAward[i];
                    if (_DictPropInfo.ContainsKey(prop.nID))
                        _DictPropInfo[prop.nID] += prop.nValue;
                    else
                    {
                        _DictPropInfo.Add(prop.nID, prop.nValue);
                    }
                }
            }
            return _DictPropInfo;
        }

        public override List<int> GetAllSkills()
        {
            List<int> list = new List<int>();
            // Gathers the active skills of every id in the group, earned or not; ids without table
            // data are skipped.
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
            {
                int id = FunctionData.arrModuleIdGroup[i];
                FuncTemplateDevourData data = null;
                AData<FuncTemplateDevourData>.Dict.TryGetValue(id, out data);
                if (null != data)
                    list.AddRange(data.arrActiveSkills);
            }
            return list;
        }

        /// <summary>
        /// 得到已激活的技能组（请不要在update 里执行此方法）
        /// </summary>
        /// <returns></returns>
        public override List<int> GetAllSkillsAwarded()
        {
            List<int> list = new List<int>();
            // Skills are gathered in group order until the loop reaches the current component
            // while it is not upgraded. Ids with missing data are skipped rather than ending the
            // loop.
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
            {
                int id = FunctionData.arrModuleIdGroup[i];
                if (id == TempletDevourComp.ComponentId && !TempletDevourComp.IsUpGrade)
                {
                    break;
                }

                FuncTemplateDevourData aData = null;
                AData<FuncTemplateDevourData>.Dict.TryGetValue(id, out aData);

                if (null != aData)
                    list.AddRange(aData.arrActiveSkills);
            }
            return list;
        }

        public void Release()
        {
            TempletDevourComp.Release();
            TempletDevourComp       =       null;
        }

    }

    /// <summary>
    /// Per-component state from the server (id, accumulated experience, failure count, whether the
    /// upgrade is done) plus a table row looked up on first use.
    /// </summary>
    public class CTempletDevourComponent
    {
        public Int32 ComponentId;
        public Int32 Exp;
        public Int32 FailNum;
        public bool  IsUpGrade;

        private FuncTemplateDevourData _data;

        public void SetupComp(TempletSwallowInfo info)
        {
            ComponentId         =       info.moduleId;
            Exp                 =       info.exp;
            FailNum             =       info.failNum;
            // Only a grade of exactly 1 marks the component as upgraded. Clearing _data makes the
            // next DevourData read look up the new id.
            IsUpGrade           =       (info.grade == 1);
            _data               =       null;
        }

        // 等级为0（未开启）时：没有component的数据，只能调用这个
        public void SetupComp(int id)
        {
            ComponentId         =       id;
            Exp                 =       0;
            FailNum             =       0;
            IsUpGrade           =       false;
            _data               =       null;
        }

        public FuncTemplateDevourData DevourData
        {
            get
            {
                // If the id has no table row, _data stays null and the lookup is repeated on every
                // read.
                if (null == _data)
                {
                    AData<FuncTemplateDevourData>.Dict.TryGetValue(ComponentId, out _data);
                }
                return _data;
            }
        }

        public bool IsCanUpGrade()
        {
            // Reaching full experience is enough: Exp 100 with nFullExp 100 returns true, and Exp
            // 99 returns false. A missing table row returns false.
            return null != DevourData && !(Exp < DevourData.nFullExp);
        }

        public Int32 GetMaxExp()
        {
            if (null != DevourData)
                return DevourData.nFullExp;
            // Returns 0 when the table row is missing.
            return 0;
        }

        public bool IsMaxLevel()
        {
            // Max level means full experience with the upgrade already applied.
            return IsCanUpGrade() && IsUpGrade;
        }

        public void Release()
        {
            ComponentId     =   0;
            Exp             =   0;
            FailNum         =   0;
            IsUpGrade       =   false;
            _data           =   null;
        }

    }
}

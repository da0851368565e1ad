/*
 * Holds the per-module levels of a strengthen template function and turns them into summed
 * properties, skill lists, a total level and lock checks. InitCompData builds DicComponentInfo
 * once, with one level-0 CTemplateStrengthenComponent per id in FunctionData.arrModuleIdGroup.
 * SetupStrengthenInfo then copies levels and failure counts from the server message, and
 * RefreshInfo later updates one module at a time. Queries combine these levels with the static
 * FuncTemplateStrengthenData rows, which each component looks up by ModuleId and caches. Release
 * drops the dictionary, so SetupStrengthenInfo has to run again to rebuild it.
 */
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using message;
using System;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CTemplateStrengthenFunctionInfo : TempFuncBase
    {
        /// <summary>
        /// Keyed by module id. It is null until InitCompData succeeds and becomes null again after
        /// Release.
        /// </summary>
        public Dictionary<int, CTemplateStrengthenComponent> DicComponentInfo;

        public CTemplateStrengthenFunctionInfo(int funcid)
            : base(funcid)
        {
            m_eType            =   E_FuncTemplateType.Strength;
        }

        public void Release()
        {
            // Each component is reset before the dictionary is emptied and dropped.
            if (null != DicComponentInfo)
            {
                foreach (var item in DicComponentInfo)
                {
                    item.Value.Release();
                }
                DicComponentInfo.Clear();
            }

            DicComponentInfo = null;
        }

        public void SetupStrengthenInfo(TempletStrengthenFunctionInfo info)
        {
            if (null == info)
            {
                BLog.E("set up strengthInfo fail: dynamic info is null!!!");
                return;
            }

            // InitCompData does nothing when the dictionary already exists. A second setup
            // therefore overwrites levels in place, and modules missing from the message keep
            // their previous values.
            InitCompData();
            if (null != info.templetStrengthenInfo)
            {
                for (int i = 0; i < info.templetStrengthenInfo.Count; i++)
                {
                    TempletStrengthenInfo templetStrengthenInfo = info.templetStrengthenInfo[i];
                    if (templetStrengthenInfo == null)
                    {
                        BLog.E("set up strengthInfo fail 2: dynamic info is null!!!");
                        continue;
                    }

                    // Entries whose module id is not in the function's group are logged and
                    // skipped. The null check covers the case where InitCompData found no group
                    // and left the dictionary null.
                    if ( null != DicComponentInfo && DicComponentInfo.ContainsKey( templetStrengthenInfo.moduleId ) )
                    {
                        DicComponentInfo[templetStrengthenInfo.moduleId].Level          =       info.templetStrengthenInfo[i].level;
                        DicComponentInfo[templetStrengthenInfo.moduleId].FaileNum       =       info.templetStrengthenInfo[i].failNum;
                    }
                    else
                    {
                        BLog.E(string.Format("functionId: {0} Not Contains id {1}", this.FunctionId, templetStrengthenInfo.moduleId));
                    }
                }
            }
         }

        // 刷新模块等级和失败次数
        public void RefreshInfo(TempletStrengthenInfo strengthenInfo)
        {
            // Updates one module after setup. A null message is ignored silently; a missing
            // dictionary or an unknown module id is logged.
            if (strengthenInfo == null)
                return;

            if (DicComponentInfo == null)
            {
                BLog.E("refresh strengthInfo fail: there is no init TemplateStrengthData!!!");
                return;
            }

            if (DicComponentInfo.ContainsKey(strengthenInfo.moduleId) && DicComponentInfo[strengthenInfo.moduleId] != null)
            {
                DicComponentInfo[strengthenInfo.moduleId].Level         =       strengthenInfo.level;
                DicComponentInfo[strengthenInfo.moduleId].FaileNum      =       strengthenInfo.failNum;
            }
            else
            {
                BLog.E(string.Format("functionId: {0} Not Contains id {1}", this.FunctionId, strengthenInfo.moduleId));
            }
        }

        public override int GetAllComponentTotalLv()
        {
            if (null == DicComponentInfo)
            {
                BLog.E("get total lv fail: DicComponentInfo is null!!!");
                return 0;
            }

            // The total level is the plain sum of module levels: levels 3, 0 and 2 give 5.
            int sum = 0;
            foreach (var item in DicComponentInfo.Values)
            {
                sum += item.Level;
            }

            return sum;
        }

        public override Dictionary<int, float> GetAllPropertiesAwarded()
        {
            // A new dictionary is built on each call. For each module, the properties of every
            // level from 1 up to its current level are added, so level 0 adds nothing. Example: a
            // module at level 2 whose levels grant 10 and 15 of property 5 adds 25 to key 5.
            var dicproterty = new Dictionary<int, float>();

            foreach (var item in DicComponentInfo.Values)
            {
                CTemplateStrengthenComponent data = item;
                if (null != data && null != data.Data)
                {
                    for (int i = 1; i <= data.Level; i++)
                    {
                        List<IdAndFloatValue> list      =       data.Data.GetProperties(i);
                        for (int j = 0; j < list.Count; ++j)
                        {
                            IdAndFloatValue element = list[j];
                            if (dicproterty.ContainsKey(element.nID))
                                dicproterty[element.nID]     +=     element.fValue;
                            else
                            {
                                dicproterty.Add(element.nID, element.fValue);
                            }
                        }
                    }
                }
            }

            return dicproterty;
        }

        public override List<int> GetAllSkills()
        {
            // Returns null, not an empty list, when the group is missing or empty, and also when
            // no module has table data or skills; callers have to handle null.
            if (null == FunctionData  || FunctionData.arrModuleIdGroup == null || FunctionData.arrModuleIdGroup.Length == 0)
            {
                BLog.E("fetch temp_system compGroup data error!!!");
                return null;
            }

            List<int> list           =       null;
            FuncTemplateStrengthenData temdata          =       null;
            // Lists the skills of every module in the group, whatever its current level.
            for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
            {
                AData<FuncTemplateStrengthenData>.Dict.TryGetValue(FunctionData.arrModuleIdGroup[i], out temdata);
                if (null != temdata)
                {
                    List<int> templist      =       temdata.GetAllSkills();
                    if (null != templist)
                    {
                        if (null == list)
                        {
                            list            =       new List<int>();
                        }
                        list.AddRange(templist);
                    }
                }
            }

            return list;
        }

        public override List<int> GetAllSkillsAwarded()
        {
            if (null == FunctionData || FunctionData.arrModuleIdGroup == null || FunctionData.arrModuleIdGroup.Length == 0)
            {
                BLog.E("fetch temp_system compGroup data error!!!");
                return null;
            }
            // Awarded skills are those GetSkills returns for each module's current level. The
            // result stays null when no module yields a list.
            List<int> listAwarded =                 null;
            foreach (var item in DicComponentInfo)
            {
                CTemplateStrengthenComponent temdata  =   item.Value;
                if (null != temdata && null != temdata.Data)
                {  
                    List<int> templist      =       temdata.Data.GetSkills( temdata.Level );
                    if (null != templist)
                    {
                        if (null == listAwarded)
                        {
                            listAwarded     =       new List<int>();
                        }
                        listAwarded.AddRange(templist);
                    }
                }
            }

            return listAwarded;
        }

        /**
         * @brief  检查该组件是否已解锁。在解锁条件下若有强化模块的等级符合等级解锁需求，则视为该条件达标
         * @return  若该组件已解锁，返回false；反之返回true;
         */
        public bool IsCompLock(Int32 _nCompId)
        {
            // Returns true (locked) when the module has no table row. It also returns true when
            // any unlock condition names a module that is absent from this function or below the
            // required level. Example: condition {201: 3} with module 201 at level 2 is locked. No
            // conditions at all means unlocked.
            FuncTemplateStrengthenData data         =       null;
            AData<FuncTemplateStrengthenData>.Dict.TryGetValue(_nCompId, out data);
            if (null == data)
            {
                BLog.E("get FuncTemplateStrengthenData data fail, with id: " +  _nCompId);
                return true;
            }

            foreach (var item in data.GetUnLockCondition())
            {
                if (!DicComponentInfo.ContainsKey(item.Key))
                {
                    return true;
                }

                if (DicComponentInfo[item.Key].Level < item.Value)
                {
                    return true; 
                }
            }

            return false;

        }

        private void InitCompData()
        {
            // The early return keeps existing levels, so the dictionary is built only once until
            // Release clears it.
            if ( null != DicComponentInfo)
            {
                return;
            }

            // 初始化， 在没有数据前，每个组件都是0
            if (null == DicComponentInfo)
            {
                // Without a module group the dictionary stays null. SetupStrengthenInfo then logs
                // every entry, and GetAllComponentTotalLv logs and returns 0.
                if (null == FunctionData || FunctionData.arrModuleIdGroup== null || FunctionData.arrModuleIdGroup.Length == 0 )
                {
                    BLog.E("fetch temp_system data error!!!");
                    return;
                }

                DicComponentInfo = new Dictionary<int, CTemplateStrengthenComponent>();
                for (int i = 0; i < FunctionData.arrModuleIdGroup.Length; i++)
                {
                    CTemplateStrengthenComponent data = new CTemplateStrengthenComponent();
                    // Every module starts at level 0 until server data arrives, and FaileNum keeps
                    // its default of 0.
                    data.Setup(FunctionData.arrModuleIdGroup[i], 0);
                    DicComponentInfo.Add(data.ModuleId, data);
                }
            }
        }

    }

    /// <summary>
    /// Level state of one strengthen module plus its cached table row.
    /// </summary>
    public class CTemplateStrengthenComponent
    {
        public Int32        ModuleId;
        public Int32        Level;
        public Int32        FaileNum;
        
        /// <summary>
        /// data 缓存
        /// </summary>
        private FuncTemplateStrengthenData strengthenData;

        public void Setup(Int32 _moduleId, Int32 _level)
        {
            // Sets only the id and the level. It neither resets FaileNum nor clears the cached
            // row, and here it is called only on newly created components.
            ModuleId        =       _moduleId;
            Level           =       _level;
        }

        public FuncTemplateStrengthenData Data
        {
            get
            {
                if (null == strengthenData)
                {
                    // If no row exists, the field stays null and the lookup repeats on every
                    // access.
                    AData<FuncTemplateStrengthenData>.Dict.TryGetValue(ModuleId, out strengthenData);
                }

                return strengthenData;
            }
        }

        public void Release()
        {
            ModuleId        =       0;
            Level           =       0;
            FaileNum        =       0;
            strengthenData  =       null;
        }

    }
}

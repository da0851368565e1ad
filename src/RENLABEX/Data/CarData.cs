/*
 * Describes one row of the "car" table, with each public field filled from the CSV column named in
 * its ParamProperty. The skill column is parsed by CarSkillConvertProperty into groups of skill
 * ids. The text and asset properties turn stored ids into strings through CTools.GetTextByStrID
 * and SourceData.GetSourcePath on every read, with nothing cached. ConvertProperty lets a column
 * of another table hold a car id and receive the matching CarData row from Dict.
 */
using System;
using System.Collections.Generic;
using LiteCommon;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using UnityEngine;

namespace RENLABEX.Data
{
    /// <summary>
    /// One semicolon-separated group of the skill column, holding its comma-separated ids in column
    /// order.
    /// </summary>
    public class CarPlayerSkillInfo
    {
        /// <summary>
        /// Always created by CarSkillConvertProperty, so each group has a list, though it may be
        /// empty.
        /// </summary>
        public List<int> skillList;
    }

    [CSVData("car")]
    public class CarData : AData<CarData>
    {
        [ParamProperty("id")]
        public int id;

        /// <summary>
        /// 名字id
        /// </summary>
        [ParamProperty("name_id")]
        public int name_id;

        /// <summary>
        /// 描述id
        /// </summary>
        [ParamProperty("des_id")]
        public int des_id;

        [ParamProperty("rpdes_id")]
        public int rpdes_id;

        [ParamProperty("icon_onmap")]
        public int n_icon_onmap;

        [ParamProperty("mod_id")]
        public int n_mod;

        [ParamProperty("mod_size")]
        public float mod_size;

        [ParamProperty("camera_distance")]
        public float camera_distance;

        [ParamProperty("size")]
        public float size;

        [ParamProperty("battle_camp")]
        public int battle_camp;

        /// <summary>
        /// Stays null when the column is "0"; otherwise holds one entry per non-empty group.
        /// </summary>
        [ParamProperty("skill")]
        [CarSkillConvertProperty]
        public CarPlayerSkillInfo[] skill;

        [ParamProperty("monster_id")]
        public int monster_id;

        [ParamProperty("members")]
        public int members;

        [ParamProperty("player")]
        public int player;

        /// <summary>
        /// 名字
        /// </summary>
        public string name { get {
                // Looked up again on every access, so a change in the loaded text table shows on
                // the next read.
                return CTools.GetTextByStrID(name_id);
            } }

        /// <summary>
        /// 描述
        /// </summary>
        public string des { get {
                return CTools.GetTextByStrID(des_id);
            } }

        /// <summary>
        /// 玩家入口描述
        /// </summary>
        public string rpdes
        {
            get { return CTools.GetTextByStrID(rpdes_id); }
        }

        /// <summary>
        /// 地图图片
        /// </summary>
        public string icon_onmap { get
            {

                // Like mod below, resolves the SourceData id to a path on each read.
                return SourceData.GetSourcePath(n_icon_onmap);
            } }

        public string mod { get { 
                return SourceData.GetSourcePath(n_mod);
            } }

        /// <summary>
        /// Converts a car id held in some other column into the loaded CarData row with that id.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                // The result stays null when the value does not parse as an int or no row has that
                // id, so callers get null rather than an exception.
                _Obj = null;
                int iId = 0;
                if (!TryParseDataString.To(_Val, out iId))
                {
                    return;
                }
                // Checked first so a missing id yields null and not a lookup failure.
                if (!Dict.ContainsKey(iId))
                {
                    return;
                }

                _Obj = Dict[iId];
            }
        }

        /// <summary>
        /// Parses the skill column, where ';' separates groups and ',' separates ids inside a
        /// group.
        /// </summary>
        public class CarSkillConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                string val = _Val as string;
                // The literal "0" means no skills, and the field is then left null.
                if ("0" != val)
                {
                    // Empty pieces are dropped, so "101,102;;201" gives two groups, [101, 102] and
                    // [201].
                    string[] typeList = val.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    CarPlayerSkillInfo[] skillArry = new CarPlayerSkillInfo[typeList.Length];
                    for (int i = 0; i < typeList.Length; i++)
                    {
                        CarPlayerSkillInfo skillInfo = new CarPlayerSkillInfo();
                        skillInfo.skillList = new List<int>();
                        // Empty ids are dropped the same way, so "5,,6" gives [5, 6].
                        string[] posString = typeList[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        for(int j = 0; j < posString.Length; j++) {
                            // int.Parse throws on any non-numeric id, which ends the conversion of
                            // the whole column.
                            skillInfo.skillList.Add(int.Parse(posString[j]));
                        }    
                        skillArry[i] = skillInfo;
                    }
                    _Obj = skillArry;
                }
            }
        }
    }
}

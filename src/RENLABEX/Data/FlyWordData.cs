/*
 * Describes one kind of floating combat text read from the wordfly_mod table. A row holds display
 * settings, text and color ids resolved through CTools, art and font ids resolved to paths through
 * SourceData, and a list of motion script ids. GetFlyWordDataByOnlyType maps an E_FlyWordType to a
 * fixed row id and returns that row. GetRandFlyTextCurverData picks one script id at random,
 * avoiding the index picked last time, and returns the parsed curve of that FlyWordScriptData row.
 * The last index lives in one static field shared by every row.
 */
using System;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
    [CSVDataAttribute("wordfly_mod")]
    public class FlyWordData : AData<FlyWordData>
    {
        /// <summary>
        /// Converts a table cell into a reference to a FlyWordData row; text that does not parse to
        /// an int, or an id with no row, gives null.
        /// </summary>
        public class ConvertProperty : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;

                int id = 0;

                if (!TryParseDataString.To(_Val, out id))
                {
                    return;
                }

                if (!Dict.ContainsKey(id))
                {
                    return;
                }

                _Obj = Dict[id];
            }
        }

        [ParamProperty("type")]
        public int type;

        [ParamProperty("location")]
        public int pos_type;

        [ParamProperty("content")]
        public int content_id;
        public string content { get { return CTools.GetTextByStrID(content_id); } }

        [ParamProperty("wordcolor")]
        public int wordcolor;
        public string color { get { return CTools.GetTextByStrID(wordcolor); } }

        [ParamProperty("wordpic")]
        public int wordpic;
        /// <summary>
        /// Resolved through SourceData on each read, as is fontPath.
        /// </summary>
        public string effect { get { return SourceData.GetSourcePath(wordpic); } }

        [ParamProperty("delay_time")]
        public int after_time;

        /// <summary>
        /// Each entry is a FlyWordScriptData id, and GetRandFlyTextCurverData draws from these.
        /// </summary>
        [ParamProperty("script_ids")]
        [ADataAttribute.ConvertIntArrayProperty]
        public int[] curve_list;

        [ParamProperty("alignment")]
        public int alignment;

        [ParamProperty("class")]
        public int depth;

        [ParamProperty("font_path")]
        public int fontPath_id;
        public string fontPath { get { return SourceData.GetSourcePath(fontPath_id); } }

        [ParamProperty("art_color")]
        public int fontColor;//描边 颜色值

        /// <summary>
        /// Holds an index, not an id, and is shared by all rows, so a draw on one row avoids the
        /// index last drawn on any row. If it is past the end of this row's list, the first draw
        /// already differs and the loop ends at once.
        /// </summary>
        static int m_nLastRandomIndex = 0;

        public static FlyWordData GetFlyWordDataByOnlyType(E_FlyWordType e_FlyWordType)
        {
            int id = 0;
            // Buff, AttrAdd, AttrReduce and any type not listed here all look up id 0.
            switch(e_FlyWordType)
            {
                case E_FlyWordType.DamageNormal: id = 92000001; break;
                case E_FlyWordType.DamageSelf: id = 92000002; break;
                case E_FlyWordType.Recovery: id = 92000003; break;
                case E_FlyWordType.DamageCrit: id = 92000004; break;
                case E_FlyWordType.DamageCritSelf: id = 92000005; break;
                case E_FlyWordType.Rebond: id = 92000006; break;
                case E_FlyWordType.RebondSelf: id = 92000007; break;
                case E_FlyWordType.DamageMin: id = 92000008; break;
                case E_FlyWordType.DamageMinSelf: id = 92000009; break;
                case E_FlyWordType.DamageImmune: id = 92000010; break;
                case E_FlyWordType.DamageImmuneSelf: id = 92000011; break;
                case E_FlyWordType.Buff: id = 0; break;
                case E_FlyWordType.AttrAdd: id = 0; break;
                case E_FlyWordType.AttrReduce: id = 0; break;
                case E_FlyWordType.Exp: id = 92000012; break;
                case E_FlyWordType.ExpRatio: id = 92000037; break;
                case E_FlyWordType.DamageCombo: id = 92000013; break;
                case E_FlyWordType.DamageComboSelf: id = 92000014; break;
                case E_FlyWordType.Kill: id = 92000036; break;
                case E_FlyWordType.DamageBash: id = 92000040; break;
                case E_FlyWordType.DamageBlockSelf: id = 92000041; break;
            }    
                         

            FlyWordData tempFlyWordData = null;

            // A type whose id has no row returns null.
            if (Dict.TryGetValue(id, out tempFlyWordData)) return tempFlyWordData;

            return null;
        }

        /// <summary>
        /// 随机选择其中的一项
        /// </summary>
        /// <returns></returns>
        public HeadInfoFlyTextCurveData GetRandFlyTextCurverData()
        {
            if (curve_list==null || curve_list.Length==0) return null;

            int nTempRandom = m_nLastRandomIndex;
            // Range with int bounds excludes the upper bound, so indexes run from 0 to Length
            // minus 1. The loop redraws until the index differs from the last one: with three
            // scripts and last index 1 it ends on 0 or 2. A single script always gives index 0.
            if (curve_list.Length > 1)
            {
                while (m_nLastRandomIndex == nTempRandom)
                {
                    nTempRandom = UnityEngine.Random.Range(0, curve_list.Length);
                }
            }
            else
            {
                nTempRandom = 0;
            }

            // Stored before the lookup, so the next draw avoids this index even if its id has no
            // row.
            m_nLastRandomIndex = nTempRandom;

            FlyWordScriptData scriptData = null;
            // Null also comes back when the script id has no row or its script text is empty.
            if (FlyWordScriptData.Dict.TryGetValue(curve_list[nTempRandom], out scriptData))
            {
                if (scriptData!=null)
                {
                    return scriptData.CurveData;
                }
            }

            return null;
        }

        public string GetRandomScript()
        {
            return null;
        }
    }
}

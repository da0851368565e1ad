/*
 * Reads motion scripts for floating text from the wordfly_script table and turns them into curves.
 * Each FlyWordScriptData row keeps its script text and parses it into a HeadInfoFlyTextCurveData
 * the first time CurveData is read. The text is a nested format of seven fields split by '|': a
 * start offset 'x;y;z;', a duration, and five curve cells for X position, Y position, X scale, Y
 * scale and alpha. Each cell is 'from;to;' followed by keys ending in ':', and each key is
 * 'inTangent,outTangent,tangentMode,time,value'. The GetStr methods write the same format the
 * parse methods read, with numbers in invariant culture so the text does not depend on locale.
 */
using System;
using UnityEngine;
using System.Text;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;
using System.Globalization;

namespace RENLABEX.Data
{
    [CSVDataAttribute("wordfly_script")]
    public class FlyWordScriptData : AData<FlyWordScriptData>
    {
        /// <summary>
        /// Turns a single id cell into a row reference; unparsable text or an unknown id gives
        /// null.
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

        public class ConvertArrayProperty : ADataAttribute.AConvertProperty
        {
            FlyWordScriptData.ConvertProperty m_Convert = new FlyWordScriptData.ConvertProperty();
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }

                // Empty entries are removed after splitting on commas, so '3,,4,' yields two ids.
                string[] aStrArray = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                if (aStrArray.Length == 0)
                {
                    return;
                }

                // A lone '0' means no scripts and gives null rather than an array.
                if (aStrArray.Length == 1)
                {
                    if (aStrArray[0] == "0")
                    {
                        return;
                    }
                }

                // One slot per listed id; an id with no row leaves its slot null instead of
                // shortening the array.
                FlyWordScriptData[] aArray = new FlyWordScriptData[aStrArray.Length];

                for (int i = 0; i < aStrArray.Length; i++)
                {
                    object aObj = null;
                    m_Convert.To(aStrArray[i], out aObj);
                    FlyWordScriptData aData = aObj as FlyWordScriptData;
                    // Reads CurveData so each script is parsed at load time rather than on first
                    // display. An id with no row makes aData null, and that entry is left null.
                    HeadInfoFlyTextCurveData aCurveData = aData != null ? aData.CurveData : null;
                    aArray[i] = aData;
                }

                _Obj = aArray;
            }
        }


        [ParamProperty("script")]
        public string script;

        HeadInfoFlyTextCurveData m_aData;
        public HeadInfoFlyTextCurveData CurveData
        {
            get
            {
                // Only a non-null result is cached, so a row with empty script text returns null
                // every time and never parses. GetByStr throws if a number in the script is
                // malformed.
                if (m_aData == null)
                {
                    if (!string.IsNullOrEmpty(script))
                    { 
                        m_aData = HeadInfoFlyTextCurveData.GetByStr(script);
                    }
                }
                return m_aData;
            }
        }
    }


}


/*
      这个类，主要是保存一条曲线的信息
 */

namespace RENLABEX.Data
{
    /// <summary>
    /// Get maps a progress value through m_aCurve onto the span from m_fFrom to m_fTo.
    /// </summary>
    public class HeadInfoFlyTextCurveCell
    {
        public float m_fFrom;
        public float m_fTo;
        //值1，值2，动画曲线
        public AnimationCurve m_aCurve;

        public HeadInfoFlyTextCurveCell()
        {
            // A straight key from (0, 0) to (1, 1), so by default Get moves linearly from m_fFrom
            // to m_fTo as the factor goes from 0 to 1.
            m_aCurve = AnimationCurve.Linear(0, 0, 1, 1);
        }

        public HeadInfoFlyTextCurveCell(int nStartValue)
        {
            // With from and to equal, Get returns nStartValue for every factor, whatever the
            // curve.
            m_aCurve = AnimationCurve.Linear(0, 0, 1, 1);

            m_fFrom = nStartValue;
            m_fTo = nStartValue;
        }

        /// <summary>
        /// 根据曲线的进度，给出一个值
        /// </summary>
        /// <param name="fFactor"></param>
        /// <returns></returns>
        public float Get(float fFactor)
        {
            // For example, from 10 and to 30 with a curve that evaluates to 0.5 give 20 * 0.5 + 10
            // = 20. Curve values outside 0 to 1 overshoot the span.
            return (m_fTo - m_fFrom) * m_aCurve.Evaluate(fFactor) + m_fFrom;
        }

        public string GetStr()
        {
            StringBuilder aS = new StringBuilder();

            aS.Append(m_fFrom.ToString(CultureInfo.InvariantCulture));
            aS.Append(";");
            aS.Append(m_fTo.ToString(CultureInfo.InvariantCulture));
            aS.Append(";");

            aS.Append(GetCurveStr());

            return aS.ToString();
        }

        private string GetCurveStr()
        {
            StringBuilder aS = new StringBuilder();
            // Every key, the last one included, is followed by ':', and the parser drops the empty
            // piece after the final ':'.
            for (int i = 0; i < m_aCurve.keys.Length; i++)
            { 
                aS.Append(GetStrbyKeyFrame(m_aCurve.keys[i]));
                aS.Append(":");
            }


            return aS.ToString();
        }

        private string GetStrbyKeyFrame(Keyframe keyframe)
        {
            StringBuilder aS = new StringBuilder();
            aS.Append(keyframe.inTangent.ToString(CultureInfo.InvariantCulture));
            aS.Append(",");
            aS.Append(keyframe.outTangent.ToString(CultureInfo.InvariantCulture));
            aS.Append(",");
            // The int tangent mode is written with its default formatting and read back by
            // int.Parse.
            aS.Append(keyframe.tangentMode);
            aS.Append(",");
            aS.Append(keyframe.time.ToString(CultureInfo.InvariantCulture));
            aS.Append(",");
            aS.Append(keyframe.value.ToString(CultureInfo.InvariantCulture));
            return aS.ToString();
        }

        private static Keyframe GetKeyFrameByStr(string aStr)
        {
            Keyframe aFrame = new Keyframe();
            string[] strarrInfo = aStr.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // A key with fewer than five fields is added as a default Keyframe, and fields after
            // the fifth are ignored. float.Parse and int.Parse throw on malformed numbers.
            if (strarrInfo.Length >= 5)
            {

                aFrame.inTangent = float.Parse(strarrInfo[0], CultureInfo.InvariantCulture);
                aFrame.outTangent = float.Parse(strarrInfo[1], CultureInfo.InvariantCulture);
                aFrame.tangentMode = int.Parse(strarrInfo[2]);
                aFrame.time = float.Parse(strarrInfo[3], CultureInfo.InvariantCulture);
                aFrame.value = float.Parse(strarrInfo[4], CultureInfo.InvariantCulture);
            }

            return aFrame;
        }

        public static HeadInfoFlyTextCurveCell GetHeadInfoByStr(string aStr)
        {
            // Fewer than three fields keep the constructor's linear curve with from and to at
            // zero. Otherwise the default curve is replaced by an empty one, so only keys listed
            // in the text remain. A cell written with no keys has only two fields, so it comes
            // back with the default curve.
            string[] strarrInfo = aStr.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            HeadInfoFlyTextCurveCell aData = new HeadInfoFlyTextCurveCell();

            if (strarrInfo.Length >= 3)
            { 
                aData.m_fFrom = float.Parse(strarrInfo[0], CultureInfo.InvariantCulture);
                aData.m_fTo = float.Parse(strarrInfo[1], CultureInfo.InvariantCulture);

                aData.m_aCurve = new AnimationCurve();
                string[] strarrKeyFrameInfo = strarrInfo[2].Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < strarrKeyFrameInfo.Length; i++)
                { 
                    aData.m_aCurve.AddKey(GetKeyFrameByStr(strarrKeyFrameInfo[i]));
                }

            }

            return aData;
        }
    }

    /*
          此类，主要是为了描述  每一种 “飘血数字” 的配置信息
      */

    public class HeadInfoFlyTextCurveData
    {
        public Vector3 m_trsStartOffset;

        public float m_fDuringTime;

        public HeadInfoFlyTextCurveCell m_aPosXCell;
        public HeadInfoFlyTextCurveCell m_aPosYCell;
        public HeadInfoFlyTextCurveCell m_aScaleXCell;
        public HeadInfoFlyTextCurveCell m_aScaleYCell;
        public HeadInfoFlyTextCurveCell m_aAlphaCell;

        public HeadInfoFlyTextCurveData()
        {
            // These defaults give a duration of 1, alpha and both scales held at 1, and both
            // positions held at 0, since their cells run from 0 to 0.
            m_fDuringTime = 1;

            m_aAlphaCell = new HeadInfoFlyTextCurveCell(1);
            m_aPosXCell = new HeadInfoFlyTextCurveCell();
            m_aPosYCell = new HeadInfoFlyTextCurveCell();
            m_aScaleXCell = new HeadInfoFlyTextCurveCell(1);
            m_aScaleYCell = new HeadInfoFlyTextCurveCell(1);
        }

        public string GetStr()
        {
            StringBuilder aS = new StringBuilder();

            // Field order must match GetByStr: offset, duration, X position, Y position, X scale,
            // Y scale, alpha. Cells may hold ';', ':' and ',' but never '|', which is why '|' can
            // split the top level.
            aS.Append(GetStrByVec3(m_trsStartOffset));
            aS.Append("|");
            aS.Append(m_fDuringTime.ToString(CultureInfo.InvariantCulture));
            aS.Append("|");
            aS.Append(m_aPosXCell.GetStr());
            aS.Append("|");
            aS.Append(m_aPosYCell.GetStr());
            aS.Append("|");
            aS.Append(m_aScaleXCell.GetStr());
            aS.Append("|");
            aS.Append(m_aScaleYCell.GetStr());
            aS.Append("|");
            aS.Append(m_aAlphaCell.GetStr());

            return aS.ToString();
        }

        public static string GetStrByVec3(Vector3 vector)
        {
            StringBuilder aS = new StringBuilder();

            aS.Append(vector.x.ToString(CultureInfo.InvariantCulture));
            aS.Append(";");
            aS.Append(vector.y.ToString(CultureInfo.InvariantCulture));
            aS.Append(";");
            aS.Append(vector.z.ToString(CultureInfo.InvariantCulture));
            // The trailing ';' becomes an empty piece that GetVec3ByStr drops.
            aS.Append(";");

            return aS.ToString();
        }

        public static Vector3 GetVec3ByStr(string aStr)
        {
            Vector3 vecResult = new Vector3();
            string[] strarrInfo = aStr.Split(";".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
            // Fewer than three parts give the zero vector, and extra parts are ignored.
            if (strarrInfo.Length >= 3)
            {
                vecResult.x = float.Parse(strarrInfo[0], CultureInfo.InvariantCulture);
                vecResult.y = float.Parse(strarrInfo[1], CultureInfo.InvariantCulture);
                vecResult.z = float.Parse(strarrInfo[2], CultureInfo.InvariantCulture);
            }

            return vecResult;
        }

        public static HeadInfoFlyTextCurveData GetByStr(string strStr)
        {
            HeadInfoFlyTextCurveData aResult = new HeadInfoFlyTextCurveData();
            string[] strarrInfo = strStr.Split("|".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);

            // Text with fewer than seven fields keeps every constructor default rather than
            // filling some fields, and fields after the seventh are ignored.
            if (strarrInfo.Length >= 7)
            {
                aResult.m_trsStartOffset = GetVec3ByStr(strarrInfo[0]);

                aResult.m_fDuringTime = float.Parse(strarrInfo[1], CultureInfo.InvariantCulture);

                aResult.m_aPosXCell = HeadInfoFlyTextCurveCell.GetHeadInfoByStr(strarrInfo[2]);
                aResult.m_aPosYCell = HeadInfoFlyTextCurveCell.GetHeadInfoByStr(strarrInfo[3]);
                aResult.m_aScaleXCell = HeadInfoFlyTextCurveCell.GetHeadInfoByStr(strarrInfo[4]);
                aResult.m_aScaleYCell = HeadInfoFlyTextCurveCell.GetHeadInfoByStr(strarrInfo[5]);
                aResult.m_aAlphaCell = HeadInfoFlyTextCurveCell.GetHeadInfoByStr(strarrInfo[6]);
            }

            return aResult;
        }
    }
}

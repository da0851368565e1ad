/*
 * Holds one row of the show_accuracy table of display settings (shadow levels, skill and accessory
 * effects, shown member count, soft light, scene level, blood count) and moves it to and from a
 * comma-separated string. ParseStr reads such a string: if it has exactly ten fields they are
 * parsed one by one into the backing ints, and any other count copies every field from the row
 * keyed 80000002 instead. GetStrValue writes the same ten fields in the same order, so its output
 * parses back through ParseStr. The typed properties only cast the stored ints to their enums,
 * with no range check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LiteExtra;

namespace RENLABEX.Data
{
    [CSVData("show_accuracy",true)]
    public class AccuracyData : AData<AccuracyData>
    {
        /// <summary>
        /// Each backing int below is bound to the named column, and its position among these ten
        /// fields is also its index in the string form used by ParseStr and GetStrValue.
        /// </summary>
        [ADataAttribute.ParamProperty("monster_shadow")]
        public int mShadowNpc;

        [ADataAttribute.ParamProperty("others_shadow")]
        public int mShadowAnother;

        [ADataAttribute.ParamProperty("self_shadow")]
        public int mShaodwSelf;

        [ADataAttribute.ParamProperty("others_skill")]
        public int mResourceEffctAnother;

        [ADataAttribute.ParamProperty("self_skill")]
        public int mResourceEffctSelf;

        [ADataAttribute.ParamProperty("show_members")]
        public int mDisplayNO;

        [ADataAttribute.ParamProperty("camera_softlight")]
        public int mSoftLight;

        [ADataAttribute.ParamProperty("appendages_effect")]
        public int mAccessories;

        [ADataAttribute.ParamProperty("scene_accuracy")]
        public int mSceneAllocation;

        [ADataAttribute.ParamProperty("blood_num")]
        public int m_nBlood_MaxNum;


        /// <summary>
        /// A stored value with no matching enum member still casts and gives an unnamed enum value.
        /// </summary>
        public E_ShadowType ShadowNpc { get { return (E_ShadowType)mShadowNpc; } }
        public E_ShadowType ShadowAnother { get { return (E_ShadowType)mShadowAnother; } }
        public E_ShadowType ShaodwSelf { get { return (E_ShadowType)mShaodwSelf; } }
        public E_ResourceType ResourceEffctAnother { get { return (E_ResourceType)mResourceEffctAnother; } }
        public E_ResourceType ResourceEffctSelf { get { return (E_ResourceType)mResourceEffctSelf; } }
        public int DisplayNO { get { return mDisplayNO; } }
        public E_SoftLightType SoftLight { get { return (E_SoftLightType)mSoftLight; } }
        public E_ResourceType Accessories { get { return (E_ResourceType)mAccessories; } }
        public E_ResourceType SceneAllocation { get { return (E_ResourceType)mSceneAllocation; } }
        public int BloodMaxNum { get{return m_nBlood_MaxNum;} }


        /// <summary>
        /// Fallback for ParseStr that copies all ten fields from the row keyed 80000002; if that
        /// row is absent nothing changes and the previous values stay.
        /// </summary>
        private void DefaultAccracyData()
        {
            AccuracyData tempAccracyData;
            if (AccuracyData.Dict.TryGetValue(80000002, out tempAccracyData))
            {
                tempAccracyData = AccuracyData.Dict[80000002];

                mShadowNpc = tempAccracyData.mShadowNpc;
                mShadowAnother = tempAccracyData.mShadowAnother;
                mShaodwSelf = tempAccracyData.mShaodwSelf;
                mResourceEffctAnother = tempAccracyData.mResourceEffctAnother;
                mResourceEffctSelf = tempAccracyData.mResourceEffctSelf;
                mDisplayNO = tempAccracyData.mDisplayNO;
                mSoftLight = tempAccracyData.mSoftLight;
                mAccessories = tempAccracyData.mAccessories;
                mSceneAllocation = tempAccracyData.mSceneAllocation;
                m_nBlood_MaxNum = tempAccracyData.m_nBlood_MaxNum;
            }
        }
        /// <summary>
        /// Needs at least ten entries, and entry i feeds the i-th field in declaration order.
        /// byte.TryParse accepts only whole numbers from 0 to 255, so "-1", "300" or "x" leave that
        /// field as it was while the others still update; for example "2,1,x,0,0,10,1,0,1,300"
        /// keeps the old self-shadow and blood values.
        /// </summary>
        private void ResolutionAccracyData(string[] accracys)
        {
            byte ShadowNpc_temp;
            if (byte.TryParse(accracys[0], out ShadowNpc_temp))
            {
                mShadowNpc = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[1], out ShadowNpc_temp))
            {
                mShadowAnother = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[2], out ShadowNpc_temp))
            {
                mShaodwSelf = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[3], out ShadowNpc_temp))
            {
                mResourceEffctAnother = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[4], out ShadowNpc_temp))
            {
                mResourceEffctSelf = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[5], out ShadowNpc_temp))
            {
                mDisplayNO = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[6], out ShadowNpc_temp))
            {
                mSoftLight = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[7], out ShadowNpc_temp))
            {
                mAccessories = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[8], out ShadowNpc_temp))
            {
                mSceneAllocation = ShadowNpc_temp;
            }
            if (byte.TryParse(accracys[9], out ShadowNpc_temp))
            {
                m_nBlood_MaxNum = ShadowNpc_temp;
            }
        }

        /// <summary>
        /// 准确度设置保存入用户数据
        /// </summary>
        public void ParseStr(string formValue)
        {
            // Split never returns null, so the count is the real test: "1,2,3" gives three parts
            // and falls back to the default row, and so does ten values with a trailing comma,
            // which splits into eleven parts.
            string[] accracys = formValue.Split(',');

            if (null == accracys || accracys.Length != 10)
            {
                DefaultAccracyData();
            }
            else
            {
                ResolutionAccracyData(accracys);
            }
        }

        /// <summary>
        /// Reused across calls and cleared at the start of each call, so every returned string is
        /// built fresh.
        /// </summary>
        private StringBuilder mStrBuilder;
        public string GetStrValue()
        {
            if (null == mStrBuilder)
            {
                mStrBuilder = new StringBuilder();
            }
            else
            {
                mStrBuilder.Remove(0, mStrBuilder.Length);
            }

            // Fields are written in the order ResolutionAccracyData reads them, with no trailing
            // comma, for example "2,1,1,0,0,10,1,0,1,5".
            mStrBuilder.Append(mShadowNpc);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mShadowAnother);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mShaodwSelf);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mResourceEffctAnother);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mResourceEffctSelf);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mDisplayNO);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mSoftLight);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mAccessories);
            mStrBuilder.Append(",");
            mStrBuilder.Append(mSceneAllocation);
            mStrBuilder.Append(",");
            mStrBuilder.Append(m_nBlood_MaxNum);
            return mStrBuilder.ToString();
        }
    }
}

/*
 * Describes one general activity button and parses its button_type column into an
 * ActivityJumpTypeInfo through a nested converter. The converter reads a jump type and up to four
 * integer parameters. ActivityJumpTypeInfo also carries a bOpen flag that GeneralActivityData sets
 * at runtime for Function buttons.
 */
using System;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("general_activity_button")]
	public class GeneralActivityButtonData : AData<GeneralActivityButtonData>
	{
		//按钮名字
		[ParamProperty("button_name")]
		public int button_name;
		//按钮标签
		[ParamProperty("button_tag")]
		public int button_tag;
		//按钮图标
		[ParamProperty("button_pic")]
		public int button_pic;
		//活动提示
		[ParamProperty("active_tips")]
		public int active_tips;
		//点击功能
		[ParamProperty("button_type"), ConvertGeneralActivityJumTypeProperty]
		public ActivityJumpTypeInfo button_type;

		/// <summary>
		/// Converts a string of the form "type,p1:p2:p3:p4". For example "1,1005:2" gives type
		/// Function, par1 1005 and par2 2, with par3 and par4 left at 0. Comma pieces after the
		/// second are ignored.
		/// </summary>
		public class ConvertGeneralActivityJumTypeProperty : ADataAttribute.AConvertProperty
		{
			public override void To(object _Val, out object _Obj)
			{
				_Obj = null;
				if (!(_Val is string))
				{
					return;
				}
				string temp = (_Val as string);
				// The value "0" means the button has no jump, so the field stays null.
				if (temp.Equals("0"))
				{
					return;
				}

				string[] oldValues = temp.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				ActivityJumpTypeInfo activityJumpTypeInfo = new ActivityJumpTypeInfo();

				// A string without the comma-separated parameter part is logged and left null.
				if (oldValues.Length < 2 )
				{
					BLog.E("数据解析失败 " + _Val + this);
					return;
				}

				// The integer is cast directly to the enum, so a number outside the named values
				// is kept as it is.
				activityJumpTypeInfo.eActivityJumpType = (E_GeneralActivityJumpType)int.Parse(oldValues[0]);

				string[] okValues = oldValues[1].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

				// Parameters missing from the end keep their default of 0.
				if (okValues.Length != 0)
				{
					activityJumpTypeInfo.par1 = int.Parse(okValues[0]);
				}

				if (okValues.Length > 1)
				{
					activityJumpTypeInfo.par2 = int.Parse(okValues[1]);
				}
				if (okValues.Length > 2)
				{
					activityJumpTypeInfo.par3 = int.Parse(okValues[2]);
				}
				if (okValues.Length >3)
				{
					activityJumpTypeInfo.par4 = int.Parse(okValues[3]);
				}

				_Obj = activityJumpTypeInfo;
			}
		}

		//功能类型
		public enum E_GeneralActivityJumpType
		{
			None = -1,
			Function = 1,                         //跳转功能ID
			UiJump = 2,                             //跳转UI界面
			WayFinding = 3,                        //跳转寻路功能
			ServerRedPoint = 4,
		}

        public class ActivityJumpTypeInfo
        {
            /// <summary>
            /// Stays None until the converter assigns a parsed type.
            /// </summary>
            public E_GeneralActivityJumpType eActivityJumpType = E_GeneralActivityJumpType.None;          //功能类型
            public int par1;
            public int par2;
            public int par3;
            public int par4;
            /// <summary>
            /// Not read from the table; it is set at runtime by
            /// GeneralActivityData.SetFunctionOpenState.
            /// </summary>
            public bool bOpen;
        }

	}
}

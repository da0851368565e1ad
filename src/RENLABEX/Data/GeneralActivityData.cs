/*
 * Describes one general activity: its button ids, shown rewards, background, description text, and
 * start and end times. LtActivityButton resolves the button ids into GeneralActivityButtonData
 * rows once and caches them. SetFunctionOpenState and GetFunctionId walk that cached list. They
 * consider only buttons whose jump type is Function and use par1 as the function id.
 */
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("general_activity")]
	public class GeneralActivityData : AData<GeneralActivityData>
	{
		//按钮ID
		[ParamProperty("button_id"), ConvertIntArry]
		public int[] button_id;
		//查看奖励
		[ParamProperty("show_item"), ConvertIdAndIntValue]
		public List<IdAndIntValue> show_item;
		//活动背景
		[ParamProperty("background")]
		public int background;
		//活动描述
		[ParamProperty("active_des")]
		public int active_des;
		

		/// <summary>
		/// Filled on the first access to LtActivityButton and reused after that.
		/// </summary>
		List<GeneralActivityButtonData> m_ltActivityButton;
		public List<GeneralActivityButtonData> LtActivityButton
		{
			get
			{
				if (m_ltActivityButton == null)
				{
					m_ltActivityButton = new List<GeneralActivityButtonData>();
					GeneralActivityButtonData generalActivityButtonData = null;
					// Ids with no matching button row are skipped, so the list can be shorter than
					// button_id.
					for (int i = 0; i < button_id.Length; i++)
					{
						if (GeneralActivityButtonData.Dict.TryGetValue(button_id[i], out generalActivityButtonData))
						{
							m_ltActivityButton.Add(generalActivityButtonData);
						}
					}
				}

				return m_ltActivityButton;
			}
			
		}

		/// <summary>
		/// 开启功能ID
		/// </summary>
		public bool SetFunctionOpenState(int functionId, bool bOpen)
		{
			//兼容活动里可以配置多个对应同一个功能ID的情况
			bool bFound = false;
			for (int i = 0; i < LtActivityButton.Count; i++)
			{
				// Every Function button whose par1 matches is updated, including duplicates.
				if (LtActivityButton[i].button_type != null &&
					LtActivityButton[i].button_type.eActivityJumpType == GeneralActivityButtonData.E_GeneralActivityJumpType.Function &&
					LtActivityButton[i].button_type.par1 == functionId)
				{
					// This writes to the row object taken from GeneralActivityButtonData.Dict, so
					// any other activity holding that same row sees the change.
					LtActivityButton[i].button_type.bOpen = bOpen;
					bFound = true;
				}
			}
			// False means no Function button in this activity uses that id.
			return bFound;
		}

		public List<int> GetFunctionId()
		{
			List<int> ltRet = new List<int>();
			for (int i = 0; i < LtActivityButton.Count; i++)
			{
				if (LtActivityButton[i].button_type != null &&
					LtActivityButton[i].button_type.eActivityJumpType == GeneralActivityButtonData.E_GeneralActivityJumpType.Function)
				{
					// Duplicates are kept, so an id configured on two buttons appears twice.
					ltRet.Add(LtActivityButton[i].button_type.par1);
				}
			}
			return ltRet;

		}

		//活动开始时间
		[ParamProperty("start_time")]
		public string start_time;

        //活动结束时间
        [ParamProperty("end_time")]
		public string end_time;
		//节假日开启活动
		[ParamProperty("if_holi")]
		public int if_holi;
	}
}

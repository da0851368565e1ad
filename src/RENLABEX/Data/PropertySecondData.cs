/*
 * Stores the secondary attribute strings of one "property_sec" row, one column for each of five
 * careers, and parses them on demand. GetPropertyByCarrer maps a career to its column, runs
 * AnalysisProperty to split it into CPropertyInfo entries, and caches the resulting
 * PropertyCarrerModelData per career. PropertyCarrerModelData then sums the fight value of those
 * entries and caches the total.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon;
using LiteExtra;
using ParamProperty = LiteExtra.ADataAttribute.ParamProperty;

namespace RENLABEX.Data
{

	//记录每个职业的次级属性
	[Serializable]
	[CSVData("property_sec")]
	public class PropertySecondData : AData<PropertySecondData>
	{
		/// <summary>
		/// 职业1次级属性
		/// </summary>
		[ParamProperty("career_1_sec")]
		public string strCareer_1_sec;

		/// <summary>
		/// 职业2次级属性
		/// </summary>
		[ParamProperty("career_2_sec")]
		public string strCareer_2_sec;

		/// <summary>
		/// 职业3次级属性
		/// </summary>
		[ParamProperty("career_3_sec")]
		public string strCareer_3_sec;

		/// <summary>
		/// 职业4次级属性
		/// </summary>
		[ParamProperty("career_4_sec")]
		public string strCareer_4_sec;

		/// <summary>
		/// 职业5次级属性
		/// </summary>
		[ParamProperty("career_5_sec")]
		public string strCareer_5_sec;

		/// <summary>
		/// Per-career cache, created on first use; it only holds careers that the switch in
		/// GetPropertyByCarrer recognises.
		/// </summary>
		private Dictionary<E_Carrer, PropertyCarrerModelData> dicProperty;

		/// <summary>
		/// 获取对应属性 等
		/// </summary>
		/// <param name="eType"></param>
		/// <returns></returns>
		public PropertyCarrerModelData GetPropertyByCarrer(E_Carrer eType)
		{
			if (dicProperty == null)
			{
				dicProperty = new Dictionary<E_Carrer, PropertyCarrerModelData>();
			}
			if (dicProperty.ContainsKey(eType))
			{
				return dicProperty[eType];
			}
			else
			{
				PropertyCarrerModelData aTempModel = null;
				// The career 1 to 5 columns map in order to LIEUTENANT, ALEX, TAOIST, HEAVEN and
				// GESTAPO; any other career leaves the model null, which is returned but not
				// cached.
				switch (eType)
				{
					case E_Carrer.LIEUTENANT:
						aTempModel = AnalysisProperty(strCareer_1_sec);
						break;
					case E_Carrer.ALEX:
						aTempModel = AnalysisProperty(strCareer_2_sec);
						break;
					case E_Carrer.TAOIST:
						aTempModel = AnalysisProperty(strCareer_3_sec);
						break;
					case E_Carrer.HEAVEN:
						aTempModel = AnalysisProperty(strCareer_4_sec);
						break;
					case E_Carrer.GESTAPO:
						aTempModel = AnalysisProperty(strCareer_5_sec);
						break;
				}
				if (aTempModel != null)
				{
					dicProperty.Add(eType, aTempModel);
				}
				return aTempModel;
			}
		}

		/// <summary>
		/// Parses "id:value,id:value" pairs. Example: "1:10.5,2:3" gives two entries, (1, 10.5) and
		/// (2, 3), while a piece with no value part such as "7" is skipped. The string must be
		/// non-null since Split is called on it directly, and the returned model is never null,
		/// even when no pair parses.
		/// </summary>
		private PropertyCarrerModelData AnalysisProperty(string str)
		{
			string[] arrStrPropertys = str.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			List<CPropertyInfo> ltTempProperty = new List<CPropertyInfo>();
			for (int i = 0; i < arrStrPropertys.Length; i++)
			{
				if (arrStrPropertys[i] != null)
				{
					CPropertyInfo aTemp = null;
					string[] arrStrProperty = arrStrPropertys[i].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
					if (arrStrProperty.Length >= 2)
					{
						aTemp = new CPropertyInfo(TryParseDataString.ToInt(arrStrProperty[0]), TryParseDataString.ToFloat(arrStrProperty[1]));
						ltTempProperty.Add(aTemp);
					}
				}
			}
			return new PropertyCarrerModelData() { ltPropertyInfo = ltTempProperty };
		}
	}

	/// <summary>
	/// 用户存储职业属性 和战力 性能优化点
	/// </summary>
	public class PropertyCarrerModelData
	{
		public List<CPropertyInfo> ltPropertyInfo;
		private int nFight;
		/// <summary>
		/// 获取属性战力
		/// </summary>
		/// <returns></returns>
		public int GetAllFight()
		{
			// The total is cached only once it is positive; a total of 0 or less is recomputed on
			// every call.
			if (nFight <= 0)
			{
				if (ltPropertyInfo != null)
				{
					float nAll = 0;
					for (int i = 0; i < ltPropertyInfo.Count; i++)
					{
						if (ltPropertyInfo[i] != null)
						{
							nAll += ltPropertyInfo[i].GetPropertyFight(-0.0001f);
						}
					}
					// The cast truncates the float sum toward zero, so a total of 12.9 becomes 12.
					nFight = (int)nAll;
				}
			}
			return nFight;
		}
	}
}

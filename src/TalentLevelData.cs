/*
 * Row type for the talent level table: each row ties a talent id and a level to a description text
 * id and a spend amount. tTalentDes looks up the description text on every read.
 */
using LiteExtra;
using RENLABEX.Data;

/// <summary>
/// TalentLevelData.cs
/// 2018-11-01 20:58:13
/// </summary>
[CSVData("talentlv")]
public class TalentLevelData : AData<TalentLevelData>
{
	[ADataAttribute.ParamProperty("id")]
	public int nId;

	[ADataAttribute.ParamProperty("talent_id")]
	public int nTalent_id;

	[ADataAttribute.ParamProperty("des_id")]
	public int des_id;

	public string tTalentDes { get { return CTools.GetTextByStrID(des_id); } }

	[ADataAttribute.ParamProperty("talent_level")]
	public int nTalent_level;

	[ADataAttribute.ParamProperty("spend_num")]
	public int nSpend_num;
	
	[ADataAttribute.ParamProperty("name_debug")]
	public string sNameDebug = "";
	
}

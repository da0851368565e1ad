/*
 * Holds one union building's display and upgrade data in public fields. Callers fill these fields
 * after using the parameterless constructor, and nothing inside the class computes or checks them.
 */
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    /// <summary>
    ///     公会建筑的数据信息类
    /// </summary>
public class TheUnionBuildingInfo
{
	public int BuildID;													// 建筑ID

	public string BuildingIconPath_select;								//选中的建筑图标
	public string BuildingIconPath_unselect;							//未选中的建筑图标
	public string BuildingName;											//建筑名称
	public int BuildingLevel;									        //建筑等级
	public bool IsCanUp;												//是否可以升级

	public string buildingLevelUpCondition;
    public int MoneyOf_upgrade;									    //当前建筑升级消耗的金钱
	public int _HelpId;
    public bool isMax;											//是否为最大等级

    /// <summary>
    /// Starts as an empty list, so callers can add to it without a null check.
    /// </summary>
    public List<string> buildingDes_1 = new List<string>();		//名称  等级 级
    /// <summary>
    /// Null until a caller assigns level data.
    /// </summary>
    public UnionBuildLevelData BuildLevelData = null;

    public int theLimitBuildingID;

    public TheUnionBuildingInfo() { }
}
}

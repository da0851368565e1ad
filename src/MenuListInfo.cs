/*
 * Holds the data one role's pop-up menu needs, plus the ordered list of menu button types to show
 * for that role. Menu builders clear the list and then append types. When a button runs, the menu
 * logic reads fields such as the role id, name, team id and online flag. The list is created on
 * the first append, so GetMenuItems returns null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;

/// <summary>
/// 菜单列表消息
/// </summary>
public class MenuListInfo
{
    /// <summary>
    /// Null until the first AddMenuItemType call; entries keep their append order and duplicates
    /// are kept.
    /// </summary>
    private List<E_MenuButtonListItemType> ltMenuItemType;

    public string strRoleName = "";
    public int nRoleId;
    public int nPower;
    /// <summary>
    /// The constructor does not set this, so it stays false unless a caller sets it; the
    /// check-information button then only shows a notice.
    /// </summary>
    public bool bIsOnLine;
    public int nTeamId;         // greater than zero is effective

    public Vector3 vPosition = Vector3.zero;
    public bool bIsDefaultPosition = true;
    public E_Sex eSex;

    public string strIcon;
    public int nCarrer;
    public int nCamp;
    public int LevelNum;
    public int PeakLevel;
    /// <summary>
    /// The dragon group leader transfer passes a flag telling whether this value is below 4320.
    /// </summary>
    public int nLeaveTime;

    /// <summary>
    /// 头衔等级
    /// </summary>
    public int HonorLevel;

    /// <summary>
    /// 成员仙盟名字
    /// </summary>
    public string UnionName = string.Empty;

    /// <summary>
    /// 成员vip等级
    /// </summary>
    public int nVipLv;

    /// <summary>
    /// 成员头衔
    /// </summary>
    public string tittle = "";

    public MenuListInfo(int nRoleId, string strRoleName, int nPower, int nTeamId = 0, string m_UnionName = null, int m_carrer = 0, int m_LevelNum = 0, int m_PeakLevel = 0, E_Sex eSex = E_Sex.E_Sex_Boy, int nCamp = 0, int nVip = 0)
    {
        this.nRoleId = nRoleId;
        this.strRoleName = strRoleName;
        this.nPower = nPower;
        this.nTeamId = nTeamId;
        this.eSex = eSex;
        this.nCamp = nCamp;
        this.PeakLevel = m_PeakLevel;
        // A null union name leaves the empty-string default in place.
        if (m_UnionName != null)
        {
            this.UnionName = m_UnionName;
        }
        this.nCarrer = m_carrer;
        this.LevelNum = m_LevelNum;
        this.nVipLv = nVip;
    }

    public void ClearMenuItemType()
    {
        if (ltMenuItemType != null)
        {
            ltMenuItemType.Clear();
        }
    }

    public void AddMenuItemType(params E_MenuButtonListItemType[] _ltMenuItemType)
    {
        if (ltMenuItemType != null)
        {
            ltMenuItemType.AddRange(_ltMenuItemType);
        }
        else
        {
            // The List constructor copies the array, so later changes to the array do not reach
            // this list.
            ltMenuItemType = new List<E_MenuButtonListItemType>(_ltMenuItemType);
        }
    }

    /// <summary>
    /// A null list throws ArgumentNullException, from AddRange or from the List constructor.
    /// </summary>
    public void AddMenuItemType(List<E_MenuButtonListItemType> _ltMenuItemType)
    {
        if (ltMenuItemType != null)
        {
            ltMenuItemType.AddRange(_ltMenuItemType);
        }
        else
        {
            ltMenuItemType = new List<E_MenuButtonListItemType>(_ltMenuItemType);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy, or null if nothing was ever added; ClearMenuItemType
    /// empties this same instance.
    /// </summary>
    public List<E_MenuButtonListItemType> GetMenuItems()
    {
        return ltMenuItemType;
    }
}

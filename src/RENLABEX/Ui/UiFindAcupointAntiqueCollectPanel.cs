/*
 * Displays one antique-collection theme entry with a lock/open state and a progress label. SetUp
 * resolves the player's progress record for the collection id; when there is none, it falls back
 * to the static collection data. It then stores the click callback, refreshes the anchors and
 * builds the name text. Clicks hand the progress record, which may be null, to that callback.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Ui;
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using LiteExtra;

namespace RENLABEX.Ui
{
public class UiFindAcupointAntiqueCollectPanel : NGUIPanelBase {

    /// <summary>
    /// 名字
    /// </summary>
    [SerializeField]
    [Tooltip("名字")]
    private UILabel m_uiCollectName = null;

    /// <summary>
    /// 锁开关
    /// </summary>
    [SerializeField]
    [Tooltip("锁的开关")]
    private GameObject m_uiLockSwitch = null;

    /// <summary>
    /// 打开开关
    /// </summary>
    [SerializeField]
    [Tooltip("开启的开关")]
    private GameObject m_uiOpenSwitch = null;

    /// <summary>
    /// 默认点击事件
    /// </summary>
    [SerializeField]
    [Tooltip("点击事件")]
    private GameObject m_BtnCollider = null;

    /// <summary>
    /// 需要刷新的锚点
    /// </summary>
    [SerializeField]
    [Tooltip("刷新的锚点")]
    private List<UIWidget> m_ltRefreshAnchor = null;

    /// <summary>
    /// 具体数据
    /// </summary>
    private CAntiqueCollectThemeInfo aAntiqueInfo;

    /// <summary>
    /// 古董数据
    /// </summary>
    private AntiqueCollectionListData aAntiqueData;

    /// <summary>
    /// 默认点击事件
    /// </summary>
    public Action<CAntiqueCollectThemeInfo> EventOnClick;


    public void SetUp(int nCollect,Action<CAntiqueCollectThemeInfo>callBack)
    {
        // The progress record, when present, also supplies the template. The data table is only
        // consulted when there is no record.
        aAntiqueInfo = CGameMaster.Instance.MoudlePlay.LogicAntique.GetAntiqueCAntiqueCollectionStage(nCollect);
        aAntiqueData = null;
        if (aAntiqueInfo != null)
        {
            aAntiqueData = aAntiqueInfo.Template;
        }
        else
        {
            // When neither source has the id, aAntiqueData stays null, and RefreshName then leaves
            // the name label unchanged.
            AData<AntiqueCollectionListData>.Dict.TryGetValue(nCollect, out aAntiqueData);
        }
		EventOnClick = callBack;
        if (m_BtnCollider != null)
        {
            // Assigning onClick replaces any handler from a previous SetUp, so reused entries do
            // not stack clicks.
            UIEventListener.Get(m_BtnCollider).onClick = OnClickMe;
        }

        if( m_ltRefreshAnchor!= null )
        {
            for (int i = 0; i < m_ltRefreshAnchor.Count;++ i )
            {
                if (m_ltRefreshAnchor[i] != null)
                {
                    // Anchors are updated before the text is set, so the widgets reposition
                    // against the current layout.
                    m_ltRefreshAnchor[i].UpdateAnchors();
                }
            }
        }

        RefreshName();
    }

    /// <summary>
    /// 刷新名字
    /// </summary>
    public void RefreshName()
    {
        // An entry counts as open only when a progress record exists and reports the collection
        // open. The lock and open switches are always shown opposite to each other.
        bool isOpen = aAntiqueInfo != null && aAntiqueInfo.IsOpenCollect();
        CommonDesigner.SetObjectVisable(m_uiLockSwitch, !isOpen);
        CommonDesigner.SetObjectVisable(m_uiOpenSwitch, isOpen);
        string strScrip = null;
        if (isOpen)
        {
            if (aAntiqueInfo.IsCollectFinish())
            {
                strScrip = CTools.GetTextByStrID(90099716);// 已完成
            }
            else if(aAntiqueData!= null && aAntiqueData.arrAchievementIds!= null)
            {
                // Progress reads as finished over total achievements. For example, 3 done out of 5
                // ids gives "(3 / 5)".
                strScrip = "(" + aAntiqueInfo.GetCollectFinishNum() + " / " + aAntiqueData.arrAchievementIds.Length + ")";
            }
        }

        if( m_uiCollectName != null &&aAntiqueData != null )
        {
            // When the entry is locked, strScrip stays null, so the label becomes the name
            // followed by a single space.
            m_uiCollectName.text = aAntiqueData.name + " " + strScrip;
        }

    }

	private void OnClickMe(GameObject go)
	{
		if (EventOnClick != null) 
		{
			// The callback receives the progress record, which is null when only the static data
			// was found.
			EventOnClick(aAntiqueInfo);
		}
	}
}
}

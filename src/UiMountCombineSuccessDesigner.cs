/*
 * Shows the result window after a mount combine. In ShowFinished it reads the part from
 * UiMountCombineSuccessLogic and shows the icon, name, quality, GS and one result row per
 * ltPropAdd entry, then reveals the rows one at a time. When the logic's IsShowEffect is true, a
 * high-grade effect plays first and a one-shot timer of m_floEffectTime calls StartPropAnim;
 * otherwise StartPropAnim runs at once. StartPropAnim hides that effect and starts a repeating
 * m_floContinueTime timer that drives StartPlayAnim, which uses m_nIndex to show the next row. The
 * confirm button closes the window, and Release stops both timers and removes the effects and
 * rows.
 */
using System.Collections.Generic;
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;


public class UiMountCombineSuccessDesigner : NGUIDesignerBase
{
	UiMountCombineSuccessLogic m_iUiLogic;

	#region 显示装备信息UI组件
	[SerializeField]
	[Tooltip("装备icon")]
	private RenlabexUISprite m_uiSpriteMountEquipIcon;

	[SerializeField]
	[Tooltip("坐骑装name")]
	private UILabel m_uiLabelMountEquipName;
    
    [SerializeField]
    [Tooltip("坐骑装备战力")]
    private UILabel m_uiLabelMountEquipGsValue;

	[SerializeField]
	[Tooltip("坐骑装备基础属性UItable")]
	private UITable m_uiTableMountEquip;
    
	[SerializeField]
	[Tooltip("坐骑装备附加scrollView")]
	private Transform m_traEffectRoot;
    
	[SerializeField]
	[Tooltip("确认按钮")]
	private UIButton m_uiBtnSure;

    [SerializeField]
    [Tooltip("坐骑品质")]
    private RenlabexUISprite m_uiSpriteMountQuality;
    
    [SerializeField]
    [Tooltip("高级装备特效")]
    private Transform m_traHighEffect;

    [SerializeField]
    [Tooltip("物品TAG标识")]
    private UISprite m_uiSpriteTag;

	private List<UiMountPartPropItemPanel> m_ltEquipmentProp;
	#endregion
	[SerializeField]
	[Tooltip("每条播放时间")]
	public float m_floContinueTime = 0.5f;
    /// <summary>
    /// Delay before the reveal starts when the high-grade effect plays.
    /// </summary>
    private float m_floEffectTime = 1f;
	private bool m_bCombineEffectKey = false;
    private bool m_bCombineSuccess = false;

	public override void Init()
	{	
		m_iUiLogic = (UiMountCombineSuccessLogic)UiLogic;
        
        if (null != m_traEffectRoot)
        {
            m_traEffectRoot.gameObject.SetActive(false);
        }
        
		if (null != m_uiBtnSure)
		{
			UIEventListener.Get(m_uiBtnSure.gameObject).onClick = OnCliskSure;
		}
        
        ShowHighEffect(false);
		base.Init();
	}

	public void SetTag(ItemBaseData item)
    {
        if (m_uiSpriteTag == null)
        {
            return;
        }
        // The corner tag is shown only for a positive corner_icon_id; otherwise it is hidden.
        if (item != null && item.corner_icon_id > 0)
        {
            CTools.SetActive(m_uiSpriteTag.gameObject, true);
            SetIcon(m_uiSpriteTag, item.corner_icon_id);
        }
        else
        {
            CTools.SetActive(m_uiSpriteTag.gameObject, false);
        }
    }

	private void OnCliskSure(GameObject go)
	{
		if (null != m_iUiLogic)
		{
			m_iUiLogic.Close();
		}
	}
    
    public override void ShowFinished()
	{
		base.ShowFinished();
		if (null != m_iUiLogic)
		{
            // The content is filled only after the show transition finishes, not in Init.
            Setup(m_iUiLogic.aMountPartInfo);
		}
	}

    
	private void Setup(CMountPartItemInfo aMountPartInfo)
	{
		// Nothing is shown when the part or its model data is missing.
		if (aMountPartInfo != null && aMountPartInfo.aModelData != null)
		{
            ShowHighEffect(false);
			if (m_uiSpriteMountEquipIcon != null)
			{
				SetIcon(m_uiSpriteMountEquipIcon,aMountPartInfo.aModelData.icon);
			}
		
			if (m_uiLabelMountEquipName != null)
			{
				m_uiLabelMountEquipName.text = aMountPartInfo.aModelData.name;
			}
            if (m_uiSpriteMountQuality != null)
            {
                SetQualityIcon(m_uiSpriteMountQuality,aMountPartInfo.nQuality);
            }

            if (m_uiLabelMountEquipGsValue != null)
            {
                m_uiLabelMountEquipGsValue.text = aMountPartInfo.GS.ToString();
            }

			if (m_traEffectRoot != null)
			{
                m_traEffectRoot.gameObject.SetActive(true);
				// The same fixed id must be passed to RemoveUiEffect in Release.
				LoadUiEffect(91101035, m_traEffectRoot, ref m_bCombineEffectKey);
			}
			if (m_uiTableMountEquip != null)
			{
				// Rows from an earlier show are cleared before new ones are added; the list is
				// created the first time it is needed.
				RemoveMountList();
				if (m_ltEquipmentProp == null)
				{
					m_ltEquipmentProp = new List<UiMountPartPropItemPanel>();
				}
				SetProp(aMountPartInfo.ltPropAdd);
				// Requests a layout pass instead of laying out at once.
				m_uiTableMountEquip.repositionNow = true;
            }
            if (m_iUiLogic.IsShowEffect)
            {
                ShowHighEffect(m_iUiLogic.IsShowEffect);
                // Stopping any pending timer first keeps a repeated show from firing StartPropAnim
                // twice.
                TimeCallBack.StopAllSelf(m_uiEffectTimer);
                TimeCallBack.BeginForNormalCallBack(m_uiEffectTimer, m_floEffectTime, StartPropAnim);
            }
            else
            {
                StartPropAnim(null);
            }
        }
    }
    
    /// <summary>
    /// Hides the tween and effect of every row; null entries are skipped.
    /// </summary>
    private void HideAllProp()
    {
        if (null != m_ltEquipmentProp)
        {
            for (int i = 0; i < m_ltEquipmentProp.Count; i++)
            {
                if (m_ltEquipmentProp[i] != null)
                {
                    m_ltEquipmentProp[i].ShowMountCombineResultProp(false);
                }
            }
		}
	}
    
	private void ShowHighEffect(bool isShowEffect)
	{
		if (m_traHighEffect != null)
		{
            m_traHighEffect.gameObject.SetActive(isShowEffect);
            if (isShowEffect)
            {
                LoadUiEffect(91101037, m_traHighEffect, ref m_bCombineSuccess);
            }
        }
	}

    
    /// <summary>
    /// 继承属性信息
    /// </summary>
    /// <param name="ltEquuipInfo">装备继承信息</param>
    private void SetProp(List<CEquipItemPropInfo> ltEquuipInfo)
    {
        if (ltEquuipInfo != null)
        {
            UiMountPartPropItemPanel aMountPropItem = null;
            for (int i = 0; i < ltEquuipInfo.Count; i++)
            {
                // Each row comes from the result prefab under the table. Rows that fail to load or
                // lack the component are skipped, so m_ltEquipmentProp can be shorter than the
                // list.
                GameObject objMountPropItem = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_FabricatedWindow/Mounts_FabricatedWindow_attributeModel3.prefab", m_uiTableMountEquip.transform);
                if (objMountPropItem != null)
                {
                    aMountPropItem = objMountPropItem.GetComponent<UiMountPartPropItemPanel>();
                    if (aMountPropItem != null)
                    {
                        aMountPropItem.UiLogic = UiLogic;
                        aMountPropItem.Init();
                        // This leaves the row hidden until StartPlayAnim reveals it.
                        aMountPropItem.SetMountCombineResultProp(ltEquuipInfo[i]);
                        if (null != m_ltEquipmentProp)
                        {
                            m_ltEquipmentProp.Add(aMountPropItem);
                        }
                    }
                }
            }
        }
    }
    private int m_nIndex;
    private TimeCallBack.Timer m_uiEffectTimer = new TimeCallBack.Timer();
    private TimeCallBack.Timer m_uiTimer = new TimeCallBack.Timer();
    
    private void StartPropAnim(object iTarget)
	{
		// Resetting the index makes every run start from the first row; the pending effect timer
		// is stopped so StartPropAnim cannot run again from it.
		m_nIndex = 0;
        TimeCallBack.StopAllSelf(m_uiEffectTimer);
        ShowHighEffect(false);
        // The first row appears at once and the rest appear one per tick.
        StartPlayAnim(null);
        TimeCallBack.StopAllSelf(m_uiTimer);
        TimeCallBack.BeginForNormalCallBack(m_uiTimer, m_floContinueTime, StartPlayAnim, TimeCallBack.E_Style.E_Style_Repeat);
    }

    private void StartPlayAnim(object iTarget)
    {
        if (null != m_ltEquipmentProp)
        {
            // Once the index passes the last row, the timer stops and the index resets; with no
            // rows it stops on the first tick.
            if (m_nIndex < m_ltEquipmentProp.Count)
            {
                m_ltEquipmentProp[m_nIndex].ShowMountCombineResultProp(true);
                m_nIndex++;
            }
            else
            {
                TimeCallBack.StopAllSelf(m_uiTimer);
                m_nIndex = 0;
            }
        }
    }
    

	private void RemoveMountList()
	{
		if (m_ltEquipmentProp != null && m_iUiLogic != null)
		{
			ToolsForUI.ClearPanelList(ref m_ltEquipmentProp, m_iUiLogic);
		}
	}
	
    
	public override void Release()
	{
        // The timers stop first, so no callback reaches rows that are being cleared.
        TimeCallBack.StopAllSelf(m_uiTimer);
        TimeCallBack.StopAllSelf(m_uiEffectTimer);
        if (m_traEffectRoot != null)
        {
            RemoveUiEffect(91101035, m_traEffectRoot, ref m_bCombineEffectKey);
        }
        if (m_traHighEffect != null)
        {
            RemoveUiEffect(91101037, m_traHighEffect, ref m_bCombineSuccess);
        }
        
        m_nIndex = 0;
        RemoveMountList();
		m_iUiLogic = null;
		base.Release();
	}
}

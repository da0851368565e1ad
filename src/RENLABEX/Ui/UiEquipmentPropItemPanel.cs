/*
 * Fills one NGUI row that shows an equipment property: a name label, a value label, an optional
 * "added value" label, an icon and a background sprite, all under rootObj. Each public setup
 * method takes a different data source (an equip property info, random property ranges for the
 * mall or combine views, a PropertyData with an int or string value, or a jewel link id) and
 * writes colour-tagged text into the same labels. The setup methods hide the added-value label, so
 * GetAddProperty or SetAddProperty must be called after them to show it. The panel also holds a
 * completion effect loader that is released on Release. Every widget field is null-checked, so any
 * of them may be left unassigned in the prefab.
 */
using UnityEngine;
using RENLABEX.Game;
using LiteExtra;
using System;
using RENLABEX.Engine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiEquipmentPropItemPanel : UiItemCommonPanelBase
	{
	    /// <summary>
	    /// Shown by Init and by a successful Setup; SetVisible toggles it.
	    /// </summary>
	    [Tooltip("根节点对象")]
        public GameObject rootObj;
        [Tooltip("占位符对象")]
        public GameObject posObj;
	    public UILabel uiLabelName;
	    public UILabel uiLabelValue;
	    public UILabel uiLabelAddProperty;
	    public UISprite uiSpriteIcon;
	    public Animator uiAnimator;
        [Tooltip("属性背景icon")]
        [SerializeField]
        RenlabexUISprite m_uiSpriteBgIcon;
        /// <summary>
        /// Repositioned after label text or visibility changes so the table lays the row out again.
        /// </summary>
        public UITable m_uiTablle;
        /// <summary>
        /// Set by SetCompleteEffect and released by RemoveCompleteEffect, which Release calls.
        /// </summary>
        EffectLoader m_objCompleteEffect;

        /// <summary>
        /// Last PropertyData passed to GetProertyById or to either SetPorpertyInfoByStrValue
        /// method; it stays null until one of them gets non-null data, and the other setup methods
        /// never change it.
        /// </summary>
        PropertyData m_nProperty = null;


		/// <summary>
		/// The base runs first, then rootObj is activated if it is assigned.
		/// </summary>
		override public void Init()
		{    
            base.Init();
            SetVisible(true);
		}

	    /// <summary>
	    /// 释放资源
	    /// </summary>
	    override public void Release()
	    {
	        // The effect is released before the base class releases the panel.
	        RemoveCompleteEffect();
	        base.Release();

	    }
        /// <summary>
        /// 设置为待鉴定的属性
        /// </summary>
        /// <param name="info"></param>
        public void SetInComplete(CEquipItemInfo info)
        {
            // Perfect hides the name, and Normal or None show the pending text 90096038. Any other
            // type leaves the name as it was. A null info is treated like None. The value and
            // added-value labels are hidden in every case.
            if (uiLabelName != null)
            {
                if(info != null)
                {
                    if (info.eAuthenticateType == AuthenticateType.Perfect)
                    {
                        uiLabelName.gameObject.SetActive(false);
                    }
                    else if (info.eAuthenticateType == AuthenticateType.Normal || info.eAuthenticateType == AuthenticateType.None)
                    {
                        uiLabelName.gameObject.SetActive(true);
                        uiLabelName.text = CTools.GetTextByStrID(90096038);
                    }
                }
                else
                {
                    uiLabelName.gameObject.SetActive(true);
                    uiLabelName.text = CTools.GetTextByStrID(90096038);
                }
            }
            if (uiLabelValue != null)
            {
                uiLabelValue.gameObject.SetActive(false);
            }
            if (uiLabelAddProperty != null)
            {
                uiLabelAddProperty.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// Looks up the PropertyData by info.nPropId and returns before touching any widget when
        /// the id is absent, so rootObj keeps its previous state. info2 is an extra part that is
        /// added into the total and also shown separately in grey.
        /// </summary>
        public void Setup(CEquipItemPropInfo info,CEquipItemPropInfo info2 = null, Action<bool,CEquipItemPropInfo> callBack = null, bool bIsHide = false, bool IsSameCareer = false, bool bIsValuePecent = false)
        {
            if (uiAnimator != null)
            {
                uiAnimator.Play(0);
            }
            PropertyData propertyData = null;
            if (AData<PropertyData>.Dict.ContainsKey(info.nPropId))
            {
                propertyData = AData<PropertyData>.Dict[info.nPropId];
            }
            if (propertyData == null)
            {
                return;
            }

            if (uiLabelAddProperty != null)
            {
                uiLabelAddProperty.gameObject.SetActive(false);
            }

            // The quality from randData takes precedence over nPropQuility; it only picks the
            // colour of the name and value.
            int nQuility = info.randData == null ? info.nPropQuility : info.randData.quality;

            // When name_rp is set, the row shows only the evaluated expression as its name, and
            // both value labels are hidden.
            if (!string.IsNullOrEmpty(propertyData.name_rp))
            {
                if (uiLabelName != null)
                {
                    uiLabelName.gameObject.SetActive(true);
                    uiLabelName.text = CTools.GetTxtPerfomExpression(propertyData.name_rp);
                }
                if (null != uiLabelValue)
                {
                    uiLabelValue.gameObject.SetActive(false);
                }
                if (null != uiLabelAddProperty)
                {
                    uiLabelAddProperty.gameObject.SetActive(false);
                }
            }
            else
            {
                // If clt_show is null, the name label is left untouched.
                if (uiLabelName != null && propertyData.clt_show != null)
                {
                    uiLabelName.gameObject.SetActive(true);
                    if (bIsValuePecent == true)
                    {
                        uiLabelName.text = CTools.GetTextByStrID(90172441, propertyData.clt_show);
                    }
                    else
                    {

                        uiLabelName.text = ToolsForUI.GetColorByQuality(nQuility, propertyData.clt_show);
                    }
                }

                if (uiLabelValue != null)
                {
                    uiLabelValue.gameObject.SetActive(true);
                    string nValue1 = string.Empty;
                    string nValue2 = string.Empty;

                    // In percent mode the raw values are divided by 10 with integer division. For
                    // info 125 and info2 30, the total is "+15%" and the extra part is "+3%".
                    if (bIsValuePecent == true)
                    {
                        if (info2 != null && info2.fPropValue != 0)
                        {


                            // The sum is cast to int before dividing, so for 125.9 + 30 the cast
                            // gives 155 and the result is 15.
                            int txt1 = (int)(info.fPropValue + info2.fPropValue) / 10;
                            nValue1 = "+" + txt1 + "%";
                            nValue2 = string.Format("+{0}", (int)info2.fPropValue / 10 + "%");
                        }
                        else
                        {
                            int txt1 = (int)(info.fPropValue) / 10;
                            nValue1 = "+" + txt1 + "%";
                            nValue2 = string.Empty;

                        }
                    }
                    else
                    {

                        // Plain mode shows the float total and the info2 part, for example info 40
                        // and info2 12 give "+52" and "+12". With no info2, or an info2 of 0, the
                        // extra text is empty.
                        if (info2 != null && info2.fPropValue != 0)
                        {

                            nValue1 = "+" + (info.fPropValue + info2.fPropValue);
                            nValue2 = string.Format("+{0}", info2.fPropValue);
                        }
                        else
                        {
                            nValue1 = "+" + info.fPropValue;
                            nValue2 = string.Empty;

                        }
                    }

                    // Only for property id 1 of type Float with info2 present and not in percent
                    // mode. Here info is cast to CEquipItemPropAtkInfo, and a min~max range
                    // replaces the single value.
                    if (info2 != null && info.nPropId == 1 && info.eType == EEquipItemPropType.Float && bIsValuePecent == false)
                    {
                        //圣物特殊处理,因为刷新之后主属性法击和防御会变成2                        
                        CEquipItemPropAtkInfo newProp = info as CEquipItemPropAtkInfo;

                        if (newProp.HaveMaxValueOrMinValue() == true)
                        {
                            nValue1 = "+" + newProp.fPropValueMin.ToString() + "~" + newProp.fPropValueMax.ToString();
                            CEquipItemPropAtkInfo newprop2 = info2 as CEquipItemPropAtkInfo;
                            if (newprop2 != null)
                            {
                                // With attack info 10~20 and info2 4~7, this gives "+14~27", and
                                // the extra part becomes floor((4+7)/2) = "+5". If info2 is not
                                // attack info, the extra part keeps the text from the plain branch
                                // above.
                                nValue1 = string.Format("+{0}~{1}", (newProp.fPropValueMin + newprop2.fPropValueMin), (newProp.fPropValueMax + newprop2.fPropValueMax));
                                if (newprop2.fPropValueMin != 0 || newprop2.fPropValueMax != 0)
                                {
                                    nValue2 = "+" + Mathf.FloorToInt((newprop2.fPropValueMin + newprop2.fPropValueMax) / 2);
                                }
                            }

                        }


                    }

                    // Percent mode replaces the quality colour with text template 90172441. The
                    // extra part is always appended after a space inside a fixed [acb7d4] colour
                    // tag, even when it is empty.
                    string txt = ToolsForUI.GetColorByQuality(nQuility, nValue1);
                    if (bIsValuePecent == true)
                    {
                        txt = CTools.GetTextByStrID(90172441, nValue1);
                    }
                    uiLabelValue.text = txt+" [c][acb7d4]"+ nValue2+"[-][/c]";
                    if (uiLabelAddProperty != null)
                    {
                        uiLabelAddProperty.gameObject.SetActive(false);
                    }


                }
            }
            if (uiSpriteIcon != null)
            {
                bool bShow = false;
                uiSpriteIcon.gameObject.SetActive(bShow);

                if (bShow)
                {
                    PropertyData tempData = null;
                    if(AData<PropertyData>.Dict.TryGetValue(info.nPropId,out tempData))
                    {
                        SetIcon(uiSpriteIcon, tempData.icon_id);
                    }
                }

                // The long-press listener hands info back to callBack; it is attached to the icon
                // object only when a callback is given.
                if (null != callBack)
                {
                    ToolsForUI.AddLongPressEventListener<CEquipItemPropInfo>(uiSpriteIcon.gameObject, callBack, info, 0.2f);
                }
            }

            if (m_uiSpriteBgIcon != null)
            {
                 m_uiSpriteBgIcon.gameObject.SetActive(bIsHide);

            }
       

            // The root is activated only at the end, after the property lookup has succeeded.
            if (rootObj != null)
            {
                rootObj.SetActive(true);
            }
        }

        /// <summary>
        /// 设置完成鉴赏特效
        /// </summary>
        public void SetCompleteEffect(EffectLoader objEffect)
        { 
            // Keeps the loader so that RemoveCompleteEffect or Release can free it later.
            m_objCompleteEffect = objEffect;
        }

        public void RemoveCompleteEffect()
        {
            // The field is cleared after release, so repeated calls do nothing.
            if (null != m_objCompleteEffect)
            {
                m_objCompleteEffect.Release();
                m_objCompleteEffect = null;
            }
        }

        /// <summary>
        /// Shows the base random range of a mall item, for example propMin 5 and propMax 12 give
        /// "+5~12". aItemData only gates whether the value is written.
        /// </summary>
        public void SetupMallItemDetail(PropertyRndData aProppertyData,ItemBaseData aItemData)
        {
            if(null == aProppertyData)
            {
                return;
            }
            if (uiSpriteIcon != null)
            {
                SetIcon(uiSpriteIcon, aProppertyData.prop.icon_id);
            }

            if (uiLabelName != null)
            {
                uiLabelName.gameObject.SetActive(true);

                uiLabelName.text = aProppertyData.prop.clt_show;
            }

            if (uiLabelAddProperty != null)
            {
                uiLabelAddProperty.gameObject.SetActive(false);
            }

            if (null != aItemData && uiLabelValue != null)
            {
                uiLabelValue.gameObject.SetActive(true);
                float nMinValue = 0;
                float nMaxValue = 0;

                nMinValue = aProppertyData.propMin;
                nMaxValue = aProppertyData.propMax;
                // The added-value label was already hidden above, so only the range is visible
                // here.
                uiLabelValue.text = "+" + nMinValue + "~" + nMaxValue;
            }
        }

        //合成面板，正常显示值，最高时显示合成加值
        public void SetupCombineEquip(PropertyRndData aProppertyData, ItemBaseData aItemData, bool bIsTrue = false,bool bIsHide = false)
        {
            // A null property returns with nothing changed. Otherwise the icon, name and
            // background are set, and the value text is handed to AddEquipProperty.
            if (null == aProppertyData)
            {
                return;
            }
            if (uiSpriteIcon != null)
            {
                SetIcon(uiSpriteIcon, aProppertyData.prop.icon_id);
            }

            if (uiLabelName != null)
            {
                uiLabelName.gameObject.SetActive(true);

                uiLabelName.text = aProppertyData.prop.clt_show;
            }

            if (m_uiSpriteBgIcon != null)
            {
                m_uiSpriteBgIcon.gameObject.SetActive(bIsHide);

            }
            AddEquipProperty(aProppertyData,aItemData, bIsTrue);
        }

        void AddEquipProperty(PropertyRndData aProppertyData, ItemBaseData aItemData, bool bIsTrue = false)
        {
            // All three must be present (item data, value label and added-value label); if any is
            // missing the value text is left unchanged.
            if (null != aItemData && uiLabelValue != null && uiLabelAddProperty != null)
            {
                uiLabelValue.gameObject.SetActive(true);
                float nMinValue = 0;
                float nMaxValue = 0;
                if (bIsTrue)
                {
                    // Scales the range by nCombineProperty percent and rounds up. With min 10, max
                    // 15 and a bonus of 20, 10*20*0.01+10 = 12 and 15*0.2+15 = 18, so the value
                    // shows "+12~18".
                    nMinValue = Mathf.Ceil(aProppertyData.propMin * aItemData.nCombineProperty * 0.01f + aProppertyData.propMin);
                    nMaxValue = Mathf.Ceil(aProppertyData.propMax * aItemData.nCombineProperty * 0.01f + aProppertyData.propMax);
  
                    uiLabelAddProperty.gameObject.SetActive(true);

                    // With a bonus of 0 the label is still shown, but its text is not rewritten
                    // and keeps its earlier content.
                    if (aItemData.nCombineProperty != 0)
                    {
                        string strInfo = CTools.GetTextByStrID(90090334) + "+" + aItemData.nCombineProperty + "%";
                        // The bonus note, for example text 90090334 followed by "+20%", is
                        // coloured by the item's quality.
                        uiLabelAddProperty.text = TxtData.GetItemNameFormatedByQuality(aItemData.quality, strInfo);
                    }
                }
                else
                {
                    uiLabelAddProperty.gameObject.SetActive(false);
                    nMinValue = aProppertyData.propMin;
                    nMaxValue = aProppertyData.propMax;
                }
                


                uiLabelValue.text = "+" + nMinValue + "~" + nMaxValue;
            }
        }

        /// <summary>
        /// Read-only view of m_nProperty.
        /// </summary>
        public PropertyData nProperty { get { return m_nProperty; } }

		/// <summary>
		/// 根据属性ID获取属性信息
		/// </summary>
		/// <param name="propertyData">属性数据</param>
		/// <param name="nValue">属性值</param>
		/// <param name="nQuality">品质，通过该参数来设置名称的颜色</param>
		public void GetProertyById(PropertyData propertyData, int nValue, bool bIsTrue = false, int nQuality = 0,bool IsGray = false)
		{
			// No lookup by id happens here: the given data fills the row, and a null propertyData
			// changes nothing. IsGray picks a grey value colour instead of green, so nValue 35
			// shows as "[c][8B8B8B]+35[-][/c]". bIsTrue shows the background sprite.
			if (propertyData != null)
			{
				m_nProperty = propertyData;
				
				if (uiSpriteIcon != null)
				{
                    SetIcon(uiSpriteIcon, propertyData.icon_id);
                }
				if (uiLabelName != null && propertyData.clt_show != null)
				{
                    uiLabelName.gameObject.SetActive(true);
                    uiLabelName.text = ToolsForUI.GetColorByQuality(nQuality, propertyData.clt_show);
                }
				if (uiLabelValue != null )
				{
					uiLabelValue.text = string.Empty;
                    uiLabelValue.gameObject.SetActive(true);
                    if(IsGray == true)
                    {
                        uiLabelValue.text ="[c][8B8B8B]+"+nValue+"[-][/c]";
                    }
                    else
                    {
                        uiLabelValue.text = "[c][4ace69]+"+nValue+"[-][/c]";
                    }
				}
                if (uiLabelAddProperty != null)
                {
                    uiLabelAddProperty.gameObject.SetActive(false);
                }

                if (null != m_uiTablle)
                {
                    m_uiTablle.Reposition();
                }
                if (m_uiSpriteBgIcon != null)
                {
                    m_uiSpriteBgIcon.gameObject.SetActive(bIsTrue);

                }
            }

		}

        /// <summary>
        /// 不显示加值的情况下，直接显示属性以及值，与上面不一样的的地方在与，数值的前方有加色，如果被隐藏的话TRUE，没有的话FALSE
        /// </summary>
        /// <param name="propertyData"></param>
        /// <param name="nValue"></param>
        /// <param name="bIsTrue"></param>
        /// <param name="bIsHidePlus"></param>
        public void SetPorpertyInfoByStrValue(PropertyData propertyData, string nValue, bool bIsTrue = false,bool bIsHidePlus = false)
        {
            // Name, icon and background are set only for non-null data. The value label below is
            // still written when propertyData is null.
            if (propertyData != null)
            {
                m_nProperty = propertyData;

                if (uiSpriteIcon != null)
                {
                    SetIcon(uiSpriteIcon, propertyData.icon_id);
                }
                if (uiLabelName != null && propertyData.clt_show != null)
                {
                    uiLabelName.gameObject.SetActive(true);
                    uiLabelName.text = propertyData.clt_show;
                }
                if (uiLabelAddProperty != null)
                {
                    uiLabelAddProperty.gameObject.SetActive(false);
                }

                if (null != m_uiTablle)
                {
                    m_uiTablle.Reposition();
                }
                if (m_uiSpriteBgIcon != null)
                {
                    m_uiSpriteBgIcon.gameObject.SetActive(bIsTrue);

                }
            }

            if (uiLabelValue != null)
            {
                uiLabelValue.text = string.Empty;
                uiLabelValue.gameObject.SetActive(true);
                // bIsHidePlus drops the leading "+". For example "12%" shows as "12%" instead of
                // "+12%". Both forms are green.
                if(bIsHidePlus == true)
                {
                    uiLabelValue.text = "[c][4ace69]" + nValue + "[-][/c]";
                }
                else
                {
                    uiLabelValue.text = "[c][4ace69]+" + nValue + "[-][/c]";
                }
              
            }

        }
         /// <summary>
        /// 按指定的颜色格式直接显示属性名称以及值
        /// </summary>
        /// <param name="propertyData"></param>
        /// <param name="nValue"></param>
        /// <param name="strColorFormat"></param>
        public void SetPorpertyInfoByStrValueAndColorFormat(PropertyData propertyData, string nValue,string strColorFormat)
        {
            // strColorFormat is a composite format string whose {0} receives the name and, below,
            // the value. The background sprite is always hidden.
            if (propertyData != null)
            {
                m_nProperty = propertyData;

                if (uiSpriteIcon != null)
                {
                    SetIcon(uiSpriteIcon, propertyData.icon_id);
                }
                if (uiLabelName != null && propertyData.clt_show != null)
                {
                    uiLabelName.gameObject.SetActive(true);
                    uiLabelName.text = string.Format(strColorFormat, propertyData.clt_show);;
                }
                if (uiLabelAddProperty != null)
                {
                    uiLabelAddProperty.gameObject.SetActive(false);
                }

                if (null != m_uiTablle)
                {
                    m_uiTablle.Reposition();
                }
                if (m_uiSpriteBgIcon != null)
                {
                    m_uiSpriteBgIcon.gameObject.SetActive(false);

                }
            }

            if (uiLabelValue != null)
            {
                uiLabelValue.text = string.Empty;
                uiLabelValue.gameObject.SetActive(true);
              
                    // Written even when propertyData is null, so the row can show a value under
                    // the previous name.
                    uiLabelValue.text = string.Format(strColorFormat, nValue);
            }

        }
		/// <summary>
		/// Shows "(+n)" in green, for example 8 gives "(+8)". The setup methods hide this label, so
		/// it has to be called after them.
		/// </summary>
		public void GetAddProperty( int nAddValue)
		{
			if (uiLabelAddProperty != null)
			{
                uiLabelAddProperty.gameObject.SetActive(true);
                uiLabelAddProperty.text = "[4ace69](+" + nAddValue + ")[-]";

                if (null != m_uiTablle)
                {
                    m_uiTablle.Reposition();

                }
            }
		}

        /// <summary>
        /// Same output as GetAddProperty, but it takes text that is already formatted.
        /// </summary>
        public void SetAddProperty(string nAddValue)
        {
            if (uiLabelAddProperty != null)
            {
                uiLabelAddProperty.gameObject.SetActive(true);
                uiLabelAddProperty.text = "[4ace69](+" + nAddValue + ")[-]";

                if (null != m_uiTablle)
                {
                    m_uiTablle.Reposition();

                }
            }
        }
        /// <summary>
        /// Only rootObj is toggled; the labels keep their text.
        /// </summary>
        public void SetVisible(bool visible)
        {
            if (rootObj != null)
            {
                rootObj.SetActive(visible);
            }
        }
        public void SetJewelLinkProp(int nLinkId,int nValue)
        {
            // Needs both the name and value labels. nLinkId is used directly as the PropertyData
            // key. An unknown id leaves the previous name text, and the value is shown plain,
            // without "+" or colour.
            if (uiLabelName != null && uiLabelValue != null)
            {
                uiLabelValue.gameObject.SetActive(true);
                uiLabelName.gameObject.SetActive(true);

                int ExecutePro = nLinkId;
                
                PropertyData attData = null;

                AData<PropertyData>.Dict.TryGetValue(ExecutePro, out attData);
                 {
                    if (attData != null)
                    {
                        uiLabelName.text = attData.clt_show;
                    }

                    
                }

                uiLabelValue.text = nValue.ToString();


            }
            // Hidden even when the labels above were missing.
            if (uiLabelAddProperty != null)
            {
                uiLabelAddProperty.gameObject.SetActive(false);
            }

        }
   
	}
}

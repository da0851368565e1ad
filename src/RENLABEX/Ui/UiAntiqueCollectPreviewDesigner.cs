/*
 * Fills a preview window for one antique collection entry. Init casts UiLogic to the preview logic
 * type. ShowFinished reads AntiqueCollectionData from that logic and passes it to Setup, which
 * writes the icon, quality, name, first bonus property, collect points and obtain-way text into
 * whichever widgets are assigned. Release drops the logic reference.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 古董预览Designer类
    /// </summary>
    public class UiAntiqueCollectPreviewDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("古董预览icon")]
        RenlabexUISprite m_uiSpriteAntiqueIcon;
        [SerializeField, Tooltip("品质")]
        RenlabexUISprite m_uiSpriteAntiqueQuality;
        [SerializeField,Tooltip("古董预览名字")]
        UILabel m_uiLabelAntiqueName;
        [SerializeField, Tooltip("古董奖励属性1名字")]
        UILabel m_uiLabelAntuquePropName;
        [SerializeField, Tooltip("奖励属性1值")]
        UILabel m_uiLabelAntiquePropValue;
        [SerializeField, Tooltip("古董奖励属性2名字")]
        UILabel m_uiLabelAntuqueProp2Name;
        [SerializeField, Tooltip("奖励属性2值")]
        UILabel m_uiLabelAntiqueProp2Value;

        [SerializeField,Tooltip("获取途径")]
        UILabel m_uiObtainWay;


        UiAntiqueCollectPreviewLogic m_iUiLogic;

        public override void Init()
        {
            // If UiLogic is null the field stays null and ShowFinished skips Setup; a logic of
            // another type makes the cast throw.
            m_iUiLogic = (UiAntiqueCollectPreviewLogic)UiLogic;
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_iUiLogic != null)
            {
                Setup(m_iUiLogic.AntiqueCollectionData);
            }
            base.ShowFinished();
        }

		/// <summary>
		/// The name colour and quality sprite here follow the assigned item's own quality, not the
		/// entry's collect_quality. A null entry leaves every widget unchanged.
		/// </summary>
		private void Setup(RENLABEX.Data.AntiqueCollectionData aAntiqueCollectionData)
        {
            if (aAntiqueCollectionData != null)
            {
                if (aAntiqueCollectionData.nAssignAntiqueData != null)
                {
                    RENLABEX.Data.ItemBaseData aModel = aAntiqueCollectionData.nAssignAntiqueData;
                    if (m_uiSpriteAntiqueIcon != null)
                    {
                        SetIcon(m_uiSpriteAntiqueIcon, aModel.icon.SourcePath);
                    }
                    if (m_uiSpriteAntiqueQuality != null)
                    {
                        SetQualityIcon(m_uiSpriteAntiqueQuality, aModel.quality);
                    }
                    if (m_uiLabelAntiqueName != null)
                    {
                        m_uiLabelAntiqueName.text = TxtData.GetItemNameFormatedByQuality(aModel.quality, CTools.GetTextByStrID(aAntiqueCollectionData.antique_name_Id));
                    }
                }
                // Only the first prop_add entry is shown, and only when both labels exist. If no
                // PropertyData matches, or its clt_show is null, the name label keeps its previous
                // text but the value is still written. Values appear without a sign, e.g. 30 shows
                // as "30".
                if (aAntiqueCollectionData.prop_add != null &&
                    m_uiLabelAntuquePropName != null && m_uiLabelAntiquePropValue != null &&
                    aAntiqueCollectionData.prop_add.Length > 0 && aAntiqueCollectionData.prop_add[0] != null)
                {
                    PropertyData aPropertyData = null;
                    PropertyData.Dict.TryGetValue(aAntiqueCollectionData.prop_add[0].nPropId, out aPropertyData);
                    if (aPropertyData != null && aPropertyData.clt_show != null)
                    {
                        m_uiLabelAntuquePropName.text = aPropertyData.clt_show;
                    }
                    m_uiLabelAntiquePropValue.text = aAntiqueCollectionData.prop_add[0].nPropAddValue.ToString();
                }

                // The second property name is fixed text, written only when both labels exist. The
                // value below needs only its own label.
                if (m_uiLabelAntuqueProp2Name != null && m_uiLabelAntiqueProp2Value != null)
                {
                    m_uiLabelAntuqueProp2Name.text = CTools.GetTextByStrID(90191291);
                }
                if (m_uiLabelAntiqueProp2Value != null)
                {
                    m_uiLabelAntiqueProp2Value.text = aAntiqueCollectionData.collect_point.ToString();
                }

                if (m_uiObtainWay != null)
                {
                    m_uiObtainWay.text = CTools.GetTextByStrID(aAntiqueCollectionData.obtain_way);
                }
            }
        }

        public override void Release()
        {
            m_iUiLogic = null;
            base.Release();
        }
    }
}

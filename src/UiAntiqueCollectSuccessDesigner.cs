/*
 * Shows the result of a successful antique collection. Init casts UiLogic to the success logic
 * type and hides the effect node. ShowFinished passes the logic's AntiqueCollectInfo to Setup.
 * Setup looks up the collection data by CollectionId and fills the widgets much as the preview
 * does, but with values prefixed by "+". It then loads the success effect under the effect node
 * and activates it. Release removes that effect using the same id and key.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

public class UiAntiqueCollectSuccessDesigner : RENLABEX.Ui.NGUIDesignerBase
{
    [SerializeField, Tooltip("古董预览icon")]
    RenlabexUISprite m_uiSpriteAntiqueIcon;
    [SerializeField, Tooltip("品质")]
    RenlabexUISprite m_uiSpriteAnttiqueQuality;
    [SerializeField, Tooltip("古董预览名字")]
    UILabel m_uiLabelAntiqueName;
    [SerializeField, Tooltip("古董奖励属性1名字")]
    UILabel m_uiLabelAntuquePropName;
    [SerializeField, Tooltip("奖励属性1值")]
    UILabel m_uiLabelAntiquePropValue;
    [SerializeField, Tooltip("古董奖励属性2名字")]
    UILabel m_uiLabelAntuqueProp2Name;
    [SerializeField, Tooltip("奖励属性2值")]
    UILabel m_uiLabelAntiqueProp2Value;
    [SerializeField, Tooltip("成功特效")]
    Transform m_traAntiqueSuccessEffect;


    /// <summary>
    /// Passed by ref to both LoadUiEffect and RemoveUiEffect, so the load and the removal share it
    /// for the same effect id.
    /// </summary>
    bool AntiqueSuccessEffectKey;

    RENLABEX.Ui.UiAntiqueCollectSuccessLogic m_iUiLogic;

    public override void Init()
    {
        m_iUiLogic = (RENLABEX.Ui.UiAntiqueCollectSuccessLogic)UiLogic;
        if (m_traAntiqueSuccessEffect != null)
        {
            m_traAntiqueSuccessEffect.gameObject.SetActive(false);
        }
        base.Init();
    }

    public override void ShowFinished()
    {
        if (m_iUiLogic != null)
        {
            Setup(m_iUiLogic.AntiqueCollectInfo);
        }
        base.ShowFinished();
    }

    private void Setup(CAntiqueCollectionStageInfo info)
    {
        if (info == null)
        {
            return;
        }
        RENLABEX.Data.AntiqueCollectionData aAntiqueCollectionData = null;
        // An unknown CollectionId leaves the data null, so Setup changes nothing and the effect
        // stays hidden.
        AntiqueCollectionData.Dict.TryGetValue(info.CollectionId, out aAntiqueCollectionData);
        if (aAntiqueCollectionData != null)
        {
            if (aAntiqueCollectionData.nAssignAntiqueData != null)
            {
                ItemBaseData aModel = aAntiqueCollectionData.nAssignAntiqueData;
                if (m_uiSpriteAntiqueIcon != null)
                {
                    SetIcon(m_uiSpriteAntiqueIcon, aModel.icon.SourcePath);
                }
                if (m_uiSpriteAnttiqueQuality != null)
                {
                    SetQualityIcon(m_uiSpriteAnttiqueQuality, aModel.quality);
                }
                if (m_uiLabelAntiqueName != null)
                {
                    // The name colour comes from the assigned item's quality, the same one the
                    // quality sprite uses.
                    m_uiLabelAntiqueName.text = TxtData.GetItemNameFormatedByQuality(aModel.quality, CTools.GetTextByStrID(aAntiqueCollectionData.antique_name_Id));
                }
            }
            // Only the first prop_add entry is shown. A missing PropertyData or a null clt_show
            // leaves the name label's old text, but the value is still written.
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
                // A bonus of 30 is shown as "+30"; collect points below are shown the same way.
                m_uiLabelAntiquePropValue.text = "+" + aAntiqueCollectionData.prop_add[0].nPropAddValue.ToString();
            }
            if (m_uiLabelAntuqueProp2Name != null && m_uiLabelAntiqueProp2Value != null)
            {
                m_uiLabelAntuqueProp2Name.text = CTools.GetTextByStrID(90160821);
            }
            if (m_uiLabelAntiqueProp2Value != null)
            {
                m_uiLabelAntiqueProp2Value.text = "+" + aAntiqueCollectionData.collect_point.ToString();
            }
            if (m_traAntiqueSuccessEffect != null)
            {
                // The effect is loaded only after the data is found; the node was hidden in Init
                // and is shown once loading is requested.
                LoadUiEffect(91101070, m_traAntiqueSuccessEffect.transform, ref AntiqueSuccessEffectKey);
                m_traAntiqueSuccessEffect.gameObject.SetActive(true);
            }
        }
    }

    public override void Release()
    {
        m_iUiLogic = null;

        if (m_traAntiqueSuccessEffect != null)
        {
            // Runs whenever the effect node exists, even if Setup never loaded the effect. It uses
            // the same id and key as the load.
            RemoveUiEffect(91101070, m_traAntiqueSuccessEffect.transform, ref AntiqueSuccessEffectKey);
        }

        base.Release();
    }
}

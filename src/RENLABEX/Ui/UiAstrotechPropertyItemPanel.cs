/*
 * Fills one attribute row from a CAstrotechProp and the stage table. InitLogic stores the shared
 * logic and prepares the optional effect panel; SetItem then switches between the "have" and
 * "none" views, looks up the property's icon and name, and computes the current and next values
 * from the current and next stage rows. Release clears the logic and releases the effect panel, so
 * InitLogic must run again before the row is reused.
 */
using UnityEngine;

using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// One attribute row: the current value, and the next stage's value or a max marker.
    /// </summary>
    [BomberUiPanelEditor]
    public class UiAstrotechPropertyItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// Have and None are shown one at a time: SetItem always turns one on and the other off.
        /// </summary>
        [SerializeField]
        [Tooltip("有属性")]
        public GameObject Have;

        [SerializeField]
        [Tooltip("属性Icon")]
        public UISprite propertyIcon;

        [SerializeField]
        [Tooltip("属性名称")]
        public UILabel propertyName;

        [SerializeField]
        [Tooltip("当前阶属性值")]
        public UILabel currPropertyValue;

        /// <summary>
        /// nextRoot and maxRoot are also exclusive: below the top stage nextRoot shows, at or above
        /// it maxRoot shows.
        /// </summary>
        [SerializeField]
        [Tooltip("NextRoot")]
        public GameObject nextRoot;

        [SerializeField]
        [Tooltip("MaxRoot")]
        public GameObject maxRoot;

        [SerializeField]
        [Tooltip("下一阶属性值")]
        public UILabel nextPropertyValue;

        [SerializeField]
        [Tooltip("无属性")]
        public GameObject None;

        [SerializeField]
        [Tooltip("无属性描述")]
        public UILabel labelText;

        [SerializeField]
        [Tooltip("属性变化描述")]
        UiEffectLoadPanel m_uiEffectLoadPanel;

        UiAstrotechLogic m_iLogic;

        bool m_bListener;

        /// <summary>
        /// Holds the last prop passed to SetItem when attributes are shown; the "none" branch
        /// leaves it unchanged.
        /// </summary>
        CAstrotechProp m_iProp;

        public CAstrotechProp Prop
        {
            get
            {
                return m_iProp;
            }
        }

        /// <summary>
        /// Must be called before SetItem, which reads m_iLogic.
        /// </summary>
        public void InitLogic(UiAstrotechLogic logic)
        {
            m_iLogic = logic;

            // The effect panel is optional; it shares this row's logic and starts hidden.
            if (m_uiEffectLoadPanel != null)
            {
                m_uiEffectLoadPanel.UiLogic = m_iLogic;
                m_uiEffectLoadPanel.Init();
                m_uiEffectLoadPanel.SetActive(false);
            }
        }

        /// <summary>
        /// If bShowProp is false, only the "none" view shows, with the next-level hint text until
        /// the top stage.
        /// </summary>
        public void SetItem(CAstrotechProp prop, int nAstrotechLevel, E_AstrotechPropType ePropType, bool bShowProp, int nNextLevelDesc)
        {
            // prop must be non-null on this branch, since its ID and value are read below.
            if (bShowProp)
            {
                m_iProp = prop;

                ToolsForUI.FastSetActive(Have, true);
                ToolsForUI.FastSetActive(None, false);

                PropertyData data = null;
                // With no table row for the prop ID, the "have" view still shows, but the icon,
                // name and values keep their earlier contents.
                if (AData<PropertyData>.Dict.TryGetValue(prop.nPropID, out data))
                {
                    SetIcon(propertyIcon, data.n_icon_id, null, false);
                    propertyName.text = ToolsForUI.GetColorByQuality(prop.nPropQuility, data.clt_show);

                    float fAdd = 0;

                    AstrotechData nextdata;
                    // With no current stage row, the current value label keeps its earlier text,
                    // but the next value below is still set.
                    if (m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out nextdata))
                    {
                        fAdd = nextdata.GetPropAdditionWithType(ePropType);

                        // Value shown is floor(base * (1 + addition)); for example, base 100 with
                        // addition 0.15 shows 114, because the float sum falls just under 115.
                        currPropertyValue.text = ToolsForUI.GetColorByQuality(prop.nPropQuility, ( (int)System.Math.Floor(prop.nPropValue * (1f + fAdd))).ToString());
                    }

                    // At or above nTwometersMax the max marker takes the place of the next value.
                    if (nAstrotechLevel >= OdddoorConfigData.Get().nTwometersMax)
                    {
                        ToolsForUI.FastSetActive(nextRoot, false);
                        ToolsForUI.FastSetActive(maxRoot, true);
                    }
                    else
                    {
                        ToolsForUI.FastSetActive(nextRoot, true);
                        ToolsForUI.FastSetActive(maxRoot, false);

                        AstrotechData data2;
                        if (m_iLogic.MoudlePlay.AstrotechLogic.GetNextAstrotechData(out data2))
                        {
                            float fAddNext = data2.GetPropAdditionWithType(ePropType);

                            // Unlike the current value, the next value is not coloured by quality.
                            // Example: base 200 with next addition 0.25 gives floor(250) = 250.
                            nextPropertyValue.text = ((int)System.Math.Floor(prop.nPropValue * (1f + fAddNext))).ToString();
                        }
                        else
                        {
                            // With no next stage row, the next area stays visible but shows empty
                            // text.
                            nextPropertyValue.text = string.Empty;
                        }
                    }
                }
            }
            else
            {
                // m_iProp is not updated here, so Prop still returns the prop from the last shown
                // call.
                ToolsForUI.FastSetActive(Have, false);
                ToolsForUI.FastSetActive(None, true);

                // nNextLevelDesc is a string ID resolved through CTools; at the top stage the hint
                // is cleared.
                if (nAstrotechLevel < OdddoorConfigData.Get().nTwometersMax)
                {
                    labelText.text = CTools.GetTextByStrID(nNextLevelDesc);
                }
                else
                {
                    labelText.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Same as the other overload with bShowProp true.
        /// </summary>
        public void SetItem(CAstrotechProp prop, int nAstrotechLevel, E_AstrotechPropType ePropType, int nNextLevelDesc)
        {
            // Unlike the first overload, this one always replaces m_iProp and shows the "have"
            // view.
            m_iProp = prop;

            ToolsForUI.FastSetActive(Have, true);
            ToolsForUI.FastSetActive(None, false);

            PropertyData data = null;
            if (AData<PropertyData>.Dict.TryGetValue(prop.nPropID, out data))
            {
                SetIcon(propertyIcon, data.n_icon_id, null, false);
                propertyName.text = ToolsForUI.GetColorByQuality(prop.nPropQuility, data.clt_show);

                float fAdd = 0;

                AstrotechData nextdata;
                if (m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out nextdata))
                {
                    fAdd = nextdata.GetPropAdditionWithType(ePropType);

                    currPropertyValue.text = ToolsForUI.GetColorByQuality(prop.nPropQuility, ((int)System.Math.Floor(prop.nPropValue * (1f + fAdd))).ToString());
                }

                // Equality counts as max. If nTwometersMax were 10, level 9 would show the next
                // value and level 10 the max marker.
                if (nAstrotechLevel >= OdddoorConfigData.Get().nTwometersMax)
                {
                    ToolsForUI.FastSetActive(nextRoot, false);
                    ToolsForUI.FastSetActive(maxRoot, true);
                }
                else
                {
                    ToolsForUI.FastSetActive(nextRoot, true);
                    ToolsForUI.FastSetActive(maxRoot, false);

                    AstrotechData data2;
                    if (m_iLogic.MoudlePlay.AstrotechLogic.GetNextAstrotechData(out data2))
                    {
                        float fAddNext = data2.GetPropAdditionWithType(ePropType);

                        nextPropertyValue.text = ((int)System.Math.Floor(prop.nPropValue * (1f + fAddNext))).ToString();
                    }
                    else
                    {
                        nextPropertyValue.text = string.Empty;
                    }
                }
            }
        }

        public void PlayEffect(bool IsShow)
        {
           
        }

        /// <summary>
        /// The effect panel is hidden before it is released.
        /// </summary>
        public override void Release()
        {
            // With m_iLogic cleared, SetItem reads stage data through a null reference until
            // InitLogic is called again.
            m_iLogic = null;

            if (m_uiEffectLoadPanel != null)
            {
                // The effect panel is hidden and then released in that order; the base release
                // runs last.
                m_uiEffectLoadPanel.SetActive(false);
                m_uiEffectLoadPanel.Release();
            }

            base.Release();
        }
    }
}

/*
 * Shows one stunt activation condition: the five-elements picture for the condition's nID and the
 * required count as text, such as "x3" for nValue 3.
 */
namespace RENLABEX.Ui
{
    using RENLABEX;
    using RENLABEX.Data;
    using LiteExtra;
    using LitJson;
    using message;
    using System.Net.Mail;
    using UnityEngine;
    using UnityEngine.UI;

    public class UiNationalTreasureChartStuntConditionItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("五行图标")]
        private UISprite m_sprIcon;
        [SerializeField, Tooltip("需要数量")]
        private UILabel m_lblNum;

        public void SetItem(RENLABEX.Data.IdAndIntValue iCondition)
        {
            if(null != this.m_sprIcon)
            {
                // The dictionary indexer is used directly, so nID must be a key of
                // dicFiveElementsPictureChart or the lookup throws.
                base.SetIcon(this.m_sprIcon, NationalTreasureConfigData.Get().dicFiveElementsPictureChart[iCondition.nID], null, false);
            }

            if(null != this.m_lblNum)
            {
                this.m_lblNum.text = "x" + iCondition.nValue;
            }
        }
    }
}

/*
 * Renders one suit reward row. The finished flag picks the NGUI color tags and the property name
 * comes from PropertyData.Dict. The whole line is written into the count label, while the separate
 * name and value labels are emptied.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 右侧套装属性面板
    /// </summary>
    public class UiAntiqueCollectSuitPropertyPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("收藏数量")] UILabel m_uiCollectNum;
        [SerializeField, Tooltip("收藏属性")] UILabel m_uiCollectPropertyName;
        [SerializeField, Tooltip("收藏属性数值")] UILabel m_uiCollectPropertyValue;
        [SerializeField, Tooltip("收藏完成")] GameObject m_uiCollectFinish;

        public void SetUp(AntiqueCollectListReward antiqueCollectListReward, bool bFinsh)
        {
            if (antiqueCollectListReward == null)
            {
                return;
            }

            string strTheColor = bFinsh ? "[C3C9F0]" : "[636479]";

            PropertyData aPropertyData = null;
            string strName = string.Empty;
            // An unknown property ID leaves the name empty, so the row still shows the index and
            // the bonus.
            if (RENLABEX.Data.PropertyData.Dict.TryGetValue(antiqueCollectListReward.nRewardPropertyID, out aPropertyData) && aPropertyData != null)
            {
                strName = aPropertyData.clt_show;
            }

            // The bonus carries its own color tag; for a finished reward of value 50 it becomes
            // "[62BBFF] +50".
            string strJiaCheng = (bFinsh ? "[62BBFF]" : "[636479]") + " +" + antiqueCollectListReward.nRewardPropertyValue;

            if (m_uiCollectNum != null)
            {
                m_uiCollectNum.text = strTheColor + CTools.GetTextByStrID(90099208, antiqueCollectListReward.nRewardIndex, strName+strJiaCheng);
            }

            if (m_uiCollectPropertyName != null)
            {
                m_uiCollectPropertyName.text = string.Empty;
            }

            if (m_uiCollectPropertyValue != null)
            {
                m_uiCollectPropertyValue.text = string.Empty;
            }

            // The finished marker is visible only while bFinsh is true.
            CommonDesigner.SetObjectVisable(m_uiCollectFinish, bFinsh);
        }
    }
}

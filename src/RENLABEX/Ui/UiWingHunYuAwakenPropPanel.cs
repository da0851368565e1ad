/*
 * Draws one awaken attribute row with a lock icon, choosing its text by whether that awaken is
 * unlocked.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiWingHunYuAwakenPropPanel : NGUIPanelBase
    {
        [UnityEngine.SerializeField, UnityEngine.Header("描述")]
        private UILabel m_uiLabelDes;
        [UnityEngine.SerializeField, UnityEngine.Header("锁图标")]
        private RenlabexUISprite m_spriteLock;

        /// <summary>
        /// Nothing, not even the lock icon, is updated when the description label is missing.
        /// Unlocked rows format awaken_text with the first percent_property entry's display value
        /// and amount, or with no arguments when that list is empty. If the property id has no
        /// PropertyData, the label keeps its old text. Locked rows show the level requirement, and
        /// the lock is grayed only when the level is not yet enough.
        /// </summary>
        public void SetUp(WingsSoulFeatherAwakenData data, bool bIsUnLock, bool bIsLevelEnough)
        {
            if (m_uiLabelDes != null)
            {
                CommonDesigner.SetObjectVisable(m_spriteLock, !bIsUnLock);
                if (bIsUnLock)
                {
                    List<IdAndIntValue> list = data.percent_property;
                    if (list != null && list.Count > 0)
                    {
                        IdAndIntValue p = list[0];
                        PropertyData propertyData = null;
                        if (AData<PropertyData>.Dict.TryGetValue(p.nID, out propertyData))
                        {
                            m_uiLabelDes.text = CTools.GetTextByStrID(data.awaken_text, propertyData.clt_show, p.nValue);
                        }
                    }
                    else
                    {
                        m_uiLabelDes.text = CTools.GetTextByStrID(data.awaken_text);
                    }
                }
                else
                {
                    if (m_spriteLock != null)
                    {
                        m_spriteLock.gray = !bIsLevelEnough;
                    }
                    m_uiLabelDes.text = CTools.GetTextByStrID(90176993, data.hz_level_condition);
                }
            }
        }
    }
}

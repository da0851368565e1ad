/*
 * Popup for the player's own prize tier. Init maps OwnerRewardInfo.Index 1 to 6 onto one of six
 * texture IDs, applies it to m_uiRewardTapL and hooks the background so a click hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
#region Error
//tolua.tolua_export
//tolua.tolua_end
#endregion

namespace RENLABEX.Ui
{
    public class UiYlylcdRewardEffectPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("获奖档位(一等奖/二等奖)")]
        UITexture m_uiRewardTapL = null;
        [SerializeField]
        [Header("Bg 点击关闭")]
        GameObject m_uiBg = null;

        UiYlylcdLogic m_Logic;

        public override void Init()
        {
            m_Logic = (UiYlylcdLogic)UiLogic;

            // An Index outside 1 to 6 keeps TextId at 0, and that value is still passed to
            // SetTexture.
            int TextId = 0;
            // The IDs are consecutive; for example, Index 3 selects 91205860, which is 91205857 +
            // 3.
            switch (m_Logic.YlylcdInfo.OwnerRewardInfo.Index)
            {
                case 1:
                    TextId = 91205858;
                    break;
                case 2:
                    TextId = 91205859;
                    break;
                case 3:
                    TextId = 91205860;
                    break;
                case 4:
                    TextId = 91205861;
                    break;
                case 5:
                    TextId = 91205862;
                    break;
                case 6:
                    TextId = 91205863;
                    break;
                default:
                    break;
            }
            SetTexture(m_uiRewardTapL, TextId);

            ToolsForUI.AddClickEvent(m_uiBg, OnCloseBtnClick);
            base.Init();
        }

        private void OnCloseBtnClick(GameObject go)
        {
            // This only deactivates the panel; nothing here releases it or closes it through the
            // logic.
            SetActive(false);
        }
    }
}

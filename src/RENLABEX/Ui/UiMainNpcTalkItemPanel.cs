/*
 * Fills one dialogue row with a portrait and a line of text, using either an NPC's icon or the
 * player's own head icon, then sizes the background to fit the text. InitLogic must supply the
 * main window logic before SetupRole, which reads the player's head icon from it; SetupNpc needs
 * only the NPC table. Both setups expose the resulting background height in the public nHeight.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

//npc对话条目Panel
namespace RENLABEX.Ui
{
    public class UiMainNpcTalkItemPanel : NGUIPanelBase
    {
        #region Unit3D层代码(Can not modify it)

        #region 数据域

        [UnityEngine.SerializeField,UnityEngine.Tooltip("npc Icon")] private RenlabexUISprite m_uiSprteRoleOrNpcIcon;
        [UnityEngine.SerializeField,UnityEngine.Tooltip("npc对话")] private UILabel m_uiLabelRoleOrNpcName;
        [UnityEngine.SerializeField,UnityEngine.Tooltip("bg")] private UISprite m_uiSpriteRoleOrNpcBg;
        private UiMainWndLogic m_uiMainWndLogic;
        /// <summary>
        /// Background height after the last setup, equal to the label bounds plus 10. It keeps its
        /// previous value when the background sprite is missing.
        /// </summary>
        public int nHeight;
        #endregion

        #region 方法域

        //--------------------------------------------------------------------
        public void InitLogic(UiMainWndLogic uiMainWndLogic)
        {
            // A null argument leaves any logic stored earlier in place.
            if (uiMainWndLogic != null)
            {
                m_uiMainWndLogic = uiMainWndLogic;
            }
        }

        //--------------------------------------------------------------------
        public void SetupNpc(TaskTemplate aTaskData, string strNpcTalk, int nNpcId)
        {
            // The icon is set only when the id is found in the NPC table with a non-null entry.
            // Otherwise the sprite keeps its old icon.
            if (m_uiSprteRoleOrNpcIcon != null)
            {
                NpcData aNpcData = null;
                if (AData<NpcData>.Dict.TryGetValue(nNpcId, out aNpcData))
                {
                    if (aNpcData != null)
                    {
                        SetIcon(m_uiSprteRoleOrNpcIcon, aNpcData.npc_icon);
                    }
                }
            }
            if (m_uiLabelRoleOrNpcName != null)
            {
                m_uiLabelRoleOrNpcName.text = strNpcTalk;
            }
            if (m_uiSpriteRoleOrNpcBg != null)
            {
                nHeight = 0;
                // Bounds are measured after the text is assigned, so the height follows the new
                // text. For example, a label 42.7 high truncates to 42 and gives a background of
                // 52.
                var panelBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelRoleOrNpcName.transform);  
                m_uiSpriteRoleOrNpcBg.height = (int)panelBounds.size.y + 10;
                nHeight = m_uiSpriteRoleOrNpcBg.height;
            }
        }
        //--------------------------------------------------------------------
        public void SetupRole(string strRoleTalk)
        {
            // Text and height are updated only inside this icon check, so a missing icon sprite
            // leaves the whole row unchanged.
            if (m_uiSprteRoleOrNpcIcon != null )
            {
                // The head icon is chosen by the player's sex from the role data. With no player
                // sprite or no role data, the old icon stays.
                if (m_uiMainWndLogic.SelfSprite != null && m_uiMainWndLogic.SelfSprite.DataRoleBase != null)
                {
                    string strHeadIcon = m_uiMainWndLogic.SelfSprite.DataRoleBase.GetHeadIconBySex(m_uiMainWndLogic.SelfSprite.Sex);
                    SetIcon(this.m_uiSprteRoleOrNpcIcon, strHeadIcon);
                }
                if (m_uiLabelRoleOrNpcName != null)
                {
                    m_uiLabelRoleOrNpcName.text = strRoleTalk;
                    if (m_uiSpriteRoleOrNpcBg != null)
                    {
                        nHeight = 0;
                        var panelBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiLabelRoleOrNpcName.transform);  
                        m_uiSpriteRoleOrNpcBg.height = (int)panelBounds.size.y + 10;
                        nHeight = m_uiSpriteRoleOrNpcBg.height;
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}

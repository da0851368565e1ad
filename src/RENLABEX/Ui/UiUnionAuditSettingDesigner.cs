/*
 * Edits the union's join settings, a minimum join level and an auto-join flag. Init fills the
 * level input and the toggle from the player's union info held by the logic, and wires the save
 * and close buttons and the input's submit event. Release unhooks the submit handler and drops the
 * cached menu button data row. Submitting the field runs OnChangeValue, which keeps the text
 * between that row's open_level and the game config's player_max_level. Saving parses the field
 * and passes the level and the toggle state to the logic's audit request.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiUnionAuditSettingDesigner : NGUIDesignerBase
    {
        [Tooltip("input")]
        public UIInput m_uiLimitLevel;

        [Tooltip("自动加入Toggle")]
        public UIToggle m_uiAutoJoinToggle;

        [Tooltip("保存按钮")]
        public GameObject m_uiSaveBtn;

        [Tooltip("关闭按钮")]
        public GameObject m_uiCloseBtn;

        private UiUnionAuditSettingLogic m_iUiLogic = null;
        /// <summary>
        /// Filled on the first submit from the ID_Button_field_10 entry and reused after that; only
        /// its open_level is read.
        /// </summary>
        private RENLABEX.Data.MeunButtonData m_data;

        public override void Init()
        {
            base.Init();

            if (UiLogic != null)
            {
                m_iUiLogic = (UiUnionAuditSettingLogic)UiLogic;
            }

            // Returning here leaves the buttons unwired and the fields unfilled, so the window can
            // then only be left some other way.
            if (m_iUiLogic == null || m_iUiLogic.MoudlePlay == null || m_iUiLogic.MoudlePlay.LogicUnion == null)
            {
                return;
            }

            ToolsForUI.AddClickEvent(m_uiSaveBtn, OnClickSave);
            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnClickClose);

            var cUnionInfo = m_iUiLogic.MoudlePlay.LogicUnion.playerUnionInfo;

            // With no union info the buttons still work, but the fields keep their prefab values
            // and the submit handler is never added.
            if(cUnionInfo == null)
            {
                return;
            }

            if(m_uiLimitLevel != null)
            {
                m_uiLimitLevel.value = cUnionInfo.NLimitLevelJoin.ToString();
                EventDelegate.Add(m_uiLimitLevel.onSubmit, OnChangeValue);
            }

            if(m_uiAutoJoinToggle != null)
            {
                m_uiAutoJoinToggle.value = cUnionInfo.BIsAutoJoin;
            }
        }

        public override void Release()
        {
            base.Release();

            if(m_uiLimitLevel != null)
            {
                EventDelegate.Remove(m_uiLimitLevel.onSubmit, OnChangeValue);
            }

            m_data = null;
        }

        private void OnChangeValue()
        {
            if (m_uiLimitLevel == null)
            {
                return;
            }

            // If the lookup fails, m_data stays null and the text is left as typed, so the next
            // submit tries the lookup again.
            if (m_data == null && !AData<MeunButtonData>.Dict.TryGetValue((int)E_SourceID.ID_Button_field_10, out m_data))
            {
                return;
            }
            if (!string.IsNullOrEmpty(m_uiLimitLevel.value))
            {
                string str = m_uiLimitLevel.value;
                // Digits only. Any other text is replaced by open_level before parsing, so
                // parsing sees digits.
                Regex r = new Regex(@"^[0-9]*$");
                if (!r.IsMatch(str))
                {
                    m_uiLimitLevel.value = m_data.open_level.ToString();
                }
            }
            else
            {
                // An empty field is left empty rather than raised to open_level; saving then sends
                // 0.
                m_uiLimitLevel.value = string.Empty;
                return;
            }
            int iInput;
            // A run of digits too long for an int, such as "99999999999", fails to parse, and
            // int.MaxValue makes the check below cap it at player_max_level.
            if (!int.TryParse(m_uiLimitLevel.value, out iInput))
            {
                iInput = int.MaxValue;
            }
            // Both checks test the parsed number, not the text as corrected above. With open_level
            // 10 and a maximum of 100, "5" becomes "10", "250" becomes "100", and "abc" is first
            // replaced by "10" and then left alone.
            if (iInput < m_data.open_level)
            {
                m_uiLimitLevel.value = m_data.open_level.ToString();
            }
            if(iInput > RENLABEX.Data.GameConfigData.Get().player_max_level)
            {
                m_uiLimitLevel.value = RENLABEX.Data.GameConfigData.Get().player_max_level.ToString();
            }
        }

        private void OnClickSave(GameObject go)
        {
            if(m_uiLimitLevel == null || m_uiAutoJoinToggle == null)
            {
                return;
            }

            // An empty or unreadable field is sent as level 0.
            int iLevel;
            // Only a submit runs OnChangeValue, so text typed but not submitted is sent without
            // being clamped.
            int.TryParse(m_uiLimitLevel.value, out iLevel);
            m_iUiLogic.SendAuditRequset(iLevel, m_uiAutoJoinToggle.value);
        }

        private void OnClickClose(GameObject go)
        {
            if (m_iUiLogic != null)
            {
                m_iUiLogic.Close();
            }
        }
    }
}

/*
 * Shows one equipment entry in a selectable list: its icon, its localized name formatted by
 * quality, its strengthen level, its GS text and a worn marker. Init wires the toggle's click to
 * OnClickBtn. SetUp stores the entry and a select callback, and the click then checks the toggle
 * and passes the stored entry to that callback. UpDateLevelGs refreshes only the level and GS, and
 * Release drops both references.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiEightDiagramGoodsItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("八卦牌Item碰撞")]
        public UIToggle m_uiClickToggle;
        [SerializeField]
        [Header("八卦牌Icon")]
        public UISprite m_uiIcon;
        [SerializeField]
        [Header("选中框")]
        public GameObject m_uiSelectObj;
        [SerializeField]
        [Header("八卦牌名称")]
        public UILabel m_uiName;
        [SerializeField]
        [Header("等级")]
        public UILabel m_uiLevel;
        [SerializeField]
        [Header("佩戴中")]
        public GameObject m_uiStatus;
        [SerializeField]
        [Header("战力")]
        public UILabel m_uiGSLevel;
        /// <summary>
        /// Entry that the select callback receives on click; it is replaced by both SetUp and
        /// UpDateLevelGs.
        /// </summary>
        public CEightDiagramEquipInfo m_aEightDiagramEquipInfo;
        private System.Action<CEightDiagramEquipInfo> m_aSelectCallBack;
        public override void Init()
        {
            base.Init();
            if (m_uiClickToggle != null)
            {
                // Clearing startsActive and calling Set(false) makes the toggle begin unchecked,
                // so the item looks selected only after a click or SetUpSelectToggle.
                m_uiClickToggle.startsActive = false;
                m_uiClickToggle.Set(false);
                // Assigning onClick, rather than adding to it, replaces any earlier handler, so
                // calling Init again does not stack clicks.
                UIEventListener.Get(m_uiClickToggle.gameObject).onClick = new UIEventListener.VoidDelegate(OnClickBtn);
            }
        }
        /// <summary>
        /// aInfo and its aModelData must be non-null because they are read without checks; bIsWear
        /// defaults to false, which hides the worn marker.
        /// </summary>
        public void SetUp(CEightDiagramEquipInfo aInfo, System.Action<CEightDiagramEquipInfo> callBack, bool bIsWear = false)
        {
            m_aEightDiagramEquipInfo = aInfo;
            m_aSelectCallBack = callBack;
            this.SetIcon(m_uiIcon, aInfo.aModelData.icon, null, false);

            string name = CTools.GetTextByStrID(aInfo.aModelData.name_id);
            // The name is localized first and then wrapped by quality formatting, so the quality
            // decides how the localized text is shown.
            name = TxtData.GetItemNameFormatedByQuality(aInfo.aModelData.quality, name);
            if (m_uiName != null)
            {
                m_uiName.text = name;
            }

            if (m_uiLevel != null)
            {
                // The level is the literal prefix "Lv" joined to StrengthenLevel, for example 12
                // gives "Lv12".
                m_uiLevel.text = "Lv" + aInfo.StrengthenLevel;
            }

            if (m_uiGSLevel != null)
            {
                m_uiGSLevel.text = CTools.GetTextByStrID(90175944, aInfo.GS);
            }

            CommonDesigner.SetObjectVisable(m_uiStatus, bIsWear);
        }

        /// <summary>
        /// Leaves the icon, name and worn marker as SetUp left them, but replaces the stored entry
        /// so later clicks report the updated info.
        /// </summary>
        public void UpDateLevelGs(CEightDiagramEquipInfo aInfo)
        {
            m_aEightDiagramEquipInfo = aInfo;
            if (m_uiLevel != null)
            {
                m_uiLevel.text = "Lv" + aInfo.StrengthenLevel;
            }

            if (m_uiGSLevel != null)
            {
                m_uiGSLevel.text = CTools.GetTextByStrID(90175944, aInfo.GS);
            }
        }

        private void OnClickBtn(GameObject go)
        {
            if (m_uiClickToggle != null)
            {
                m_uiClickToggle.Set(true);
            }

            if (m_aSelectCallBack != null)
            {
                // The callback is optional; without one a click only checks the toggle.
                m_aSelectCallBack(m_aEightDiagramEquipInfo);
            }
        }
        /// <summary>
        /// Checks the toggle from code without invoking the select callback, unlike a real click.
        /// </summary>
        public void SetUpSelectToggle()
        {
            if (m_uiClickToggle != null)
            {
                m_uiClickToggle.Set(true);
            }
        }
        public override void Release()
        {
            // Clearing the callback stops a released item from calling back into its owner.
            m_aEightDiagramEquipInfo = null;
            m_aSelectCallBack = null;
            base.Release();
        }
    }
}

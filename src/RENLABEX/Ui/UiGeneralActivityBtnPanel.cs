/*
 * Shows one activity entry button, built from a GeneralActivityButtonData. SetUp hides the root
 * when the data, its button type, or the type's open flag is missing or false. Otherwise it fills
 * the name, tag, icon and red point, then shows the root. A click hands the stored data to the
 * callback given in SetUp. Init registers the click and fetches the logic, and the red point setup
 * needs that logic, so Init must come first.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	public class UiGeneralActivityBtnPanel : NGUIPanelBase
	{
        #region control

        /// <summary>
        /// 根节点
        /// </summary>
        [SerializeField, Header("根节点")]
        GameObject m_btnPanelRoot;

        /// <summary>
        /// 活动按钮
        /// </summary>
        [SerializeField, Header("活动按钮")]
        GameObject m_objBtn;

        /// <summary>
        /// 按钮名称
        /// </summary>
        [SerializeField, Header("按钮名称")]
        UILabel m_uiBtnNameLabel;

        /// <summary>
        /// 按钮标签
        /// </summary>
        [SerializeField, Header("按钮标签")]
        UISprite m_uiActivityTag;

        /// <summary>
        /// 按钮Icon
        /// </summary>
        [SerializeField, Header("按钮Icon")]
        UISprite m_uiActivityIcon;

        /// <summary>
        /// 按钮红点
        /// </summary>
        [SerializeField, Header("按钮红点")]
        UiCommonRedPointPanel m_uiRedPoint;

        #endregion

        #region data

        /// <summary>
        /// 事件
        /// </summary>
        Action<GeneralActivityButtonData> EventOnActivityBtnClick;

        /// <summary>
        /// 按钮数据
        /// </summary>
        GeneralActivityButtonData m_buttonData;

        /// <summary>
        /// 活动逻辑
        /// </summary>
        UiGeneralActivityLogic m_uiLogic;

        #endregion

        #region NGUIPanelBase

        public override void Init()
        {
            base.Init();

            // An "as" cast, so this is null if UiLogic is another logic type; a server red point
            // would then fail in SetUpRedPoint.
            m_uiLogic = UiLogic as UiGeneralActivityLogic;

            ToolsForUI.AddClickEvent(m_objBtn, OnActivityBtnClick);
        }

        #endregion

        #region method

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="buttonData"></param>
        public void SetUp(GeneralActivityButtonData buttonData, Action<GeneralActivityButtonData> eventOnBtnClick = null)
        {
            // The early return keeps the data and callback from any earlier SetUp call, but the
            // hidden root takes no clicks.
            if(buttonData == null || buttonData.button_type == null || buttonData.button_type.bOpen == false)
            {
                CTools.SetActive(m_btnPanelRoot, false);
                return;
            }
            m_buttonData = buttonData;
            // The callback may be null; clicks are then ignored by OnActivityBtnClick.
            EventOnActivityBtnClick = eventOnBtnClick;

            if (m_uiBtnNameLabel != null)
            {
                // The name field is a text ID resolved through CTools, not display text.
                m_uiBtnNameLabel.text = CTools.GetTextByStrID(buttonData.button_name);
            }
            SetIcon(m_uiActivityTag, buttonData.button_tag);
            SetIcon(m_uiActivityIcon, buttonData.button_pic);
            SetUpRedPoint();
            CTools.SetActive(m_btnPanelRoot, true);
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="go"></param>
        private void OnActivityBtnClick(GameObject go)
        {
            if (EventOnActivityBtnClick != null)
            {
                EventOnActivityBtnClick(m_buttonData);
            }
        }

        /// <summary>
        /// 设置红点
        /// </summary>
        private void SetUpRedPoint()
        {
            if (m_buttonData == null)
            {
                return;
            }

            /*服务器红点数据*/
            if (m_buttonData.button_type.eActivityJumpType == GeneralActivityButtonData.E_GeneralActivityJumpType.ServerRedPoint)
            {
                // par2 is read as a RedPointFunctionType value. Only the ServerRedPoint jump type
                // sets up the red point; other types leave it as it was.
                RedPointFunctionType type = (RedPointFunctionType)m_buttonData.button_type.par2;
                m_uiRedPoint.Init(m_uiLogic.MoudlePlay,type);
            }
        }
        #endregion
    }
}

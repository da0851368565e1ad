/*
 * Shows one stamp slot in either its owned or its not-owned state. SetUp stores the stamp and the
 * logic, then uses bHaveStamp to switch the owned and unowned groups, the icon and the acquire-way
 * text. The name is set in both states. Only a stamp that is not owned gets a click handler, which
 * asks the logic to open the acquire-way view for that stamp.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 邮票FramePanel，三个独立的邮票框架图
    /// </summary>
    public class UiStampParamPanel : NGUIPanelBase
    {
        #region public Function
        public void SetUp(Stamp _model, UiStampLogic uilogic)
        {
            m_aStampModel = _model;
            m_uilogic = uilogic;
            if (m_uiObjUnHave != null)
            {
                m_uiObjUnHave.SetActive(!_model.bHaveStamp);
            }

            if (m_uiObjHaveStamp != null)
            {
                m_uiObjHaveStamp.SetActive(_model.bHaveStamp);
            }

            if (m_uiUnHaveCLick != null)
            {
                // The handler is cleared on each SetUp, so a slot whose stamp has since been
                // obtained loses its old click.
                UIEventListener.Get(m_uiUnHaveCLick).onClick = null;
                if (!_model.bHaveStamp)
                {
                    UIEventListener.Get(m_uiUnHaveCLick).onClick += OnClickUnHaveClick;
                }
            }

            if (m_uiAcquire != null)
            {
                m_uiAcquire.gameObject.SetActive(!_model.bHaveStamp);
                // The acquire-way text is filled even when the label is hidden for an owned stamp.
                m_uiAcquire.text = m_aStampModel.GetAcquireWayTxt();
            }

            if (m_uiStampIcon != null)
            {
                m_uiStampIcon.gameObject.SetActive(_model.bHaveStamp);
            }

            // The icon texture is only loaded for owned stamps, because the icon is hidden
            // otherwise.
            if (_model.bHaveStamp)
            {
                SetTexture(m_uiStampIcon, _model.TemplateData.nIcon);
            }

            //设置邮票名称
            if (m_uiStampName != null)
            {
                m_uiStampName.text = _model.TemplateData.nName;
            }
        }

        #endregion

        #region privite Function

        void OnClickUnHaveClick(GameObject go)
        {
            if (m_uilogic != null)
            {
                // Uses the stamp from the last SetUp, not one passed with the click.
                m_uilogic.OpenAcquireWay(m_aStampModel);
            }
        }

        #endregion

        #region variable
        /// <summary>
        /// 拥有邮票的父OBJ
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("拥有邮票的父OBJ")]
        GameObject m_uiObjHaveStamp;

        /// <summary>
        /// 未拥有邮票的父OBJ
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("未拥有邮票的父OBJ")]
        GameObject m_uiObjUnHave;

        /// <summary>
        /// 未拥有邮票时的点击
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("未拥有邮票时的点击")]
        GameObject m_uiUnHaveCLick;

        /// <summary>
        /// 未拥有邮票时 显示获得方式
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("未拥有邮票时 显示获得方式")]
        UILabel m_uiAcquire;

        /// <summary>
        /// 邮票的Icon
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("邮票的Icon")]
        UITexture m_uiStampIcon;

        /// <summary>
        /// 邮票的名字
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("邮票的名字")]
        UILabel m_uiStampName;

        /// <summary>
        /// 邮票的大小
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("邮票的大小")]
        UIWidget m_uiStampWidget;

        /// <summary>
        /// The stamp from the last SetUp, read again by the click handler.
        /// </summary>
        Stamp m_aStampModel;

        /// <summary>
        /// The logic that opens the acquire-way view; while it is null, clicks do nothing.
        /// </summary>
        UiStampLogic m_uilogic;

        #endregion
    }
}

/*
 * Shows a stamp the player has just obtained. SetUp stores the play module, fills the icon and
 * name from the stamp's template data, hooks the click area and loads a sweep effect on the effect
 * node. A click on the stamp opens the stamp set window through the stored play module. Release
 * removes the effect, using the same effect id and key, before the base release.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 获得邮票界面
    /// </summary>
    public class UiStampFinshPanel : NGUIPanelBase
    {
        #region public Function

        public void SetUp(Stamp _model, CMoudlePlay _moudlePlay)
        {
            m_iMoudlePlay = _moudlePlay;
            if (m_UiTexture != null)
            {
                SetTexture(m_UiTexture, _model.TemplateData.nIcon);
            }
            //设置邮票名称
            if (m_uiStampName != null)
            {
                m_uiStampName.text = _model.TemplateData.nName;
            }

            if (m_uiCollider != null)
            {
                // The handler is cleared before being added, so repeated SetUp calls leave exactly
                // one click handler.
                UIEventListener.Get(m_uiCollider).onClick = null;
                UIEventListener.Get(m_uiCollider).onClick += OnClickStampFinsh;
            }
            if (m_uiEffect != null)
            {
                // EffectKey is passed by ref here and again in Release, which pairs the load with
                // its removal.
                LoadUiEffect(91101110, m_uiEffect.transform, ref EffectKey);
            }
        }

        public override void Release()
        {
            if (m_uiEffect != null)
            {
                RemoveUiEffect(91101110, m_uiEffect.transform, ref EffectKey);
            }
            base.Release();
        }

        #endregion

        #region privite Function

        /// <summary>
        /// 点击获得邮票UI里面的邮票 出邮票设置流程
        /// </summary>
        void OnClickStampFinsh(GameObject go)
        {
            if (m_iMoudlePlay != null)
            {
                // The stamp set window opens with zero arguments and an empty string.
                m_iMoudlePlay.OpenUiForType(E_UIForType.StampSetWindow, 0, 0, string.Empty);
            }
        }

        #endregion

        #region varible
        /// <summary>
        /// Icon图标
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("Icon图标")]
        UITexture m_UiTexture;

        /// <summary>
        /// 点击区域
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("点击区域")]
        GameObject m_uiCollider;

        /// <summary>
        /// 邮票名字
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("邮票名字")]
        UILabel m_uiStampName;

        /// <summary>
        /// 扫光特效
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("扫光特效")]
        GameObject m_uiEffect;
        /// <summary>
        /// 特效控制key
        /// </summary>
        bool EffectKey = false;

        /// <summary>
        /// Set by SetUp; while it is null, a click does nothing.
        /// </summary>
        CMoudlePlay m_iMoudlePlay;
        #endregion
    }
}

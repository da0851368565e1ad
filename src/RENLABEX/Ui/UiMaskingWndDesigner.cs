/*
 * Drives a full-screen masking window that can show a text prompt, play an effect and run a
 * one-second black or white fade. Init caches the window logic, registers ShowMasking as that
 * logic's EventShowMasking callback, wires the skip button and starts with the label empty and
 * both fade sprites hidden. After that the logic decides what appears by calling ShowMasking. The
 * skip button stops the movie player and closes the window.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Engine.Movie;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 提示遮罩--设计师，负责表现
    /// </summary>
    public class UiMaskingWndDesigner : NGUIDesignerBase
    {
        //遮罩逻辑
        private UiMaskingWndLogic m_iUiLogic;
        //txt_文本
        public UILabel m_aLabelTxt;
        //btn_跳过
        public UIButton m_aBtnBreak;
        //effect
        public GameObject m_objEffectAttach;
        //sp_全屏黑
        public RenlabexUISprite m_aSpBlack;
        //sp_全屏白
        public RenlabexUISprite m_aSpWhite;
        //------------------------------------------------------------
        public override void Init()
        {
            base.Init();
            // Everything below goes through this cast, so UiLogic must be a UiMaskingWndLogic; the
            // cast yields null otherwise.
            m_iUiLogic = UiLogic as UiMaskingWndLogic;
            m_iUiLogic.EventShowMasking = ShowMasking;
            if (null != m_aBtnBreak)
            {
                ToolsForUI.AddClickEvent(m_aBtnBreak.gameObject, OnClickBreak);
                if (null != m_iUiLogic)
                {
                    // A battle-result playback cannot be skipped, so the skip button is hidden for
                    // that play type only and shown for every other.
                    m_aBtnBreak.gameObject.SetActive(m_iUiLogic.PlayType != E_PlayType.E_BattleResult);
                }
            }
            if (null != m_aLabelTxt)
            {
                // The label starts empty, so until ShowMasking finds a text entry nothing stale is
                // shown.
                m_aLabelTxt.text = string.Empty;
            }
            if (null != m_aSpWhite)
            {
                // Both fade sprites start hidden and only ShowMasking turns one of them on.
                m_aSpWhite.gameObject.SetActive(false);
            }
            if (null != m_aSpBlack)
            {
                m_aSpBlack.gameObject.SetActive(false);
            }
        }

        public override void Release()
        {
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }
        //显示遮罩：提示-特效-黑or白
        private void ShowMasking(int nTxtID, int nEffectID, E_SceneBlack eBlackType)
        {
            if (null != m_aLabelTxt)
            {
                // The label's visibility follows the ID alone, so an unknown positive ID shows the
                // label with whatever text it already held.
                m_aLabelTxt.gameObject.SetActive(nTxtID > 0);
                if (nTxtID > 0)
                {
                    TxtData data;
                    if (TxtData.Dict.TryGetValue(nTxtID, out data))
                    {
                        m_aLabelTxt.text = data.Txt;
                    }
                }
            }
            if (null != m_objEffectAttach && nEffectID > 0)
            {
                SourceData data;
                if (LiteExtra.AData<SourceData>.Dict.TryGetValue(nEffectID, out data))
                {
                    // The effect is attached under m_objEffectAttach through the window logic and
                    // only when the ID resolves to a SourceData entry.
                    m_iUiLogic.PlayEffect(m_objEffectAttach, data.SourcePath, 1);
                }
            }
            //------------------------
            switch (eBlackType)
            {
                //黑色淡入
                case E_SceneBlack.E_From0Color:
                    if (null != m_aSpWhite) { m_aSpWhite.gameObject.SetActive(false); }
                    if (null != m_aSpBlack)
                    {
                        m_aSpBlack.gameObject.SetActive(true);
                        m_aSpBlack.alpha = 0;
                        TweenAlpha.Begin(m_aSpBlack.gameObject, 1f, 1);
                    }
                    break;
                //黑色淡出
                case E_SceneBlack.E_To0Color:
                    if (null != m_aSpWhite) { m_aSpWhite.gameObject.SetActive(false); }
                    if (null != m_aSpBlack)
                    {
                        m_aSpBlack.gameObject.SetActive(true);
                        m_aSpBlack.alpha = 1;
                        TweenAlpha.Begin(m_aSpBlack.gameObject, 1f, 0);
                    }
                    break;
                //白色淡入
                case E_SceneBlack.E_From0White:
                    if (null != m_aSpBlack) { m_aSpBlack.gameObject.SetActive(false); }
                    if (null != m_aSpWhite)
                    {
                        m_aSpWhite.gameObject.SetActive(true);
                        m_aSpWhite.alpha = 0;
                        TweenAlpha.Begin(m_aSpWhite.gameObject, 1f, 1);
                    }
                    break;
                //白色淡出
                case E_SceneBlack.E_To0White:
                    // A white fade-out leaves the white sprite shown at alpha 0 once the tween
                    // ends rather than deactivating it.
                    if (null != m_aSpBlack) { m_aSpBlack.gameObject.SetActive(false); }
                    if (null != m_aSpWhite)
                    {
                        m_aSpWhite.gameObject.SetActive(true);
                        m_aSpWhite.alpha = 1;
                        TweenAlpha.Begin(m_aSpWhite.gameObject, 1f, 0);
                    }
                    break;
                //未转色
                case E_SceneBlack.None:
                    if (null != m_aSpBlack) { m_aSpBlack.gameObject.SetActive(false); }
                    if (null != m_aSpWhite) { m_aSpWhite.gameObject.SetActive(false); }
                    break;
            }            
        }
        //跳过按钮
        private void OnClickBreak(GameObject aSender)
        {
            // The movie is stopped before the window closes, so skipping ends the playback as well
            // as the mask.
            MoviePlayerManager.Instance.Stop();
            m_iUiLogic.Close();
        }
    }
}

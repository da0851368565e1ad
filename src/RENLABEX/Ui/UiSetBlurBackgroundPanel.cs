/*
 * Puts a blurred snapshot of the screen behind this panel and fades it in. Init raises a flag, and
 * the next LateUpdate starts the SetBlur coroutine once. SetBlur sizes the texture to cover the
 * screen in UIRoot units and temporarily hides the UI logics at or above this panel's window
 * depth. After the frame ends it captures the blurred background, undoes the hide and plays the
 * fade. Release plays the fade backwards, destroys the captured texture and undoes the hide while
 * m_bNeedReleaseHide is still set.
 */
using System.Collections;
using RENLABEX;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSetBlurBackgroundPanel : BomberUiPanel
    {
        //模糊的参数
        //模糊精度
        public int m_nDown = 2;
        //模糊迭代次数
        public int m_nIterations;
        //模糊度
        public float m_nblurSpread;

        public UITexture m_uiBlurTexture;

        public TweenAlpha m_uiTweenAlpha;
        /// <summary>
        ///   是否清理临时隐藏
        /// </summary>
        private bool m_bNeedReleaseHide;
        /// <summary>
        ///   是否需要设置模糊
        /// </summary>
        private bool setBlur;
        /// <summary>
        /// 设置用的临时图片
        /// </summary>
        private Texture m_uiSetTexture;

        /// <summary>
        /// Id returned by TempHide; ResetTempHide needs it to undo that same hide.
        /// </summary>
        private int m_nId;

        /// <summary>
        /// 构建函数
        /// </summary>
        public override void Init()
        {
            base.Init();

            setBlur = true;
        }

        /// <summary>
        /// 帧调用
        /// </summary>
        void LateUpdate()
        {
            if (setBlur)
            {
                // Cleared before the coroutine starts, so the blur runs once per Init and not
                // every frame.
                setBlur = false;
                StartCoroutine(SetBlur());
            }
        }

        /// <summary>
        /// 设置模糊
        /// </summary>
        /// <returns>协程</returns>
        IEnumerator SetBlur()
        {
            if (null == m_uiBlurTexture)
            {
                yield break;
            }
            //根据缩放比，设置要截取图片的大小
            UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(m_uiBlurTexture.transform);
            // Converts screen pixels to UIRoot units. With activeHeight 540 on a 1920x1080 screen
            // the scale is 0.5, giving a 963x543 texture; the extra 3 covers loss from the int
            // cast.
            float FfloScale = (float)uiRoot.activeHeight / Screen.height;
            m_uiBlurTexture.width = (int)(FfloScale * Screen.width) + 3;
            m_uiBlurTexture.height = (int)(FfloScale * Screen.height) + 3;

            // Hides every logic whose WindowDepth is at least this panel's, its own included, so
            // the capture shows only what lies beneath.
            m_nId = UILogicManager.Instance.TempHide(delegate(BomberUiLogicBase aUiLogic)
            {
                return aUiLogic.WindowDepth >= UiLogic.WindowDepth;
            });
            // Waiting for the end of the frame lets the hidden state be rendered before the
            // capture.
            yield return new WaitForEndOfFrame();
            m_bNeedReleaseHide = true;

            // The blur settings are passed in the order iterations, spread, down.
            Texture m_uiTempTexture = ToolsForUI.GetBlurBackground(m_nIterations, m_nblurSpread, m_nDown);
            // On a null capture the widget keeps its previous mainTexture and m_uiSetTexture is
            // left unchanged.
            if (null != m_uiTempTexture)
            {
                m_uiSetTexture = m_uiTempTexture;
                m_uiBlurTexture.mainTexture = m_uiSetTexture;
            }

            //取消临时隐藏
            UILogicManager.Instance.ResetTempHide(m_nId);
            // The hide is undone whether or not the capture succeeded.
            m_bNeedReleaseHide = false;

            //播放动画
            if (null != m_uiTweenAlpha)
            {
                // Enabling and resetting before playing makes the fade start from its first value
                // each time.
                m_uiTweenAlpha.enabled = true;
                m_uiTweenAlpha.ResetToBeginning();
                m_uiTweenAlpha.PlayForward();
            }
        }

        /// <summary>
        /// 面板的释放方法，注意和OnHide与OnDestroy的区别
        /// </summary>
        public override void Release()
        {
            //播放动画

            if (null != m_uiTweenAlpha)
            {
                m_uiTweenAlpha.enabled = true;
                m_uiTweenAlpha.ResetToBeginning();
                m_uiTweenAlpha.PlayReverse();
            }

            // Only a texture captured by SetBlur is destroyed; the widget's reference is cleared
            // first so it never points at a destroyed texture.
            if (null != m_uiSetTexture)
            {
                m_uiBlurTexture.mainTexture = null;
                Destroy(m_uiSetTexture);
            }

            //取消隐藏
            if (m_bNeedReleaseHide)
            {
                // The flag is cleared so the hide is undone only once.
                UILogicManager.Instance.ResetTempHide(m_nId);
                m_bNeedReleaseHide = false;
            }

            base.Release();
        }
    }
}

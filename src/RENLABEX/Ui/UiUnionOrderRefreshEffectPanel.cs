/*
 * Plays a refresh animation chosen by quality on a union order panel. Init looks up an
 * AnimatorHelper on the same object as the serialized Animator, then runs the base initialisation.
 * Setup maps a quality value to an animation state name and plays it. Release only defers to the
 * base.
 */
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionOrderRefreshEffectPanel : NGUIPanelBase
    {
		#region 控件变量
        /// <summary>
        /// 刷新特效
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("刷新特效")]
		private Animator m_aUnionOrderAnim;
		#endregion

        #region 自己添加的变量
		private LiteExtra.AnimatorHelper m_aAnimatorHelper; 
		#endregion

		#region UI面板函数回调
      
		/// <summary>
		/// 初始化面板
		/// </summary>
		public override void Init()
		{
			if (m_aUnionOrderAnim != null)
			{
				// Left null when no Animator is assigned in the Inspector.
				m_aAnimatorHelper = m_aUnionOrderAnim.GetComponent<LiteExtra.AnimatorHelper>();
			}
			base.Init ();
		}

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="nQuality"></param>
        public void Setup(int nQuality)
        {
            if (m_aUnionOrderAnim != null)
            {
                string sAnimName = string.Empty;
                // The int is cast to E_Quality, so a value with no matching case falls to default
                // and Play is still called with the empty name.
                switch ((E_Quality)nQuality)
                {
                    case E_Quality.E_Quality_Blue:
                        sAnimName = "zhongji";
                        break;
                    case E_Quality.E_Quality_Green:
                        sAnimName = "chuji";
                        break;
                    case E_Quality.E_Quality_Purple:
                        sAnimName = "jipin";
                        break;
                    case E_Quality.Golden:
                        sAnimName = "gaoji";
                        break;
                    default:
                        break;
                }
                m_aUnionOrderAnim.Play(sAnimName);
            }
        }

		/// <summary>
		/// 释放面板
		/// </summary>
		public override void Release()
		{
			base.Release ();
		}
        #endregion
    }
}

/*
 * Shows one star of an upgrade row. The "up" sprite is grayed while the star is unlit and in full
 * colour once lit. A separate effect object is loaded and shown on demand by SetStarLightEffect
 * and unloaded in Release, both using the same effect id and key.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
	public class Ui16WordUpgrateStarPanel : NGUIPanelBase
	{
		[SerializeField, Tooltip("starBg")]
		public RenlabexUISprite m_uiSpriteBg;
		[SerializeField, Tooltip("star Up")]
		RenlabexUISprite m_uiSpriteUp;
		[SerializeField, Tooltip("星星特效")]
		private Transform m_traStarEffect;

		/// <summary>
		/// Passed by ref to both the effect load and the effect remove call, so the two calls share
		/// one record of the loaded effect.
		/// </summary>
		private bool StarEffectKey = false;
		private bool m_bIsLight = false;
		public bool bIsLight
		{
			get
			{
				return m_bIsLight;
			}
		}




		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="uiLogic"></param>
		public void InitLogic(Ui16WordUpgradeLogic uiLogic = null)
		{
			if (m_uiSpriteUp != null)
			{
				m_uiSpriteUp.gameObject.SetActive(true);
			}
			if (m_traStarEffect != null)
			{
				m_traStarEffect.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 亮
		/// </summary>
		public void SetupLight()
		{
			// SetupDefault always clears m_bIsLight, so the flag has to be set after this call and
			// not before it.
			SetupDefault(true);
			m_bIsLight = true;
		}

		/// <summary>
		/// 设置星星亮时的特效
		/// </summary>
		public void SetStarLightEffect()
		{
			if (m_traStarEffect != null)
			{
				LoadUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
				m_traStarEffect.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// 默认设置
		/// </summary>
		public void SetupDefault(bool IsTrue = false)
		{
			m_bIsLight = false;
			if (m_uiSpriteUp != null)
			{
				// SetupDefault() grays the sprite for an unlit star, while SetupDefault(true)
				// shows it in colour.
				m_uiSpriteUp.gray = !IsTrue;
			}
		}
		public override void Release()
		{
			m_bIsLight = false;
			if (m_traStarEffect != null)
			{
				RemoveUiEffect(91101168, m_traStarEffect.transform, ref StarEffectKey);
			}
			base.Release();
		}
	}
}

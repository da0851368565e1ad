/*
 * Shows one mount property row: its name and value looked up from PropertyData by nPropId, its
 * icon, quality frame, lock toggle, selection sprite, tween and effect root. Setup fills the row
 * from a CEquipItemPropInfo, or shows "???" and "?" for null, and then sets the toggle. Clicks on
 * the toggle or the collider report the toggle's value through EventOnSelectProp. The result path
 * calls SetMountCombineResultProp, which hides the row, then ShowMountCombineResultProp(true) to
 * play the tween and optionally load an effect. Init registers the click handlers and hides
 * optional parts; Release unregisters them and removes the loaded effect.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UiMountPartPropItemPanel : NGUIPanelBase
	{
		[SerializeField]
		[Tooltip("坐骑组装锁定toggle")]
		public UIToggle m_uiTogleLock;
		[SerializeField]
		[Tooltip("坐骑组装属性name")]
		public UILabel m_uiLabelMountPropName;

		[SerializeField]
		[Tooltip("坐骑组装属性值")]
		public UILabel m_uiLabelMountPropValue;
        
        [SerializeField]
        [Tooltip("属性icon")]
        private RenlabexUISprite m_uiSpeitePropIcon;
        
        [SerializeField]
        [Tooltip("选中状态sprite")]
        private RenlabexUISprite m_uiSpriteSelect;
        
        [SerializeField]
        [Tooltip("选中collider")]
        private GameObject m_objSelectCollider;
        
        [SerializeField]
        [Tooltip("属性品质")]
        private RenlabexUISprite m_uiSpriteQuality;
        
        [SerializeField]
        [Tooltip("特效")]
        private Transform m_traEffectRoot;

		[SerializeField]
		[Tooltip("tween动画")]
		private UITweener m_uiTweemProp;
        
        public DelegateOnSelectProp EventOnSelectProp;
        
        private CEquipItemPropInfo m_aMountItemInfo;

        public CEquipItemPropInfo aMountItemInfo
		{
			get
			{
				return m_aMountItemInfo;
			}
        }
        
        /// <summary>
        /// Flag passed by ref to LoadUiEffect and RemoveUiEffect, which may change it.
        /// </summary>
        private bool m_bMountPropEffectKey = false;
        /// <summary>
        /// Id of the last loaded effect, which Release needs to remove it; 0 when none has been
        /// loaded.
        /// </summary>
        private int m_nEffectId;

        public override void Init()
        {
            if (m_uiTogleLock != null)
            {
                // Lets the toggle be in the off state, and it starts off.
                m_uiTogleLock.optionCanBeNone = true;
                m_uiTogleLock.Set(false);
                UIEventListener.Get(m_uiTogleLock.gameObject).onClick = OnClickSelectLockProp;
			}
            if (m_objSelectCollider != null)
            {
                // The collider shares the toggle's handler, so a click on either one reports the
                // toggle's current value.
                UIEventListener.Get(m_objSelectCollider.gameObject).onClick = OnClickSelectLockProp;
            }
            if (m_uiSpriteSelect != null)
            {
                m_uiSpriteSelect.gameObject.SetActive(false);
            }
            if (m_uiSpriteQuality != null)
            {
                m_uiSpriteQuality.gameObject.SetActive(false);
            }
            if (m_traEffectRoot != null)
            {
                m_traEffectRoot.gameObject.SetActive(false);
            }
            // Grey text only when a property is already set; with no property SetMountPropValue
            // writes nothing.
            SetPropGray();
            SetPropTween(false);

            base.Init();
        }
        /// <summary>
        /// 动作选择性隐藏
        /// </summary>
        /// <param name="IsTrue"></param>
		private void SetPropTween(bool IsTrue)
		{
			// Both tween components are used without checks, so the tweener object must carry a
			// TweenPosition and a TweenScale. Resetting to the start makes each show replay from
			// the beginning.
			if(m_uiTweemProp != null)
			{
				m_uiTweemProp.gameObject.SetActive(IsTrue);
                TweenPosition tweenPos= m_uiTweemProp.GetComponent<TweenPosition>();
				tweenPos.ResetToBeginning();
                tweenPos.enabled = IsTrue;
                TweenScale tweenScale = m_uiTweemProp.GetComponent<TweenScale>();
                tweenScale.ResetToBeginning();
                tweenScale.enabled = IsTrue;
            }
        }
        
        /// <summary>
        /// The toggle is always set to IsSelect; a non-null property gets white text and a quality
        /// frame chosen from nPropQuility.
        /// </summary>
        public void Setup(CEquipItemPropInfo aMountPartItemInfo, bool IsSelect = false)
        {
            m_aMountItemInfo = aMountPartItemInfo;
            if (aMountPartItemInfo != null)
            {
                SetMountPropValue("[ffffff]");

                if (m_uiSpriteQuality != null)
                {
                    m_uiSpriteQuality.gameObject.SetActive(true);
                    SetIcon(m_uiSpriteQuality, ToolsForUI.GetSourceidByQuality(m_aMountItemInfo.nPropQuility));
                }
            }
            else
            {
                if (m_uiLabelMountPropName != null)
                {
                    m_uiLabelMountPropName.text = "???";
                }
                if (m_uiSpeitePropIcon != null)
                {
                    m_uiSpeitePropIcon.spriteName = string.Empty;
                }
                if (m_uiLabelMountPropValue != null)
                {
                    m_uiLabelMountPropValue.text = "?";
                }
                if (m_uiSpriteQuality != null)
                {
                    m_uiSpriteQuality.gameObject.SetActive(false);
                }
            }
            SetSelectToggle(IsSelect);
        }
		
		private void SetMountPropValue(string strColor)
		{
			if (m_aMountItemInfo != null)
			{
				if (m_uiLabelMountPropName != null)
				{
					PropertyData aMountProInfo;
					// For an unknown id the name and icon stay as they were, but the value is
					// still written.
					AData<PropertyData>.Dict.TryGetValue(m_aMountItemInfo.nPropId, out aMountProInfo);
					if (aMountProInfo != null)
					{
						// NGUI colour markup: the prefix sets the colour and "[-]" ends it.
						// Example: "[4F4F4F]" with clt_show "Speed" gives "[4F4F4F]Speed[-]".
						m_uiLabelMountPropName.text = string.Format("{0}{1}[-]", strColor, aMountProInfo.clt_show);
                        if (m_uiSpeitePropIcon != null)
						{
							SetIcon(m_uiSpeitePropIcon,aMountProInfo.icon_id);
						}
					}
				}
				
				if(m_uiLabelMountPropValue != null)
				{
					m_uiLabelMountPropValue.text = string.Format("{0}{1}[-]", strColor, m_aMountItemInfo.fPropValue.ToString());
				}
			}
		}

        /// <summary>
        /// A null property keeps the earlier content; either way the tween and effect are hidden so
        /// the row waits to be revealed.
        /// </summary>
        public void SetMountCombineResultProp(CEquipItemPropInfo aMountPartEquipInfo)
        {
            if (aMountPartEquipInfo != null)
            {
                Setup(aMountPartEquipInfo);
            }
            ShowMountCombineResultProp(false);
        }

        /// <summary>
        /// An effect is loaded only when showing with a non-zero id; hiding only deactivates the
        /// root, so the effect stays until Release.
        /// </summary>
        public void ShowMountCombineResultProp(bool IsTrue, int nEffectId = 0)
        {
            SetPropTween(IsTrue);
            if (m_traEffectRoot != null)
            {
                m_traEffectRoot.gameObject.SetActive(IsTrue);
                if (IsTrue && nEffectId != 0)
                {
                    m_nEffectId = nEffectId;
                    LoadUiEffect(nEffectId, m_traEffectRoot, ref m_bMountPropEffectKey);
                }
            }
        }

        private void OnClickSelectLockProp(GameObject go)
        {
            // Nothing is reported when the toggle reference is missing.
            if (EventOnSelectProp != null && m_uiTogleLock != null)
            {
                EventOnSelectProp(this, m_uiTogleLock.value);
            }
        }

		/// <summary>
		/// True gives white text and false grey; both labels must be assigned.
		/// </summary>
		public void SetPropGray(bool IsSelect = false)
		{
			if (m_uiLabelMountPropName != null && m_uiLabelMountPropValue != null)
			{
				if (IsSelect)
				{
					SetMountPropValue("[ffffff]");
				}
				else
				{
					SetMountPropValue("[4F4F4F]");
				}
			}
		}
		
			public void SetSelectState(bool IsTrue )
		{
			if (m_uiSpriteSelect != null)
			{
				m_uiSpriteSelect.gameObject.SetActive(IsTrue);
			}
			SetPropGray(IsTrue);
		}
		
			public void SetSelectToggle(bool IsTrue)
		{
			if (m_uiTogleLock != null)
			{
				m_uiTogleLock.Set(IsTrue);
			}
		}

        public override void Release()
		{
            EventOnSelectProp = null;
            if (m_traEffectRoot != null)
            {
                // Removes the effect using the last id that was loaded.
                RemoveUiEffect(m_nEffectId, m_traEffectRoot, ref m_bMountPropEffectKey);
                m_nEffectId = 0;
            }
            if (m_uiTogleLock != null)
            {
                m_uiTogleLock.optionCanBeNone = true;
                UIEventListener.Get(m_uiTogleLock.gameObject).onClick = null;
            }
            if (m_objSelectCollider != null)
            {
                UIEventListener.Get(m_objSelectCollider.gameObject).onClick = null;
            }
            base.Release();
		}
		
		public delegate void DelegateOnSelectProp(UiMountPartPropItemPanel panel, bool IsSelect = false);
	}
}

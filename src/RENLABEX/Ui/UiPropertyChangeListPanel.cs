/*
 * One row of a property change list that reveals itself in steps. Init hides every animated part
 * and the background. Setup writes the name, current and new values in NGUI colour tags, picks the
 * up or down arrow and records the direction in key. The Set...Anim methods then each show one
 * part and restart its alpha and position tweens, so they must run after Setup, and
 * SetChangePropertyAnim reads key to decide whether the change arrow appears at all.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiPropertyChangeListPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("属性名字")]
        private UILabel m_uiLabelPropertyName;

        [SerializeField, Tooltip("属性值")]
        private UILabel m_uiLabelPropertyValue;

        [SerializeField, Tooltip("属性名字动画")]
        private UITweener m_uiTweenPropertyPos;

        [SerializeField, Tooltip("属性值动画")]
        private UITweener m_uiTweeenPropertyValue;

        [SerializeField, Tooltip("箭头动画")]
        private UITweener m_uiTweenPropertyArrow;

        [SerializeField, Tooltip("属性最新值")]
        private UILabel m_uiLaberProperyCurValue;

        [SerializeField, Tooltip("属性最新值动画")]
        private UITweener m_uiTweenPropertyCurValue;

        [SerializeField, Tooltip("上升下降箭头")]
        private RenlabexUISprite m_uiSpritePropertyChangeArrow;

        [SerializeField, Tooltip("上升下降动画")]
        private UITweener m_uiTweenPropertyChangeArrow;

        [SerializeField, Tooltip("渐隐背景")]
        private Transform m_traBgRoot;

        /// <summary>
        /// True after Setup unless the arrow sprite is assigned and the new value is not above the
        /// current one; SetChangePropertyAnim shows the change arrow only while it is true.
        /// </summary>
        public bool key = true;

        /// <summary>
        /// Everything starts hidden so the animation methods can reveal it piece by piece.
        /// </summary>
        public override void Init()
        {
            if (m_uiTweenPropertyPos != null)
            {
                m_uiTweenPropertyPos.gameObject.SetActive(false);
            }
            if (m_uiTweenPropertyArrow != null)
            {
                m_uiTweenPropertyArrow.gameObject.SetActive(false);
            }
            if (m_uiTweenPropertyCurValue != null)
            {
                m_uiTweenPropertyCurValue.gameObject.SetActive(false);
            }
            if (m_uiTweenPropertyChangeArrow != null)
            {
                m_uiTweenPropertyChangeArrow.gameObject.SetActive(false);
            }
            if (m_uiTweeenPropertyValue != null)
            {
                m_uiTweeenPropertyValue.gameObject.SetActive(false);
            }
            if (m_traBgRoot != null)
            {
                m_traBgRoot.gameObject.SetActive(false);
            }

            base.Init();
        }

        public void Setup(PropertyData aPrpertyInfo, int nCurPropertyValue, int nNewPropertyValue, int nIndex)
        {
             // Reset on every Setup so a reused row does not keep the previous direction.
             key = true;
            if (aPrpertyInfo != null)
            {
                if (m_uiLabelPropertyName != null && aPrpertyInfo.clt_show != null)
                {
                    // [-] ends the colour tag opened before the text.
                    m_uiLabelPropertyName.text = "[ededed]" + aPrpertyInfo.clt_show + "[-]";
                }
                    
                if (m_uiLaberProperyCurValue != null)
                {
                    m_uiLaberProperyCurValue.text = "[ededed]" + nCurPropertyValue.ToString() + "[-]";
                }
                
                if (m_uiSpritePropertyChangeArrow != null)
                {
                    // Rotation is reset first because the down case rotates the sprite, and a row
                    // may be set up again.
                    m_uiSpritePropertyChangeArrow.transform.eulerAngles = Vector3.zero;
                    // Equal values take the down branch: current 10 and new 10 give the down icon,
                    // the rotation and key false.
                    if (nCurPropertyValue < nNewPropertyValue)
                    {
                        if (m_uiLabelPropertyValue != null)
                        {
                            m_uiLabelPropertyValue.text = "[50ff47]" + nNewPropertyValue.ToString();
                        }
                        //表示上升
                        SetIcon(m_uiSpritePropertyChangeArrow, 91202307);
                         key = true;
                    }
                    else
                    {
                        if (m_uiLabelPropertyValue != null)
                        {
                            m_uiLabelPropertyValue.text = "[ededed]" + nNewPropertyValue.ToString()+ "[-]";
                        }
                        //表示下降
                        SetIcon(m_uiSpritePropertyChangeArrow, 91202308);
                        // A -180 degree turn about z flips the sprite.
                        m_uiSpritePropertyChangeArrow.transform.eulerAngles = new Vector3(0, 0, -180);
                        key = false;
                    }
                }

                // Index 0 hides the background and index 1 shows it, alternating row by row; a
                // negative odd index also gives a non-zero remainder and shows it.
                if (m_traBgRoot != null)
                {
                    //奇如和偶数要有区分
                    m_traBgRoot.gameObject.SetActive((nIndex%2 != 0));
                }
            }

        }

        private void SetTweenAlpha(UITweener tween)
        {
            if (tween != null)
            {
                TweenAlpha nTweenAlpha = tween.GetComponent<TweenAlpha>();
                if (nTweenAlpha != null)
                {
                    nTweenAlpha.value = 0;
                }
            }
        }

        /// <summary>
        /// 当前属性动画
        /// </summary>
        public void SetCurPropertyAnim()
        {
            if (m_uiTweenPropertyPos != null)
            {
                SetAnim(m_uiTweenPropertyPos);
            }

            if (m_uiTweeenPropertyValue != null)
            {
                SetAnim(m_uiTweeenPropertyValue);
            }
               
            
        }

        /// <summary>
        /// Shows the part, sets its scale back to one and restarts whichever alpha and position
        /// tweens sit on the same object; other tween types are left alone.
        /// </summary>
        private void SetAnim(UITweener tween)
        {
            if (tween != null)
            {
                tween.gameObject.SetActive(true);
                tween.transform.localScale = Vector3.one;
                TweenAlpha nTweenAlpha = tween.GetComponent<TweenAlpha>();
                if (nTweenAlpha != null)
                {
                   
                    nTweenAlpha.enabled = true;
                    // ResetToBeginning makes a repeated call play from the start instead of
                    // continuing.
                    nTweenAlpha.ResetToBeginning();
                }

                TweenPosition nTweenPos = tween.GetComponent<TweenPosition>();
                if (nTweenPos != null)
                {
                  
                    nTweenPos.enabled = true;
                    nTweenPos.ResetToBeginning();
                }
            }
        }

        /// <summary>
        /// 属性名动画
        /// </summary>
        public void SetProprtyNameAnim()
        {
            // The name tween is m_uiTweenPropertyPos.
            SetAnim(m_uiTweenPropertyPos);
        }

        /// <summary>
        /// 箭头动画
        /// </summary>
        public void SetArrowAnim()
        {
            SetAnim(m_uiTweenPropertyArrow);
        }

        /// <summary>
        /// 属性原始值动画
        /// </summary>
        public void SetOldPropertyAnim()
        {
            SetAnim(m_uiTweenPropertyCurValue);
        }

        /// <summary>
        /// 标了上升下降
        /// </summary>
        public void SetChangePropertyAnim()
        {
            // The tween object is hidden when key is false, and it must be assigned, since it is
            // used without a null check.
            m_uiTweenPropertyChangeArrow.gameObject.SetActive(key);

            if (key)
            {
                SetAnim(m_uiTweenPropertyChangeArrow);
            }
        }
    }
}

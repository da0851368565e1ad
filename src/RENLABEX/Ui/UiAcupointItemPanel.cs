/*
 * Draws one acupoint node, which can have up to three effect attach points and a lit image. Init
 * and Release hide all four. SetUp shows or hides the lit image together with either the normal
 * effect or the treasure-box effect, depending on the info it is given. PlayBoomEffect turns the
 * explosion effect on separately.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;

    public class UiAcupointItemPanel : NGUIPanelBase
    {
        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("特效挂点")]
        public Transform effect;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("爆炸特效挂点")]
        public Transform effectBoom;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("宝箱特效挂点")]
        public Transform effectBox;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("点亮后图挂点")]
        public GameObject lightUpSprite;

        /// <summary>
        /// The last info passed to SetUp; Release sets it back to null.
        /// </summary>
        private CRoleAcupoint m_aInfo;

        public override void Init()
        {
            CommonDesigner.SetObjectVisable(effect, false);
            CommonDesigner.SetObjectVisable(effectBoom, false);
            CommonDesigner.SetObjectVisable(effectBox, false);
            CommonDesigner.SetObjectVisable(lightUpSprite, false);
            base.Init();
        }

        public override void Release()
        {
            CommonDesigner.SetObjectVisable(effect, false);
            CommonDesigner.SetObjectVisable(effectBoom, false);
            CommonDesigner.SetObjectVisable(effectBox, false);

            CommonDesigner.SetObjectVisable(lightUpSprite, false);

            // Only the three effect points are checked for a UiEffectLoadPanel to release. The lit
            // image has no effect loader.
            if (effect != null && effect.GetComponent<UiEffectLoadPanel>() != null)
            {
                effect.GetComponent<UiEffectLoadPanel>().Release();
            }
            if (effectBoom != null && effectBoom.GetComponent<UiEffectLoadPanel>() != null)
            {
                effectBoom.GetComponent<UiEffectLoadPanel>().Release();
            }
            if (effectBox != null && effectBox.GetComponent<UiEffectLoadPanel>() != null)
            {
                effectBox.GetComponent<UiEffectLoadPanel>().Release();
            }
           
            m_aInfo = null;
            base.Release();
        }

        public void SetUp(CRoleAcupoint info, bool isBox = false)
        {
            // A null info changes nothing, so whatever was shown before stays on screen.
            if (info == null)
            {
                return;
            }
            m_aInfo = info;

            // When isBox is false, only effect is turned on or off, and effectBox is left as it
            // is. When isBox is true it is the other way round.
            if (isBox == false)
            {
                // A LightUpNum of exactly 1 counts as lit. Any other value, including 0 or 2,
                // hides the image and the effect.
                if (info.LightUpNum == 1)
                {
                    CommonDesigner.SetObjectVisable(lightUpSprite, true);
                    CommonDesigner.SetObjectVisable(effect, true);
                    // The visibility helper and the effect loader are both set, so the GameObject
                    // and its loaded effect match.
                    if (effect != null && effect.GetComponent<UiEffectLoadPanel>() != null)
                    {
                        effect.GetComponent<UiEffectLoadPanel>().SetActive(true);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(effect, false);
                    if (effect != null && effect.GetComponent<UiEffectLoadPanel>() != null)
                    {
                        effect.GetComponent<UiEffectLoadPanel>().SetActive(false);
                    }
                    CommonDesigner.SetObjectVisable(lightUpSprite, false);
                }
            }
            else
            {
                if (info.LightUpNum == 1)
                {
                    CommonDesigner.SetObjectVisable(lightUpSprite, true);
                    CommonDesigner.SetObjectVisable(effectBox, true);
                    if (effectBox != null && effectBox.GetComponent<UiEffectLoadPanel>() != null)
                    {
                        effectBox.GetComponent<UiEffectLoadPanel>().SetActive(true);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(effectBox, false);
                    if (effectBox != null && effectBox.GetComponent<UiEffectLoadPanel>() != null)
                    {
                        effectBox.GetComponent<UiEffectLoadPanel>().SetActive(false);
                    }
                    CommonDesigner.SetObjectVisable(lightUpSprite, false);
                }
            }
        }

        /// <summary>
        /// Nothing here hides the explosion again except Init and Release, so it stays visible
        /// after SetUp calls.
        /// </summary>
        public void PlayBoomEffect()
        {
            CommonDesigner.SetObjectVisable(effectBoom, true);
            if (effectBoom != null && effectBoom.GetComponent<UiEffectLoadPanel>() != null)
            {
                effectBoom.GetComponent<UiEffectLoadPanel>().SetActive(true);
            }
        }
    }
}

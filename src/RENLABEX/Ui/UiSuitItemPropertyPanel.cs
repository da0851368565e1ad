/*
 * Fills one row of a suit or level property list: a condition text, the property name and its
 * value, each built from an active or an inactive string ID. It also holds an activation effect
 * object, which Init and Release hide and PlayActivatePropEffect restarts.
 */
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    
    public class UiSuitItemPropertyPanel : NGUIPanelBase
    {
        [SerializeField, Header("条件Label")]
        public UILabel conditionlabel = null;

        [SerializeField, Header("属性Label")]
        public UILabel proplabel = null;

        [SerializeField, Header("属性值")]
        public UILabel propNum = null;

        [SerializeField, Header("属性激活特效")]
        public Transform activatePropEffect;

        public override void Init()
        {
            // The activation effect starts hidden and is shown only by PlayActivatePropEffect.
            activatePropEffect.SetObjectVisable(false);
            base.Init();
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_itemCount">条件套装件数</param>
        /// <param name="_proid">属性Id</param>
        /// <param name="_num">属性数值</param>
        public void SetData(int _itemCount,int _proid,int _num,Property_Type _type,bool _isActive)
        {
            // A Suit row puts the piece count into the condition text and a Level row clears it;
            // any other type leaves the condition text as it was.
            if(_type==Property_Type.Suit)
            {
                if(conditionlabel!=null)
                {
                    conditionlabel.text = CTools.GetTextByStrID(_isActive? 90200171:90200219, _itemCount);
                }
            }else if(_type==Property_Type.Level)
            {
                if (conditionlabel != null)
                {
                    conditionlabel.text = string.Empty;
                }
            }


            PropertyData _propData;
            // The name is set only when the property ID is in the table; otherwise the label keeps
            // its previous text.
            if (AData<PropertyData>.Dict.TryGetValue(_proid, out _propData))
            {
                if(proplabel!=null)
                {
                    proplabel.text= CTools.GetTextByStrID(_isActive ? 90200221 : 90200222, _propData.clt_show);
                }
            }

            if(propNum!=null)
            {
                // The value uses the same active or inactive format as the name; for example, _num
                // 12 is passed in as "+12".
                propNum.text=CTools.GetTextByStrID(_isActive ? 90200221 : 90200222, "+"+_num);
            }
        }

        /// <summary>
        /// 播放属性激活特效
        /// </summary>
        public void PlayActivatePropEffect()
        {
            activatePropEffect.SetObjectVisable(true);
            if (activatePropEffect !=null&& activatePropEffect.GetComponent<UiEffectLoadPanel>()!=null)
            {
                var _uiEffectLoadPanel = activatePropEffect.GetComponent<UiEffectLoadPanel>();
                // Turning the effect panel off and then on makes it play again from the start.
                _uiEffectLoadPanel.SetActive(false);
                _uiEffectLoadPanel.SetActive(true);
            }
        }

        /// <summary>
        /// 隐藏属性激活特效
        /// </summary>
        public void ReleaseEffect()
        {
            activatePropEffect.SetObjectVisable(false);
            if (activatePropEffect != null && activatePropEffect.GetComponent<UiEffectLoadPanel>() != null)
            {
                // The effect panel is released after the object is hidden.
                activatePropEffect.GetComponent<UiEffectLoadPanel>().Release();
            }
        }

        public override void Release()
        {
            ReleaseEffect();
            base.Release();
        }

    }
}

/*
 * Shows one attribute row: a name taken from the PropertyData table by id, the current value, a
 * previewed increase, an up arrow when that increase is positive, and an optional upgrade effect.
 * SetUp stores the id, then assigns CurVal and AddVal through their setters so each refreshes its
 * own label, and sets the name last. Release hides only the effect.
 */
using LiteCommon;
using RENLABEX.Game;
using RENLABEX.Data;
using UnityEngine;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性预览Panel
    /// </summary>
    public class UiFuncTemplatePropertyModelPanel : NGUIPanelBase
    {
        /// <summary>
        /// 属性名
        /// </summary>
        [HeaderAttribute("属性名")]
        [SerializeField]
        private UILabel m_lbProName;
        /// <summary>
        /// 属性值
        /// </summary>
        [HeaderAttribute("属性值")]
        [SerializeField]
        private UILabel m_lbProVal;
        /// <summary>
        /// 加成
        /// </summary>
        [HeaderAttribute("预览增加值")]
        [SerializeField]
        private UILabel m_lbAddVal;


        /// <summary>
        /// Key into the PropertyData table; it stays 0 until SetUp is called.
        /// </summary>
        private int m_nPropId = 0;

        private int m_nCurVal = 0;

        private int m_nAddVal = 0;


        [HeaderAttribute("箭头")]
        [SerializeField]
        private GameObject m_objUpIcon;

        [HeaderAttribute("特效挂点")]
        [SerializeField]
        private GameObject m_objEffectAttachment = null;
        /// <summary>
        /// 属性Id
        /// </summary>
        public int PropId
        {
            get { return m_nPropId; }
        }


        /// <summary>
        /// 当前值
        /// </summary>
        public int CurVal
        {
            get
            {
                return m_nCurVal;
            }
            set
            {
                m_nCurVal = value;
                SetPropValue();
            }
        }


        /// <summary>
        /// 增加值
        /// </summary>
        public int AddVal
        {
            get { return m_nAddVal; }
            // The arrow appears only for a positive increase; a negative value still shows its
            // number, but with no arrow.
            set { m_nAddVal = value; SetAddVal(); CTools.SetActive(m_objUpIcon, m_nAddVal > 0); }
        }

        PropertyData vProperty;

        public PropertyData m_aPropData
        {
            get
            {
                // Every read looks the id up in the table anew, with vProperty serving only as the
                // out target; the result is null when the id is absent.
                if (LiteExtra.AData<PropertyData>.Dict.TryGetValue(this.m_nPropId, out vProperty))
                {
                    return vProperty;
                }
                return null;
            }
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        void SetProName()
        {
            if (m_lbProName != null)
            {
                // The name is the clt_show field of the table row for the current id.
                m_lbProName.text = m_aPropData.clt_show;
            }
        }


        /// <summary>
        /// 设置属性值
        /// </summary>
        void SetPropValue()
        {
            if (m_lbProVal != null)
            {
                m_lbProVal.text = this.m_nCurVal.ToString();
            }
        }

        /// <summary>
        /// 设置增加值
        /// </summary>
        void SetAddVal()
        {
            if (m_lbAddVal != null)
            {
                string sValue = string.Empty;
                // A zero increase leaves the label blank rather than showing "0"; 5 shows "5" and
                // -3 shows "-3".
                if (m_nAddVal != 0)
                {
                    sValue = this.m_nAddVal.ToString();
                }
                m_lbAddVal.text = sValue;
            }
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="_nPropId">属性Id</param>
        /// <param name="_nVal">属性值</param>
        /// <param name="_nAddVal">增加值</param>
        public void SetUp(int _nPropId,int _nVal,int _nAddVal)
        {
            this.m_nPropId = _nPropId;
            // The id is stored before the setters run, and the name is set last so the table
            // lookup uses the new id.
            this.CurVal = _nVal;
            this.AddVal = _nAddVal;
            this.SetProName();
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="propInfo"></param>
        public void SetUp(TempPropDetail propInfo)
        {
            // The int casts drop any fractional part of the value and change.
            SetUp(propInfo.PropId, (int)propInfo.PropValue,(int)propInfo.ChangeValue);
        }

        /// <summary>
        /// 显示升级特效
        /// </summary>
        public void ShowEffect(bool bIsShow = true)
        {
            if (m_objEffectAttachment != null)
            {
                // Turning the effect off before on restarts it even when it is already active.
                m_objEffectAttachment.SetActive(false);
                if(bIsShow)
                 m_objEffectAttachment.SetActive(true);
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            // Only the effect is hidden; the labels keep their last text until the next SetUp.
            if (m_objEffectAttachment != null)
            {
                m_objEffectAttachment.SetActive(false);
            }
        }

    }
}

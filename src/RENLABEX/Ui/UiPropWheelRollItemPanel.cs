/*
 * One cell of the property wheel. SetData stores the cell's angle and fills its labels, taking the
 * name from the PropertyData table. SetRotateEffect then turns the cell's effect on or off from
 * the pointer's rotation. Init and Release both hide the effect, so a reused cell starts dark.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性转盘上的一格：属性名字和数值，摆在转盘的角度上；指针转到这一格时亮起
    /// </summary>
    public class UiPropWheelRollItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("属性名字")]
        private UILabel m_uiLabelName = null;
        [SerializeField, Tooltip("属性数值")]
        private UILabel m_uiLabelValue = null;
        [SerializeField, Tooltip("指针经过时的特效")]
        private GameObject m_objRotateEffect = null;

        // 这一格在转盘上的角度
        private float m_fAngle;

        public override void Init()
        {
            base.Init();
            CommonDesigner.SetObjectVisable(m_objRotateEffect, false);
        }

        public override void Release()
        {
            CommonDesigner.SetObjectVisable(m_objRotateEffect, false);
            base.Release();
        }

        /// <summary>
        /// 设置属性和这一格的角度
        /// </summary>
        public void SetData(IdAndFloatValue aProp, float fAngle)
        {
            // The angle is stored before the null check, so a null prop still sets the cell's
            // angle while its labels keep their old text.
            m_fAngle = fAngle;
            if (aProp == null)
            {
                return;
            }
            PropertyData aPropertyData = null;
            AData<PropertyData>.Dict.TryGetValue(aProp.nID, out aPropertyData);
            if (m_uiLabelName != null && aPropertyData != null)
            {
                m_uiLabelName.text = aPropertyData.clt_show;
            }
            if (m_uiLabelValue != null)
            {
                m_uiLabelValue.text = aProp.fValue.ToString();
            }
        }

        /// <summary>
        /// 指针角度落在这一格的范围内（角度差不超过半格）时显示特效
        /// </summary>
        public void SetRotateEffect(float fCurRotateZ, float fHalfAngle)
        {
            // DeltaAngle gives the shortest signed difference, so wrap-around works: a rotation of
            // 350 and a cell angle of 15 (target -15) gives 5.
            float fDelta = Mathf.Abs(Mathf.DeltaAngle(fCurRotateZ, -m_fAngle));
            CommonDesigner.SetObjectVisable(m_objRotateEffect, fDelta <= fHalfAngle);
        }
    }
}

/*
 * Shows one property row for an eight-diagram panel: an optional condition line, the property name
 * and its value, and, for the QianghuaAddProp type, a temporary display of the increased value.
 * SetData picks the text for each label from the row type and the PropertyData entry for the given
 * id. When the new value differs from the old one, it shows m_ObjUpRoot with the new value and
 * schedules OnReSet 1.5 seconds later, which hides that root and copies the new value into the
 * main value label. Init should run first so the increase root starts hidden.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 八卦盘属性Panel
    /// </summary>
    public class UiEightDiagramPropertyPanel : NGUIPanelBase
    {
        #region 提示Label
        [SerializeField]
        [Header("条件Label")]
        public UILabel m_ConditionLabel;     
        [SerializeField]
        [Header("属性Label")]          
        public UILabel m_Proplabel;        
        [SerializeField]
        [Header("属性值")]
        public UILabel m_PropNum;
        [SerializeField]
        [Header("增长的属性根节点")]       
        public GameObject m_ObjUpRoot;
        [SerializeField]
        [Header("增长的属性值")]      
        public UILabel m_PropNewNum;      
        #endregion

        public override void Init()
        {
            base.Init();
            CommonDesigner.SetObjectVisable(m_ObjUpRoot, false);
        }

        public void SetData(int _itemCount, int _proid, int _num, EDProperty_Type _type, bool _isActive = true, int _oldPropNum = 0)
        {
            // Cancels any OnReSet still pending from an earlier call, so an old 1.5 second timer
            // cannot hide the increase root or overwrite the value label after new data arrives.
            TimeCallBack.StopAllSelf(this);

            // Only ConditionSuitProp rows show condition text; every other type clears the label
            // so a reused row keeps no stale condition.
            if (_type == EDProperty_Type.ConditionSuitProp)
            {
                if (m_ConditionLabel != null)
                    m_ConditionLabel.text = CTools.GetTextByStrID(_isActive ? 90200715 : 90200760,_itemCount);
            }
            else
            {
                if (m_ConditionLabel != null)
                    m_ConditionLabel.text = string.Empty;
            }
            Data.PropertyData data;
            // If _proid is not in PropertyData.Dict, the property and value labels keep whatever
            // they showed before.
            if(Data.PropertyData.Dict.TryGetValue(_proid,out data))
            {
                if (_type == EDProperty_Type.QianghuaAddProp)
                {
                    if (m_Proplabel != null)
                        m_Proplabel.text = CTools.GetTextByStrID(_isActive ? 90200716 : 90200717, data.clt_show);
                    if (m_PropNum != null)
                        m_PropNum.text = CTools.GetTextByStrID(_isActive ? 90200716 : 90200717, _oldPropNum);  
                    if (_num != _oldPropNum)
                    {                        
                        CommonDesigner.SetObjectVisable(m_ObjUpRoot, true);                             
                        if(m_PropNewNum!=null)
                            m_PropNewNum.text = CTools.GetTextByStrID(_isActive ? 90200716 : 90200717, _num);
                        // The reset is only scheduled when the value changed; with equal values
                        // the row shows the old value, which is also the current one.
                        TimeCallBack.BeginForNormalCallBack(this, 1.5f, OnReSet);
                    }                  
                }
                else
                {
                    // Other row types never show the increase display and prefix the value with a
                    // plus sign.
                    CommonDesigner.SetObjectVisable(m_ObjUpRoot, false);
                    if (m_Proplabel != null)
                    m_Proplabel.text = CTools.GetTextByStrID(_isActive ? 90200716 : 90200717, data.clt_show);                    
                    if (m_PropNum != null)
                    m_PropNum.text = CTools.GetTextByStrID(_isActive ? 90200716 : 90200717, "+" + _num);
                }
            }
           
        }

        /// <summary>
        /// Timer target for the reset; copying the increase label's text leaves the row showing the
        /// new value once the increase root is hidden.
        /// </summary>
        void OnReSet(object iTarget)
        {
            CommonDesigner.SetObjectVisable(m_ObjUpRoot, false);
            if (m_PropNum != null && m_PropNewNum != null)
                m_PropNum.text = m_PropNewNum.text;
        }

        public override void Release()
        {
            base.Release();
        }
    }
}

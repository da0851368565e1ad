/*
 * Displays one property row: a name, a value and an optional next-level value. SetPropItem looks
 * the name up by id in the PropertyData table, and SetPowerItem resolves the name as a text id.
 * SetPropAndNextPropItem fills the same row and shows the next-level root only when the next value
 * is nonzero. Init hides that root, so rows filled by the other two setters never show it.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

/************************************************
*功能说明 :兵佣属性提升界面
************************************************/

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiBingYongPropertyItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性名")]
        private UILabel propertyName = null;

        [SerializeField]
        [Tooltip("属性值")]
        private UILabel propertyValue = null;

        [SerializeField]
        [Tooltip("下一级Root")]
        private GameObject uiRootObj = null;
        [SerializeField]
        [Tooltip("下一级属性值")]
        private UILabel nextPropertyValue = null;

        public override void Init()
        {
            base.Init();
            CTools.SetActive(this.uiRootObj, false);
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetPropItem(int propId,int value)
        {
            if(propertyName !=null)
            {
                PropertyData data =null;
                // An id not found in the table keeps the old name text, while the value below
                // still updates.
                if(AData<PropertyData>.Dict.TryGetValue(propId,out data))
                {
                    propertyName.text = data.clt_show;
                }
            }
            if(propertyValue != null)
            {
                propertyValue.text = value.ToString();
            }
        }

        public void SetPowerItem(int nameId, int value)
        {
            if (propertyName != null)
            {
                propertyName.text = CTools.GetTextByStrID( nameId);
            }
            if (propertyValue != null)
            {
                propertyValue.text = value.ToString();
            }
        }

        public void SetPropAndNextPropItem(IdAndIntValue curProp, int nextPropValue)
        {
            // A next value of 0 hides the whole next-level root, while a value of 5 shows it with
            // the text "5".
            CTools.SetActive(this.uiRootObj, nextPropValue != 0);

            if (propertyName != null)
            {
                PropertyData data = null;
                if (AData<PropertyData>.Dict.TryGetValue(curProp.nID, out data))
                {
                    propertyName.text = data.clt_show;
                }
            }
            if (propertyValue != null)
            {
                propertyValue.text = curProp.nValue.ToString();
            }
            if(nextPropertyValue != null)
            {
                // The text is written even when the root is hidden.
                nextPropertyValue.text = nextPropValue.ToString();
            }
            
        }
    }
}

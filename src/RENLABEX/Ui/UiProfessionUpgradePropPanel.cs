/*
 * One row of the upgrade property table. InitItem fills the icon, name, current and next value,
 * and shows the flag when the next value is new. SetItem and the click path instead keep a
 * ProfessionFormulaData, show its iId as the name and pass it to OnClickEvent.
 */
using RENLABEX.Data;
using System;
using UnityEngine;


namespace RENLABEX.Ui
{
    public class UiProfessionUpgradePropPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("图标")]
        UISprite icon;
        [SerializeField, Tooltip("属性名称")]
        UILabel nameLabel;
        [SerializeField, Tooltip("原有属性值")]
        UILabel oldPropLabel;
        [SerializeField, Tooltip("更新属性值")]
        UILabel newPropLabel;
        [SerializeField, Tooltip("更新标记")]
        GameObject newFlagObj;
        [Header("事件挂点"), SerializeField, Tooltip("按住属性挂点")]
        GameObject clickBtn;
        private UiProfessionDetailLogic m_logic;
        
        private ProfessionFormulaData data;
        public Action<ProfessionFormulaData> OnClickEvent;
        public override void Init()
        {
            m_logic = (UiProfessionDetailLogic)base.UiLogic;
           
            // The whole row becomes the click target, replacing any clickBtn set in the inspector,
            // so the null check below always passes.
            clickBtn = gameObject;
            if (clickBtn!=null)
            {
                ToolsForUI.AddClickEvent(clickBtn, OnClickItem);
            }
            base.Init();
        }

        public override void Release()
        {
            // Dropping the handler stops clicks after Release from reaching the old listener.
            OnClickEvent = null;
            base.Release();
        }

        public void SetItem(ProfessionFormulaData data)
        {
            this.data = data;
            if (nameLabel != null)
            {
                nameLabel.text = data.iId.ToString();
            }
        }

        void OnClickItem(GameObject go)
        {
            if (OnClickEvent != null)
            {
                OnClickEvent.Invoke(data);
            }
        }

        /// <summary>
        /// 初始化属性
        /// </summary>
        public void InitItem(
            int propIconId,string propName, int curValue, int nextValue)
        {
            SetIcon(icon, propIconId);
            if (nameLabel!=null)
            {
                nameLabel.text = propName;
            }
            if (oldPropLabel!=null)
            {
                oldPropLabel.text = curValue.ToString();
            }
            if (newPropLabel!=null)
            {
                newPropLabel.text = nextValue.ToString();
            }
            if (newFlagObj!=null)
            {
                // Shown only for a positive next value that differs from the current one: current
                // 50 and next 60 shows it, while a next value of 0, or one equal to the current
                // value, hides it.
                newFlagObj.SetActive(nextValue > 0 && nextValue != curValue);
            }
        }
    }
}

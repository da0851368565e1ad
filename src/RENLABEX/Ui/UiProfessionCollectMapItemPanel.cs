/*
 * One map entry. It shows the map name, hides itself when given no map, and forwards taps to
 * OnClickEvent with the map it stored.
 */
using System;
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiProfessionCollectMapItemPanel : NGUIPanelBase
    {
        [SerializeField, Tooltip("名称")]
        UILabel nameLabel;

        [Header("事件挂点")]
        [SerializeField, Tooltip("点击查看按钮事件")]
        GameObject clickBtn;

        WorldData data;

        public Action<WorldData> OnClickEvent;

        public override void Init()
        {
            ToolsForUI.AddClickEvent(clickBtn, OnClickItem);
            base.Init();
        }

        public void SetItem(WorldData data)
        {
            this.data = data;
            // The active state follows data, so empty slots drop out of view.
            gameObject.SetActive(data != null);
            if (data != null && nameLabel != null)
            {
                nameLabel.text = data.name;
            }
        }

        void OnClickItem(GameObject go)
        {
            if (OnClickEvent != null)
            {
                OnClickEvent(data);
            }
        }

        public override void Release()
        {
            // Dropping the subscriber releases the owner's handler; later clicks do nothing until
            // something subscribes again.
            OnClickEvent = null;
            base.Release();
        }
    }
}

/*
 * Shows a pickable list of the logic's arrPetModel. On each show it creates one const_StrItem
 * panel per pet under the table, toggles the no-data label when the list is empty, then re-lays
 * out and resets the scroll view. Selection is owned by the logic: a click calls ClickPet, then
 * reads GetChoicePet back for the cell's look. The add button forwards to OnClickAdd and the close
 * button closes the window.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class UiPetSelectPetDesigner : NGUIDesignerBase
    {
        [HeaderAttribute("列表")]
        [SerializeField]
        private UITable uiPetGrid;

        [HeaderAttribute("关闭按钮")]
        [SerializeField]
        private GameObject closeBtn;
        [HeaderAttribute("加入按钮")]
        [SerializeField]
        private GameObject addBtn;
        [HeaderAttribute("没有数据时显示的label")]
        [SerializeField]
        private GameObject notDataLabel;
        UiPetSelectPetLogic logic;
        List<CPetModel> curPetModels;
        List<UiPetListModelPanel> petModelList;

        public override void Init()
        {
            logic = UiLogic as UiPetSelectPetLogic;

            UIEventListener.Get(addBtn).onClick = OnAddBtn_Click;
            UIEventListener.Get(closeBtn).onClick = (GameObject go) => { logic.Close(); };
            base.Init();
        }
        public override void Release()
        {
            base.Release();
            // Removes the created panels through the logic and drops the cached model list.
            ToolsForUI.ClearPanelList(ref petModelList, logic);
            curPetModels = null;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if(petModelList == null)
            {
                petModelList = new List<UiPetListModelPanel>();
            }
            petModelList.Clear();
            if(notDataLabel != null)
            {
                notDataLabel.SetActive(logic.arrPetModel.Count == 0);
            }
            // Each pet gets a newly instantiated panel. A panel without UiPetListModelPanel is
            // still added to the list as null but is not set up.
            for (int i=0;i< logic.arrPetModel.Count;i++)
            {
                CPetModel model = logic.arrPetModel[i];
                GameObject petModel = logic.AddPanelWithPath(logic.const_StrItem, uiPetGrid.transform);
                petModel.transform.localPosition = Vector3.zero;
                petModel.transform.localScale = Vector3.one;
                UiPetListModelPanel item = petModel.GetComponent<UiPetListModelPanel>();
                petModelList.Add(item);
                if (item != null)
                {
                    item.SetUp(model, OnPetModelClickCallback);
                }
            }
            uiPetGrid.Reposition();
            // The scroll view is reset after Reposition, so it measures the new layout.
            uiPetGrid.GetComponentInParent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// 宠物被点击的回调
        /// </summary>
        /// <param name="petModel">被点击的宠物</param>
        /// <param name="self">被点击的宠物的UI</param>
        private void OnPetModelClickCallback(CPetModel petModel, UiPetListModelPanel self)
        {
            // The selected look is read back after ClickPet, so the cell reflects whatever the
            // logic decided.
            logic.ClickPet(petModel);
            self.SetSelectState(logic.GetChoicePet(petModel));
        }

        private void OnAddBtn_Click(GameObject go)
        {
            logic.OnClickAdd();
        }
    }
}

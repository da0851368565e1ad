/*
 * Shows one of four result views, chosen by the logic's StoneResultType: a confirm prompt with a
 * checkbox, a success list of items, a single-item success icon, or a failure panel. ShowFinished
 * switches the four root objects so that only the matching one is active, then ShowUi fills that
 * view and hooks up its buttons. Each button forwards to a method on the logic. The success list
 * is filled by RENLABEXListControl, which calls SetUp for each index; SetUp reuses queued cells
 * before loading the prefab, and Release hands list cells back to the logic. Init must run before
 * ShowFinished, because uiLogic is assigned there.
 */
using RENLABEX;
using RENLABEX.Game;
using UnityEngine;
using RENLABEX.Ui;
namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneResultDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("合成提示根节点")]
        private GameObject heChengTipRoot;

        [SerializeField]
        [Tooltip("合成提示文字")]
        private UILabel heChengTipLabel;

        [SerializeField]
        [Tooltip("不再显示")]
        private UIToggle dontShowToggle;

        [SerializeField]
        [Tooltip("合成提示确定按钮")]
        private GameObject heChengTipEnterBtn;

        [SerializeField]
        [Tooltip("合成提示取消按钮")]
        private GameObject heChengTipCancelBtn;

        [SerializeField]
        [Tooltip("合成成功根节点")]
        private GameObject heChengSuccessRoot;

        [SerializeField]
        [Tooltip("合成成功列表")]
        private RENLABEXListControl heChengSuccessControlList;

        [SerializeField]
        [Tooltip("合成成功确定按钮")]
        private GameObject heChengSuccessEnterBtn;

        [SerializeField]
        [Tooltip("合成成功继续按钮")]
        private GameObject heChengSuccessContinueBtn;

        [SerializeField]
        [Tooltip("精炼成功根节点")]
        private GameObject jingLianSuccessRoot;

        [SerializeField]
        [Tooltip("精炼成功图标")]
        private UiCommonSmallItemPanel jingLianSuccessItem;

        [SerializeField]
        [Tooltip("精炼成功确定按钮")]
        private GameObject jingLianSuccessEnterBtn;

        [SerializeField]
        [Tooltip("精炼成功继续按钮")]
        private GameObject jingLianSuccessContinueBtn;

        [SerializeField]
        [Tooltip("精炼失败根节点")]
        private GameObject heChengFailedRoot;

        /// <summary>
        /// Cast from UiLogic in Init without a check; every later method reads it.
        /// </summary>
        private UiMountSpiritStoneResultLogic uiLogic;

        public override void Init()
        {
            base.Init();
            uiLogic = (UiMountSpiritStoneResultLogic)UiLogic;
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            // Each root is compared against the same type, so at most one is active, and a type
            // outside these four hides them all.
            CTools.SetActive(heChengTipRoot,uiLogic.StoneResultType==SpiritStoneResultType.TipHeChengResult);
            CTools.SetActive(heChengSuccessRoot,uiLogic.StoneResultType==SpiritStoneResultType.HechengSuccess);
            CTools.SetActive(jingLianSuccessRoot,uiLogic.StoneResultType==SpiritStoneResultType.JinglianSucess);
            CTools.SetActive(heChengFailedRoot,uiLogic.StoneResultType==SpiritStoneResultType.CombineFail);
            ShowUi();
        }

        private void ShowUi()
        {
            switch (uiLogic.StoneResultType)
            {
                case SpiritStoneResultType.TipHeChengResult:
                    ShowHechengTip();
                    break;
                case SpiritStoneResultType.HechengSuccess:
                    ShowHeChengSuccess();
                    break;
                case SpiritStoneResultType.JinglianSucess:
                    ShowJingLianSuccess();
                    break;
                case SpiritStoneResultType.CombineFail:
                    // A failure only needs its root shown, so nothing is filled here.
                    break;
            }
        }

        private void ShowHechengTip()
        {
            if (dontShowToggle!=null)
            {
                // optionCanBeNone lets the checkbox be switched off, and Set(true) makes it start
                // checked.
                dontShowToggle.optionCanBeNone = true;
                dontShowToggle.Set(true);
                UIEventListener.Get(dontShowToggle.gameObject).onClick = OnClickAutoSelected;
            }

            if (heChengTipLabel!=null)
            {
                RENLABEX.Data.ItemBaseData item = null;
                // The item found by uiLogic.hechengid supplies the name, and hechengnum supplies
                // the count, for text string 90300186.
                LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(uiLogic.hechengid, out item);
              heChengTipLabel.text=   CTools.GetTextByStrID(90300186, uiLogic.hechengnum, item.name);
            }

            if (heChengTipEnterBtn != null)
            {
                UIEventListener.Get(heChengTipEnterBtn).onClick = OnClickTipEnterBtn;
            }

            if (heChengTipCancelBtn!=null)
            {
                UIEventListener.Get(heChengTipCancelBtn).onClick = OnClickTipCancelBtn;
            }
            if (dontShowToggle != null)
            {
                Debug.Log(dontShowToggle.value);
            }
        }

        private void OnClickAutoSelected(GameObject go)
        {
            if (dontShowToggle!=null)
            {
      

            }
        }

        private void OnClickTipEnterBtn(GameObject go)
        {
            if (dontShowToggle!=null)
            {
               // The checkbox state is read only when confirming and is stored in todayNotOpen
               // before the logic handles the confirm; cancelling does not store it.
               uiLogic.todayNotOpen =  dontShowToggle.value;
            }
            uiLogic.OnClickTipEnterBtn();
        }

        private void OnClickTipCancelBtn(GameObject go)
        {
            uiLogic.OnClickTipCancelBtn();
        }

        private void ShowHeChengSuccess()
        {
            if (heChengSuccessControlList!=null)
            {
                // SetUp must be assigned before RefreshCellCount and Refresh, because the list
                // builds its cells through it.
                heChengSuccessControlList.EventSetupObj = SetUp;
            }

            if (heChengSuccessEnterBtn!=null)
            {
                UIEventListener.Get(heChengSuccessEnterBtn).onClick = OnClickHeChengRstEnterBtn;
            }

            if (heChengSuccessContinueBtn!=null)
            {
                UIEventListener.Get(heChengSuccessContinueBtn).onClick = OnClickHeChengRstContinueBtn;
            }

            // One cell is made per entry in hechengItems.
            heChengSuccessControlList.RefreshCellCount(uiLogic.hechengItems.Count, true, true);
            heChengSuccessControlList.Refresh(true);
        }

        private GameObject SetUp(int nIndex)
        {
            GameObject cell = null;
            // A queued cell is reused when one is available; the prefab is loaded under the list
            // only when the queue is empty or yields null.
            if (heChengSuccessControlList.CellQueue.Count > 0)
            {
                cell = heChengSuccessControlList.CellQueue.Dequeue();
            }

            if (cell == null)
            {
                cell = uiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab", heChengSuccessControlList.transform);
            }

            if (cell != null)
            {
                var panel = cell.GetComponent<UiCommonSmallItemPanel>();
                // Init and SetupData run on every call, so a reused cell is refilled with the item
                // at nIndex.
                panel.UiLogic = uiLogic;
                panel.Init();
                panel.SetupData(uiLogic.hechengItems[nIndex]);
            }

            // Returns null if the prefab could not be loaded.
            return cell;
        }

        public void OnClickHeChengRstEnterBtn(GameObject go)
        {
            uiLogic.OnClickHeChengRstEnterBtn();
        }

        public void OnClickHeChengRstContinueBtn(GameObject go)
        {
            uiLogic.OnClickHeChengRstContinueBtn();
        }

        private void ShowJingLianSuccess()
        {
            // Only the first result is shown. With an empty result list the icon is left as it
            // was, but the buttons below are still wired.
            if (jingLianSuccessItem!=null&& uiLogic.resultInfos.Count>0)
            {
                var itemInfo = uiLogic.resultInfos[0];
                jingLianSuccessItem.UiLogic = uiLogic;
                jingLianSuccessItem.Init();
                jingLianSuccessItem.SetData(itemInfo.aModelData);
                // Clicking the icon calls uiLogic.MoudlePlay.
                jingLianSuccessItem.AddClickEvent(uiLogic.MoudlePlay, uiLogic);
            }

            if (jingLianSuccessEnterBtn!=null)
            {
                 UIEventListener.Get(jingLianSuccessEnterBtn).onClick = OnClickJingLianSuccessEnterBtn;
            }

            if (jingLianSuccessContinueBtn!=null)
            {
                UIEventListener.Get(jingLianSuccessContinueBtn).onClick = OnClickJingLianSuccessContinueBtn;
            }
        }

        private void OnClickJingLianSuccessEnterBtn(GameObject go)
        {
            uiLogic.OnClickJingLianEnterBtn();
        }

        private void OnClickJingLianSuccessContinueBtn(GameObject go)
        {
            uiLogic.OnClickJingLianContinueBtn();
        }

        public override void Release()
        {
            if (heChengSuccessControlList!=null)
            {
                // The list passes each of its cells to ReleaseListObj, which removes the cell
                // through the logic; this happens before base.Release.
                heChengSuccessControlList.Release(ReleaseListObj);
            }
            base.Release();
        }

        private void ReleaseListObj(GameObject obj)
        {
            uiLogic.RemovePanel(obj);
        }

    }
}

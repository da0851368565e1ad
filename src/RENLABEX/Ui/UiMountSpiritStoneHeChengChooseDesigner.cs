/*
 * Fills the window where the player picks one special item for spirit stone combining. SetUp
 * clears the list and sizes it to the SpiritStoneCombineSCost config, and SetUpObj builds each
 * cell from a pooled or newly loaded prefab. A click on a cell stores its id in specialId. The
 * confirm button hands that id to the window logic.
 */
using UnityEngine;
using RENLABEX.Game;
using System.Collections.Generic;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiMountSpiritStoneHeChengChooseDesigner : NGUIDesignerBase
    {
        #region 序列化字段
        /// <summary>
        /// 高级卷轴列表
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("特殊物品列表")]
        private RENLABEXListControl specialItemControlList;

        /// <summary>
        /// 确定按钮
        /// </summary>
        [UnityEngine.SerializeField, Tooltip("确定按钮")]
        private GameObject enterBtn;


        #endregion


        #region 成员字段

        /// <summary>
        /// Id of the chosen special item; 0 means none is chosen, and Release resets it to 0.
        /// </summary>
        public int specialId = 0;

        /// <summary>
        /// 窗口逻辑
        /// </summary>
        private UiMountSpiritStoneHeChengChooseLogic uiLogic;

        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            uiLogic = (UiMountSpiritStoneHeChengChooseLogic)UiLogic;
            SetUp();
        }

        public override void Release()
        {           
            //释放列表
            if (specialItemControlList != null)
            {
                // Each cell is handed to ReleaseListObj, which removes it through the window
                // logic.
                specialItemControlList.Release(ReleaseListObj);
            }            
            specialId = 0;
            base.Release();
        }

        /// <summary>
        /// 设置内容
        /// </summary>
        public void SetUp()
        {
            //释放列表
            if (specialItemControlList != null)
            {
                // Clears cells left from an earlier setup before the list is rebuilt.
                specialItemControlList.Release(ReleaseListObj);
            }

            //点击确定按钮
            if (enterBtn != null)
            {
                UIEventListener.Get(enterBtn).onClick = ClickEnterBtn;
            }

            //高级卷轴列表设置
            if (specialItemControlList != null)
            {
                // The list calls SetUpObj once per cell index to get that cell's object.
                specialItemControlList.EventSetupObj = SetUpObj;
            }

            //高级卷轴列表刷新
            specialItemControlList.RefreshCellCount(GameConfigData.Get().SpiritStoneCombineSCost.Count);
            // One cell for each SpiritStoneCombineSCost entry, so cell index equals config index.
            specialItemControlList.Refresh();
        }

        /// <summary>
        /// 设置列表节点
        /// </summary>
        /// <param name="nIndex"></param>
        /// <returns></returns>
        private GameObject SetUpObj(int nIndex)
        {
            List<IdAndIntValue> idAndIntValues = GameConfigData.Get().SpiritStoneCombineSCost;
            if (idAndIntValues == null || idAndIntValues.Count == 0)
            {
                // An empty or missing config produces no cell object.
                return null;
            }
            GameObject shortcutPanel = null;
            //从缓冲池弹出数据节点
            if (specialItemControlList != null && specialItemControlList.CellQueue.Count > 0)
            {
                // Reuses a pooled cell before loading a new prefab.
                shortcutPanel = specialItemControlList.CellQueue.Dequeue();
            }
            //新建节点
            if (shortcutPanel == null)
            {
                // Loads a new cell prefab under the list's transform when the pool is empty.
                shortcutPanel = uiLogic.AddPanelWithPathAndLoacalData(
                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_Mounts_ConflictWindow/ChooseWindow_Model.prefab", specialItemControlList.transform);
            }

            int dataID = 0;
            if (shortcutPanel != null)
            {
                var equipChoice = shortcutPanel.GetComponent<UiMountSpiritStoneHeChengSpecialItemPanel>();
                equipChoice.UiLogic = uiLogic;
                equipChoice.Init();
                var iData = idAndIntValues[nIndex];
                dataID = iData.nID;
                // Each cell is set up with its entry's item id, and it shows as selected when that
                // id equals the current specialId.
                equipChoice.Setup(dataID);
                equipChoice.OnClickEvent = OnClickSpecial;
                equipChoice.SetSelected(specialId == dataID);
            }

            return shortcutPanel;
        }

        private void ClickEnterBtn(GameObject go)
        {
            // Sends the chosen id to the logic, or 0 if nothing was picked.
            uiLogic.OnClickEnterBtn(this.specialId);
        }

        private void OnClickSpecial(int special)
        {
            // Only records the id; the selection is acted on when the confirm button is pressed.
            specialId = special;

        }

        private void ReleaseListObj(GameObject obj)
        {
            uiLogic.RemovePanel(obj);
        }



    }
}

/*
 * Displays one map in the one-key find-acupoint and shovel window: its name, a level line, a lock
 * background and a selection toggle. The level line shows a fengshui requirement while the map is
 * locked and the chapter number once it is unlocked. RefreshView stores the WorldData and
 * ChapterData and redraws. Clicking goBox selects this item and hands its WorldData to the owning
 * logic, unless a one-key run is in progress.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTreasureMapItemPanel : NGUIPanelBase
    {
        [SerializeField]
        private UILabel MapName;
        [SerializeField]
        private UILabel MapOpenLevel;
        [SerializeField]
        private RenlabexUISprite UnlockBG;
        [SerializeField]
        private UIToggle SelectionToggle;
        [SerializeField]
        private GameObject goBox;
        
        private WorldData worldData;
        private ChapterData chapterData;
        private UiTreasurOneKeyFindAcupointShovelLogic m_uiLogic;
        
        public override void Init()
        {
            // This is a direct cast, so it throws InvalidCastException if UiLogic is any other
            // logic type.
            m_uiLogic = ((UiTreasurOneKeyFindAcupointShovelLogic)this.UiLogic);
            ToolsForUI.AddClickEvent(this.goBox, OnClickPanel);
            base.Init();
        }

        public void RefreshView(WorldData data, ChapterData _chapterData, bool isSelect = false)
        {
            worldData = data;
            chapterData = _chapterData;
            // With null data, the name, level line and toggle keep their previous state, and
            // worldData is left null.
            if (worldData == null)
                return;
            //找穴和掀穴用地图名称替换id
            MapName.text = data.name;
            LoadFengshuiLevel();
            OnSelection(isSelect);
        }

        /// <summary>
        /// 加载风水师等级需求
        /// </summary>
        public void LoadFengshuiLevel()
        {
            // Stays 0 for any type other than FIND_ACUPOINTS or Shovel, so the comparison below
            // then locks only if FengShuiLevel is negative.
            int fengshui = 0;
            if (m_uiLogic.GetTreasureDataType == TreasureDataType.FIND_ACUPOINTS)
            {
                fengshui = worldData.fjdx_fengshui;
            }
            else if (m_uiLogic.GetTreasureDataType == TreasureDataType.Shovel)
            {
                fengshui = worldData.wb_fengshui;
            }
            //地图显示在没解锁时使用地图开启等级。加锁时替换成风水师等级。
            if (m_uiLogic.MoudlePlay.RoleInfo.FengShuiLevel < fengshui)
            {
                MapOpenLevel.text = CTools.GetTextByStrID(90171980, fengshui);//"风水师等级：{0}";
                UnlockBG.gameObject.SetActive(true);
            }
            else
            {
                UnlockBG.gameObject.SetActive(false);
                MapOpenLevel.text = CTools.GetTextByStrID(90171887, chapterData.chapter_id);//"第{0}章";
            }
        }


        public void OnSelection(bool _bSelect)
        {
            if (this.SelectionToggle == null)
                return;
            this.SelectionToggle.Set(_bSelect);
        }

        public override void Release()
        {
            // This clears the click on the panel's own object and on goBox, where the click was
            // registered in Init.
            UIEventListener.Get(this.gameObject).onClick = null;
            UIEventListener.Get(this.goBox).onClick = null;
            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }

        /// <summary>
        /// 点击item
        /// </summary>
        private void OnClickPanel(GameObject go)
        {
            // Changing the map is refused while OneKeyStatus is EOK_Start, and the toggle is left
            // untouched in that case.
            if(m_uiLogic.OneKeyStatus == E_OneKeyStatus.EOK_Start)
            {
                m_uiLogic.MoudlePlay.ShowNotice(CTools.GetTextByStrID(90171832), (int)UiMainNoticeLogic.ENoticeType.Normal, true, false); //"一键操作中，无法更换地图"
                return;
            }
            // The toggle is set here before the logic is told which map was chosen.
            OnSelection(true);
            m_uiLogic.OnClickChapterMapItem(worldData);
        }
    }
}

/*
 * Shows one union building in a list. SetData stores the building info, fills its name and level
 * and decides the upgrade hint. SetSelectState swaps in the selected or unselected texture, and
 * the click handlers report the stored info or open its help entry. ShowLevelUp loads the level-up
 * effect under its object and Release removes it. SetData must run before SetSelectState and the
 * click handlers, because they read Item_info.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiSingleBuildingItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("建筑名称")]
        UILabel thebuildingName ;

        [SerializeField]
        [Header("建筑等级")]
        UILabel thebuildingLevel ;

        [SerializeField]
        [Header("选中图标")]
        UITexture theSelectSprite ;

        [SerializeField]
        [Header("未选中图标")]
        UITexture theUnSelectSprite ;

        [SerializeField]
        [Header("升级提示图标")]
         GameObject _theUpGradeShow ;

        [SerializeField]
        [Header("被选中图标")]
         GameObject beSelectedIcon ;

        [SerializeField]
        [Header("升级特效")]
        GameObject levelup_obj = null;

        /// <summary>
        /// Passed by ref both to the load in ShowLevelUp and to the remove in Release, so both
        /// calls share the same flag.
        /// </summary>
        bool levelupKey = false;

        /// <summary>
        /// Set by SetData and null before it, so OnClickTheBuildingItem reports null when clicked
        /// before any data is set.
        /// </summary>
        public RENLABEX.Game.TheUnionBuildingInfo Item_info;
        public System.Action<RENLABEX.Game.TheUnionBuildingInfo > OnClickItem;

        public void SetData(RENLABEX.Game.TheUnionBuildingInfo _theInfo) {
            // Hides the level-up effect object before the new item's data is shown.
            CTools.SetActive(levelup_obj, false);

            Item_info = _theInfo;
            SetUIlabel(thebuildingName, _theInfo.BuildingName);
            SetUIlabel(thebuildingLevel, _theInfo.BuildingLevel.ToString());
            if (_theUpGradeShow != null)
            {
                // The hint shows when the building can be upgraded and the union's money is at
                // least the upgrade cost. For a cost of 500, money of 499 hides the hint and money
                // of 500 shows it. A maxed building always hides it.
                _theUpGradeShow.SetActive(_theInfo.IsCanUp && 
                    !(Game.CGameMaster.Instance.MoudlePlay.LogicUnion.playerUnionInfo.UnionMoney < _theInfo.MoneyOf_upgrade ));
                if (_theInfo.isMax)
                {
                    _theUpGradeShow.SetActive(false);
                }
            }
        }
        public void SetSelectState(bool isSelected) {
            if (beSelectedIcon != null)
            {
                beSelectedIcon.SetActive(isSelected);
            }
            // Only the texture for the current state is updated; the other keeps whatever it last
            // showed.
            if (isSelected)
            {
                SetUITexture(theSelectSprite, Item_info.BuildingIconPath_select);
            }
            else {
                SetUITexture(theUnSelectSprite, Item_info.BuildingIconPath_unselect);
            }
        }

        public void ShowLevelUp()
        {
            // The object is switched off around the load and on afterwards, so it ends up active
            // even when SetData had hidden it.
            CTools.SetActive(levelup_obj, false);
            if (levelup_obj != null)
            {
                LoadUiEffect(91101089, levelup_obj.transform, ref levelupKey);
            }
            CTools.SetActive(levelup_obj, true);
        }

        public override void Release()
        {
            if (levelup_obj != null)
            {
                RemoveUiEffect(91101089, levelup_obj.transform, ref levelupKey);
            }
            base.Release();
        }



        private void SetUIlabel(UILabel m_label, string _msg) {
            if (m_label != null) {
                // A null message leaves the label's previous text in place.
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
        }
        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                if (RENLABEX.Data.SourceData.Dict[sourceID] != null)
                {
                    if (RENLABEX.Data.SourceData.Dict[sourceID].SourcePath != null)
                    {
                        SetIcon(m_sprite, RENLABEX.Data.SourceData.Dict[sourceID].SourcePath);
                    }
                }
            }
        }
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
            }
        }
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            // Only ids present in SourceData are applied; other ids leave the texture unchanged.
            if (RENLABEX.Data.SourceData.Dict.ContainsKey(soureID))
            {
                SetTexture(m_texture, RENLABEX.Data.SourceData.Dict[soureID]);
            }
        }
        private void SetUITexture(UITexture m_texture, string path)
        {
            if (path != null)
            {
                SetTexture(m_texture, path);
            }
        }
        [BomberUiMethodEditor]
        private void OnClickTheBuildingItem()
        {
            if (OnClickItem != null) {
                OnClickItem(this.Item_info);
            }
        }

        [BomberUiMethodEditor]
        private void OnClickTheMark()
        {
            Game.CGameMaster.Instance.MoudlePlay.UICommonExplainLogic.Open(Item_info._HelpId);
        }
    }
}

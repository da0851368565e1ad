/*
 * Marks one city on a union map. SetupCityInfo keeps the UnionPositionData, writes the WorldData
 * name for its mapid into both labels, clears the selection mark and moves the panel to
 * cityPosition. SetupSelected later toggles that mark.
 */
namespace RENLABEX.Ui
{
    using Data;
    using LiteExtra;
    using UnityEngine;

    public class UiUnionCityPlacePanel : NGUIDesignerBase
    {
        [SerializeField, Tooltip("选中状态")]
        public GameObject m_uiIsSelected;

        [SerializeField, Tooltip("选中名字")]
        public UILabel m_uiLabelCityNameSelect;
        [SerializeField, Tooltip("名字背景字")]
        public UILabel m_uiLabelCityNameBg;

        public RENLABEX.Data.UnionPositionData GetCityPositionData
        {
            get
            {
                return m_positionData;
            }
        }
        private RENLABEX.Data.UnionPositionData m_positionData;
        //初始化面板
        public void SetupCityInfo(RENLABEX.Data.UnionPositionData _data)
        {
            m_positionData = _data;
            WorldData worldData;
            // If mapid has no WorldData entry, both labels keep their previous text, but the
            // position and the selection mark still update.
            if (AData<WorldData>.Dict.TryGetValue(_data.mapid, out worldData))
            {
                if (m_uiLabelCityNameSelect != null)
                {
                    m_uiLabelCityNameSelect.text = worldData.name;
                }
                if (m_uiLabelCityNameBg != null)
                {
                    m_uiLabelCityNameBg.text = worldData.name;
                }
            }
            m_uiIsSelected.SetActive(false);
            // Only x and y are taken, so z is zero in the parent's local space.
            gameObject.transform.localPosition = new Vector3(_data.cityPosition.x, _data.cityPosition.y);
        }
        //是否选中当前城
        public void SetupSelected(bool select)
        {
            m_uiIsSelected.SetActive(select);
        }
    }
}

/*
 * Shows one union building on the map. SetupItemInfo stores the building info, sets the icon, name
 * and map position from the UnionBuildingData row, and shows the level. Init hooks a click on the
 * collider object. A click passes the stored building ID to EventOnItemClick when a handler is
 * set, so SetupItemInfo must run before the first click.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteCommon;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor(Class = "工会建筑物Panel", Depend = new string[] {})]
	public class UiUnionBuildingPanel : NGUIPanelBase
	{
        [SerializeField]
	    [UnityEngine.Tooltip("弃用")]
	    public int m_aBuildingId;

        [SerializeField]
        [UnityEngine.Tooltip("地标")]
	    private UISprite m_aBuildingIcon;

        [SerializeField]
	    [UnityEngine.Tooltip("名字和等级的基点")]
	    public GameObject m_aBuildingNamePos;

        [SerializeField]
        [UnityEngine.Tooltip("等级label")]
	    private UILabel m_aBuildingLvl;

        [SerializeField]
        [UnityEngine.Tooltip("名字")]
	    private UILabel m_aLabelBuildingName;

        [SerializeField]
        [UnityEngine.Tooltip("此prefab boxCollider")]
	    public GameObject m_aObjBuildingCollider;

        public DelegateOnItemClick EventOnItemClick;

        // Set by SetupItemInfo and read by the click handler.
        private CUnionBuildingInfo m_iBuildingInfo;

		public override void Init()
		{
		    m_aObjBuildingCollider.gameObject.AddClickEvent(OnClickBuilding);
		    base.Init();
		}

	    private void OnClickBuilding(GameObject go)
	    {
	        BLog.E("点击了建筑 id：" + m_iBuildingInfo.m_nBuildingId);
            if (EventOnItemClick != null)
	        {
	            EventOnItemClick(m_iBuildingInfo.m_nBuildingId);
	        }
	    }


	    public override void Release()
		{
			base.Release();
		}

		public  void SetupItemInfo(CUnionBuildingInfo buildingInfo)
		{
		    m_iBuildingInfo = buildingInfo;
		    UnionBuildingData buildingData;
		    // If no data row exists, the icon, name and position keep their old values, but the
		    // level is still written.
		    if (AData<UnionBuildingData>.Dict.TryGetValue(buildingInfo.m_nBuildingId,out buildingData))
		    {
                // The icon depends on the current level, so a level change needs another
                // SetupItemInfo call to update it.
                SetIcon(m_aBuildingIcon,buildingData.GetBuildingIconByLevel(buildingInfo.m_nBuildingLvl));

		        if (m_aLabelBuildingName != null)
		        {
		            m_aLabelBuildingName.text = buildingData.name_id;
		        }

		        // The panel is moved to the position stored in the data row.
		        gameObject.transform.localPosition = buildingData.ui_pos;
		    }
		    
            if(null != m_aBuildingLvl)
            {
                m_aBuildingLvl.text = buildingInfo.m_nBuildingLvl.ToString();
            }
		}
        public delegate void DelegateOnItemClick(int id);
	}
}

/*
 * Drives one quality tab in the left-hand list. Setup takes an ID/value pair, shows the name text
 * whose string ID is the value, and keeps the ID as the tab's index. Clicking the tab hands that
 * index back to the details logic, and the red point is asked of the same logic with the same
 * index. Whether the tab shows as selected depends on the logic's current sort index and selected
 * soldier entry, so the marker reflects them only as of the last Setup call.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 兵勇装备品质菜单界面(左侧栏)
    /// </summary>
    [BomberUiPanelEditor]
    public class UiBingYongEquipDownPanel : NGUIDesignerBase
    {
        #region 变量
        [SerializeField]
        [Header("品质命名")]
        private UILabel m_uiBtnName;
        [SerializeField]
        [Header("选择")]
        private GameObject m_uiSelectObj;
        [SerializeField]
        [Header("红点")]
        private GameObject m_uiRedPointObj;
        [SerializeField]
        [Header("按钮")]
        private GameObject m_uiBtn;

        //标签逻辑脚本
        private UiBingYongDetailsLogic m_iLogic;           //右侧界面逻辑界面
        /// <summary>
        /// Zero until Setup runs and again after Release, so a click in that state selects index 0.
        /// </summary>
        private int m_nCurEquipIdx;

        #endregion 变量

        #region 方法

        public override void Init()
        {
            base.Init();
            // A direct cast, unlike an as-cast, throws InvalidCastException if UiLogic is another
            // logic type.
            m_iLogic = (UiBingYongDetailsLogic)UiLogic;

            if (m_uiBtn != null)
            {
                UIEventListener.Get(m_uiBtn).onClick = OnClickItem;
            }
            if (m_uiSelectObj)
            {
                // Hidden until Setup decides whether this tab matches the index being shown.
                CTools.SetActive(m_uiSelectObj, false);
            }
        }

        public override void Release()
        {
            base.Release();
            m_nCurEquipIdx = 0;
        }

        private void OnClickItem(GameObject go)
        {
            if (m_iLogic != null)
            {
                m_iLogic.SelectedEquipQuatliy(m_nCurEquipIdx);
            }
        }

        /// <summary>
        /// 设置品质标签数据
        /// </summary>
        public void Setup(RENLABEX.Data.IdAndIntValue idAndInt, UIScrollView scrollView)
        {
            //用配置表中的品质名字
            m_uiBtnName.text = CTools.GetTextByStrID(idAndInt.nValue);
            m_nCurEquipIdx = idAndInt.nID;
            int nNowShowSuitIdx = m_iLogic.CurEquipSortIdx; //要显示的是几号
            int nCurEquipIdx = m_iLogic.CurrSelectItemIdx;  //穿戴的是几号

            // The selected index must fall inside the soldier list; otherwise only the name label
            // and stored index change, and the marker and red point keep their old state.
            if (nCurEquipIdx < m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos.Count)
            {
                var info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[nCurEquipIdx];
                // A sort index of 0 counts as unset and is replaced by the soldier's lowest suit
                // tab, e.g. logic index 0 with a lowest tab of 2 marks the tab whose nID is 2.
                if (nNowShowSuitIdx == 0 && info != null)
                {
                    nNowShowSuitIdx = info.GetSuitTabMinIndex();
                }

                //因为用UIPopupList界面滚动时会把事件吞掉，所以需要加上UIDragScrollView
                if (m_uiBtn.GetComponent<UIDragScrollView>() == null)
                {
                    // Added only once per button and bound to the scroll view passed on that first
                    // call; later Setup calls keep the first binding.
                    m_uiBtn.AddComponent<UIDragScrollView>().scrollView = scrollView;
                }

                if (m_uiSelectObj)
                {
                    CTools.SetActive(m_uiSelectObj, nNowShowSuitIdx == idAndInt.nID);
                }

                ReSetRedPoint();
            }
        }

        public void ReSetRedPoint()
        {
            // Hidden first on every refresh so the point only shows while the logic reports true
            // for this tab's index.
            CTools.SetActive(m_uiRedPointObj, false);
            //是否有高级的
            bool bRedPoint = m_iLogic.BPutOnEquipInCurSortIdx(m_nCurEquipIdx); //曲线救国
            if (bRedPoint)
            {
                CTools.SetActive(m_uiRedPointObj, true);
            }

        }
        #endregion 方法
    }

}

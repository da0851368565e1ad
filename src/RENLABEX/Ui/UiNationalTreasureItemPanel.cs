/*
 * Shows one national treasure cell in a list. Setup takes the treasure's config data and the
 * cell's list index, then asks the details logic's NationalTreasureLogic for the server state. It
 * shows name, icon, grade, level, locked or unlocked root, in-use marker and red point. A treasure
 * without a server record counts as locked and shows grade 0 and Lv.0. Init must run before Setup,
 * because Setup, SetUsingStatus and ReSetRedPoint all read the logic that Init caches. Clicks
 * report the stored index to the logic's SelectedNationalTreasure.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiNationalTreasureItemPanel : NGUIPanelBase
    {
        [Header("通用")]
        [SerializeField][Tooltip("选中状态图标")]
        private GameObject m_objSelected;
        [SerializeField][Header("和解锁状态无关的内容")]
        private GameObject m_rootUnAboutLockState;
        [SerializeField][Tooltip("国家宝藏名字")]
        private UILabel m_labelName;
        [SerializeField][Tooltip("国家宝藏图标")]
        private UISprite m_spriteIcon;
        [SerializeField][Tooltip("国家宝藏阶级")]
        private UILabel m_lblGrade;
        [SerializeField][Tooltip("国家宝藏等级")]
        private UILabel m_lblLevel;


        [Header("未解锁相关")]
        [SerializeField][Tooltip("未解锁root节点")]
        private GameObject m_rootUnOpenState;

        [Header("已解锁相关")]
        [SerializeField][Tooltip("已解锁root节点")]
        private GameObject m_rootOpenState;

        [Header("点击节点")]
        [SerializeField] private GameObject m_rootClick;

        [SerializeField][Tooltip("红点")] 
        private UiCommonRedPointPanel m_iRedPointPanel;

        [SerializeField][Header("当前使用的宝藏")]
        private UISprite m_sprUsing;
        
        //当前宝藏ID
        private int m_nTreasureID;
        
        private UiNationalTreasureDetailsLogic m_iLogic;

        /// <summary>
        /// Stays -1 until Setup runs, and Release sets it back to -1.
        /// </summary>
        private int m_nIndex=-1;

        public int Index
        {
            get
            {
                return m_nIndex;
            }
        }

        #region 初始化
        public override void Init()
        {
            base.Init();
            if (UiLogic != null)
            {
                m_iLogic = (UiNationalTreasureDetailsLogic)UiLogic;
            }
            ToolsForUI.AddClickEvent(m_rootClick, OnClickItem);
            // The selected marker starts hidden; the list turns it on through SetSelectState.
            if(m_objSelected)
            {
                m_objSelected.SetActive(false);
            }
        }
        public override void Release()
        {
            base.Release();
            m_nIndex = -1;
            if (m_iLogic != null)
            {
                m_iLogic = null;
            }
        }
        #endregion

        #region 响应点击
        private void OnClickItem(GameObject go)
        {
            if (null != m_iLogic)
            {
                // Sends the index given to Setup, not the treasure ID, so the logic must map list
                // positions to treasures.
                m_iLogic.SelectedNationalTreasure(m_nIndex);
            }
        }
        #endregion
        
        /// <summary>
        /// The cell keeps both the treasure ID and the index; later red point and in-use refreshes
        /// reuse the ID.
        /// </summary>
        public void Setup(NationalTreasureData iData,int nIndex)
        {
            m_nTreasureID = iData.iId;
            m_nIndex = nIndex;
            if (m_labelName != null)
            {
                m_labelName.text = iData.strName;
            }

            if (m_spriteIcon != null)
            {
                SetIcon(m_spriteIcon, iData.nIcon);
            }
            // A null server record means the treasure is not unlocked yet, and the grade, level
            // and root states below all branch on it.
            Treasure iLockData= m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureSvrByID(iData.iId);
            if(m_lblGrade)
            {
                if (iLockData != null)
                {
                    m_lblGrade.text = CTools.GetTextByStrID(90095959, iLockData.grade);
                }
                else
                {
                    m_lblGrade.text = CTools.GetTextByStrID(90095959, 0);
                }
            }
            if (m_lblLevel != null)
            {
                NationalTreasureStrengthenData iStrengData;
                if(iLockData!=null && m_iLogic.MoudlePlay.NationalTreasureLogic.GetNationalTreasureStrengthenData(out iStrengData,iData.iId,iLockData.level))
                {
                    // When the strengthen data's nAdvancedUp equals the advanced data ID for this
                    // treasure at its current grade, the label shows Lv.0 instead of
                    // nTreasureLvlText.
                    if(iStrengData.nAdvancedUp== NationalTreasureAdvancedData.GetDataID(iData.iId, iLockData.grade))
                    {
                        m_lblLevel.text = "Lv.0";                        
                    }
                    else
                    {
                        m_lblLevel.text = "Lv." + iStrengData.nTreasureLvlText;
                    }
                }
                else
                {
                    m_lblLevel.text = "Lv.0";
                }
            }

            // Exactly one of the two roots is active, chosen by whether a server record exists.
            ToolsForUI.FastSetActive(m_rootUnOpenState, iLockData == null);
            ToolsForUI.FastSetActive(m_rootOpenState, !(iLockData==null));
            SetUsingStatus();
            ReSetRedPoint();
        }
        public void SetSelectState(bool state)
        {
            if (m_objSelected != null)
            {
                m_objSelected.SetActive(state);
            }
        }

        /// <summary>
        /// Can be called again on its own to refresh the badge after treasure state changes; it
        /// quietly returns if the panel or logic is missing.
        /// </summary>
        public void ReSetRedPoint()
        {
            if(m_iRedPointPanel==null || m_iLogic == null)
            {
                return;
            }


            ///显示红点
            var redLogic = m_iLogic.MoudlePlay.NationalTreasureLogic.GetRedPointByID(m_nTreasureID);
            if (redLogic != null)
            {
                // The badge follows the red point object's CheckTreasureStatus; no red point entry
                // for this ID means no badge.
                m_iRedPointPanel.RedPointStateChange(redLogic.CheckTreasureStatus());
            }
            else
            {
                m_iRedPointPanel.RedPointStateChange(false);
            }
        }

        /// <summary>
        /// 设置使用状态
        /// </summary>
        public void SetUsingStatus()
        {
            // The in-use marker shows only when this cell's treasure ID equals the logic's
            // UseTreasureID.
            bool IsUsing = m_nTreasureID == m_iLogic.MoudlePlay.NationalTreasureLogic.UseTreasureID;

            ToolsForUI.FastSetActive(m_sprUsing.gameObject, IsUsing);
        }
    }
}

/*
 * Fills one row of a ranked list from a DragonVeinRankRoleInfo: rank, name, career name, level,
 * kill, death, assist and point counts, and a title sprite. Init stores the list logic and the
 * data, refreshes the labels, and then picks a top-three rank icon. A row whose union id equals
 * the one in the logic's own entry gets one set of icons and text colour, and every other row gets
 * the alternate set. Release drops the data and logic references before the base release.
 */
using UnityEngine;
using RENLABEX;
using LiteExtra;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiDragonVeinRankItemPanel : NGUIPanelBase
	{

		#region SerializeField


		[SerializeField]
		[Tooltip("排行")]
		private UILabel m_aRank; 

		[SerializeField]
		[Tooltip("名称")]
		private UILabel m_aName; 

		[SerializeField]
		[Tooltip("职业")]
		private UILabel m_aCareer; 

		[SerializeField]
		[Tooltip("等级")]
		private UILabel m_aLevel; 

		[SerializeField]
		[Tooltip("玩家头衔")]
		private UISprite m_aPlayerTitleSprite;

		[SerializeField]
		[Tooltip("击杀数")]
		private UILabel m_aKillNum;

		[SerializeField]
		[Tooltip("死亡数")]
		private UILabel m_aDeathNum;

		[SerializeField]
		[Tooltip("助攻数")]
		private UILabel m_aAssisKillNum;

        [SerializeField]
        [Tooltip("杀戮值")]
        private UILabel m_aPoint;

        [SerializeField]
        [Tooltip("排行前三编号Icon")]
        private RenlabexUISprite m_aFristThreeSprite;

        [SerializeField]
        [Tooltip("巅峰等级背景")]
        private GameObject m_objPeakLevelBG;

        [SerializeField]
        [Tooltip("击杀Icon")]
        private UISprite m_aKillIcon;
        [SerializeField]
        [Tooltip("死亡Icon")]
        private UISprite m_aDeathIcon;
        [SerializeField]
        [Tooltip("助攻Icon")]
        private UISprite m_aAssisKillIcon;
		#endregion SerializeField


		private DragonVeinRankRoleInfo m_aDragonVeinRankRoleInfo;
		private UiDragonVeinRankListLogic m_iUiLogic;

        public DragonVeinRankRoleInfo dragonVeinRankRoleInfo
        {
            get { return m_aDragonVeinRankRoleInfo; }
        }

        /// <summary>
        /// The base Init runs first, and the logic is stored before refreshRankRoleInfo because
        /// that method's colour step reads m_iUiLogic.myDragonVeinRankRoleInfoList.
        /// </summary>
        public void Init(UiDragonVeinRankListLogic _iLogic, DragonVeinRankRoleInfo _InfoData)
        {
            Init();

            UiLogic = _iLogic;
            m_iUiLogic = _iLogic;
            m_aDragonVeinRankRoleInfo = _InfoData;

            refreshRankRoleInfo();

            ShowFirstThreeSprite(_InfoData.rank);
        }

        public override void Release()
        {
            m_aDragonVeinRankRoleInfo = null;
            m_iUiLogic = null;

            base.Release();
        }

        public void refreshRankRoleInfo()
        {
            if (m_aDragonVeinRankRoleInfo == null)
            {
                return;
            }
            
            if (m_aRank != null)
            {
                // Ranks 1 to 3 hide the number label, because ShowFirstThreeSprite shows an icon
                // for them instead.
                m_aRank.gameObject.SetActive(m_aDragonVeinRankRoleInfo.rank > 3);
            }
            // Single-digit ranks get a leading zero, so rank 7 shows as "07" and rank 12 as "12".
            if (m_aDragonVeinRankRoleInfo.rank < 10)
            {
                SetLabel(m_aRank, "0" + m_aDragonVeinRankRoleInfo.rank);
            }
            else
            {
                SetLabel(m_aRank, m_aDragonVeinRankRoleInfo.rank);
            }
            
            SetLabel(m_aName, m_aDragonVeinRankRoleInfo.roleName);
            // The career name comes from the RoleBase table only when the career key exists;
            // otherwise the label keeps its current text.
            if (RoleBase.Dict.ContainsKey(m_aDragonVeinRankRoleInfo.career))
            {
                SetLabel(m_aCareer, RoleBase.Dict[m_aDragonVeinRankRoleInfo.career].oName);
            }

            // GetOtherPlayerLevel writes the level to display through the ref argument, and its
            // return value decides whether the peak-level background shows. The level label gets
            // oOtherPlayerLevel in both cases, which is 0 if the call leaves it unchanged.
            int oOtherPlayerLevel = 0;
            if (CommonLogicDesigner.GetOtherPlayerLevel(m_aDragonVeinRankRoleInfo.level, m_aDragonVeinRankRoleInfo.peakLevel, ref oOtherPlayerLevel))
            {
                CommonDesigner.SetObjectVisable(m_objPeakLevelBG.gameObject, true);
            }
            else
            {
                CommonDesigner.SetObjectVisable(m_objPeakLevelBG.gameObject, false);
            }

            SetLabel(m_aLevel, oOtherPlayerLevel);
            SetLabel(m_aKillNum, m_aDragonVeinRankRoleInfo.killNum);
            SetLabel(m_aDeathNum, m_aDragonVeinRankRoleInfo.deadNum);
            SetLabel(m_aAssisKillNum, m_aDragonVeinRankRoleInfo.helpKillNum);
            SetLabel(m_aPoint, m_aDragonVeinRankRoleInfo.point);
            // This call must come after the labels are set, because SetLabelAndIconColor prepends
            // a colour tag to their current text.
            SetLabelAndIconColor(m_aDragonVeinRankRoleInfo.unionId == m_iUiLogic.myDragonVeinRankRoleInfoList.unionId);

            if (m_aPlayerTitleSprite != null)
            {
                // The title sprite is shown first and hidden again when SetHonorIconByID returns
                // false for this power rank level and career.
                ToolsForUI.FastSetActive(m_aPlayerTitleSprite, true);
                if (!SetHonorIconByID(m_aPlayerTitleSprite, m_aDragonVeinRankRoleInfo.powerRankLevel, m_aDragonVeinRankRoleInfo.career))
                {
                    ToolsForUI.FastSetActive(m_aPlayerTitleSprite, false);
                }
            }
        }

        /// <summary>
        /// This overload lets the rank and the counts be passed as ints without converting them at
        /// each call.
        /// </summary>
        private void SetLabel(UILabel lblTarget,int strTarget)
        {
            SetLabel(lblTarget, strTarget.ToString());
        }

        private void SetLabel(UILabel lblTarget, string strTarget)
        {
            if (lblTarget != null)
                lblTarget.text = strTarget;
        }

        /// <summary>
        /// The icon is hidden first, so ranks above 3 end with it hidden. Ranks 1, 2 and 3 each map
        /// to a fixed SourceData id whose SourcePath is applied to the sprite.
        /// </summary>
        private void ShowFirstThreeSprite(int nIndex)
        {
            if(m_aFristThreeSprite != null)
            {
                ToolsForUI.FastSetActive(m_aFristThreeSprite, false);
            }          

            if (nIndex > 3)
            {
                return;
            }

            if (m_aFristThreeSprite != null)
            {
                ToolsForUI.FastSetActive(m_aFristThreeSprite, true);
            }
            
            if (nIndex == 1)
            {
                if (m_aFristThreeSprite != null)
                {
                    SetIcon(m_aFristThreeSprite, AData<SourceData>.Dict[91202309].SourcePath);
                }
            }
            else if (nIndex == 2)
            {
                if(m_aFristThreeSprite != null)
                {
                    SetIcon(m_aFristThreeSprite, AData<SourceData>.Dict[91202310].SourcePath);
                }
            }
            else if(nIndex == 3)
            {
                if(m_aFristThreeSprite != null)
                {
                    SetIcon(m_aFristThreeSprite, AData<SourceData>.Dict[91202311].SourcePath);
                }
            }            
        }

        private void SetLabelColor(UILabel label, Color labelColor)
        {
            if (label != null)
            {
                label.color = labelColor;
            }
        }        

        /// <summary>
        /// The tag is prepended to the text using NGUI's inline colour markup, and label.color is
        /// left as it is; SetLabelColor is the variant that sets the colour property instead.
        /// </summary>
        private void SetLabelTextColor(UILabel label, string colorNum)
        {
            if (label != null)
            {
                label.text = colorNum + label.text;
            }
        }

        /// <summary>
        /// Same-union rows get the first colour tag and icon ids, and all other rows get the
        /// second. The colour is applied to the name and to the kill, death, assist and point
        /// labels, not to the rank, career or level labels.
        /// </summary>
        private void SetLabelAndIconColor(bool isSameUnion)
        {
            string color = string.Empty;
            if (isSameUnion)
            {
                color = "[62bbff]";
                SetIcon(m_aKillIcon, 91203448);
                SetIcon(m_aDeathIcon, 91203450);
                SetIcon(m_aAssisKillIcon, 91203449);
            }
            else
            {
                color = "[E66456FF]";
                SetIcon(m_aKillIcon, 91203451);
                SetIcon(m_aDeathIcon, 91203453);
                SetIcon(m_aAssisKillIcon, 91203452);
            }

            SetLabelTextColor(m_aName, color);
            SetLabelTextColor(m_aKillNum, color);
            SetLabelTextColor(m_aDeathNum, color);
            SetLabelTextColor(m_aAssisKillNum, color);
            SetLabelTextColor(m_aPoint, color);
        }

        #region OnClick

        [BomberUiMethodEditor]
		private void OnClickMe()
		{
			if(m_iUiLogic!=null)
			{
			}

		}
		#endregion

	}
}

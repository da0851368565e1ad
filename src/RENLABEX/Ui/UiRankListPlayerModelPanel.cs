/*
 * Fills one row of a rank list from a CommonRankListData record. The name, the value column and
 * the icons are formatted by the rank currently held in the shared logic, so that rank must be set
 * before SetData runs. Clicking the row opens the social menu for another role, and the detail
 * button passes the record to the logic. Both handlers read the record stored by SetData.
 */
using UnityEngine;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRankListPlayerModelPanel : NGUIPanelBase
    {

        [SerializeField]
		[Tooltip("Toggle按钮")]
		UIToggle m_uiBoxToggle;

		[SerializeField]
		[Tooltip("排名")]
		UILabel m_uiRank;

		[SerializeField]
		[Tooltip("名字")]
		UILabel m_uiName;
		
		[SerializeField]
		[Tooltip("排名数据")]
		UILabel m_uiMvptimes;

        [SerializeField]
		[Tooltip("阵营图标")]
		RenlabexUISprite m_uiHeadInfoCamp;

		[SerializeField]
		[Tooltip("查看详情按钮")]
		GameObject m_uiDetailObj;

        [SerializeField]
        [Tooltip("查看详情按钮图标")]
        UISprite m_uiDetailIcon;


        [SerializeField]
        [Header("Vip图标")]
        UISprite m_spVip;

        UiCommonRankListLogic m_Logic;

        CommonRankListData m_aCommonRankListData;

        public override void Init()
        {
            if (m_uiBoxToggle != null)
            {
                UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = BoxToggle;
            }

            if (m_uiDetailObj != null)
                ToolsForUI.AddClickEvent(m_uiDetailObj, ClickDetail);

            m_Logic = (UiCommonRankListLogic)UiLogic;

            base.Init();
        }

        /// <summary>
        /// Toggle按钮
        /// </summary>
        void BoxToggle(GameObject go)
        {
            // 玩家的Id和拉取的数据Id不同时弹窗
            if (m_aCommonRankListData.m_nRoleId != 0 &&
                    m_aCommonRankListData.m_nRoleId != m_Logic.MoudlePlay.RoleInfo.RoleId)
            {
                // Records with role ID 0, or matching RoleInfo.RoleId, open no menu.
                m_Logic.MoudlePlay.SocialLogic.OpenMenuList(m_aCommonRankListData);
            }
        }

        void ClickDetail(GameObject go)
        {
            m_Logic.CheckPlayerDetail(m_aCommonRankListData);
        }

        public void SetData(CommonRankListData aCommonRankListData)
        {
            if (m_uiBoxToggle != null)
            {
                // Resetting the toggle keeps a reused row from looking selected.
                m_uiBoxToggle.Set(false);
            }
            m_aCommonRankListData = aCommonRankListData;

            if (m_uiRank != null)
            {
                m_uiRank.text = aCommonRankListData.m_sRank;
                ToolsForUI.FastSetActive(m_uiRank, true);
            }
            SetHonorIconByID(m_uiHeadInfoCamp, aCommonRankListData.m_nHonorLevel, aCommonRankListData.m_Carrer);

            if (m_uiName != null)
            {
                // The comparisons follow E_Rank declaration order. Union names show for ranks
                // strictly between E_DHMD17 and E_UNION_ACTIVITY, and the second clause matches
                // only E_UNION_CRUSADE.
                if ((m_Logic.rank > E_Rank.E_DHMD17 && m_Logic.rank < E_Rank.E_UNION_ACTIVITY) || (m_Logic.rank >= E_Rank.E_UNION_CRUSADE && m_Logic.rank <= E_Rank.E_UNION_CRUSADE))
                {
                    m_uiName.text = aCommonRankListData.m_sUnion;
                }
                else
                {
                    m_uiName.text = aCommonRankListData.m_sName;
                }
            }
            if (m_uiHeadInfoCamp != null)
            {
                // This range includes both end values, so E_DHMD17 and E_UNION_ACTIVITY rows hide
                // the icon yet still show the player name.
                if (m_Logic.rank >= E_Rank.E_DHMD17 && m_Logic.rank <= E_Rank.E_UNION_ACTIVITY)
                {
                    m_uiHeadInfoCamp.gameObject.SetActive(false);
                }
                else
                {
                    m_uiHeadInfoCamp.gameObject.SetActive(true);
                }
            }
            if (m_uiMvptimes != null)
            {
                if (m_Logic.rank == E_Rank.E_LEVEL)
                {
                    int nTxtID = 0;
                    // The helper fills nTxtID with the level to show, and its return value picks
                    // between the two text formats.
                    bool bTextFlag = CommonLogicDesigner.GetOtherPlayerLevel(aCommonRankListData.m_nLevel, aCommonRankListData.m_npeakLevel, ref nTxtID);
                    if (bTextFlag)
                    {
                        m_uiMvptimes.text = CTools.GetTextByStrID(90098105, new object[] { nTxtID.ToString() });//等级：{0}
                    }
                    else
                    {
                        m_uiMvptimes.text = CTools.GetTextByStrID(90098421, new object[] { nTxtID.ToString() });//巅峰等级：{0}
                    }
                }
                else if (m_Logic.rank == E_Rank.E_SamsaraLevel)//转生等级
                {
                    if (m_uiMvptimes != null)
                    {
                        // The stored value is an ID counted from the start ID: a value equal to
                        // the start ID shows 1, and start plus 4 shows 5. int.Parse throws on text
                        // that is not a whole number.
                        m_uiMvptimes.text = (int.Parse(aCommonRankListData.m_sRankNember) - SamsaraLevelData.nSamsaraLevelStartID + 1).ToString();
                    }
                }
                else if (m_Logic.rank == E_Rank.E_TRANSMIGRATION_LEVEL)//化神等级
                {
                    if (m_uiMvptimes != null)
                    {
                        // Same offset as above, counted from the transmigration start ID.
                        m_uiMvptimes.text = (int.Parse(aCommonRankListData.m_sRankNember) - TransmigrationLevelData.nTransmigrationLevelStartID + 1).ToString();
                    }
                }
                else
                {
                    m_uiMvptimes.text = aCommonRankListData.m_sRankNember;
                }

            }

            if (m_uiDetailObj != null)
            {
                // The flag comes from shared reward data, so every row shows or hides the button
                // alike.
                m_uiDetailObj.SetActive(m_Logic.rankRewardData.bShowDetailBtn);
            }

            if (m_spVip != null)
            {
                int _iconId = VipData.GetIconIdByVipLv(aCommonRankListData.m_nVipLv);
                // An ID of zero or below means this VIP level has no icon, so the sprite is
                // hidden.
                if (_iconId > 0)
                {
                    m_spVip.gameObject.SetActive(true);
                    SetIcon(m_spVip, _iconId);
                }
                else
                {
                    m_spVip.gameObject.SetActive(false);
                }
            }
        }

        public override void Release()
        {
            if (m_spVip != null)
            {
                // Hiding the VIP icon on release stops a reused row from showing the previous
                // record's icon.
                m_spVip.gameObject.SetActive(false);
            }


            base.Release();
        }
    }
}

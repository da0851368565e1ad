/*
 * One of the top-three cards on a ranking list. SetData picks the rank badge texture from the
 * card's position and the ranking type. It then fills either the empty-slot view, when the data is
 * null, or the player's name, guild, score line, honor icon and head icon. A click on the toggle
 * opens the social menu for the player shown, unless the slot is empty or shows the local player.
 * Init must run before SetData, because SetData reads m_Logic.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiRankListTopThreeModelPanel : NGUIDesignerBase
    {
        #region 界面组件
        [SerializeField, Tooltip("Toggle按钮")]
        private UIToggle m_uiBoxToggle;
        [SerializeField, Tooltip("排名")]
        private UITexture m_uiRank;
        [SerializeField, Tooltip("阵营图标")]
        private RenlabexUISprite m_uiCampIcon;
        [SerializeField, Tooltip("玩家头像")]
        private RenlabexUISprite m_uiPlayerIcon;
        [SerializeField, Tooltip("玩家名字")]
        private UILabel m_uiPlayerName;
        [SerializeField, Tooltip("公会名字")]
        private UILabel m_uiUnionName;
        [SerializeField, Tooltip("成就点数")]
        private UILabel m_uiAchievementNember;
        [SerializeField, Tooltip("称号文字")]
        private UILabel m_uiTitle;
        [SerializeField, Tooltip("空缺时隐藏")]
        private GameObject m_uiCommon;
        [SerializeField, Tooltip("空缺时显示")]
        private GameObject m_uiNothing;

        #endregion

        #region 变量
        private UiCommonRankListLogic m_Logic;

        /// <summary>
        /// Set only when the slot holds a player, and cleared for an empty slot, so BoxToggle never
        /// acts on stale data.
        /// </summary>
        CommonRankListData m_aCommonRankListData;

        #endregion

        #region 函数

        #region 构造析构

        /// <summary>
        /// The click listener is set and the logic cast before base.Init runs.
        /// </summary>
        public override void Init()
        {
           
            if (m_uiBoxToggle != null)
            {
                UIEventListener.Get(m_uiBoxToggle.gameObject).onClick = BoxToggle;
            }
            m_Logic = (UiCommonRankListLogic)this.UiLogic;
            base.Init();
        }

        void BoxToggle(GameObject go)
        {
            // No menu opens for an empty slot, for role ID 0, or for the local player's own entry.
            if (m_aCommonRankListData != null&&m_aCommonRankListData.m_nRoleId!=0&& m_aCommonRankListData.m_nRoleId != m_Logic.MoudlePlay.RoleInfo.RoleId)
            {
                m_Logic.MoudlePlay.SocialLogic.OpenMenuList(m_aCommonRankListData);
            }
        }

        public void SetData(string mvp,int Rank, CommonRankListData aCommonRankListData)
        {
            this.SetPanelDepth(m_Logic.WindowDepth);
            if (m_uiBoxToggle != null)
            {
                // The toggle is reset to off each time the card is filled.
                m_uiBoxToggle.Set(false);
            }

            if (m_uiRank != null)
            {
                // Ranking types 300 to 399 and 601 use the first badge set, and all others use the
                // second. Rank 0, 1 and 2 pick first, second and third place. Any other Rank
                // leaves the texture unchanged but still shows it.
                if (((int)m_Logic.rank >= 300 && (int)m_Logic.rank <= 399) || ((int)m_Logic.rank >= 601 && (int)m_Logic.rank <= 601))
                {
                    switch (Rank)
                    {
                        case 0:
                            SetTexture(m_uiRank, 91202927);
                            break;
                        case 1:
                            SetTexture(m_uiRank, 91202928);
                            break;
                        case 2:
                            SetTexture(m_uiRank, 91202929);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch (Rank)
                    {
                        case 0:
                            SetTexture(m_uiRank, 91202675);
                            break;
                        case 1:
                            SetTexture(m_uiRank, 91202676);
                            break;
                        case 2:
                            SetTexture(m_uiRank, 91202677);
                            break;
                        default:
                            break;
                    }
                }
                ToolsForUI.FastSetActive(m_uiRank, true);
            }

            // Empty slot: the player details are swapped for the placeholder, a default head icon
            // is set and the title is hidden.
            if (aCommonRankListData == null)
            {
                m_aCommonRankListData = null;
                if (m_uiCommon != null)
                {
                    m_uiCommon.SetActive(false);
                }
                if(m_uiNothing!=null)
                {
                    m_uiNothing.SetActive(true);
                }
                if(m_uiPlayerIcon!=null)
                {
                    SetIcon(m_uiPlayerIcon, 91202083);
                }

                if (m_uiTitle != null)
                {
                    m_uiTitle.gameObject.SetActive(false);
                }

            }
            else
            {

                m_aCommonRankListData = aCommonRankListData;
                if (m_uiNothing != null)
                {
                    m_uiNothing.SetActive(false);
                }
                if (m_uiCommon != null)
                {
                    m_uiCommon.SetActive(true);
                }
                if (m_uiPlayerName != null)
                {
                    m_uiPlayerName.text = aCommonRankListData.m_sName;
                }
                if (m_uiUnionName != null)
                {
                    // An empty guild name shows the fallback text 90190171 instead.
                    if (aCommonRankListData.m_sUnion == string.Empty)
                    {
                        m_uiUnionName.text = CTools.GetTextByStrID(90190171);
                    }
                    else
                    {
                        m_uiUnionName.text = aCommonRankListData.m_sUnion;
                    }
                }

                if (m_uiAchievementNember != null)
                {
                    if (m_Logic.rank == E_Rank.E_LEVEL)
                    {

                        int level = 0;
                        // The helper fills level and returns which format to use. True formats
                        // text 90094665 with the level. False appends text 90096443 to the level
                        // number.
                        bool isHave = CommonLogicDesigner.GetOtherPlayerLevel(aCommonRankListData.m_nLevel, aCommonRankListData.m_npeakLevel, ref level);

                        if (isHave)
                        {
                            // StringBuilderEx is a shared instance, so it is cleaned before each
                            // use.
                            m_uiAchievementNember.text = StringBuilderEx.Instance.Clean().
                                Append(mvp).Append(":").Append(CTools.GetTextByStrID(90094665,level)).Get(); 
                        }
                        else
                        {
                            m_uiAchievementNember.text = StringBuilderEx.Instance.Clean().
                                Append(mvp).
                                Append(":").
                                Append(level.ToString()).
                                Append(CTools.GetTextByStrID(90096443)).Get();
                        }
                    }
                    else if (m_Logic.rank == E_Rank.Rank_Phase)
                    {
                        // The rank value is a level ID and is shown 1-based from the start ID. The
                        // start ID shows 1, and the start ID plus 4 shows 5. int.Parse throws if
                        // the value is not a number.
                        m_uiAchievementNember.text = (mvp + ":" + (int.Parse(aCommonRankListData.m_sRankNember) - SamsaraLevelData.nSamsaraLevelStartID + 1));
                    }
                    else if (m_Logic.rank == E_Rank.Rank_Transmigration)
                    {
                        // Same 1-based conversion as above, using the transmigration start ID.
                        m_uiAchievementNember.text = (mvp + ":" + (int.Parse(aCommonRankListData.m_sRankNember) - TransmigrationLevelData.nTransmigrationLevelStartID + 1));
                    }
                    else
                    {
                        // Other ranking types show the stored value as it is.
                        m_uiAchievementNember.text = (mvp + ":" + aCommonRankListData.m_sRankNember);
                    }
                }

                if (m_uiCampIcon != null)
                {
                    SetHonorIconByID(m_uiCampIcon,aCommonRankListData.m_nHonorLevel, aCommonRankListData.m_Carrer);
                }

                if (m_uiPlayerIcon != null)
                {
                    // The head icon comes from the career's RoleBase entry and the player's sex.
                    // An unknown career leaves the previous icon in place.
                    if (AData<RoleBase>.Dict.ContainsKey(aCommonRankListData.m_Carrer))
                    {
                        SetIcon(m_uiPlayerIcon, AData<RoleBase>.Dict[aCommonRankListData.m_Carrer].GetHeadIconBySex((E_Sex)aCommonRankListData.m_Sex));
                    }
                }

                if (m_uiTitle != null)
                {
                    // The title is hidden for filled slots as well as for empty ones.
                    m_uiTitle.gameObject.SetActive(false);
                }
            }
        }

        public override void Release()
        {
            base.Release();
        }

        #endregion

        #endregion
    }
}

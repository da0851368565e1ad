/*
 * A single ranking row that shows one SoloWarRankInfo record and offers a view button and an
 * add-friend button for that role. Init takes the panel's logic as UiSoloWarRankLogic and wires
 * both buttons. SetData stores the record that the two click handlers later read for nRoleId, so a
 * non-null record must be set before either button is clicked. SetData hides both buttons on the
 * local player's own row, and hides the add-friend button for roles already in the friend list.
 * Ranks 1 to 3 get a sprite, higher ranks get a number, and Release drops the record and the logic
 * reference.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;
namespace RENLABEX.Ui
{
    public class UiSoloWarRankItemPanel : NGUIPanelBase
    {
        /// <summary>
        /// 排名
        /// </summary>
        [SerializeField]
        [Tooltip("排名前三图标")]
        public RenlabexUISprite m_RankingIcon;
        /// <summary>
        /// 排名
        /// </summary>
        [SerializeField]
        [Tooltip("排名数字")]
        public UILabel m_RankingNumber;
        /// <summary>
        /// 头像
        /// </summary>
        [SerializeField]
        [Tooltip("头像")]
        public RenlabexUISprite m_HeadIcon;
        /// <summary>
        /// 等级
        /// </summary>
        [SerializeField]
        [Tooltip("等级")]
        public UILabel m_RoleLv;
        /// <summary>
        /// 巅峰等级开关
        /// </summary>
        [SerializeField]
        [Tooltip("巅峰等级开关")]
        private GameObject m_uiPeakLevelSwitch;
        /// <summary>
        /// 服务器名字
        /// </summary>
        [SerializeField]
        [Tooltip("服务器名字")]
        public UILabel m_Lab_ServerName;
        /// <summary>
        /// 角色名字
        /// </summary>
        [SerializeField]
        [Tooltip("角色名字")]
        public UILabel m_Lab_RoleName;
        /// <summary>
        /// 获得积分
        /// </summary>
        [SerializeField]
        [Tooltip("获得积分")]
        public UILabel m_Lab_GrideCount;
        /// <summary>
        /// 参战次数
        /// </summary>
        [SerializeField]
        [Tooltip("参战次数")]
        public UILabel m_Lab_BattleCount;
        /// <summary>
        /// 参战胜率
        /// </summary>
        [SerializeField]
        [Tooltip("当前胜率")]
        public UILabel m_Lab_WinPer;
        /// <summary>
        /// 查看按钮
        /// </summary>
        [SerializeField]
        [Tooltip("查看按钮")]
        public UIButton m_SighButton;
        /// <summary>
        /// 加号按钮
        /// </summary>
        [SerializeField]
        [Tooltip("加号按钮")]
        public UIButton m_PlusButton;
        /// <summary>
        /// 服务器所发数据
        /// </summary>
        SoloWarRankInfo nInfo;
        /// <summary>
        /// 逻辑层
        /// </summary>
        UiSoloWarRankLogic m_Logic;
        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            base.Init();
            // A direct cast throws InvalidCastException if UiLogic is a different type, so this
            // row must be created under a UiSoloWarRankLogic.
            m_Logic = (UiSoloWarRankLogic)UiLogic;
            ToolsForUI.AddClickEvent(m_SighButton, SighButton);
            ToolsForUI.AddClickEvent(m_PlusButton, PlusButton);
        }
        /// <summary>
        /// 查看按钮
        /// </summary>
        /// <param name="go"></param>
        private void SighButton(GameObject go)
        {
            // The role id comes from the record stored by the last SetData call, so the button
            // acts on whatever row data was set last.
            m_Logic.LookRoleParam(nInfo.nRoleId);
        }
        /// <summary>
        /// 加人
        /// </summary>
        /// <param name="go"></param>
        private void PlusButton(GameObject go)
        {
            // The friend request goes through the social logic reached from the rank logic's play
            // module, addressed by the row's role id.
            m_Logic.MoudlePlay.SocialLogic.SendApplyFriendMsg(nInfo.nRoleId);
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            nInfo = null;
            m_Logic = null;
            base.Release();
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="_info"></param>
        public void SetData(SoloWarRankInfo _info)
        {
            // The record is stored before the check, so a null or id-0 record still replaces the
            // old one, and the handlers will then see it.
            nInfo = _info;
            // On a null record or role id 0 nothing is redrawn, so labels, icons and button
            // visibility keep the values from the previous call.
            if (nInfo == null || nInfo.nRoleId == 0)
            {
                return;
            }
            // The row belongs to the local player when its role id equals the SpriteId of the
            // world's Self.
            bool bIs_Self = nInfo.nRoleId == m_Logic.MoudlePlay.World.Self.SpriteId;
            CommonDesigner.SetObjectVisable(m_SighButton, !bIs_Self);
            //如果自己那么无加好友按钮           
            if(bIs_Self)
            {
                CommonDesigner.SetObjectVisable(m_PlusButton, false);
            }     
            else if(m_Logic.MoudlePlay.SocialLogic != null)
            {
                // The add-friend button is shown, then hidden when the role is already in the
                // friend list.
                CommonDesigner.SetObjectVisable(m_PlusButton, true);
                // This is a linear scan of the friend list; the first matching RoleId hides the
                // button and ends the loop.
                var listRet = m_Logic.MoudlePlay.SocialLogic.FriendList;
                for (int i = 0; i < listRet.Count; ++i)
                {
                    if(nInfo.nRoleId == listRet[i].RoleId)
                    {
                        CommonDesigner.SetObjectVisable(m_PlusButton, false);
                        break;
                    }
                }

            }else
            {
                // Without a social logic the friend list cannot be checked, so the add-friend
                // button stays visible.
                CommonDesigner.SetObjectVisable(m_PlusButton, true);
            }
            

            // The two visibility rules split ranks three ways: rank 5 shows only the number, rank
            // 2 shows only the icon, and rank 0 or below shows neither.
            CommonDesigner.SetObjectVisable(m_RankingNumber, nInfo.nRank > 3);
            CommonDesigner.SetObjectVisable(m_RankingIcon, nInfo.nRank <= 3 && nInfo.nRank > 0);
            if (nInfo.nRank > 3)
            {                
                if (null != m_RankingNumber)
                {
                    m_RankingNumber.text = nInfo.nRank.ToString();
                }
            }
            else if(nInfo.nRank >= 1 && null != m_RankingIcon)
            {
                // Each of the three top ranks maps to its own fixed sprite id, and any other value
                // leaves the sprite unchanged.
                if(nInfo.nRank == 1)
                {
                    SetIcon(m_RankingIcon,91202309);
                }
                if (nInfo.nRank == 2)
                {
                    SetIcon(m_RankingIcon, 91202310);
                }
                if (nInfo.nRank == 3)
                {
                    SetIcon(m_RankingIcon, 91202311);
                }
            }
            // The head icon is set only when nCarrer is a key in the RoleBase table; otherwise the
            // previous sprite stays. The sprite is chosen by casting nSex to E_Sex.
            if(null != m_HeadIcon && AData<RoleBase>.Dict.ContainsKey(nInfo.nCarrer))
            {
                SetIcon(m_HeadIcon, AData<RoleBase>.Dict[nInfo.nCarrer].GetHeadIconBySex((E_Sex)nInfo.nSex));
            }
            if (null != m_RoleLv)
            {
                int nShowLevel = 0;
                // The helper writes the level to display into nShowLevel and returns the flag that
                // turns the peak-level marker on or off.
                bool bIsPeakLevel = CommonLogicDesigner.GetOtherPlayerLevel(nInfo.nLevel, nInfo.nPeakLevel, ref nShowLevel);
                m_RoleLv.text = nShowLevel.ToString();
                CommonDesigner.SetObjectVisable(m_uiPeakLevelSwitch, bIsPeakLevel);
            }
            if (null != m_Lab_ServerName)
            {
                m_Lab_ServerName.text = nInfo.strServerName;
            }
            if (null != m_Lab_RoleName)
            {
                m_Lab_RoleName.text = nInfo.strRoleName;
            }
            if (null != m_Lab_GrideCount)
            {
                // Each stat is passed as an argument to a formatted text looked up by id. The win
                // rate arrives already as a string.
                m_Lab_GrideCount.text = CTools.GetTextByStrID(90175975, nInfo.nGrideCount);
            }
            if (null != m_Lab_BattleCount)
            {
                m_Lab_BattleCount.text = CTools.GetTextByStrID(90175976, nInfo.nBattleCount);
            }
            if (null != m_Lab_WinPer)
            {
                m_Lab_WinPer.text = CTools.GetTextByStrID(90175977, nInfo.strWinPer);
            }

        }
    }
}

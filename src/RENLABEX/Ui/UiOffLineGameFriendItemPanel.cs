/*
 * One friend row in the offline game list. SetData fills the head icon from RoleBase by career and
 * sex, then the honor icon, the name and a sex icon placed after the name. It also shows a level
 * that may be a peak level, and the bless count against the daily maximum. The bless button is
 * grayed when the daily limit is reached or this friend is already blessed. Clicking it sends a
 * bless request by roleId through LogicOffLineGame.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiOffLineGameFriendItemPanel : NGUIPanelBase
    {
        #region inspector

        [SerializeField][Header("头像")]
        RenlabexUISprite headIcon;

        [SerializeField][Header("头衔icon")]
        UISprite m_uiTitleIcon;	

        [SerializeField][Header("姓名")]
        public UILabel myName;

        [SerializeField][Header("性别")]
        UISprite theSex;

        [SerializeField][Header("等级")]
        UILabel m_aLevel;

        [SerializeField][Header("巅峰等级背景")] 
        private GameObject m_objPeakLevelBG;

        [SerializeField][Header("祝福数量label")]
        UILabel m_labelBlessNum;

        [SerializeField][Header("祝福按钮")]
        GameObject m_objBless;

        [SerializeField][Header("祝福按钮文字")]
        UILabel m_labelBless;

        [SerializeField][Header("祝福按钮背景")]
        RenlabexUISprite m_spriteBless;


        COffLineFriendInfo m_info;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objBless, OnClickBless);
        }

        public override void Release()
        {
            m_info = null;
            base.Release();
        }

        public void SetData(COffLineFriendInfo info)
        {
            m_info = info;
            // A null info clears the stored data but keeps the visuals from the previous SetData.
            if (m_info == null)
                return;

            RoleBase db;
            // An unknown career leaves the head icon unchanged.
            if (RoleBase.Dict.TryGetValue(m_info.career, out db))
            {
                SetIcon(headIcon, db.GetHeadIconBySex((E_Sex)m_info.sex));
            }

            if (m_uiTitleIcon != null)
            {
                bool haveTitle = SetHonorIconByID(m_uiTitleIcon, m_info.powerRankLevel,info.career);
                // Hides the title icon whenever SetHonorIconByID reports that it set no honor
                // icon.
                CommonDesigner.SetObjectVisable(m_uiTitleIcon,haveTitle);
            }
            if (myName != null)
            {
                myName.text = info.name;
            }
            // Sex 0 picks the first icon; any other value picks the second.
            SetIcon(theSex, m_info.sex == 0 ? 91202386 : 91202387);
            if (theSex != null && myName != null)
            {
                // Places the icon 20 units past the name's right edge, e.g. width 100 at x 10
                // gives x 130, keeping the name's y and z.
                theSex.transform.localPosition = new Vector3(myName.width + myName.transform.localPosition.x + 20, myName.transform.localPosition.y, myName.transform.localPosition.z);
            }
            int levelNumber = 0;
            // Writes the level to show into levelNumber and returns whether the peak background
            // should be visible.
            bool isShowPeak=CommonLogicDesigner.GetOtherPlayerLevel(m_info.level,m_info.peaklevel,ref levelNumber);
            if (m_aLevel != null)
            {
                m_aLevel.text = levelNumber.ToString();
            }
            CommonDesigner.SetObjectVisable(m_objPeakLevelBG, isShowPeak);

            int maxBlessCount = OffLineGameConfigData.Get().daily_get_times;

            if (m_labelBlessNum != null) 
            {
                m_labelBlessNum.text = CTools.GetTextByStrID(90171352, m_info.blessNum, maxBlessCount);
            }
            // With a daily maximum of 5, a blessNum of 5 grays the button, and so does a blessNum
            // of 2 with isblessed true.
            bool isGary = m_info.blessNum >= maxBlessCount || m_info.isblessed;
            ToolsForUI.SetBtnGray(m_objBless, isGary, m_spriteBless);

            if (m_labelBless != null) 
            {
                // The button label changes only with isblessed, not with the count limit.
                m_labelBless.text = CTools.GetTextByStrID(m_info.isblessed ? 90171394 : 90171386);
            }
        }

        void OnClickBless(GameObject go)
        {
            if (m_info != null)
            {
                // Goes through CGameMaster rather than UiLogic; nothing is sent once Release has
                // cleared m_info.
                CLogicOffLineGame mol = CGameMaster.Instance.MoudlePlay.LogicOffLineGame;
                mol.SendBlessMsgCheckOpenConfirmWnd(m_info.roleId);
            }
        }


        #endregion
    }

}

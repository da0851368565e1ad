/*
 * Fills one row of the escort team list and reports a click on its apply button. SetInfo stores
 * the team info and shows the leader's name, sex icon and head icon, the car name looked up by car
 * model id, and the member count. It also resets the row to the not-yet-applied state.
 * OnClickApply swaps the button for the applied marker and passes the stored info to whoever
 * subscribed to EventClickApply.
 */
namespace RENLABEX.Ui
{
    #region 依赖
    using RENLABEX.Data;
    using RENLABEX.Game;
    using LiteExtra;
    using System;
    using UnityEngine;
    using Object = UnityEngine.Object;
    #endregion


    public class UiUnionEscortListItem : NGUIPanelBase
    {
        #region  NGUI 序列化
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("头像")]
        private UISprite leaderHeadIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("队长名称")]
        private UILabel leaderName;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("队长性别")]
        private UISprite leaderSexIcon;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("队伍人数")]
        private UILabel teamNum;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("镖车名称")]
        private UILabel escortName;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("申请队伍按钮")]
        private UnityEngine.GameObject applyTeamBtn;
        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("已申请")]
        private UnityEngine.GameObject applyedObj;

        #endregion
        
        #region  私有变量
        /// <summary>
        /// The owner subscribes here. Release sets it to null so the row holds no handlers after
        /// release.
        /// </summary>
        public Action<EscortTeamInfo> EventClickApply;

        private EscortTeamInfo info;
        #endregion

        #region  外部调用
        public override void Init()
        {
            ToolsForUI.AddClickEvent(this.applyTeamBtn, OnClickApply);
            base.Init();
        }
        /// <summary>
        /// 释放
        /// </summary>
        public override void Release()
        {
            EventClickApply = null;
            base.Release();
        }
        public void SetInfo(EscortTeamInfo escortTeamInfo)
        {
            // The info is kept so that OnClickApply hands back the same team this row displays.
            this.info = escortTeamInfo;
            if (null != this.leaderName)
            {
                leaderName.text = this.info.leaderName;
            }
            if(null != this.escortName)
            {
                DartCarData aCarData = null;
                if (AData<DartCarData>.Dict.TryGetValue(this.info.carModelId,out aCarData))
                {
                    escortName.text = aCarData.name;
                }
                else
                {
                    // Clearing the label means that filling the row again for a car missing from
                    // the table never leaves the previous car's name.
                    escortName.text = string.Empty;
                }
            }
            if(null != this.teamNum)
            {
                // The limit of 5 is fixed in code, for example 3 members shows "3/5".
                teamNum.text = this.info.teamMemberNum + "/" + 5;
            }
            this.SetSexIcon(leaderSexIcon, (E_Sex)this.info.leaderSex);
            // If the career is not in the RoleBase table, the head icon keeps whatever it showed
            // before.
            if (AData<RoleBase>.Dict.ContainsKey(this.info.leaderCareer))
            {
                RoleBase aBase = null;
                if (AData<RoleBase>.Dict.TryGetValue(this.info.leaderCareer,out aBase))
                {
                    SetIcon(leaderHeadIcon, aBase.GetHeadIconBySex((E_Sex)this.info.leaderSex));
                }
            }
            // Each SetInfo restores the apply button, so an applied state from an earlier click is
            // undone on the next list update.
            if (null != this.applyTeamBtn)
            {
                this.applyTeamBtn.SetActive(true);
            }
            if (null != this.applyedObj)
            {
                this.applyedObj.SetActive(false);
            }
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// The row switches to the applied look before it raises the event. Nothing here waits for
        /// or checks the result of the application.
        /// </summary>
        void OnClickApply(UnityEngine.GameObject go)
        {
            if (null != this.applyTeamBtn)
            {
                this.applyTeamBtn.SetActive(false);
            }
            if (null != this.applyedObj)
            {
                this.applyedObj.SetActive(true);
            }
            if (null != EventClickApply)
            {
                EventClickApply.Invoke(this.info);
            }
        }
        #endregion
    }
}

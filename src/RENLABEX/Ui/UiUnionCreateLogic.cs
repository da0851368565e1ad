/*
 * Runs guild creation. Open loads the creation window and item template and subscribes to the
 * guild logic's creation success, which closes the window. Close drops that subscription and
 * clears the outside badge listener. A badge picked in the select icon window is passed on through
 * EventOnChangeUnionIconSure. Creation asks for confirmation before the message is sent, and two
 * helpers read guild position data for the view.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Ui;
using System.Xml.Serialization;
using RENLABEX;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Guild creation window. It closes itself when creation succeeds.
    /// </summary>
    public class UiUnionCreateLogic : BomberUiLogicBase
    {
        public delegate void DelegateOnClickSure(CUnionIconInfo aIconInfo);
        private CMoudlePlay m_iMoudlePlay;
        /// <summary>
        /// Outside listener for a confirmed badge. Close sets it to null, so whoever opens the
        /// window next must subscribe again.
        /// </summary>
        public DelegateOnClickSure EventOnChangeUnionIconSure;


        public const string const_strUnionFoundWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Union_CreatWindow/ui_Union_CreatWindow.prefab";
        public const string const_strCommonItemPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiUnionCreateLogic(CMoudlePlay iMoudlePlay)
        {
            this.m_iMoudlePlay = iMoudlePlay;
        }

        public override void Open()
        {
            if (IsShowing == true)
            {
                return;
            }

            AddNeedResources(const_strUnionFoundWindowPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strCommonItemPathUi, TUiResourceType.EPanel, false);
            // Unsubscribed in Close. The IsShowing guard above prevents a second subscription.
            m_iMoudlePlay.LogicUnion.EventCreateUnionSuccess += OnCreateUnionSuccess;
            base.Open();
        }
        public void ShowCreatePanel()
        {
        }

        private void OpenPanel()
        {

            Open();
        }

        public override void Close()
        {
            // Cleared on close, so a badge confirmed after the window closes reaches no earlier
            // listener.
            EventOnChangeUnionIconSure = null;
            m_iMoudlePlay.LogicUnion.EventCreateUnionSuccess -= OnCreateUnionSuccess;
            base.Close();
        }


        /// <summary>
        /// 打开工会徽章选择界面
        /// </summary>
        public void OpenUnionSelectIcon()
        {
            // Subscribes once to icon confirmation and opens the badge window; OnFreshUnionIcon
            // detaches itself after the first callback.
            m_iMoudlePlay.UiUnionSelectIconLogic.EventOnChangeUnionIconSure -= OnFreshUnionIcon;
            // The removal just before this means repeated calls leave exactly one handler on the
            // badge window's event.
            m_iMoudlePlay.UiUnionSelectIconLogic.EventOnChangeUnionIconSure += OnFreshUnionIcon;
            m_iMoudlePlay.UiUnionSelectIconLogic.Open();
        }

        /// <summary>
        /// Passes the chosen badge to outside listeners, then detaches. Each OpenUnionSelectIcon
        /// call therefore relays at most one confirmation.
        /// </summary>
        private void OnFreshUnionIcon(CUnionIconInfo aIconInfo)
        {
            
            //刷新勋章图片
            //发送事件

            if (this.EventOnChangeUnionIconSure != null)
            {
                this.EventOnChangeUnionIconSure(aIconInfo);
            }
            
            m_iMoudlePlay.UiUnionSelectIconLogic.EventOnChangeUnionIconSure -= OnFreshUnionIcon;
        }


        /// <summary>
        /// 是否确认创建公会
        /// </summary>
        public void IsSureCreateUnion(string strUnionName,string strNotice)
        {
            // The prompt text takes the guild name. The creation message is sent only if the
            // player confirms.
            this.m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(string.Format(AData<TxtData>.Dict[90090594].Txt, strUnionName),delegate ()
            {
                this.m_iMoudlePlay.LogicUnion.SendCreateUnionMsg(strUnionName, strNotice);
            },CTools.GetTextByStrID(90092151));
        }

        #region 收到消息
        /// <summary>
        /// Called by LogicUnion.EventCreateUnionSuccess. Close removes this handler, so it runs at
        /// most once for each Open.
        /// </summary>
        private void OnCreateUnionSuccess()
        {
            Close();
        }
        #endregion


        /// <summary>
        /// 获取最先公会位置
        /// </summary>
        /// <returns></returns>
        public UnionPositionData GetLeastNumPosition()
        {
            UnionPositionData positionData = null;
            // If LeastNumPosition has no table entry, TryGetValue leaves positionData null.
            // Callers get null, not an exception.
            AData<UnionPositionData>.Dict.TryGetValue(m_iMoudlePlay.LogicUnion.LeastNumPosition,out positionData);

            return positionData;
        }
        /// <summary>
        /// 获取 列表数据
        /// </summary>
        /// <returns></returns>
        public List<UnionPositionData> GetUnionAllBuildingPositionDatas()
        {
            // Reads from the same playerUnionInfo.GetUnionAllPositionDatas source as the change
            // address window's list getter.
            return this.m_iMoudlePlay.LogicUnion.playerUnionInfo.GetUnionAllPositionDatas();
        }
    }
}

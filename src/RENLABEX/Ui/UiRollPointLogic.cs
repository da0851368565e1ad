/*
 * Keeps the list of pending loot roll offers for the roll-point window. While open, it listens to
 * the item logic for incoming roll infos, adds each roll ID once and fires EventAddOneRollInfo so
 * the view can add a row. A need or give-up click sends CRollMsg131 to the server, removes that
 * roll locally and closes the window once no rolls remain. Closing also unsubscribes and clears
 * the list, so a reopened window starts empty. Item clicks open item tips for a template ID.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Net;
using RENLABEX.Data;
using LiteExtra;
using message;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Roll点界面Logic
    /// </summary>
    public class UiRollPointLogic : BomberUiLogicBase
    {
        #region 代理
        public delegate void DelegateOnAddOneRollInfo();
        /// <summary>
        /// Fires only when OnAddOneRollInfo actually appends an entry, never for a roll ID already
        /// in the list.
        /// </summary>
        public DelegateOnAddOneRollInfo EventAddOneRollInfo;
        #endregion

        #region 属性

        //界面路径
        private const string const_StrWndPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RollPointWindow/ui_RollPointWindow.prefab";

        //RollItem资源路径
        public const string const_StrRollItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RollPointWindow/RollPointWindow_RollModel.prefab";

        //Roll物品小图标路径
        public const string const_StrRollItemIconPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        //所属策划
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
			get{return m_iMoudlePlay;}
        }

        //Roll点Item的信息
        List<CLogicItem.CRollItemInfo> m_ltRollItem = new List<CLogicItem.CRollItemInfo>();
        /// <summary>
        /// Returns the live list; the view reads it again after each EventAddOneRollInfo.
        /// </summary>
        public List<CLogicItem.CRollItemInfo> RollItemList
        {
            get { return m_ltRollItem; }
        }
        #endregion

        #region 函数
        public UiRollPointLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_MainUI;
        }

        #region 打开关闭
        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_StrWndPath, TUiResourceType.EUi, false);
            AddNeedResources(const_StrRollItemPath, TUiResourceType.EPanel, false);
            AddNeedResources(const_StrRollItemIconPath, TUiResourceType.EPanel,
                false);

            // Subscribes on every Open and unsubscribes in Close; m_iMoudlePlay and its ItemLogic
            // must be set before opening.
            m_iMoudlePlay.ItemLogic.EventReceiveOneRollInfo += OnAddOneRollInfo;

            base.Open();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            m_iMoudlePlay.ItemLogic.EventReceiveOneRollInfo -= OnAddOneRollInfo;

            m_ltRollItem.Clear();

            base.Close();
        }

        #endregion
        /// <summary>
        /// 点击选择需要或放弃
        /// </summary>
        /// <param name="nRollID"></param>
        /// <param name="bNeed"></param>
        public void OnClickNeedOrGiveUp(int nRollID, bool bNeed)
        {
            CRollMsg131 iMsg = new CRollMsg131();
            iMsg.dropId = nRollID;
            iMsg.ok = bNeed;

            // The choice is sent first, and the local list is trimmed without waiting for a reply.
            ATPackage.Instance.SendToServer(iMsg, m_iMoudlePlay.Master.NetGame, null);

            for (int i = 0; i < m_ltRollItem.Count; i++)
            {
                // Removes only the first entry with this roll ID; the duplicate check in
                // OnAddOneRollInfo keeps it to at most one.
                if (m_ltRollItem[i].nRollID == nRollID)
                {
                    m_ltRollItem.RemoveAt(i);

                    break;
                }
            }

            // Answering the last roll closes the window, and Close also clears the list and
            // unsubscribes.
            if (m_ltRollItem.Count <= 0)
            {
                Close();
            }
        }

        public void OnClickItem(int nTemplateID)
        {
			if(MoudlePlay == null)
			{
				return;
			}
			
			if(MoudlePlay.ItemLogic == null)
			{
				return;
			}
			
			if(MoudlePlay.ItemLogic.ItemTipsLogic == null)
			{
				return;
			}
			
            // Each guard returns silently, so a click does nothing when data or tips logic is
            // missing or the template ID is unknown.
            if (AData<ItemBaseData>.Dict == null)
            {
                return;
            }

            if (AData<ItemBaseData>.Dict.ContainsKey(nTemplateID))
            {
                MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(AData<ItemBaseData>.Dict[nTemplateID], this, null,false,true);
            }
        }

        private void OnAddOneRollInfo(CLogicItem.CRollItemInfo aInfo)
        {
            //Roll点信息不重复添加；
            bool bAdd = true;
            // Compares roll IDs only: a second message for roll 7 leaves the list unchanged and
            // raises no event.
            for (int i = 0; i < m_ltRollItem.Count; i++)
            {
                if (m_ltRollItem[i].nRollID == aInfo.nRollID)
                {
                    bAdd = false;
                }
            }
            
            if (bAdd)
            {
                m_ltRollItem.Add(aInfo);

                if (EventAddOneRollInfo != null)
                {
                    EventAddOneRollInfo();
                }
            }
        }
        #endregion
    }
}

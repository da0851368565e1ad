/*
 * Backs the window where the user starts a help request by choosing an item from the configured
 * arrHelp_items and a channel to post it to. Open rebuilds the channel choices before registering
 * the window and item prefabs: World is always offered and Party only inside a union. Close clears
 * the choices. SendCreateHelpMsg maps the chosen channel enum to the integer that the create-help
 * message takes. The counts are read from the shared NewMouthCardMianInfo on each access.
 */
using System.Collections.Generic;
using UnityEngine;
using message;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 新月卡发起助力
    /// </summary>
    public class UiNewMouthCardHelpOpenLogic : BomberUiLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;

        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/ui_MonthlyCard_AskHelpWindow.prefab";//月卡发起助力窗口
        public const string const_strGoodsItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MonthlyCardWindow/MonthlyCard_AskHelp_Model.prefab";//月卡发送助力窗口道具item

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_iMoudlePlay;
            }
        }

        public UiNewMouthCardHelpOpenLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        /// <summary>
        /// 当前发起求助次数
        /// </summary>
        public int CurCreateHelpCount
        {
            get
            {
                // HelpCreateAllCount minus HelpCreateCount, for example 3 and 1 give 2; computed
                // fresh on every read.
                return MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpCreateAllCount - MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpCreateCount;
            }
        }

        /// <summary>
        /// 总发起求助次数
        /// </summary>
        public int AllCreateHelpCount
        {
            get
            {
                return MoudlePlay.LogicNewMouthCard.NewMouthCardMianInfo.HelpCreateAllCount;
            }
        }

        /// <summary>
        /// 可选道具列表
        /// </summary> 
        public int[] arrGoodsIds
        {
            get
            {
                // Returned straight from the game config on each read, so the view gets the
                // configured order and length.
                return GameConfigData.Get().arrHelp_items;
            }
        }

        /// <summary>
        /// 打开界面
        /// </summary>
        public override void Open()
        {
            // The choices are rebuilt before the window loads, so they match the player's union
            // state at the time of each open.
            SetSelectType();        
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi);            
            AddNeedResources(const_strGoodsItemPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            // Emptied on close; the next Open refills it through SetSelectType.
            m_ltChannelTypes.Clear();
            base.Close();
        }

        /// <summary>
        /// Channel options in display order; the field is public and mutable, but in this class
        /// only SetSelectType and Close change it.
        /// </summary>
        public List<EMouthCardChannelType> m_ltChannelTypes = new List<EMouthCardChannelType>();


        private void SetSelectType()
        {
            // Clearing first keeps a repeated Open from adding World or Party twice.
            m_ltChannelTypes.Clear();
            m_ltChannelTypes.Add(EMouthCardChannelType.World);            
            // A player outside a union gets World as the only option.
            if (MoudlePlay.LogicUnion.InUnion())
            {
                m_ltChannelTypes.Add(EMouthCardChannelType.Party);
            }

        }


        /// <summary>
        /// 获取类型文本
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public string GetTypeNameByType(EMouthCardChannelType type)
        {
            // None, or any value not listed, keeps 0 and passes it to the text lookup.
            int mTextID = 0;
            switch (type)
            {
                case EMouthCardChannelType.World:
                    mTextID = 90201087;//世界
                    break;
                case EMouthCardChannelType.Party:
                    mTextID = 90201088;//军团
                    break;
            }
            return CTools.GetTextByStrID(mTextID);
        }

        /// <summary>
        /// 发起助力类型 转换为聊天频道类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private int GetChanelByChoiceType(EMouthCardChannelType type)
        {
            // World maps to 3 and Party to 4; None and any other value fall back to 3, the same as
            // World.
            switch (type)
            {
                case EMouthCardChannelType.World:
                    return 3;                    
                case EMouthCardChannelType.Party:
                    return 4;                    
                default:
                    return 3;
            }
        }


        /// <summary>
        /// 发送发起助力请求
        /// </summary>
        /// <param name="goodsID">物品Id</param>
        /// <param name="channel">发送对象</param>
        public void SendCreateHelpMsg(int goodsID, EMouthCardChannelType channel)
        {
            //发消息
            MoudlePlay.LogicNewMouthCard.SendCCreateMonthCardHelpMsg2696(goodsID,GetChanelByChoiceType(channel));
        }


        /// <summary>
        /// 发送月卡发起助力聊天类型
        /// </summary>
        public enum EMouthCardChannelType
        {
            /// <summary>
            /// None is -1, so World and Party take 0 and 1.
            /// </summary>
            None = -1,
            World,
            Party,
        }

    }

}

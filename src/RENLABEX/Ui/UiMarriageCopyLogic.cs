/*
 * Drives the marriage copy window. It checks that the player has a mate, loads the window and item
 * panel, and passes SocialLogic refreshes of the buy count and copy type to the view through its
 * own Action fields. Open subscribes to two SocialLogic events and Close removes the same
 * handlers, so opening while shown goes through Close first to keep a single subscription each.
 * The Send methods only build and send requests to the server.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using System;
using System.Collections.Generic;
namespace RENLABEX.Ui
{
    public class UiMarriageCopyLogic : BomberUiLogicBase
    {
        const string str_DesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_MarryCopyWindow.prefab";
        public const string str_SmallItemPath =  "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";

        public CMoudlePlay m_iMoudlePlay;
        public Action EventRefreshCpoy;
        public Action EventRefreshBuyMore;
        public Action EventUpLevelEffect;

        public UiMarriageCopyLogic(CMoudlePlay _moudle)
        {
            m_iMoudlePlay = _moudle;
        }

        public MarriageCopyState CurState
        {
            get
            {
                // A stored type of 0 is reported as First; any other value is cast straight to the
                // enum.
                int _state = m_iMoudlePlay.SocialLogic.CurMarriageCopy.m_Type;
                if (_state == 0) return MarriageCopyState.First;
                return (MarriageCopyState)_state;
            }
        }

        public override void Close()
        {
            m_iMoudlePlay.SocialLogic.EventRefreshMarriageCopyBuyCount -= RefreshBuyCount;
            m_iMoudlePlay.SocialLogic.EventRefreshMarriageCopyType -= RefreshCopyType;
            base.Close();
        }

        public override void Open()
        {
            // Without a mate, only a notice is shown, and nothing is loaded or subscribed.
            if(!m_iMoudlePlay.SocialLogic.MarryLogic.IsHaveMate())
            {
                m_iMoudlePlay.ShowNotice(90200915);
                return;
            }
            if (IsShowing)
                Close();
            AddNeedResources(str_DesignerPath, TUiResourceType.EUi);
            AddNeedResources(str_SmallItemPath, TUiResourceType.EPanel);
            m_iMoudlePlay.SocialLogic.EventRefreshMarriageCopyBuyCount += RefreshBuyCount;
            m_iMoudlePlay.SocialLogic.EventRefreshMarriageCopyType += RefreshCopyType;
            base.Open();
        }

        public override void OnSelfEnterScene()
        {
            base.OnSelfEnterScene();
        }

        void RefreshBuyCount()
        {
            if (EventRefreshBuyMore != null)
                EventRefreshBuyMore();
        }
        /// <summary>
        /// A copy type change refreshes the copy view and also triggers the level-up effect
        /// listeners.
        /// </summary>
        void RefreshCopyType()
        {
            if (EventRefreshCpoy != null)
                EventRefreshCpoy();
            if (EventUpLevelEffect != null)
                EventUpLevelEffect();
        }

        /// <summary>
        /// Routes the team button. A player with a team gets the team list, and one on a union
        /// escort gets a notice instead. Anyone else creates a normal team aimed at the current
        /// team target template, or at All when none is set.
        /// </summary>
        public void TranTeamPanel()
        {
            if (m_iMoudlePlay.TeamLogic.IsHaveTeam())
            {
                m_iMoudlePlay.OpenUiForType(E_UIForType.UI_TeamList);
            }
            else if (m_iMoudlePlay.LogicUnion.UnionEscort.IsDoingEscort())
            {
                m_iMoudlePlay.ShowNotice(90098245);
            }
            else
            {
                if (m_iMoudlePlay.TeamLogic.TeamTargetLogic.TargetTemplateData != null)
                    m_iMoudlePlay.CreateNormalTeam((E_TeamTargetSmall)m_iMoudlePlay.TeamLogic.TeamTargetLogic.TargetTemplateData.iId);
                else
                    m_iMoudlePlay.CreateNormalTeam(E_TeamTargetSmall.All);
            }
        }

        public void SendBuyTimes()
        {
            string _str = "";
            List<IdAndIntValue> lt_cost = MarryConfigData.Get().lt_BuyCost;
            if (lt_cost != null)
            {
                int _cost = m_iMoudlePlay.SocialLogic.CurMarriageCopy.m_CurBuyTime;
                int _costId = 0;
                int _costVaule = 0;
                // The cost entry is indexed by how many times the player has bought, and past the
                // end of the list the last entry is reused. Example: with three entries and a buy
                // count of 5, index 2 is used.
                if (_cost >= lt_cost.Count)
                {
                    _costId = lt_cost[lt_cost.Count - 1].nID;
                    _costVaule = lt_cost[lt_cost.Count - 1].nValue;
                }
                else
                {
                    _costId = lt_cost[_cost].nID;
                    _costVaule = lt_cost[_cost].nValue;
                }
                ItemBaseData _baseData = null;
                // The prompt names the cost item and amount only when the item is found in the
                // item table. Otherwise the text stays empty, but the ask box still opens.
                if (ItemBaseData.Dict.TryGetValue(_costId, out _baseData))
                {
                    _str = CTools.GetTextByStrID(90200972, _baseData.name, _costVaule);
                }
            }
            // The buy request is sent only from the confirm callback of the ask box.
            UiMessageBoxLogic.DelegateBtnCallBack iDele = delegate ()
            {
                message.CMarryInstanceBuyTimes2596 _msg = new message.CMarryInstanceBuyTimes2596();
                ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
            };
            m_iMoudlePlay.UiMessageBoxLogic.OpenAskBox(_str, iDele);
        }
        public void SendLevelUp()
        {
            // No level-up request is sent once the copy is at Fourth.
            if (CurState != MarriageCopyState.Fourth)
            {
                message.CMarryInstanceChangeType2598 _msg = new message.CMarryInstanceChangeType2598();
                ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
            }
        }

        public void SendFight()
        {
            message.CEnterMarryInstance2600 _msg = new message.CEnterMarryInstance2600();
            ATPackage.Instance.SendToServer(_msg, m_iMoudlePlay.Master.NetGame);
        }
    }
}

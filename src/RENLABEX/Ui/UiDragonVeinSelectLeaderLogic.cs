/*
 * Drives the dragon-vein leader selection window from the battle info held by
 * MoudlePlay.LogicDragonVein. Open refuses to show when the leader list is empty and posts a
 * notice instead. Otherwise it derives ESelectState from the battle stage and asks for vote counts
 * at once and then on every timer tick. RefreshAniState recomputes the state, stops that polling
 * and raises EventDragonVeinLeaderSelectDone; Close also stops polling.
 */
using UnityEngine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiDragonVeinSelectLeaderLogic : BomberUiLogicBase
    {
        public const string const_strDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_DragonVein_SelectLeader/ui_DragonVein_SelectLeader.prefab";
	
    	public delegate void DelegateDragonVeinLeaderSelectDone();
	    
	    public	DelegateDragonVeinLeaderSelectDone		EventDragonVeinLeaderSelectDone;		
     
        private RENLABEX.Game.CMoudlePlay m_iMoudlePlay;
        public RENLABEX.Game.CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        private TimeCallBack.Timer m_timer = new TimeCallBack.Timer();

        public UiDragonVeinSelectLeaderLogic(RENLABEX.Game.CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        public E_SelectLeaderShowState ESelectState
        {
            get;
            set;
        }

        public bool IsNeedShowAni
        {
            get;
            set;
        }

        /// <summary>
        /// Read through MoudlePlay on each access, so it reflects the current battle info rather
        /// than a value captured at open.
        /// </summary>
        public CDragonVeinInfoBattle DragonVeinBattleInfo
        {
            get { return this.MoudlePlay.LogicDragonVein.DragonVeinBattleInfo; }
        }

        public void Open(bool bIsNeedPlayAni)
        {
            this.IsNeedShowAni = bIsNeedPlayAni;
            this.Open();
        }

        public override void Open()
        {
			// Empty leader list: posts a notice and closes without loading the prefab or starting
			// the vote poll.
			if (!this.CheckIsShow())
			{
				this.MoudlePlay.ShowNotice(90162278, 0);
				this.Close();
				return;
			}

            // The SelectLeader stage gives Selecting; any other stage gives SelectCompile.
            this.ESelectState = this.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.SelectLeader ? E_SelectLeaderShowState.Selecting : E_SelectLeaderShowState.SelectCompile;

            AddNeedResources(const_strDesigner, TUiResourceType.EUi, false);
            
            this.ReuestVoteCountEverySecond();

            base.Open();
        }

        public override void Close()
        {
            // Reset so a later plain Open() does not carry the animation flag over from a previous
            // Open(bool).
            this.IsNeedShowAni = false;
            TimeCallBack.StopAllSelf(m_timer);
			base.Close();
        }

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        private	void	ReuestVoteCountEverySecond()
		{
			 TimeCallBack.StopAllSelf(m_timer);

			 // One request goes out immediately so the counts do not wait for the first tick, then
			 // it repeats at an interval of 1. StopAllSelf first clears any earlier callback on
			 // this timer.
			 this.SendCRequestLeaderSelectCountMsg(m_timer);

			 TimeCallBack.BeginForNormalCallBack(m_timer, 1, SendCRequestLeaderSelectCountMsg, TimeCallBack.E_Style.E_Style_Repeat);
		}
        
        public	void	SendCRequestLeaderSelectCountMsg(object	obj)
        {
            this.MoudlePlay.LogicDragonVein.SendCRequestLeaderSelectCountMsg();
        }

        private	bool	CheckIsShow()
		{
			if (this.DragonVeinBattleInfo.DragonVeinLeaderList.Count == 0)
			{
				return false;
			}

			return true;
		}		
		
		public void	RefreshAniState(bool	bIsNeedPlayAni)
		{
			this.IsNeedShowAni = bIsNeedPlayAni;
            this.ESelectState = this.DragonVeinBattleInfo.Stage == E_DragonVeinBattleStage.SelectLeader ? E_SelectLeaderShowState.Selecting : E_SelectLeaderShowState.SelectCompile;
			// Polling stops even if the stage is still SelectLeader; only a new Open starts it
			// again.
			TimeCallBack.StopAllSelf(m_timer);
			if (EventDragonVeinLeaderSelectDone != null)
			{
				EventDragonVeinLeaderSelectDone();
			}
		}

    }
}

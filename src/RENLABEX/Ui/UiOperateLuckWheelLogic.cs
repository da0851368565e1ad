/*
 * Drives the luck-wheel main window and the two child windows it creates on demand: a rank window
 * and a points-exchange box window. Open re-registers handlers for replies 1544, 1542, 648 and
 * 1548 and requests the wheel state. The 1544 reply builds WheelData and applies player state, and
 * only then loads the prefabs and opens the window. SetLuckWheelInfo is the step shared by all
 * three state replies: it updates score, luck point, end time, received box ids and red points,
 * then fires EventRefreshMainUI. Type-208 rank replies are cached so the rank window can be filled
 * when it opens later.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Net;
using message;
namespace RENLABEX.Ui{
	public class UiOperateLuckWheelLogic : BomberUiLogicBase {

		public CNewLuckWheelData WheelData{
			get;
			private set;
		}
		public CLogicOperateActivity LogicOperate{
			get;
			private set;
		}
		public DateTime EndTime{
			get;
			private set;
		}
		public int MyLuckWheelScore{
			get;
			private set;
		}
		public int MyLuckWheelRank{
			get;
			private set;
		}
		public bool bMyInRank{
			get;
			private set;
		}
		/// <summary>
		/// Written by the 1544 and 1548 replies. Draw replies store their luck point in
		/// cacheLuckPoint instead.
		/// </summary>
		public int MyLuckWheelLuckPoint{
			get;
			set;
		}
		/// <summary>
		/// Luck point from the latest draw reply, kept apart from MyLuckWheelLuckPoint.
		/// </summary>
		public int cacheLuckPoint{
			get;
			private set;
		}
		/// <summary>
		/// Countdown text handed to the rank window in OpenRankWindow and
		/// HandleSResponseRankListMsg.
		/// </summary>
		public string strCDTime = "";
		const string strDesigeerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/ui_LuckWheel_MainWindow.prefab";
		public const string strWheelItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Operate_LuckWheelWindow/ui_LuckWheel_MainWindow.prefab";
		//货币显示
		public const string const_strCurrencyPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonBigBGWindow/CommonBigBG_moneyModel.prefab";
		/// <summary>
		/// The rank window's UpdateCDTime is subscribed here while that window exists.
		/// </summary>
		public System.Action<string> EventUpdateCDTime;
		/// <summary>
		/// Arguments are the draw type, the drop list and the luck score list from the 1542 reply.
		/// </summary>
		public System.Action<int, List<int>, List<int>> EventRecieveResult;
		public System.Action EventRefreshMainUI;
		public System.Action EventRefreshMyRank;
		UiOperateLuckWheelRankLogic mRankLogic;
		UiOperateLuckWheelExchangeBoxLogic mExchangeBoxLogic;
		List<int> ltHaveGotBoxId;
		/// <summary>
		/// The wheel's nType is compared against the same numbers. Type 1 makes this class fetch
		/// rank data, and type 2 enables the box red-point check.
		/// </summary>
		public enum ELUCKWHEELTYPE{
			None,
			Rank = 1,
			ExchangeBox = 2,
		}
		/// <summary>
		/// Every request in this class is sent through LogicOperate.moudlePlay.
		/// </summary>
		public UiOperateLuckWheelLogic(CMoudlePlay _moudleplay){
			if(_moudleplay != null){
				LogicOperate = _moudleplay.LogicOperateActivity;
			}
		}
		public override void Close()
		{
			ATPackage.Instance.UnregistResponseCallBack<SRspLuckDrawInitMsg1544>(1544, OnRecieveLuckWheelInfo);
			ATPackage.Instance.UnregistResponseCallBack<SRspLuckDrawMsg1542>(1542, OnRecieveLuckWhellResultMsg1542);
			ATPackage.Instance.UnregistResponseCallBack<SResponseRankListMsg648>(648, HandleSResponseRankListMsg);
			ATPackage.Instance.UnregistResponseCallBack<SReceiveLuckDrawReward1548>(1548, OnRecieveExchangeBoxResult);
			// Child windows are closed and dropped before this window's own state is cleared.
			if(mExchangeBoxLogic != null){
				mExchangeBoxLogic.Close();
				mExchangeBoxLogic = null;
			}
			if(mRankLogic != null){
				// Unsubscribing before Close stops countdown text from reaching the closed rank
				// window.
				EventUpdateCDTime -= mRankLogic.UpdateCDTime;
				mRankLogic.Close();
				mRankLogic = null;
			}
			WheelData = null;
			EventUpdateCDTime = null;
			EventRefreshMyRank = null;
			EventRefreshMainUI = null;
			EventRecieveResult = null;
			base.Close ();
		}
		public override void Open ()
		{
			// Each handler is removed before it is added, so repeated Open calls do not stack
			// registrations.
			ATPackage.Instance.UnregistResponseCallBack<SRspLuckDrawInitMsg1544>(1544, OnRecieveLuckWheelInfo);
			ATPackage.Instance.UnregistResponseCallBack<SRspLuckDrawMsg1542>(1542, OnRecieveLuckWhellResultMsg1542);
			ATPackage.Instance.UnregistResponseCallBack<SResponseRankListMsg648>(648, HandleSResponseRankListMsg);
			ATPackage.Instance.UnregistResponseCallBack<SReceiveLuckDrawReward1548>(1548, OnRecieveExchangeBoxResult);
			ATPackage.Instance.RegistResponseCallback<SRspLuckDrawInitMsg1544>(1544, OnRecieveLuckWheelInfo);
			ATPackage.Instance.RegistResponseCallback<SRspLuckDrawMsg1542>(1542, OnRecieveLuckWhellResultMsg1542);
			ATPackage.Instance.RegistResponseCallback<SResponseRankListMsg648>(648, HandleSResponseRankListMsg);
			ATPackage.Instance.RegistResponseCallback<SReceiveLuckDrawReward1548>(1548, OnRecieveExchangeBoxResult);
			// The window is not opened here; base.Open runs in OnRecieveLuckWheelInfo once the
			// reply arrives.
			CReqLuckDrawInitMsg1543 send = new CReqLuckDrawInitMsg1543();
			ATPackage.Instance.SendToServer(send,LogicOperate.moudlePlay.Master.NetGame);
		}
		public void OnRecieveLuckWheelInfo(SRspLuckDrawInitMsg1544 _msg){
			WheelData = new CNewLuckWheelData(_msg.luckDrawData);
			SetLuckWheelInfo(_msg.luckDrawInfo, true);
			// A type-1 wheel gets a rank logic and an immediate rank request, so its rank data is
			// on hand before the rank window is opened.
			if(WheelData.nType == 1){
				if(mRankLogic == null){
					mRankLogic = new UiOperateLuckWheelRankLogic(LogicOperate);
				}
				AskLuckWheelRankInfo();
			}
			// Resources are queued only after WheelData exists, so the window opens with data in
			// place.
			AddNeedResources(strDesigeerPath, TUiResourceType.EUi);
			AddNeedResources(strWheelItem, TUiResourceType.EPanel);
			AddNeedResources(const_strCurrencyPanel, TUiResourceType.EPanel);
			base.Open ();
		}
		/// <summary>
		/// _bChangeLuckPoint is true for the init and exchange replies and writes
		/// MyLuckWheelLuckPoint. The draw reply passes false, which stores the value in
		/// cacheLuckPoint and leaves the displayed point unchanged.
		/// </summary>
		void SetLuckWheelInfo(LuckDrawInfo _info, bool _bChangeLuckPoint){
			MyLuckWheelScore = _info.rankScore;
			if(_bChangeLuckPoint){
				MyLuckWheelLuckPoint = _info.luckScore;
			}else{
				cacheLuckPoint = _info.luckScore;
			}
			// Without WheelData, the previous EndTime is kept and still passed on below.
			if(WheelData != null){
				//设置结束时间  冲转盘结束时间减去1小时
				EndTime = WheelData.end_time.AddHours(-1);
			}
			LogicOperate.SetUpLuckWheelTimeInfo(EndTime, _info.freeRemainTime);
			// CheckChangeBoxRedPoint reads this list on the next line, so it must be stored first.
			ltHaveGotBoxId = _info.rewardReceived;
			CheckChangeBoxRedPoint();
			// The free-play red point is on when no free-play time remains (freeRemainTime of 0 or
			// less).
			LogicOperate.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckWheelFreePlay, _info.freeRemainTime <= 0, false);
			if(EventRefreshMainUI != null){
				EventRefreshMainUI();
			}
		}
		/// <summary>
		/// The box red point is on only for a type-2 wheel with an unclaimed box whose
		/// trigger_integral is at most the score. For example, score 500 with an unclaimed box at
		/// 400 turns it on. Any other wheel type turns it off.
		/// </summary>
		void CheckChangeBoxRedPoint(){
			bool bHave = false;
			if(WheelData != null && WheelData.nType == 2){
				if(WheelData.ltExchangeBox != null){
					for(int i = 0; i < WheelData.ltExchangeBox.Count; i++){
						if(!ltHaveGotBoxId.Contains(WheelData.ltExchangeBox[i].nId) && WheelData.ltExchangeBox[i].trigger_integral <= MyLuckWheelScore){
							bHave = true;
							break;
						}
					}
				}
			}
			LogicOperate.moudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.LuckWheelBox, bHave, false);
		}
		//请求点击转转盘  1一次 2十次
		public void ClickPlayLuckWheel(int _type){
			// Both child windows are closed before the draw request, and the rank window is also
			// unsubscribed from countdown text.
			if(mExchangeBoxLogic != null){
				mExchangeBoxLogic.Close();
				mExchangeBoxLogic = null;
			}
			if(mRankLogic != null){
				EventUpdateCDTime -= mRankLogic.UpdateCDTime;
				mRankLogic.Close();
				mRankLogic = null;
			}
			CReqLuckDrawMsg1541 send = new CReqLuckDrawMsg1541();
			send.type = _type;
			ATPackage.Instance.SendToServer(send,LogicOperate.moudlePlay.Master.NetGame);
		}
		/// <summary>
		/// Latest type-208 rank reply, handed to the rank window when it opens.
		/// </summary>
		SResponseRankListMsg648 cacheRankInfo;
		/// <summary>
		/// A draw updates state without touching the displayed luck point, requests fresh rank
		/// data, and then reports the result.
		/// </summary>
		void OnRecieveLuckWhellResultMsg1542(SRspLuckDrawMsg1542 _msg){
			SetLuckWheelInfo(_msg.luckDrawInfo, false);
			AskLuckWheelRankInfo();
			if(EventRecieveResult != null){
				EventRecieveResult(_msg.type, _msg.dropList, _msg.luckScoreList);
			}
		}
		public void OpenRankWindow(){
			if(mRankLogic == null){
				mRankLogic = new UiOperateLuckWheelRankLogic(LogicOperate);
			}
			// Removing before adding keeps a single subscription when OpenRankWindow runs again on
			// the same rank logic.
			EventUpdateCDTime -= mRankLogic.UpdateCDTime;
			EventUpdateCDTime += mRankLogic.UpdateCDTime;
			mRankLogic.SetUIInfo(WheelData, strCDTime);
			mRankLogic.SetRankInfo(cacheRankInfo);
			mRankLogic.Open();
		}
		//请求转盘排行榜信息
		public void AskLuckWheelRankInfo(){
			if(WheelData != null && WheelData.nType == 1){
				// Asks for rank type 208 through the module's rank UI entry; this class handles
				// the 648 replies that carry typdId 208.
				LogicOperate.moudlePlay.OpenUiForType(E_UIForType.Ui_Rank, 208);
			}
		}
		//设置转盘排行榜信息
		public void HandleSResponseRankListMsg(SResponseRankListMsg648 obj){
			// 648 replies also serve other rank windows, so only type 208 is taken here.
			if(obj.typdId != 208){
				return;
			}
			cacheRankInfo = obj;
			bMyInRank = obj.isInRank;
			MyLuckWheelRank = obj.roleRank;
			if(EventRefreshMyRank != null){
				EventRefreshMyRank();
			}
			// The rank window is refreshed only if it exists; otherwise the cached reply is used
			// when it opens.
			if(mRankLogic != null){
				mRankLogic.SetUIInfo(WheelData, strCDTime);
				mRankLogic.SetRankInfo(obj);
			}
		}
		//打开积分兑换界面
		public void OpenExchangeBoxWindow(){
			if(mExchangeBoxLogic == null){
				mExchangeBoxLogic = new UiOperateLuckWheelExchangeBoxLogic(LogicOperate);
			}
			mExchangeBoxLogic.SetBoxInfo(WheelData, ltHaveGotBoxId, MyLuckWheelScore);
			mExchangeBoxLogic.Open();
		}
		void OnRecieveExchangeBoxResult(SReceiveLuckDrawReward1548 _msg){
			// State, including the luck point, is applied before checking rst, so it is updated
			// even on failure.
			SetLuckWheelInfo(_msg.luckDrawInfo, true);
			// A nonzero rst shows a notice; the box window is refreshed only on success.
			if(_msg.rst != 0){
				LogicOperate.moudlePlay.ShowNotice(90161184);
			}else{
				if(mExchangeBoxLogic != null){
					mExchangeBoxLogic.SetBoxInfo(WheelData, ltHaveGotBoxId, MyLuckWheelScore);
				}
			}
		}
		public void OpenTip(){
			LogicOperate.moudlePlay.UICommonExplainLogic.Open(E_HelpExplain.LuckWheelHelp);
		}
	}
}

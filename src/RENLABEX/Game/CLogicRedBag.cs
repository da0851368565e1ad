/*
 * Client-side red packet logic: it keeps every packet it has heard of and two countdown lists of
 * packets the player may still grab, one for world packets and one for guild packets. Create
 * registers handlers for seven server replies and Release removes the same seven and clears the
 * packet tables, so the two must stay paired. Public methods send requests; the matching handlers
 * merge replies into the shared dictionary, refresh the union red points and push sorted lists
 * into lazily created window logics. Update ticks both countdowns every frame and drops packets
 * whose time reaches zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Net;
using RENLABEX.Ui;
using message;

namespace RENLABEX.Game
{
	/// <summary> 
	/// 妖仙红包系统
	/// </summary>
	public class CLogicRedBag : CLogicBase
	{
		/// <summary>
		/// Module passed to the constructor; every handler reaches the world, server clock,
		/// network, notices and union state through it.
		/// </summary>
		private CMoudlePlay		 m_aMoudlePlay = null;	
        /// <summary>
        /// Set when the warehouse reply holds at least one system packet and the player has union
        /// info; cleared by each warehouse reply, RefilishRedPoint and OneKeySysRedPacket.
        /// </summary>
        public bool m_bRedPacketWareHouseRedPoint = false;
        /// <summary>
        /// Set when a listed packet is in the HasBeenReceived state, or a new guild packet arrives,
        /// and the player has union info; recomputed by the receive and grab replies.
        /// </summary>
        public bool m_bRedPacketResultRedPoint = false;
		

		/// <summary>
		/// Exposes the live world countdown table, keyed by packet id with seconds left; callers
		/// see Update's changes directly.
		/// </summary>
		public Dictionary<string,float> arrGrabRedBag{//可以抢的红包Id
			get{return this.m_arrGrabRedBag;}
		}
		public Dictionary<string,float> arrGuildGrabRedBag{//公会可以抢的红包
			get{return this.m_arrGuildGrabRedBag;}
		}
		/// <summary>
		/// Holds 10 until the first 995 reply replaces it with the configured limit minus the
		/// server's count.
		/// </summary>
		public int CanHairRedBagNameber{
			get{return this.m_iCanHairRedBagNameber;}
		}

        /// <summary>
        /// Master table of packets keyed by packet id; entries are added by the push and receive
        /// replies and are removed only by Release.
        /// </summary>
        private Dictionary<string, CRedBag> m_arrAllRedBag = new Dictionary<string, CRedBag>();//所有已知的红包
		private Dictionary<string,float> m_arrGrabRedBag = new Dictionary<string,float>();//可以抢的红包Id
		private Dictionary<string,float> m_arrGuildGrabRedBag = new Dictionary<string,float>();//公会可以抢的红包
        private int m_iCanHairRedBagNameber = 10;//还可以发的红包个数
		/// <summary>
		/// Id of the last system packet pushed from the warehouse; when that packet comes back as a
		/// guild push, the result red point is not raised for it.
		/// </summary>
		private string m_sManualSysRedId = "";//红包手动到箱子红包Id
		public CMoudlePlay MoudlePlay{
			get{return m_aMoudlePlay;}
		}



		//处理一切红包请求及回应
		public CLogicRedBag(CMoudlePlay aMoudlePlay)
		{
			m_aMoudlePlay=aMoudlePlay;		
	
		}

		/// <summary>
		/// Unregisters exactly the callbacks Create registered, then empties the three packet
		/// tables; the flags, counter and window logics are left as they are.
		/// </summary>
		public override void Release()
		{
			base.Release();
			ATPackage.Instance.UnregistResponseCallBack<SSendInRedPacketMsg982>(982, SendInRedPacketMsg982);
			ATPackage.Instance.UnregistResponseCallBack<SGrabRedPacketResultMsg984>(984, GrabRedPacketResultMsg984);
			ATPackage.Instance.UnregistResponseCallBack<SReceiveRedPacketResultMsg986>(986, ReceiveRedPacketResultMsg986);
			ATPackage.Instance.UnregistResponseCallBack<SRedPacketRecordInfoResultMsg988>(988, RedPacketRecordInfoResultMsg988);
			ATPackage.Instance.UnregistResponseCallBack<SRedPacketWareHouseResultMsg990>(990, RedPacketWareHouseResultMsg990);
			ATPackage.Instance.UnregistResponseCallBack<SUpdateSendRedPacketTimesMsg995>(995, UpdateSendRedPacketTimesMsg995);
			ATPackage.Instance.UnregistResponseCallBack<SRedPacketOneKeyResultMsg2029>(2029, OnOneKeyRedPacketMsgResultCallBack);

			m_arrAllRedBag.Clear();
			m_arrGrabRedBag.Clear();
			m_arrGuildGrabRedBag.Clear();
		}

		/// <summary>
		/// Must run before any red packet reply can reach this object, since the handlers are bound
		/// only here.
		/// </summary>
		public override void Create()
		{
			base.Create();
			ATPackage.Instance.RegistResponseCallback<SSendInRedPacketMsg982>(982, SendInRedPacketMsg982);
			ATPackage.Instance.RegistResponseCallback<SGrabRedPacketResultMsg984>(984, GrabRedPacketResultMsg984);
			ATPackage.Instance.RegistResponseCallback<SReceiveRedPacketResultMsg986>(986, ReceiveRedPacketResultMsg986);
			ATPackage.Instance.RegistResponseCallback<SRedPacketRecordInfoResultMsg988>(988, RedPacketRecordInfoResultMsg988);
			ATPackage.Instance.RegistResponseCallback<SRedPacketWareHouseResultMsg990>(990, RedPacketWareHouseResultMsg990);
			ATPackage.Instance.RegistResponseCallback<SUpdateSendRedPacketTimesMsg995>(995, UpdateSendRedPacketTimesMsg995);
			ATPackage.Instance.RegistResponseCallback<SRedPacketOneKeyResultMsg2029>(2029, OnOneKeyRedPacketMsgResultCallBack);
		}
		//--------------------------------------窗口------------------------------------------------
		//发布指令红包界面
        private UiCommandRedbagLogic m_aCommandRedbagLogic = null;
		/// <summary>
		/// Created on first access and reused afterwards; the other window properties below follow
		/// the same pattern with the play module passed in.
		/// </summary>
		public UiCommandRedbagLogic CommandRedbagLogic
		{
			get{
				if(m_aCommandRedbagLogic==null)
				{
					m_aCommandRedbagLogic=new UiCommandRedbagLogic();
				}
				return m_aCommandRedbagLogic;
			}
		}		
		//红包记录界面
		private UiRedBagWorldLogic m_aRedBagWorldLogic = null;
		private UiRedBagGiveOutLogic m_aRedBagGiveOutLogic = null;
		private UiRedBagMainWindowLogic m_aRedBagMainWindowLogic = null;
		private UiRedBagRecordWindowLogic m_aRedBagRecordWindowLogic = null;
		public UiRedBagRecordWindowLogic RedBagRecordWindowLogic{
			get{
				if(m_aRedBagRecordWindowLogic==null)
				{
					m_aRedBagRecordWindowLogic=new UiRedBagRecordWindowLogic(m_aMoudlePlay);
				}
				return m_aRedBagRecordWindowLogic;
			}
		}
		//红包主界面
		public UiRedBagMainWindowLogic RedBagMainWindowLogic
		{
			get{
				if(m_aRedBagMainWindowLogic==null)
				{
					m_aRedBagMainWindowLogic=new UiRedBagMainWindowLogic(m_aMoudlePlay);
				}
				return m_aRedBagMainWindowLogic;
			}
		}
		//红包领取界面
		public UiRedBagWorldLogic RedBagWorldLogic
		{
			get{
				if(m_aRedBagWorldLogic==null)
				{
					m_aRedBagWorldLogic=new UiRedBagWorldLogic(m_aMoudlePlay);
				}
				return m_aRedBagWorldLogic;
			}
		}
		//发布密令界面
		public UiRedBagGiveOutLogic RedBagGiveOutLogic
		{
			get{
				if(m_aRedBagGiveOutLogic==null)
				{
					m_aRedBagGiveOutLogic=new UiRedBagGiveOutLogic(m_aMoudlePlay);
				}
				return m_aRedBagGiveOutLogic;
			}
		}
		//---------------------------------------接口数据--------------------------------------------
		/// <summary>
		/// 获取一个红包
		/// </summary>
		/// <returns>The aCR edBag.</returns>
		/// <param name="id">Identifier.</param>
		public CRedBag GetARedBag(string id)
		{
			if (m_arrAllRedBag.ContainsKey(id))
			{
				return m_arrAllRedBag[id];
			}
			return null;
		}
		/// <summary>
		/// 发布红包
		/// </summary>
		public void IssueRedBag(RedBagType RedBagType)
		{
			if (m_aMoudlePlay.bInBattleServer)
			{
				if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90100194))
				{
					m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90100194].Txt);
				}
				else
				{
					RENLABEXDebug.LogError("没有这个文字ID"+90100194);
				}
				return;
			}
			int level = 0;
			RedConfigureData aConfgireData = null;
			// Minimum level read from configuration; if the entry is missing, level stays 0 and
			// any player passes. Example: value "30", player level 25, so the text has {0}
			// replaced by 30 and is shown as a notice.
			if (LiteExtra.AData<RENLABEX.Data.RedConfigureData>.Dict.TryGetValue(99100028, out aConfgireData))
			{
				level = int.Parse(aConfgireData.value);
			}
			// With no world or no self player the else branch runs, so the notice is shown instead
			// of the window.
			if (this.m_aMoudlePlay.World != null && this.m_aMoudlePlay.World.Self != null &&
				this.m_aMoudlePlay.World.Self.Level >= level)
			{
				RedBagGiveOutLogic.SetData(RedBagType);
				RedBagGiveOutLogic.Open();
			}
			else
			{
				if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90100195))
				{
					m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90100195].Txt.Replace("{0}", level.ToString()));
				}
				else
				{
					RENLABEXDebug.LogError("没有这个文字ID" + 90100195);
				}
			}
		}

        //箱子所有红包
		private void RedPacketWareHouseResultMsg990(message.SRedPacketWareHouseResultMsg990 obj)
		{
            m_bRedPacketWareHouseRedPoint = false;
			List<WarehouseRedBag> arrWarehouseRedBag = new List<WarehouseRedBag>();
            // With no list at all, red points and the union callback are still refreshed but the
            // window keeps its previous warehouse contents.
            if (obj.sysRedPacketInfo == null)
            {
                MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
                {
                    this.MoudlePlay.LogicUnion.theUnionTecRefresh();
                }
                return;
            }
			int iS = obj.sysRedPacketInfo.Count;
			for (int i = 0; i < iS; i++)
			{
                
				WarehouseRedBag aWarehouseRedBag = new WarehouseRedBag(obj.sysRedPacketInfo[i]);
				arrWarehouseRedBag.Add(aWarehouseRedBag);	
			}
            // An empty list leaves the flag false, which the first line of this method already
            // set.
            if (iS > 0)
            {
                if (this.MoudlePlay.LogicUnion != null && this.MoudlePlay.LogicUnion.playerUnionInfo != null)
			    	m_bRedPacketWareHouseRedPoint = true;				
            }
            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
            if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
            {
                this.MoudlePlay.LogicUnion.theUnionTecRefresh();
            }
			this.RedBagMainWindowLogic.SetWareHouse(arrWarehouseRedBag.OrderBy(b => b.SurplusTime).ToList());
        }

        //红包界面是否红点
        public bool WareHouseRedPoint
        {
            get
            {
                // Either flag alone is enough to show the red point.
                if (m_bRedPacketWareHouseRedPoint || m_bRedPacketResultRedPoint)
                    return true;
                else
                    return false;
            }

        }
		//红包记录
		private void RedPacketRecordInfoResultMsg988(message.SRedPacketRecordInfoResultMsg988 obj)
		{
			RedBagRecordWindowLogic.SetData(obj);
			RedBagRecordWindowLogic.Open();
		}
		//领取的红包
		private void ReceiveRedPacketResultMsg986(message.SReceiveRedPacketResultMsg986 obj)
		{
            m_bRedPacketResultRedPoint = false;
			List<CRedBag> aCRedBag = new List<CRedBag>();
			int sum=obj.redPacketOutInfo.Count;
            for (int i = 0; i < sum; i++)
			{	
				var redBagId = obj.redPacketOutInfo[i].redPacketId;
				if (!m_arrAllRedBag.ContainsKey(redBagId))
				{
					CRedBag redBag = new CRedBag(obj.redPacketOutInfo[i]);
					m_arrAllRedBag.Add(redBagId, redBag);
					aCRedBag.Add(redBag);
				}
				else
				{
                    m_arrAllRedBag[redBagId].SetRedPacketOutInfo(obj.redPacketOutInfo[i]);
					aCRedBag.Add(m_arrAllRedBag[redBagId]);
				}
                // Any one returned packet in HasBeenReceived state is enough to raise the result
                // red point, provided the player has union info.
                if (m_arrAllRedBag[redBagId].RedBagOutInfo.eRedBagState == RedBagState.HasBeenReceived)
                {
                    if (this.MoudlePlay.LogicUnion != null && this.MoudlePlay.LogicUnion.playerUnionInfo != null)
                        m_bRedPacketResultRedPoint = true;
                }


			}
            MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
            if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
            {
                this.MoudlePlay.LogicUnion.theUnionTecRefresh();
            }
            // OrderBy is stable, so the second sort groups by state while keeping newest-first
            // order inside each group. Example: two NotReceived packets created at 5 and 9 stay 9
            // then 5.
            aCRedBag = aCRedBag.OrderByDescending(b => b.RedBagOutInfo.CreateTime).ToList();
            RedBagMainWindowLogic.SetPacket(aCRedBag.OrderBy(b => b.RedBagOutInfo.eRedBagState).ToList());
		}
		//更新发送记录(领取次数个宝箱次数)
		private void UpdateSendRedPacketTimesMsg995(message.SUpdateSendRedPacketTimesMsg995 obj)
		{
			// The configured limit is re-read on every reply, so the counter is rebuilt from
			// scratch rather than decremented cumulatively. Example: limit 10, times 3, so 7
			// packets are left.
			RedConfigureData aConfgireData = null;
			if (LiteExtra.AData<RENLABEX.Data.RedConfigureData>.Dict.TryGetValue(99100008, out aConfgireData))
			{
				m_iCanHairRedBagNameber = int.Parse(aConfgireData.value);
			}
			m_iCanHairRedBagNameber -= obj.times;
			if (RedBagGiveOutLogic.EventUpdateSendRedPacketTimes != null)
			{
				RedBagGiveOutLogic.EventUpdateSendRedPacketTimes();
			}

		}
		//抢红包
		private void GrabRedPacketResultMsg984(message.SGrabRedPacketResultMsg984 obj)
		{
			// Dereferences the nested reply objects directly, so the reply must carry a packet
			// entry with its out info.
			string RedPacketId = obj.redPacketInInfo.redPacketOutInfo.redPacketId;
			if (m_arrAllRedBag.ContainsKey(RedPacketId))
			{		
				//红包没有被抢过有红包详情，对自己是否已经全部领取的判断 
                m_arrAllRedBag[RedPacketId].SetRedBagInfo(obj);
				// GrabRedEnvelopes is taken from the state after SetRedBagInfo and before the
				// result overwrites it; LookOneRedBag receives that value, and the flag is reset
				// to true afterwards.
				switch (m_arrAllRedBag[RedPacketId].RedBagOutInfo.eRedBagState)
				{
					case RedBagState.HasBeenReceived:
						m_arrAllRedBag[RedPacketId].GrabRedEnvelopes = false ;
						break;
					case RedBagState.NotReceived:
						m_arrAllRedBag[RedPacketId].GrabRedEnvelopes = true ;
						break;
					case RedBagState.HasBeenPolisheds:
						m_arrAllRedBag[RedPacketId].GrabRedEnvelopes = true ;
						break;

				}
				// A successful grab marks the packet NotReceived and a failed one
				// HasBeenPolisheds.
				if (obj.result)
				{
                    m_arrAllRedBag[RedPacketId].RedBagOutInfo.SetRedBagState(RedBagState.NotReceived);			
				}
                else
                {
                    m_arrAllRedBag[RedPacketId].RedBagOutInfo.SetRedBagState(RedBagState.HasBeenPolisheds);
                }
                LookOneRedBag(m_arrAllRedBag[RedPacketId], obj.result, m_arrAllRedBag[RedPacketId].GrabRedEnvelopes);
				m_arrAllRedBag[RedPacketId].GrabRedEnvelopes = true;		
			}
			// The property creates the window logic on first access, so this block runs on every
			// grab reply.
			if( RedBagMainWindowLogic != null){
				int iS = 0;
				iS = RedBagMainWindowLogic.m_arrRedBag.Count;
				
				for (int i = 0; i < iS; i++)
					{
						// Replaces each list entry with the instance held in the master table, so
						// the window shows the object updated above.
						RedBagMainWindowLogic.m_arrRedBag[i] = GetARedBag(RedBagMainWindowLogic.m_arrRedBag[i].RedBagOutInfo.RedPacketId);
					}				
                m_bRedPacketResultRedPoint = false;
                // Recomputes the result red point from the whole window list, stopping at the
                // first HasBeenReceived packet while the player has union info.
                for (int i = 0; i < RedBagMainWindowLogic.m_arrRedBag.Count; i++)
                {
                    if (m_arrAllRedBag.ContainsKey(RedBagMainWindowLogic.m_arrRedBag[i].RedBagOutInfo.RedPacketId))
                    {
                        if (m_arrAllRedBag[RedBagMainWindowLogic.m_arrRedBag[i].RedBagOutInfo.RedPacketId].RedBagOutInfo.eRedBagState == RedBagState.HasBeenReceived)
                        {
                            if (this.MoudlePlay.LogicUnion != null && this.MoudlePlay.LogicUnion.playerUnionInfo != null)
                            {
                                m_bRedPacketResultRedPoint = true;
                                break;
                            }
                        }
                    }
                }
                MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
                {
                    this.MoudlePlay.LogicUnion.theUnionTecRefresh();
                }
            }
			if (RedBagMainWindowLogic.EventFinishedReceive != null)
			{
				RedBagMainWindowLogic.EventFinishedReceive();
			}
            if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
            {
                this.MoudlePlay.LogicUnion.theUnionTecRefresh();
            }

            // The grabbed packet leaves both countdown lists whatever the result was.
            RemoveOneGrabRedBag(RedPacketId);
		}
		//推送红包
		private void SendInRedPacketMsg982(message.SSendInRedPacketMsg982 obj)
		{
			string RedPacketId = obj.redPacketOutInfo.redPacketId;
			if (!m_arrAllRedBag.ContainsKey(RedPacketId))
			{
				CRedBag aCRedBag = new CRedBag(obj);
				aCRedBag.GrabRedEnvelopes = false;
				m_arrAllRedBag.Add(RedPacketId, aCRedBag);
				this.m_aMoudlePlay.SocialLogic.OnRedBagChatInfo(aCRedBag);
			}
			RedConfigureData aConfgireData = null;
			int level = 0;
			if (LiteExtra.AData<RENLABEX.Data.RedConfigureData>.Dict.TryGetValue(99100028, out aConfgireData))
			{
				level = int.Parse(aConfgireData.value);
			}
			// Below the configured level the packet is kept in the master table but never enters a
			// grab list.
			if (this.m_aMoudlePlay.World != null && this.m_aMoudlePlay.World.Self != null &&
				this.m_aMoudlePlay.World.Self.Level < level)
			{
				return;
			}
            // Type 2 is counted down for 10 seconds in the world list and type 1 for 1800 seconds
            // in the guild list; a repeated push of the same id does not restart the timer.
            if (obj.redPacketOutInfo.type == 2)
			{
                if (!m_arrGrabRedBag.ContainsKey(RedPacketId))
                {
                    m_arrGrabRedBag.Add(RedPacketId, 10f);
                    if (m_aMoudlePlay.UIMainWnd.EventRedBag != null)
                    {
                        m_aMoudlePlay.UIMainWnd.EventRedBag();
                    }
                }
			}
            else if (obj.redPacketOutInfo.type == 1)
			{
				if(!m_arrGuildGrabRedBag.ContainsKey(RedPacketId))
				{
					m_arrGuildGrabRedBag.Add(RedPacketId, 1800f);
                    if (m_sManualSysRedId != RedPacketId)
                    {
                        if (this.MoudlePlay.LogicUnion != null && this.MoudlePlay.LogicUnion.playerUnionInfo != null)
                            m_bRedPacketResultRedPoint = true;
                    }
                    if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
                    {
                        this.MoudlePlay.LogicUnion.theUnionTecRefresh();
                    }
                    MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                    // Only while the main window is in receive mode is the packet added to its
                    // list, which is then re-sorted by state; the master table entry is present
                    // here because it was added above if it was missing.
                    if (this.RedBagMainWindowLogic.m_aWarehouseType == E_WarehouseType.E_Receive)
                    {
                        this.RedBagMainWindowLogic.m_arrRedBag.Add(this.m_arrAllRedBag[RedPacketId]);
                        this.RedBagMainWindowLogic.SetPacket(this.RedBagMainWindowLogic.m_arrRedBag.OrderBy(b => b.RedBagOutInfo.eRedBagState).ToList());
                    }
                    if (RedBagMainWindowLogic.EventUpData != null)
                    {
                        RedBagMainWindowLogic.EventUpData();
                    }
                    if (m_aMoudlePlay.UIMainWnd.EventRedBag != null)
                    {
                        m_aMoudlePlay.UIMainWnd.EventRedBag();
                    }
                
				}
			
			}

		}
        //红包到期移除
		private void RemoveOneGrabRedBag(string RedPacketId)
		{			
            if (m_arrGrabRedBag.ContainsKey(RedPacketId))
            {
                m_arrGrabRedBag.Remove(RedPacketId);
            }
            if (m_arrGuildGrabRedBag.ContainsKey(RedPacketId))
            {
                m_arrGuildGrabRedBag.Remove(RedPacketId);
            }
            if (m_aMoudlePlay.UIMainWnd.EventRedBag != null)
		    {
		    	m_aMoudlePlay.UIMainWnd.EventRedBag();
		    }
		}
		//抢一个红包
		public void GrabRedPacket(string RedPacketId)
		{
			if (m_aMoudlePlay.bInBattleServer)
			{
				if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90100574))
				{
					m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90100574].Txt);
				}
				return;
			}
			if (m_arrAllRedBag.ContainsKey(RedPacketId))
			{
				RedConfigureData aConfgireData = null;
				int level = 0;
				if (LiteExtra.AData<RENLABEX.Data.RedConfigureData>.Dict.TryGetValue(99100028, out aConfgireData))
				{
					level = int.Parse(aConfgireData.value);				
				}
				if (this.m_aMoudlePlay.World != null && this.m_aMoudlePlay.World.Self != null &&
					this.m_aMoudlePlay.World.Self.Level < level)
				{
					if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90097076))
					{
						m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90097076].Txt.Replace("{0}", level.ToString()));		
					}
					else
					{
						RENLABEXDebug.LogError("没有这个文字ID"+90097076);
					}
					return;
				}
                CRedBag aCRedBag = m_arrAllRedBag[RedPacketId];
                // SurplusTime is scaled by 1000 to compare with the server time in milliseconds.
                // Example: SurplusTime 500 gives 500000, which is earlier than a server time of
                // 600000 ms, so the packet counts as expired.
                if (aCRedBag.RedBagOutInfo.SurplusTime * 1000L < this.MoudlePlay.Master.CurServerTimeMS)
                {
                    if (m_arrGrabRedBag.ContainsKey(RedPacketId))
                    {
                        m_arrGrabRedBag.Remove(RedPacketId);
                    }
                    if (m_arrGuildGrabRedBag.ContainsKey(RedPacketId))
                    {
                        m_arrGuildGrabRedBag.Remove(RedPacketId);
                    }
                    if (m_aMoudlePlay.UIMainWnd.EventRedBag != null)
                    {
                        m_aMoudlePlay.UIMainWnd.EventRedBag();
                    }
					if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90097086))
					{
						this.m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90097086].Txt);
					}
					else
					{
						RENLABEXDebug.LogError("没有这个文字ID" + 90097086);
					}
                    return;
                }
				if (!m_arrAllRedBag.ContainsKey(RedPacketId))
				{
					RENLABEXDebug.LogError("没有这个红包");
					return;
				}
			  
				CGrabRedPacketMsg983 aCGrabRedPacketMsg983 = new CGrabRedPacketMsg983();
				aCGrabRedPacketMsg983.redPacketId = aCRedBag.RedBagOutInfo.RedPacketId;
				aCGrabRedPacketMsg983.type = (int)aCRedBag.RedBagOutInfo.Type;
				ATPackage.Instance.SendToServer(aCGrabRedPacketMsg983, m_aMoudlePlay.Master.NetGame);
				// The id leaves the grab lists as soon as the request is sent, before the server
				// answers.
				RemoveOneGrabRedBag(RedPacketId);
				return;

			}
			else
			{
				// An id not in the master table is dropped from the grab lists and then falls
				// through to the same notice as the expiry path.
				if(m_arrAllRedBag.Count<=0)
				{
				    m_arrAllRedBag.Clear();
				    m_arrGrabRedBag.Clear();
				    m_arrGuildGrabRedBag.Clear();

				}
				RemoveOneGrabRedBag(RedPacketId);
			}
			if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90097086))
			{
				this.m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90097086].Txt);
			}
		}

        /// <summary>
        /// Clears both red point flags and asks the union view to redraw; the global red point
        /// check is not run here.
        /// </summary>
        public void RefilishRedPoint()
        {
            m_bRedPacketResultRedPoint = false;
            m_bRedPacketWareHouseRedPoint = false;
            if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
            {
                this.MoudlePlay.LogicUnion.theUnionTecRefresh();
            }

        }
		//请求已领取红包数据
		public void ReceiveRedPacket()
		{
			message.CReceiveRedPacketMsg985 aCReceiveRedPacketMsg985 = new message.CReceiveRedPacketMsg985();
			ATPackage.Instance.SendToServer(aCReceiveRedPacketMsg985, m_aMoudlePlay.Master.NetGame);
			RedBagMainWindowLogic.m_aWarehouseType = E_WarehouseType.E_Receive;
			RedBagMainWindowLogic.Open();

		}
		//一键领取红包
		public void OnekeyReciveRedPacket()
		{
			message.CRedPacketOneKeyMsg2028 aCReceiveOnekeyRedPacket = new message.CRedPacketOneKeyMsg2028();
			aCReceiveOnekeyRedPacket.operation = 0;
			ATPackage.Instance.SendToServer(aCReceiveOnekeyRedPacket, m_aMoudlePlay.Master.NetGame);	
		}
		//打开一个红包，
        public void LookOneRedBag(CRedBag aCRedBag, bool result, bool GrabRedEnvelopes = true)
        {

            if (aCRedBag.RedBagInfo == null)
			{
				GrabRedPacket(aCRedBag.RedBagOutInfo.RedPacketId);
                return;
			}
            // Uses the same seconds-to-milliseconds expiry test as GrabRedPacket, but only shows
            // the notice and leaves the countdown lists untouched.
            if (aCRedBag.RedBagOutInfo.SurplusTime * 1000L < this.MoudlePlay.Master.CurServerTimeMS)
            {
                if (LiteExtra.AData<RENLABEX.Data.TxtData>.Dict.ContainsKey(90097086))
                {
                    m_aMoudlePlay.ShowNotice(LiteExtra.AData<RENLABEX.Data.TxtData>.Dict[90097086].Txt);
                }
                else
                {
                    RENLABEXDebug.LogError("没有这个文字ID" + 90097086);
                }
                return;
            }
			RedBagWorldLogic.SetData(aCRedBag, result, GrabRedEnvelopes);
			RedBagWorldLogic.Open();
			
		}
		//领取记录请求
		public void RedPacketRecordInfo()
		{
			message.CRedPacketRecordInfoMsg987 aCRedPacketRecordInfoMsg987 = new message.CRedPacketRecordInfoMsg987();
			ATPackage.Instance.SendToServer(aCRedPacketRecordInfoMsg987, m_aMoudlePlay.Master.NetGame);
			
		}


        //宝箱请求
		public void RedPacketWareHouse()
        {
            message.CRedPacketWareHouseMsg989 aCRedPacketWareHouseMsg989 = new message.CRedPacketWareHouseMsg989();
            ATPackage.Instance.SendToServer(aCRedPacketWareHouseMsg989, m_aMoudlePlay.Master.NetGame);
			RedBagMainWindowLogic.m_aWarehouseType = E_WarehouseType.E_Warehouse;
			RedBagMainWindowLogic.Open();
		}


        //发红包
		public void SendOutRedPacket(RedBagType type, int money, int num ,string note, int redPacketType)
		{
			message.CSendOutRedPacketMsg991 aCSendOutRedPacketMsg991 = new message.CSendOutRedPacketMsg991();
			aCSendOutRedPacketMsg991.type = (int)type;//0个人；1公会；2玩家品台；
			aCSendOutRedPacketMsg991.money = money;
			aCSendOutRedPacketMsg991.num = num;
			aCSendOutRedPacketMsg991.note = note;
			aCSendOutRedPacketMsg991.redPacketType = redPacketType;//0玩家；1系统；2宗门；3指令；
			// A command packet sends its note a second time as the command string.
			if(redPacketType == 3)
			{
				aCSendOutRedPacketMsg991.commandStr = note;
			}
			ATPackage.Instance.SendToServer(aCSendOutRedPacketMsg991, m_aMoudlePlay.Master.NetGame);
			
		}
        //系统红包发到箱子
		public void ManualSysRedPacket(WarehouseRedBag aWarehouseRedBag)
		{
			message.CManualSysRedPacketMsg992 aCManualSysRedPacketMsg992 = new message.CManualSysRedPacketMsg992();
			aCManualSysRedPacketMsg992.redPacketId = aWarehouseRedBag.RedPacketId;
            aCManualSysRedPacketMsg992.modelId = aWarehouseRedBag.ModelId;
			ATPackage.Instance.SendToServer(aCManualSysRedPacketMsg992, m_aMoudlePlay.Master.NetGame);
			// Remembered so that the guild push of this same packet does not raise the result red
			// point.
			m_sManualSysRedId = aWarehouseRedBag.RedPacketId;
		}
        //系统红包一键发放
		public void OneKeySysRedPacket()
		{
            message.CRedPacketOneKeyMsg2028 aCRedPacketOneKeyMsg2028 = new message.CRedPacketOneKeyMsg2028();
            aCRedPacketOneKeyMsg2028.operation = 1;
            ATPackage.Instance.SendToServer(aCRedPacketOneKeyMsg2028, m_aMoudlePlay.Master.NetGame);
            m_bRedPacketResultRedPoint = false;
            m_bRedPacketWareHouseRedPoint = false;
            m_sManualSysRedId = string.Empty;
		}
		//一键操作宝箱和红包回应
		private void OnOneKeyRedPacketMsgResultCallBack(message.SRedPacketOneKeyResultMsg2029 msg)
		{
			// A failed reply changes nothing.
			if (!msg.result)
			{
				return;
			}
            if (msg.operation == 0)//领取
            {
                // Each id the server reports as grabbed is removed from the countdown lists,
                // firing the main window event once per id.
                for (int i = 0; i < msg.grabIds.Count; i++)
                {
                    RemoveOneGrabRedBag(msg.grabIds[i]);
                }
            }
            else//发放
            {
                // A send-out clears the whole guild list, not just the packets that were sent.
                RemoveAllGuildRedBag();
                MoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();
                if (this.MoudlePlay.LogicUnion.theUnionTecRefresh != null)
                {
                    this.MoudlePlay.LogicUnion.theUnionTecRefresh();
                }
            }
		}
		//宗门红包领取完消失
		public void RemoveAllGuildRedBag()
		{
			this.m_arrGuildGrabRedBag.Clear();

			if(m_aMoudlePlay.UIMainWnd.EventRedBag != null)
			{
				m_aMoudlePlay.UIMainWnd.EventRedBag();
			}
		}

		/// <summary>
		/// Counts down both grab lists by the frame time. Example: a world packet starts at 10
		/// seconds, so after frames adding up to 10 seconds its value is at or below 0 and it is
		/// removed.
		/// </summary>
		public override void Update(float fDeltaTime)
		{
			base.Update(fDeltaTime);
			//世界红包倒计时
			if (m_arrGrabRedBag.Count > 0)
			{
				// The keys are copied first because the loop writes to and removes from the
				// dictionary, which would break an enumeration over its own key collection.
				List<string> ids = new List<string>(m_arrGrabRedBag.Keys);
				int sum = ids.Count;
				for (int i = 0; i < sum; i++)
				{	
					m_arrGrabRedBag[ids[i]] -= fDeltaTime;

					if (m_arrGrabRedBag[ids[i]] <= 0f)
					{
						m_arrGrabRedBag.Remove(ids[i]);
						if(m_aMoudlePlay.UIMainWnd.EventRedBag != null)
						{
							m_aMoudlePlay.UIMainWnd.EventRedBag();
						}

					}
				}
			}
			//宗门红包倒计时
			if (m_arrGuildGrabRedBag.Count > 0)
			{
				List<string> ids = new List<string>(m_arrGuildGrabRedBag.Keys);
				int sum = ids.Count;
				for (int i = 0; i < sum; i++)
				{	
					m_arrGuildGrabRedBag[ids[i]] -= fDeltaTime;
					if (m_arrGuildGrabRedBag[ids[i]] <= 0f)
					{
						m_arrGuildGrabRedBag.Remove(ids[i]);
						if(m_aMoudlePlay.UIMainWnd.EventRedBag != null)
						{
							m_aMoudlePlay.UIMainWnd.EventRedBag();
						}
					}
				}
			}

		}
	}
}

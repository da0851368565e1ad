/*
 * Keeps the client-side record of owned back-equip, fashion and weapon appearances, and turns
 * server messages and item events into list updates, UI events, notices and red-point states.
 * Create registers the network handlers and item-bag listeners, and Release removes them. Between
 * the two, a full snapshot handler rebuilds the three lists, while the add, activate, replace,
 * delete and colour handlers patch single entries found through GetCurModelAppranceInfo. Query
 * methods map item ids to appearance ids through two per-item caches, and check config tables and
 * item counts to decide whether something can be activated. Item use and deletion lead to message
 * boxes, and red-point checks rescan the config tables against the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENLABEX.Data;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;
using UnityEngine.Events;
using WingsData = RENLABEX.Data.WingsData;

namespace RENLABEX.Game
{
	public class CLogicBackWing : CLogicBase
	{
		/// <summary>
		/// Owning play module, used for network sends, UI state checks, notices, role info and the
		/// other logic objects this class consults.
		/// </summary>
		public CMoudlePlay MoudlePlay
		{
			get { return m_iMoudlePlay; }
		}
		private CMoudlePlay m_iMoudlePlay;

		/// <summary>
		/// Only stores the module; no handlers or listeners are attached until Create is called.
		/// </summary>
		public CLogicBackWing( CMoudlePlay iMoudlePlay )
		{
			m_iMoudlePlay = iMoudlePlay;
		}

		/// <summary>
		/// Raised by the replace-result handler on success and on failure alike, with the result
		/// flag, the id from the message and its type.
		/// </summary>
		public UnityAction<bool, int, Ui.eModelAppearanceType> EventRefreshReplaceAppearance;
		/// <summary>
		/// Raised after an add message, with either the new entry or the already known entry whose
		/// layer and limit time were refreshed.
		/// </summary>
		public UnityAction<ModelAppearanceInfo> EventAddNewAppearance;
		/// <summary>
		/// Raised only when a successful activation result finds a known entry, after its layer has
		/// been updated.
		/// </summary>
		public UnityAction<ModelAppearanceInfo> EventRefreshAppearance;
		/// <summary>
		/// Raised by RemoveItem just before the entry leaves its list, so listeners can still read
		/// it and find it in the list.
		/// </summary>
		public UnityAction<ModelAppearanceInfo> EventDeleteAppearance;
		/// <summary>
		/// Raised after a colour scheme update for a known entry; the colour info passed may be
		/// null when no scheme with that index exists on it.
		/// </summary>
		public DelegateUpdateFashionColorInfo EventUpdateFashionColorInfo;

		/// <summary>
		/// Read by CheckGetNewAppearance to choose between the first-gain box and the extension
		/// box; this class never assigns these two flags itself, so callers must set them before
		/// the item-use event fires.
		/// </summary>
		public bool bExistItem;
		public bool bExistPersistantItem;

		/// <summary>
		/// True while the real-wing fashion panel is open; the red-point scan only looks at real
		/// wings in that case.
		/// </summary>
		public bool bIsFashionWingOpen
		{
			get { return m_iMoudlePlay.CheckUiOpenState( E_UIForType.Ui_FashionWing , -1 , -1 ); }
		}

		/// <summary>
		/// Current worn ids start at 0, and the replace handler treats 0 as nothing worn, so it
		/// skips clearing the old entry. The snapshot handler only overwrites an id when some entry
		/// is flagged current; otherwise the old value stays.
		/// </summary>
		public int CurFashionId { get; private set; }

		public int CurBackEquipId { get; private set; }

		public int CurWeaponId { get; private set; }

		/// <summary>
		/// The three lists stay null until the snapshot message or one of the add or activate
		/// handlers creates them; lookups treat a null list as having no entries.
		/// </summary>
		public List<ModelAppearanceInfo> LtModelWingAppearancesData { get; private set; }

		public List<ModelAppearanceInfo> LtModelFashionAppearancesData { get; private set; }

		public List<ModelAppearanceInfo> LtModelWeaponAppearancesData { get; private set; }

		/// <summary>
		/// Caches item id to appearance id for GetFashionIdByItemId, including failures stored as
		/// -1 or 0. The entries depend on the role's job, and Release clears both caches.
		/// </summary>
		private Dictionary<int, int> ItemApperancesDic = new Dictionary<int, int>();
		/// <summary>
		/// Caches item id to appearance data id for GetAppearanceDataIdByItemId; filled only while
		/// RoleInfo exists.
		/// </summary>
		private Dictionary<int , int> ItemApperancesIdDic = new Dictionary<int , int>();

		/// <summary>
		/// Ids of appearances removed by the delete message, consumed last-in first-out by
		/// CheckShowOutTimeAppearance.
		/// </summary>
		private List<int> showOutTimeList = new List<int>();

		/// <summary>
		/// Must run before any appearance message arrives, since handlers only receive messages
		/// after they are registered here. Release undoes every registration with the same message
		/// ids and callbacks.
		/// </summary>
		public override void Create()
		{
			ATPackage.Instance.RegistResponseCallback<SReplaceBackWingResultMsg623>( 623 ,
				HandleRelaceBackWingResultMsg );
			ATPackage.Instance.RegistResponseCallback<SSendBackWingInfoMsg624>( 624 ,
				HandleUpdateBackWingInfoMsg );
			ATPackage.Instance.RegistResponseCallback<SNewAddBackWingMsg625>( 625 ,
				HandleAddNewBackWingMsg );
			ATPackage.Instance.RegistResponseCallback<SActivateBackWingResult994>( 994 , HandleSActivateBackWingResult );
			ATPackage.Instance.RegistResponseCallback<SDelBackWingAndFashionMsg1018>( 1018,
				HandleSDelBackWingAndFashionMsg );

			ATPackage.Instance.RegistResponseCallback<SUpdateFasionColorMsg1135>( 1135 , HandleCreateFashionColorInfo );
			ATPackage.Instance.RegistResponseCallback<SCutFasionColorResultMsg1133>( 1133 , HandleUpdateFashionColorInfo );

			ATPackage.Instance.RegistResponseCallback<SCanSeeFashionIdsMsg1395>( 1395 , HandleCanSeeFashionIds );

			//监听背包删除和添加的事件，用于刷新红点.
			if ( m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null )
			{
				m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag += CheckBackWingRedPoint;
				m_iMoudlePlay.ItemLogic.EventNewItemBase += CheckBackWingRedPoint;
				// Item use goes to CheckGetNewAppearance, which may open a gain box or an
				// extension box.
				m_iMoudlePlay.ItemLogic.EventUseItemSuccess += CheckGetNewAppearance;
			}

			base.Create();
		}

		/// <summary>
		/// Unregisters exactly the handlers Create registered, so the two lists must be kept in
		/// step when a message is added.
		/// </summary>
		public override void Release()
		{
			ATPackage.Instance.UnregistResponseCallBack<SReplaceBackWingResultMsg623>( 623 ,
				HandleRelaceBackWingResultMsg );
			ATPackage.Instance.UnregistResponseCallBack<SSendBackWingInfoMsg624>( 624 ,
				HandleUpdateBackWingInfoMsg );
			ATPackage.Instance.UnregistResponseCallBack<SNewAddBackWingMsg625>( 625 ,
				HandleAddNewBackWingMsg );
			ATPackage.Instance.UnregistResponseCallBack<SActivateBackWingResult994>( 994 , HandleSActivateBackWingResult );
			ATPackage.Instance.UnregistResponseCallBack<SDelBackWingAndFashionMsg1018>( 1018 ,
				HandleSDelBackWingAndFashionMsg );

			ATPackage.Instance.UnregistResponseCallBack<SUpdateFasionColorMsg1135>( 1135 , HandleCreateFashionColorInfo );
			ATPackage.Instance.UnregistResponseCallBack<SCutFasionColorResultMsg1133>( 1133 , HandleUpdateFashionColorInfo );

			ATPackage.Instance.UnregistResponseCallBack<SCanSeeFashionIdsMsg1395>( 1395 ,
				HandleCanSeeFashionIds );

			if ( m_iMoudlePlay != null && m_iMoudlePlay.ItemLogic != null )
			{
				if ( m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag != null )
					m_iMoudlePlay.ItemLogic.EventOnDeleteNormalBag -= CheckBackWingRedPoint;
				if ( m_iMoudlePlay.ItemLogic.EventNewItemBase != null )
					m_iMoudlePlay.ItemLogic.EventNewItemBase -= CheckBackWingRedPoint;
				m_iMoudlePlay.ItemLogic.EventUseItemSuccess -= CheckGetNewAppearance;
			}

			// Cached lookups were resolved against the current role's job, so they are dropped
			// here; the appearance lists and current ids are left as they are.
			ItemApperancesDic.Clear();
			ItemApperancesIdDic.Clear();
			base.Release();
		}

		/// <summary>
		/// Sends the request without waiting; no local state changes until a reply reaches one of
		/// the handlers registered in Create.
		/// </summary>
		public void SendGetCanSeeFashionIdsMsg()
		{
			var msg1394 = new CGetCanSeeFashionIdsMsg1394();
			ATPackage.Instance.SendToServer( msg1394 , MoudlePlay.Master.NetGame );
		}

		/// <summary>
		/// The appearance type is sent as its integer enum value. The local current id and IsCurUse
		/// flags change only when the replace-result message arrives, not here.
		/// </summary>
		public void SendRelaceBackWingMsg( int nWingId , Ui.eModelAppearanceType eType )
		{
			CReplaceBackWingMsg622 msg622 = new CReplaceBackWingMsg622();
			msg622.backId = nWingId;
			msg622.type = (int) eType;
			ATPackage.Instance.SendToServer( msg622 , m_iMoudlePlay.Master.NetGame );
		}

		/// <summary>
		/// nType is passed through unchanged; the local layer is updated only when the
		/// activation-result handler finds the entry.
		/// </summary>
		public void SendActiveAppearance( int id , int nType )
		{
			CActivateBackWing993 msg = new CActivateBackWing993();
			msg.backWingId = id;
			msg.type = nType;
			ATPackage.Instance.SendToServer( msg , m_iMoudlePlay.Master.NetGame );
		}

		/// <summary>
		/// Copies the index and the upper and lower colour ids from the local colour info into the
		/// wire structure; the local scheme list is not touched by this call.
		/// </summary>
		public void SendCreateFashionColor( int nId , Ui.eModelAppearanceType eType , ModelAppranceColorInfo modelColorInfo )
		{
			CCreateFasionColorMsg1134 msg1134 = new CCreateFasionColorMsg1134();
			msg1134.fasionId = nId;
			msg1134.type = (int) eType;
			FasionColorInfo info = new FasionColorInfo();
			info.id = modelColorInfo.nIndexId;
			info.upColorId = modelColorInfo.nUpColorId;
			info.downColorId = modelColorInfo.nDownColorId;
			msg1134.fasionColorInfo = info;
			ATPackage.Instance.SendToServer( msg1134 , m_iMoudlePlay.Master.NetGame );
		}

		/// <summary>
		/// Asks for the appearance to switch to the colour scheme at nIndexId; the local
		/// nCurrColorId is only changed by the colour result handler.
		/// </summary>
		public void SendUpdateFashionColor( int nFashionId , Ui.eModelAppearanceType eType , int nIndexId )
		{
			CCutFasionColorMsg1136 msg1136 = new CCutFasionColorMsg1136();
			msg1136.id = nFashionId;
			msg1136.type = (int) eType;
			msg1136.colorId = nIndexId;
			ATPackage.Instance.SendToServer( msg1136 , m_iMoudlePlay.Master.NetGame );
		}

		#region 下发外形数据

		/// <summary>
		/// When the module has no model appearance view, the message is dropped. Otherwise the
		/// fashion and weapon id lists are handed over before the view opens, so it opens with the
		/// new data.
		/// </summary>
		void HandleCanSeeFashionIds( SCanSeeFashionIdsMsg1395 obj )
		{
			if ( m_iMoudlePlay.ModelApprace != null )
			{
                m_iMoudlePlay.ModelApprace.SetupData( obj.fashionIds , obj.weaponIds );
				m_iMoudlePlay.ModelApprace.Open();
			}
		}

		/// <summary>
		/// Full snapshot: all three lists are emptied (or created on first use) and then refilled,
		/// so any entry the server leaves out disappears locally.
		/// </summary>
		void HandleUpdateBackWingInfoMsg( SSendBackWingInfoMsg624 obj )
		{
			if ( LtModelWingAppearancesData == null )
			{
				LtModelWingAppearancesData = new List<ModelAppearanceInfo>();
			}
			else
			{
				LtModelWingAppearancesData.Clear();
			}

			if ( LtModelFashionAppearancesData == null )
			{
				LtModelFashionAppearancesData = new List<ModelAppearanceInfo>();
			}
			else
			{
				LtModelFashionAppearancesData.Clear();
			}

			if ( LtModelWeaponAppearancesData == null )
			{
				LtModelWeaponAppearancesData = new List<ModelAppearanceInfo>();
			}
			else
			{
				LtModelWeaponAppearancesData.Clear();
			}

			// Each entry's type comes from GetTypeById on its id, not from the list it arrived in.
			// An id found in no config table is therefore stored with type E_None, which
			// CanActiveItem(info) never treats as activatable.
			for ( int i = 0 ; i < obj.info.Count ; i++ )
			{
				if ( obj.info[i].isCurr )
				{
					CurBackEquipId = obj.info[i].backId;
				}

				LtModelWingAppearancesData.Add( new ModelAppearanceInfo( obj.info[i] , GetTypeById( obj.info[i].backId ) ) );
			}

			for ( int i = 0 ; i < obj.fasionInfo.Count ; i++ )
			{
				if ( obj.fasionInfo[i].isCurr )
				{
					CurFashionId = obj.fasionInfo[i].backId;
				}

				LtModelFashionAppearancesData.Add( new ModelAppearanceInfo( obj.fasionInfo[i] , GetTypeById( obj.fasionInfo[i].backId ) ) );
			}

			for ( int i = 0 ; i < obj.weaponInfo.Count ; i++ )
			{
				if ( obj.weaponInfo[i].isCurr )
				{
					CurWeaponId = obj.weaponInfo[i].backId;
				}

				LtModelWeaponAppearancesData.Add( new ModelAppearanceInfo( obj.weaponInfo[i] , GetTypeById( obj.weaponInfo[i].backId ) ) );
			}

			//初始化设置是否含有背饰红点提醒
			CheckBackWingRedPoint();
		}

		/// <summary>
		/// On success, the previously worn entry of that type loses IsCurUse and the new id becomes
		/// current, so the flag moves from the old entry to the new one. Any exception is caught
		/// and only its stack trace is logged; in that case the event is not raised.
		/// </summary>
		void HandleRelaceBackWingResultMsg( SReplaceBackWingResultMsg623 obj )
		{
			try
			{
				if ( obj.result )
				{
					ModelAppearanceInfo info = null;
					switch ( (Ui.eModelAppearanceType) obj.type )
					{
						case Ui.eModelAppearanceType.E_BACKEQUIP:
						{
							// Example: when wearing 10 and switching to 20, entry 10 loses
							// IsCurUse, CurBackEquipId becomes 20 and entry 20 is marked. If 20 is
							// not in the list, the id still changes but no entry is marked.
							if ( CurBackEquipId != 0 )
							{
								ModelAppearanceInfo oldInfo = null;
								oldInfo = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , CurBackEquipId );
								if ( oldInfo != null )
								{
									oldInfo.IsCurUse = false;
								}
							}

							CurBackEquipId = obj.backWingId;
							info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , CurBackEquipId );
						}
							break;
						case Ui.eModelAppearanceType.E_FASHION:
						{
							if ( CurFashionId != 0 )
							{
								ModelAppearanceInfo oldInfo = null;
								oldInfo = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , CurFashionId );
								if ( oldInfo != null )
								{
									oldInfo.IsCurUse = false;
								}
							}

							CurFashionId = obj.backWingId;
							info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , CurFashionId );
						}
							break;
						case Ui.eModelAppearanceType.E_WEAPON:
						{
							if ( CurWeaponId != 0 )
							{
								ModelAppearanceInfo oldInfo = null;
								oldInfo = GetCurModelAppranceInfo( (Ui.eModelAppearanceType)obj.type , CurWeaponId );
								if ( oldInfo != null )
								{
									oldInfo.IsCurUse = false;
								}
							}

							CurWeaponId = obj.backWingId;
							info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType)obj.type , CurWeaponId );
						}
							break;
					}

					if ( info != null )
					{
						info.IsCurUse = true;
					}
				}

				// Listeners are told about failures too, and then the current ids are unchanged.
				if ( EventRefreshReplaceAppearance != null )
				{
					EventRefreshReplaceAppearance( obj.result , obj.backWingId ,
						(Ui.eModelAppearanceType) obj.type );
				}
			}
			catch ( Exception e )
			{
				UnityEngine.Debug.Log( e.StackTrace );
			}
		}

		/// <summary>
		/// An add for an id that is already known does not create a second entry; the existing one
		/// is reset to layer 1 with the new limit time and type. A type that matches none of the
		/// three cases yields an entry that is passed to listeners but stored in no list.
		/// </summary>
		void HandleAddNewBackWingMsg( SNewAddBackWingMsg625 obj )
		{
			if ( LtModelWingAppearancesData == null )
			{
				LtModelWingAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( LtModelFashionAppearancesData == null )
			{
				LtModelFashionAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( LtModelWeaponAppearancesData == null )
			{
				LtModelWeaponAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( obj.info != null )
			{
				ModelAppearanceInfo info = null;
				info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , obj.info.backId );

				if ( info == null )
				{
					info = new ModelAppearanceInfo( obj.info , (Ui.eModelAppearanceType) obj.type );
					switch ( (Ui.eModelAppearanceType) obj.type )
					{
						case Ui.eModelAppearanceType.E_FASHION:
							LtModelFashionAppearancesData.Add( info );
							break;
						case Ui.eModelAppearanceType.E_WEAPON:
							LtModelWeaponAppearancesData.Add( info );
							break;
						case Ui.eModelAppearanceType.E_BACKEQUIP:
							LtModelWingAppearancesData.Add( info );
							break;
					}
				}
				else
				{
					// Layer 1 is assigned whatever higher layer the entry had before.
					info.activeLayer = 1;
					info.limitTime = obj.info.limitTime;
					info.type = (Ui.eModelAppearanceType) obj.type;
				}

				if ( EventAddNewAppearance != null )
				{
					EventAddNewAppearance( info );
				}
			}
		}

		/// <summary>
		/// The lists are created first so later lookups and the red-point scan have lists to
		/// search. A failed result changes no entry, but the red-point check runs either way.
		/// </summary>
		void HandleSActivateBackWingResult( SActivateBackWingResult994 obj )
		{
			if ( LtModelWingAppearancesData == null )
			{
				LtModelWingAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( LtModelFashionAppearancesData == null )
			{
				LtModelFashionAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( LtModelWeaponAppearancesData == null )
			{
				LtModelWeaponAppearancesData = new List<ModelAppearanceInfo>();
			}

			if ( obj.result )
			{
				ModelAppearanceInfo info = null;
				info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , obj.id );
				if ( info != null )
				{
					// Stores the level from the message; the activeLayer getter still reports -1
					// if the entry's limit time has passed.
					info.activeLayer = obj.level;

					if ( EventRefreshAppearance != null )
					{
						EventRefreshAppearance( info );
					}
				}
			}

			CheckBackWingRedPoint();
		}

		/// <summary>
		/// Type 5 is passed to the real-wing logic to clear a limit time and never touches these
		/// lists or the expired-appearance queue. Every other type removes the entry and queues its
		/// id for CheckShowOutTimeAppearance.
		/// </summary>
		void HandleSDelBackWingAndFashionMsg( SDelBackWingAndFashionMsg1018 obj )
		{
			if ( obj != null )
			{
				if ( 5 == obj.type )
				{
					MoudlePlay.LogicWing.ClearWingLimitTime(obj.backId);
				}
				else
				{
					RemoveItem(obj.backId, (Ui.eModelAppearanceType) obj.type);
					// The id is queued even when RemoveItem found nothing to remove;
					// CheckShowOutTimeAppearance later skips ids that are owned again or have no
					// cost item.
					showOutTimeList.Add( obj.backId );
				}
			}
		}

		/// <summary>
		/// Only a success result is applied. The notice fires only when the stored current colour
		/// differs from the new one, so reselecting the same scheme shows nothing.
		/// </summary>
		void HandleUpdateFashionColorInfo( SCutFasionColorResultMsg1133 obj )
		{
			if ( obj.result )
			{
				ModelAppearanceInfo info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , obj.id );
				if ( info != null )
				{
					if ( info.nCurrColorId != obj.colorId )
					{
						m_iMoudlePlay.ShowNotice( 90098227 , 0 );
					}

					info.nCurrColorId = obj.colorId;
				}

				var currColorInfo = GetCurModelAppranceColorInfo( (Ui.eModelAppearanceType) obj.type , obj.colorId , obj.id );
			}
		}

		void HandleCreateFashionColorInfo( SUpdateFasionColorMsg1135 obj )
		{
			// info may be null here; the event then is not raised, but the notice still shows.
			// Listeners should expect this handler to depend on the entry already being present.
			ModelAppearanceInfo info = GetCurModelAppranceInfo( (Ui.eModelAppearanceType) obj.type , obj.fasionId );
			if ( info != null )
			{
				// Updates the upper and lower colours of the entry's schemes whose index equals
				// the message id; a scheme index not yet on the entry is not added.
				info.UpdateFashionColorInfo( obj.fasionColorInfo );
			}

			if ( EventUpdateFashionColorInfo != null && info != null )
			{
				// The scheme is looked up again after the update, so listeners get the new
				// colours, or null if no scheme has that index.
				EventUpdateFashionColorInfo( obj.fasionId , obj.fasionColorInfo.id , (Ui.eModelAppearanceType) obj.type , info.GetModelAppranceColorInfo( obj.fasionColorInfo.id ) );
			}

			m_iMoudlePlay.ShowNotice( 90098251 , 0 );
		}

		#endregion

		/// <summary>
		/// Only the first entry with the id is removed. E_None, or a list not yet created, removes
		/// nothing. The delete event fires before RemoveAt.
		/// </summary>
		void RemoveItem( int _id , Ui.eModelAppearanceType eType )
		{
			List<ModelAppearanceInfo> info = null;
			switch ( eType )
			{
				case Ui.eModelAppearanceType.E_FASHION:
					info = LtModelFashionAppearancesData;
					break;
				case Ui.eModelAppearanceType.E_WEAPON:
					info = LtModelWeaponAppearancesData;
					break;
				case Ui.eModelAppearanceType.E_BACKEQUIP:
					info = LtModelWingAppearancesData;
					break;
			}

			if ( info != null )
			{
				for ( int i = 0 ; i < info.Count ; i++ )
				{
					if ( info[ i ].id == _id )
					{
						if ( EventDeleteAppearance != null )
						{
							EventDeleteAppearance( info[ i ] );
						}

						info.RemoveAt( i );
						return;
					}
				}
			}
		}

		/// <summary>
		/// Commas are stripped before splitting on colons, so only a value with exactly two
		/// colon-separated parts is read. Example: '1001:5' gives config item 1001 (null if absent)
		/// and count 5. Any other shape leaves item null and count 0, and a non-numeric part makes
		/// int.Parse throw.
		/// </summary>
		void ParamStringItemData ( string param , out ItemBaseData item , out int count )
		{
			item = null;
			count = 0;

			param = param.Replace( "," , "" );
			string[] res = param.Split( ":".ToCharArray() , StringSplitOptions.RemoveEmptyEntries );
			if ( res.Length == 2 )
			{
				int itemId = int.Parse( res[ 0 ] );
				ItemBaseData.Dict.TryGetValue( itemId , out item );
				count = int.Parse( res[ 1 ] );
			}
		}

		/// <summary>
		/// 根据道具ID获取相关联（外观等）.
		/// </summary>
		/// <param name="itemId">道具表.</param>
		public int GetFashionIdByItemId( int itemId )
		{
			int fashionId = 0;
			if ( !ItemApperancesDic.TryGetValue( itemId , out fashionId ) )
			{
				try
				{
					ItemBaseData itemBase;
					if ( ItemBaseData.Dict.TryGetValue( itemId , out itemBase ) )
					{
						string[] apList = itemBase.para3.Split( new char [ 1 ] { ',' } , StringSplitOptions.RemoveEmptyEntries );
						foreach ( var ap in apList )
						{
							string[] apperance = ap.Split( new char [] { ':' } );
							int jobId;
							if ( int.TryParse( apperance[ 0 ] , out jobId ) && jobId == MoudlePlay.RoleInfo.JobID )
							{
								// A failed parse of the appearance part leaves 0, which is cached
								// like any other result.
								int.TryParse( apperance[ 1 ] , out fashionId );
								break;
							}
						}
					}
					else
					{
						fashionId = -1;
					}
				}
				catch ( Exception e )
				{
					BLog.E( this , "Error in GetApperanceInfoByItemId: " + e );
					fashionId = -1;
				}
				ItemApperancesDic.Add( itemId , fashionId );
			}

			return fashionId;
		}

		/// <summary>
		/// Real-wing trial items are checked against the real-wing logic by the id in para4 and
		/// count as existing once that wing is open. Other items map to an appearance id and search
		/// the wing, fashion and weapon lists in that order. A hit counts only if it is permanent
		/// (-1) or its limit time is still ahead of server time.
		/// </summary>
		public bool IsExistItem( int itemId , EItemType itemType )
		{
			if ( itemType == EItemType.E_RealWingTry )
			{
				ItemBaseData itemBase;
				if ( ItemBaseData.Dict.TryGetValue( itemId , out itemBase ) )
				{
					var winInfo = MoudlePlay.LogicWing.GetWing( itemBase.para4 );
					if ( winInfo != null && winInfo.IsOpen )
					{
						return true;
					}
				}
				return false;
			}
			else
			{
				// An unmapped item yields 0 or -1, which matches an entry only if some list holds
				// that id.
				var fashionId = GetFashionIdByItemId( itemId );
				ModelAppearanceInfo info = null;
				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelWingAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelFashionAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelWeaponAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				return info != null && (info.limitTime == -1 || info.limitTime > MoudlePlay.Master.CurServerTimeMS);
			}
		}

		/// <summary>
		/// Same lookup as IsExistItem, but only permanent ownership counts: an open real wing must
		/// not be a timed use, and a list entry must have limitTime -1. A timed entry still in
		/// force therefore returns false.
		/// </summary>
		public bool IsExistPermanentItem( int itemId , EItemType itemType )
		{
			if ( itemType == EItemType.E_RealWingTry )
			{
				ItemBaseData itemBase;
				if ( ItemBaseData.Dict.TryGetValue( itemId , out itemBase ) )
				{
					var winInfo = MoudlePlay.LogicWing.GetWing( itemBase.para4 );
					if ( winInfo != null && winInfo.IsOpen )
					{
						if ( !winInfo.IsLimitTimeUse )
						{
							return true;
						}
					}
				}
				return false;
			}
			else
			{
				var fashionId = GetFashionIdByItemId( itemId );
				ModelAppearanceInfo info = null;
				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelWingAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelFashionAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				if ( this.LtModelWingAppearancesData != null && info == null )
				{
					info = LtModelWeaponAppearancesData.Find( ( ModelAppearanceInfo i ) =>
					{
						return i.id == fashionId;
					} );
				}

				if ( info == null )
				{
					return false;
				}

				return info.limitTime == -1;
			}
		}

		/// <summary>
		/// Returns the item of the first main cost entry of the wing, fashion or weapon config with
		/// this id, checked in that order. An empty main cost, or an id in no table, gives null.
		/// </summary>
		public ItemBaseData GetApperanceItem( int feshionId )
		{
			ItemBaseData useItem = null;
			WingData wing;
			if ( WingData.Dict.TryGetValue( feshionId , out wing ) )
			{
				useItem = wing.mainCost.Length != 0 ? wing.mainCost[ 0 ].itemBase : null;
			}
			else
			{
				FashionData feshion;
				if ( FashionData.Dict.TryGetValue( feshionId , out feshion ) )
				{
					useItem = feshion.mainCost.Length != 0 ? feshion.mainCost[ 0 ].itemBase : null;
				}
				else
				{
					WeaponData weapon;
					if ( WeaponData.Dict.TryGetValue( feshionId , out weapon ) )
					{
						useItem = weapon.mainCost.Length != 0 ? weapon.mainCost[ 0 ].itemBase : null;
					}
				}
			}
			return useItem;
		}

		/// <summary>
		/// Tries the wing table, then the fashion table, then the real-wing table; an id in none of
		/// them returns an empty string.
		/// </summary>
		public string GetAppearanceNameById( int id )
		{
			string name = string.Empty;
			WingData wing;
			if ( WingData.Dict.TryGetValue( id , out wing ) )
			{
				name = wing.wing_name;
			}
			else
			{
				FashionData feshion;
				if ( FashionData.Dict.TryGetValue( id , out feshion ) )
				{
					name = feshion.wing_name;
				}
				else
				{
					WingsData wings;
					if ( WingsData.Dict.TryGetValue( id , out wings ) )
					{
						name = wings.Name;
					}
				}
			}
			return name;
		}

		/// <summary>
		/// Tables are tested in a fixed order, so an id present in more than one resolves to the
		/// first. Unknown ids give E_None, which the typed lookups return null for.
		/// </summary>
		public Ui.eModelAppearanceType GetTypeById( int id )
		{
			if ( WingData.Dict.ContainsKey( id ) )
			{
				return Ui.eModelAppearanceType.E_BACKEQUIP;
			}
			else if ( FashionData.Dict.ContainsKey( id ) )
			{
				return Ui.eModelAppearanceType.E_FASHION;
			}
			else if ( WeaponData.Dict.ContainsKey( id ) )
			{
				return Ui.eModelAppearanceType.E_WEAPON;
			}
			return Ui.eModelAppearanceType.E_None;
		}

		/// <summary>
		/// The entry's stored type selects the config table. A layer of 0 or below, including an
		/// expired timed entry that reports -1, prices the first activation from mainCost[0]. Layer
		/// n above that prices the next step from propertiesCostNew[n-1]. Example: layer 2 with
		/// three upgrade costs uses propertiesCostNew[1]; layer 4 finds no cost and returns false.
		/// </summary>
		public bool CanActiveItem( ModelAppearanceInfo info )
		{
			bool canActive = false;
			if ( info != null )
			{
				Data.PropertyCostTag cost = null;
				if ( info.type == Ui.eModelAppearanceType.E_BACKEQUIP && Data.WingData.Dict.ContainsKey( info.id ) )
				{
					Data.WingData data = Data.WingData.Dict[info.id];
					if (info.activeLayer <= 0)
					{
						cost = data.mainCost[0];
					}
					else if (info.activeLayer - 1 < data.propertiesCostNew.Length)
					{
						cost = data.propertiesCostNew[info.activeLayer - 1];
					}
				}
				else if ( info.type == Ui.eModelAppearanceType.E_FASHION && Data.FashionData.Dict.ContainsKey( info.id ) )
				{
					Data.FashionData data = Data.FashionData.Dict[info.id];
					if (info.activeLayer <= 0)
					{
						cost = data.mainCost[0];
					}
					else if (info.activeLayer - 1 < data.propertiesCostNew.Length)
					{
						cost = data.propertiesCostNew[info.activeLayer - 1];
					}
				}
				else if ( info.type == Ui.eModelAppearanceType.E_WEAPON && Data.WeaponData.Dict.ContainsKey( info.id ) )
				{
					Data.WeaponData data = Data.WeaponData.Dict[info.id];
					if ( info.activeLayer <= 0 )
					{
						cost = data.mainCost[0];
					}
					else if ( info.activeLayer - 1 < data.propertiesCostNew.Length )
					{
						cost = data.propertiesCostNew[info.activeLayer - 1];
					}
				}

				if ( cost != null )
				{
					// The player's count of the cost item, as returned by GetItemCountIgnoreBind,
					// must reach the cost count.
					canActive = MoudlePlay.ItemLogic.GetItemCountIgnoreBind( cost.itemBase.iId ) >= cost.count;
				}
			}
			return canActive;
		}

		/// <summary>
		/// Variant used by the red-point scan, where the entry may be missing. The type comes from
		/// the id's config table rather than from the entry, and a missing entry is priced as layer
		/// 0. A timed entry whose limit time is still ahead returns false at once. A null
		/// upgrade-cost array, or a cost without an item, also gives false.
		/// </summary>
		public bool CanActiveItem ( int _id , ModelAppearanceInfo _info = null)
		{
			bool canActive = false;

			if ( _info != null )
			{
				if ( _info.limitTime != -1 )
				{
					if ( _info.limitTime > m_iMoudlePlay.Master.CurServerTimeMS )
					{
						return false;
					}
				}
			}

			Data.PropertyCostTag cost = null;
			int activeLayer = _info == null ? 0 : _info.activeLayer;
			Ui.eModelAppearanceType type = GetTypeById( _id );
			if ( type == Ui.eModelAppearanceType.E_BACKEQUIP )
			{
				// The direct indexer relies on GetTypeById having just found the id in this table.
				Data.WingData data = Data.WingData.Dict[ _id ];
				if ( activeLayer <= 0 )
				{
					cost = data.mainCost[ 0 ];
				}
				else if ( data.propertiesCostNew != null && activeLayer - 1 < data.propertiesCostNew.Length )
				{
					cost = data.propertiesCostNew[ activeLayer - 1 ];
				}
			}
			else if ( type == Ui.eModelAppearanceType.E_FASHION )
			{
				Data.FashionData data = Data.FashionData.Dict[ _id ];
				if ( activeLayer <= 0 )
				{
					cost = data.mainCost[ 0 ];
				}
				else if ( data.propertiesCostNew != null && activeLayer - 1 < data.propertiesCostNew.Length )
				{
					cost = data.propertiesCostNew[ activeLayer - 1 ];
				}
			}
			else if ( type == Ui.eModelAppearanceType.E_WEAPON )
			{
				Data.WeaponData data = Data.WeaponData.Dict[ _id ];
				if ( activeLayer <= 0 )
				{
					cost = data.mainCost[ 0 ];
				}
				else if ( data.propertiesCostNew != null && activeLayer - 1 < data.propertiesCostNew.Length )
				{
					cost = data.propertiesCostNew[ activeLayer - 1 ];
				}
			}

			if ( cost != null && cost.itemBase != null )
			{
				canActive = MoudlePlay.ItemLogic.GetItemCountIgnoreBind( cost.itemBase.iId ) >= cost.count;
			}

			return canActive;
		}

		#region 获取外观
		/// <summary>
		/// Only appearance, weapon fashion, mount and real-wing trial items are considered. With
		/// bExistItem false the first-gain box opens; with bExistItem true and bExistPersistantItem
		/// false the extension box opens; with both true nothing is shown.
		/// </summary>
		private void CheckGetNewAppearance( int itemId , bool bBind)
		{
			ItemBaseData item = null;
			if ( ItemBaseData.Dict.TryGetValue( itemId , out item ) )
			{
				if ( item.type == (int)EItemType.E_ModelAppearance ||
				     item.type == (int)EItemType.E_WeapFashtion ||
				     item.type == (int)EItemType.E_MountItem ||
                     item.type == (int)EItemType.E_RealWingTry )
				{
					if ( !bExistItem )
					{
						OnGetNewAppearance( item , (EItemType)item.type );
					}
					else if ( bExistItem && !bExistPersistantItem )
					{
						OnGetContinueAppearance( item , (EItemType)item.type );
					}
				}
			}
		}

		/// <summary>
		/// Builds a box that shows the used item, with OK opening the fashion frame at the
		/// appearance from para4. The box is shown only when the real wing or the list entry for
		/// the item's appearance is found. A limit time of 0 or below, which includes -1, takes the
		/// permanent text; otherwise the expiry time is shown.
		/// </summary>
		public void OnGetNewAppearance( ItemBaseData item, EItemType itemType)
		{
			int appearanceId = item.para4;
			List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo> lt = new List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo>();
			Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo aInfo = new Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo()
			{
				eShowType = Ui.UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None,
				aItem = item,
				nOwn = int.MaxValue,
				nNeed = 0
			};
			lt.Add(aInfo);

			Ui.UiMessageBoxWithItemLogic.BtnDesc ok = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			ok.strBtnText = CTools.GetTextByStrID(90090046);
			Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback okCall = () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
				// The item id is passed when opening the UI, and the appearance id is pushed as
				// the frame parameter before switching to the fashion frame.
				var fashionUi = MoudlePlay.OpenUiForType(E_UIForType.UI_Fashion, item.iId) as Ui.UiMainFrameLogic;
				if (fashionUi != null)
				{
					fashionUi.SetupParas(new object[]{appearanceId});
					fashionUi.ChangeFrame(E_UIForType.UI_Fashion);
				}
			};
			ok.EventCallback += okCall;

			Ui.UiMessageBoxWithItemLogic.BtnDesc cancel = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			cancel.strBtnText = CTools.GetTextByStrID(90090047);
			Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback cancelCall = () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			};
			cancel.EventCallback += cancelCall;

			// Any box already showing is closed first, so this one replaces it.
			if ( m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing )
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			}

			CLogicWing.CWingInfo wingInfo = null;
            CLogicBackWing.ModelAppearanceInfo info = null;
            if ( itemType == EItemType.E_RealWingTry )
		    {
                wingInfo = MoudlePlay.LogicWing.GetWing(item.para4);
		    }
            else
		    {
				int fashionId = GetFashionIdByItemId( item.iId );
				info = GetCurModelAppranceInfo( GetTypeById( fashionId ) , fashionId );
			}

			if ( info != null || wingInfo != null )
			{
                // A found list entry takes priority over the real wing for the limit time.
                long limitTime = info != null ? info.limitTime : wingInfo.LimitTime;
				if ( limitTime <= 0 )
				{
					string title = CTools.GetTextByStrID( 90097140 );
					string name = GetAppearanceNameById( appearanceId );
					string desc = CTools.GetTextByStrID( 90172877 );
					m_iMoudlePlay.ShowNotice( CTools.GetTextByStrID( 90098229 , name ), 0 , true );
					m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( title , string.Empty , desc , lt.ToArray() , cancel , ok );
				}
				else
				{
					string title = CTools.GetTextByStrID( 90160485 );
					string name = GetAppearanceNameById( appearanceId );
                    // Limit times are in milliseconds and are divided by 1000 into seconds for the
                    // date conversion. Example: 90000 becomes 90 before formatting.
                    string time = CTools.ConvertIntDateTime((int)(limitTime / 1000)).ToString("yyyy-MM-dd HH:mm:ss");
					string desc = CTools.GetTextByStrID( 90097141, time);
					m_iMoudlePlay.ShowNotice( CTools.GetTextByStrID( 90098229 , name ), 0 , true );
					m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( title , string.Empty , desc , lt.ToArray() , cancel , ok );
				}
			}
		}

		/// <summary>
		/// Same lookup and box as OnGetNewAppearance, but the buttons are passed in ok, cancel
		/// order rather than cancel, ok. The timed case also uses a different description and shows
		/// no notice.
		/// </summary>
		public void OnGetContinueAppearance( ItemBaseData item , EItemType itemType )
		{
			int appearanceId = item.para4;
			List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo> lt = new List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo>();
			Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo aInfo = new Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo()
			{
				eShowType = Ui.UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None ,
				aItem = item ,
				nOwn = int.MaxValue ,
				nNeed = 0
			};
			lt.Add( aInfo );

			Ui.UiMessageBoxWithItemLogic.BtnDesc ok = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			ok.strBtnText = CTools.GetTextByStrID( 90090046 );
			Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback okCall = () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
				var fashionUi = MoudlePlay.OpenUiForType( E_UIForType.UI_Fashion , item.iId ) as Ui.UiMainFrameLogic;
				if ( fashionUi != null )
				{
					fashionUi.SetupParas( new object[] { appearanceId } );
					fashionUi.ChangeFrame( E_UIForType.UI_Fashion );
				}
			};
			ok.EventCallback += okCall;

			Ui.UiMessageBoxWithItemLogic.BtnDesc cancel = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			cancel.strBtnText = CTools.GetTextByStrID( 90090047 );
			Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback cancelCall = () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			};
			cancel.EventCallback += cancelCall;

			if ( m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing )
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			}

			CLogicWing.CWingInfo wingInfo = null;
			CLogicBackWing.ModelAppearanceInfo info = null;
            if ( itemType == EItemType.E_RealWingTry )
		    {
                wingInfo = MoudlePlay.LogicWing.GetWing(item.para4);
		    }
            else
		    {
                int fashionId = GetFashionIdByItemId(item.iId);
                info = GetCurModelAppranceInfo(GetTypeById(fashionId), fashionId);
			} 
			

			if ( info != null || wingInfo != null )
			{
				long limitTime = info != null ? info.limitTime : wingInfo.LimitTime;
				if ( limitTime <= 0 )
				{
					string title = CTools.GetTextByStrID( 90097140 );
					string name = GetAppearanceNameById( appearanceId );
					string desc = CTools.GetTextByStrID( 90172877 );

					m_iMoudlePlay.ShowNotice( CTools.GetTextByStrID( 90098229 , name ) , 0 , true );
					m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( title , string.Empty , desc , lt.ToArray() , ok , cancel );
				}
				else
				{
					string title = CTools.GetTextByStrID( 90097140 );
					string time = CTools.ConvertIntDateTime( (int)(limitTime / 1000) ).ToString( "yyyy-MM-dd HH:mm:ss" );
					string desc = CTools.GetTextByStrID(90160418, time);
					m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( title , string.Empty , desc , lt.ToArray() , ok , cancel );
				}
			}
		}

		/// <summary>
		/// Shows one box for the most recently queued expired id and chains the rest: each button
		/// closes the box and calls this method again. Ids that are owned again or have no cost
		/// item are skipped by recursing at once, so the queue drains until a box is shown or the
		/// queue is empty. Example: for queue [3, 7], 7 is shown first and 3 after a button press.
		/// </summary>
		public void CheckShowOutTimeAppearance()
		{
			// An empty queue ends the chain.
			if ( showOutTimeList.Count > 0 )
			{
				int fashionId = showOutTimeList[ showOutTimeList.Count - 1 ];
				showOutTimeList.RemoveAt( showOutTimeList.Count - 1 );//移除掉这个外观

				// The id-only lookup resolves the type from config, so an id in no config table
				// always counts as not owned here.
				if ( GetCurModelAppranceInfo( fashionId ) == null )
				{
					ItemBaseData item = GetApperanceItem( fashionId );
					if ( item != null )
					{
						List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo> lt = new List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo>();
						Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo aInfo = new Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo()
						{
							eShowType = Ui.UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_None ,
							aItem = item ,
							nOwn = int.MaxValue ,
							nNeed = 0
						};
						lt.Add( aInfo );

						Ui.UiMessageBoxWithItemLogic.BtnDesc ok = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
						ok.strBtnText = CTools.GetTextByStrID( 90090046 );
						Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback okCall = () =>
						{
							m_iMoudlePlay.MessageBoxWithItemLogic.Close();
							CheckShowOutTimeAppearance();
						};
						ok.EventCallback += okCall;

						Ui.UiMessageBoxWithItemLogic.BtnDesc cancel = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
						cancel.strBtnText = CTools.GetTextByStrID( 90090047 );
						Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback cancelCall = () =>
						{
							m_iMoudlePlay.MessageBoxWithItemLogic.Close();
							CheckShowOutTimeAppearance();
						};
						cancel.EventCallback += cancelCall;

						if ( m_iMoudlePlay.MessageBoxWithItemLogic.IsShowing )
						{
							m_iMoudlePlay.MessageBoxWithItemLogic.Close();
						}

						string title = CTools.GetTextByStrID( 90160486 );
						string desc = CTools.GetTextByStrID( 90160419 );
						m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( title , string.Empty , desc , lt.ToArray() , ok , cancel );
					}
					else
					{
						CheckShowOutTimeAppearance();
					}
				}
				else
				{
					CheckShowOutTimeAppearance();
				}
			}

		}
		#endregion

		#region 获取道具
		/// <summary>
		/// para1 of the item is parsed as 'itemId:count' to show the returned item and its amount.
		/// OK runs only the caller's callback, and this method adds no Close to it, while Cancel
		/// only closes the box. A null item shows nothing.
		/// </summary>
		public void ShowCashbackBox( ItemBaseData item , Ui.UiMessageBoxWithItemLogic.DelegateBtnCallback callback )
		{
			if ( item == null )
			{
				return;
			}

			ItemBaseData param;
			int nCount;
			ParamStringItemData( item.para1 , out param , out nCount );

			Ui.UiMessageBoxWithItemLogic.BtnDesc cancel = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			cancel.strBtnText = CTools.GetTextByStrID( 90090047 );
			cancel.EventCallback += () =>
			{
				m_iMoudlePlay.MessageBoxWithItemLogic.Close();
			};

			var itemDisplay = new Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo()
			{
				eShowType = Ui.UiMessageBoxWithItemLogic.EItemShowType.E_ShowType_OnlyUseNum ,
				aItem = param ,
				nNeed = nCount ,
				nOwn = int.MaxValue ,
			};

			List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo> ltItemDisplayInfo = new List<Ui.UiMessageBoxWithItemLogic.ItemDisplayInfo>() { itemDisplay };

			Ui.UiMessageBoxWithItemLogic.BtnDesc ok = new Ui.UiMessageBoxWithItemLogic.BtnDesc();
			ok.strBtnText = CTools.GetTextByStrID( 90090046 );
			ok.EventCallback += callback;

			string content = CTools.GetTextByStrID( 90097138 );
			string desc = CTools.GetTextByStrID( 90097139 );
			m_iMoudlePlay.MessageBoxWithItemLogic.OpenWithDisplayContentAndBtn_String( content , string.Empty , desc , ltItemDisplayInfo.ToArray() , cancel , ok );
		}
		#endregion

		#region 红点提醒

		/// <summary>
		/// Adapter that lets the bag delete event trigger the full red-point check; its argument is
		/// ignored.
		/// </summary>
		private void CheckBackWingRedPoint( CNormalItemInfo item )
		{
			CheckBackWingRedPoint();
		}

		/// <summary>
		/// Adapter for the new-item event; all arguments are ignored and the full check runs.
		/// </summary>
		private void CheckBackWingRedPoint( CItemBaseInfo aitem , bool bisdrop , int count , CLogicItem.EEquipAddType eAddType )
		{
			CheckBackWingRedPoint();
		}

		/// <summary>
		/// Does nothing unless the fashion UI is open, so red points keep their last state while it
		/// is closed. For each category it walks every config entry that matches the role and stops
		/// at the first one the player can activate or upgrade, then writes all four red-point
		/// states.
		/// </summary>
		public void CheckBackWingRedPoint()
		{
			if ( !m_iMoudlePlay.CheckUiOpenState( E_UIForType.UI_Fashion ) )
			{
				return;
			}

			bool isNewBackEquip = false;
			if ( this.LtModelWingAppearancesData != null )
			{
				// Only the wing table is loaded in full before enumeration; the fashion and weapon
				// tables are enumerated as they are.
				WingData.Dict.LoadAll();
				var ie = WingData.Dict.GetEnumerator();
				while ( ie.MoveNext() )
				{
					var item = WingData.Dict[ ie.Current.Key ];
					if ( MatcheTheRole( item ) )
					{
						var itemId = ie.Current.Value.iId;
						var info = LtModelWingAppearancesData.Find( ( ModelAppearanceInfo i ) =>
						{
							return i.id == itemId;
						} );
						// The entry found in the list, or null when the appearance is not owned,
						// sets the layer whose cost is checked.
						if ( CanActiveItem( itemId , info ) )
						{
							isNewBackEquip = true;
							break;
						}
					}
				}
			}

			bool isNewFashion = false;
			if ( this.LtModelFashionAppearancesData != null )
			{
				var ie = FashionData.Dict.GetEnumerator();
				while ( ie.MoveNext() )
				{
					var item = FashionData.Dict[ ie.Current.Key ];
					if ( MatcheTheRole( item ) )
					{
						var itemId = ie. Current.Value.iId;
						var info = LtModelFashionAppearancesData.Find( ( ModelAppearanceInfo i ) =>
						{
							return i.id == itemId;
						} );
						if ( CanActiveItem( itemId , info ) )
						{
							isNewFashion = true;
							break;
						}
					}
				}
			}

			bool isNewWeapon = false;
			if ( this.LtModelWeaponAppearancesData != null )
			{
				var ie = WeaponData.Dict.GetEnumerator();
				while ( ie.MoveNext() )
				{
					var item = WeaponData.Dict[ ie.Current.Key ];
					if ( MatcheTheRole( item ) )
					{
						var itemId = ie.Current.Value.iId;
						var info = LtModelWeaponAppearancesData.Find( ( ModelAppearanceInfo i ) =>
						{
							return i.id == itemId;
						} );
						if ( CanActiveItem( itemId , info ) )
						{
							isNewWeapon = true;
							break;
						}
					}
				}
			}

			// Real wings are checked only while the real-wing fashion panel is open, and only
			// those whose unlock level the role meets. An open wing needs IsCurCanUpgrade and its
			// level costs; a closed one needs its unlock cost. A null cost list counts as enough.
			var isNewRealWing = false;
            var wingInfoList = MoudlePlay.LogicWing.LtAppearanceWings;
            if ( wingInfoList != null && bIsFashionWingOpen )
            {
                for ( int i = 0 ; i < wingInfoList.Count ; i++ )
                {
                    var wingData = wingInfoList[i].GetTemplateData();
                    if ( wingData != null )
                    {
                        if ( MoudlePlay.RoleInfo.ComparisonLevel( wingData.nUnlockLevelLimit ) )
                        {
                            RENLABEX.Data.ItemNeed[] cost = null;
                            if ( wingInfoList[ i ].IsOpen )
                            {
                                if ( !wingInfoList[ i ].IsCurCanUpgrade() )
                                {
                                    continue;
                                }

                                cost = wingInfoList[ i ].GetLevelItemNeeds();
                            }
                            else
                            {
                                cost = wingData.UnlockConsume;
                            }

                            bool isEnough = true;
                            if ( cost != null )
                            {
                                for ( int j = 0 ; j < cost.Length ; j++ )
                                {
                                    // Every non-null cost entry must be covered; the first
                                    // shortfall marks the wing as not ready.
                                    if ( cost[ j ] != null && CGameMaster.Instance.MoudlePlay.ItemLogic.GetItemCountIgnoreBind( cost[ j ].nItemDataID ) < cost[ j ].nNumber )
                                    {
                                        isEnough = false;
                                        break;
                                    }
                                }
                            }

                            if ( isEnough )
                            {
                                isNewRealWing = true;
                                break;
                            }
                        }
                    }
                }
            }

			// All four states are written on each pass that gets past the UI check, which clears
			// any that no longer apply.
			m_iMoudlePlay.LogicRedPoint.ChangeRedPointState( RedPointFunctionType.Appearance_NewBackEquip , isNewBackEquip , false );
			m_iMoudlePlay.LogicRedPoint.ChangeRedPointState( RedPointFunctionType.Appearnce_NewFashion , isNewFashion , false );
			m_iMoudlePlay.LogicRedPoint.ChangeRedPointState( RedPointFunctionType.Appearance_NewBackWeapon , isNewWeapon , false );
			m_iMoudlePlay.LogicRedPoint.ChangeRedPointState( RedPointFunctionType.Appearance_NewRealWing , isNewRealWing , false );
		}
		#endregion


		/// <summary>
		/// An entry matches when role info exists, its show flag is not 0, its profession is 0 or
		/// the role's job, and its sex is -1 or the role's sex.
		/// </summary>
		public bool MatcheTheRole( Data.WingData wing )
		{
			if ( MoudlePlay == null || MoudlePlay.RoleInfo == null )
			{
				return false;
			}

			if ( wing == null )
			{
				return false;
			}

			if ( wing.show_ornot == 0 )
			{
				return false;
			}

			if ( wing.profession != 0 && wing.profession != MoudlePlay.RoleInfo.JobID )
			{
				return false;
			}

			if ( wing.sex != -1 && wing.sex != (int)MoudlePlay.RoleInfo.Sex )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same rules as the wing overload, applied to fashion config entries.
		/// </summary>
		public bool MatcheTheRole( Data.FashionData wing )
		{
			if ( MoudlePlay == null || MoudlePlay.RoleInfo == null )
			{
				return false;
			}

			if ( wing == null )
			{
				return false;
			}

			if ( wing.show_ornot == 0 )
			{
				return false;
			}

			if ( wing.profession != 0 && wing.profession != MoudlePlay.RoleInfo.JobID )
			{
				return false;
			}

			if ( wing.sex != -1 && wing.sex != (int)MoudlePlay.RoleInfo.Sex )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Weapons are filtered on the show flag and profession only; there is no sex check.
		/// </summary>
		public bool MatcheTheRole( Data.WeaponData weapon )
		{
			if ( MoudlePlay == null || MoudlePlay.RoleInfo == null )
			{
				return false;
			}

			if ( weapon == null )
			{
				return false;
			}

			if ( weapon.show_ornot == 0 )
			{
				return false;
			}

			if ( weapon.profession != 0 && weapon.profession != MoudlePlay.RoleInfo.JobID )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 获取当前外观的颜色列表.
		/// </summary>
		/// <returns>The color list by type.</returns>
		/// <param name="eType">E type.</param>
		public List<ModelAppranceColorInfo> GetColorListByType( Ui.eModelAppearanceType eType, int nItemId )
		{
			// Returns the entry's own list, so a caller's changes affect the stored entry; returns
			// null when the entry is not found.
			ModelAppearanceInfo info = GetCurModelAppranceInfo( eType , nItemId );
			if ( info != null )
			{
				return info.ltModelAppranceColorInfo;
			}
			return null;
		}

		/// <summary>
		/// Returns the first scheme whose index equals nIndexId, or null when the entry or the
		/// scheme is missing.
		/// </summary>
		public ModelAppranceColorInfo GetCurModelAppranceColorInfo( Ui.eModelAppearanceType eType , int nIndexId, int nItemId )
		{
			List<ModelAppranceColorInfo> ltColorInfo = GetColorListByType( eType , nItemId );
			if ( ltColorInfo != null )
			{
				for ( int i = 0 ; i < ltColorInfo.Count ; i++ )
				{
					if ( ltColorInfo[ i ].nIndexId == nIndexId )
					{
						return ltColorInfo[ i ];
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Resolves the type from config first, so ids in no table return null.
		/// </summary>
		public ModelAppearanceInfo GetCurModelAppranceInfo( int nItemId )
		{
			return GetCurModelAppranceInfo( GetTypeById( nItemId ) , nItemId );
		}

		/// <summary>
		/// Searches only the list for the given type and returns the first entry with the id.
		/// E_None, a list not yet created, or a missing id all return null.
		/// </summary>
		public ModelAppearanceInfo GetCurModelAppranceInfo( Ui.eModelAppearanceType eType , int nItemId )
		{
			ModelAppearanceInfo info = null;
			int index = -1;
			switch ( eType )
			{
				case Ui.eModelAppearanceType.E_FASHION:
					if ( this.LtModelFashionAppearancesData != null )
					{
						index = this.LtModelFashionAppearancesData.FindIndex( ( ModelAppearanceInfo i ) =>
						{
							return i.id == nItemId;
						} );
					}

					if ( index < 0 )
					{
						return null;
					}
					info = LtModelFashionAppearancesData[ index ];
					break;
				case Ui.eModelAppearanceType.E_WEAPON:
					if ( this.LtModelWeaponAppearancesData != null )
					{
						index = this.LtModelWeaponAppearancesData.FindIndex( ( ModelAppearanceInfo i ) =>
						{
							return i.id == nItemId;
						} );
					}

					if ( index < 0 )
					{
						return null;
					}

					info = LtModelWeaponAppearancesData[ index ];
					break;
				case Ui.eModelAppearanceType.E_BACKEQUIP:
					if ( this.LtModelWingAppearancesData != null )
					{
						index = this.LtModelWingAppearancesData.FindIndex( ( ModelAppearanceInfo i ) =>
						{
							return i.id == nItemId;
						} );
					}

					if ( index < 0 )
					{
						return null;
					}
					info = LtModelWingAppearancesData[ index ];
					break;
			}

			return info;
		}

		#region 外观道具红点
		/// <summary>
		/// Resolves and caches the config data id an item unlocks. Appearance and weapon-fashion
		/// items read para3 as job/number pairs; mount, pet card and footmark items use para4; pet
		/// card debris uses para4 of the card item named in para5; other items ask the item's
		/// extension data. While RoleInfo is null nothing is computed or cached, and the result is
		/// 0.
		/// </summary>
		public int GetAppearanceDataIdByItemId (int itemId)
		{
			int dataId = 0;
			if (!ItemApperancesIdDic.TryGetValue(itemId, out dataId))
			{
			    if (MoudlePlay.RoleInfo != null)
			    {
			        ItemBaseData itemBase;
			        if (ItemBaseData.Dict.TryGetValue(itemId, out itemBase))
			        {
			            EItemType eType = (EItemType) itemBase.type;
			            switch (eType)
			            {
			                case EItemType.E_ModelAppearance:
			                case EItemType.E_WeapFashtion:
			                    object needs = null;
			                    new ItemBaseData.ComvertyNeedRefineNumerPropperty().To(itemBase.para3, out needs);
			                    RENLABEX.Data.ItemNeed[] jobNeeds = needs as RENLABEX.Data.ItemNeed[];
			                    if (jobNeeds != null)
			                    {
			                        for (int i = 0; i < jobNeeds.Length; i++)
			                        {
			                            if (jobNeeds[i] != null && jobNeeds[i].nItemDataID == MoudlePlay.RoleInfo.JobID)
			                            {
			                                dataId = jobNeeds[i].nNumber;
			                                break;
			                            }
			                        }

			                        // Fallback when no pair matches the job. Example: pairs job 1
			                        // → 201 and job 2 → 202 with JobID 3 give 201. A matching pair
			                        // whose number is 0 also falls through to the first pair.
			                        if (dataId == 0 && jobNeeds.Length != 0 && jobNeeds[0] != null)
			                        {
			                            dataId = jobNeeds[0].nNumber;
			                        }
			                    }
			                    break;
			                case  EItemType.E_MountItem:
			                case EItemType.E_PetCard:
			                case EItemType.E_FootMarkItem:
			                    dataId = itemBase.para4;
			                    break;
			                case EItemType.E_PetCardDebris:
			                    ItemBaseData cardItemBase = null;
			                    if (ItemBaseData.Dict.TryGetValue(itemBase.para5, out cardItemBase) &&
			                        cardItemBase != null)
			                    {
			                        dataId = cardItemBase.para4;
			                    }
			                    break;
			                default:
			                    if (itemBase.ItemExtendData != null)
			                    {
			                        dataId = itemBase.ItemExtendData.GetAppearanceId();
			                    }
			                    break;
			            }
			        }
			        else
			        {
			            dataId = 0;
			        }

			        // Unknown items are cached as 0 too, so later calls return 0 without a config
			        // lookup.
			        ItemApperancesIdDic.Add(itemId , dataId);
			    }
			}
			return dataId;
		}
        #endregion

        /// <summary>
        /// 外观.
        /// </summary>
        /// <returns>通用激活/兑换状态.</returns>
        public E_ApperanceUniversalState GetApperanceUniversalState(int apperanceId, E_ApperanceType apperanceType)
        {
            var state = E_ApperanceUniversalState.CannotUseUniversal;
            bool canUniversal = false;
            bool hasActive = false;
            RENLABEX.Data.ItemNeed[] cost = null;
            switch (apperanceType)
            {
                case E_ApperanceType.Wing:
                {
                    RENLABEX.Data.WingsData wingData = null;
                    // The wing case reads the real-wing table and the real-wing logic, not the
                    // back-equip lists.
                    if (RENLABEX.Data.WingsData.Dict.TryGetValue(apperanceId, out wingData) && wingData != null)
                    {
                        cost = wingData.LtUniversalActiveCost;
                        var wingInfo = MoudlePlay.LogicWing.GetWing(apperanceId);
                        if (wingInfo != null && wingInfo.IsOpen)
                            hasActive = true;
                    }
                }
                    break;
                case E_ApperanceType.Mount:
                {
                    RENLABEX.Data.MountBaseData mountData = null;
                    if (RENLABEX.Data.MountBaseData.Dict.TryGetValue(apperanceId, out mountData) && mountData != null)
                    {
                        cost = mountData.LtUniversalActiveCost;
                        var mountInfo = MoudlePlay.LogicMount.aMountInfo.GetMountInfo(apperanceId);

                        if (mountInfo != null && mountInfo.Open)
                            hasActive = true;
                    }
                }
                    break;
                case E_ApperanceType.FootMark:
                    RENLABEX.Data.FootMarkData footMarkData = null;
                    if (RENLABEX.Data.FootMarkData.Dict.TryGetValue(apperanceId, out footMarkData) && footMarkData != null)
                    {
                        cost = footMarkData.LtUniversalActiveCost;
                        var footMarkInfo = MoudlePlay.LogicFootMark.aFootMarkSystemInfo.GetFootMarkInfo(apperanceId);
                        if (footMarkInfo != null && footMarkInfo.Open)
                            hasActive = true;
                    }
                    break;
            }

            // CheckConsumeItemEnough decides whether the universal cost is held.
            if (cost != null && MoudlePlay.ItemLogic.CheckConsumeItemEnough(cost))
            {
                canUniversal = true;
            }

            if (canUniversal)
            {
                if (!hasActive)
                {
                    return E_ApperanceUniversalState.UniversalActive;
                }
                else
                {
                    return E_ApperanceUniversalState.UniversalExchange;
                }
            }
            return state;
        }

        /// <summary>
        /// 使用通用激活/兑换.
        /// </summary>
        public void UseUniversalItem(int apperanceId, E_ApperanceType apperanceType)
        {
            // The state and the text are taken when the box opens. The request sent on confirm
            // carries useType 1 for exchange and 0 otherwise, so a CannotUseUniversal state still
            // sends 0.
            var btnState = this.GetApperanceUniversalState(apperanceId, apperanceType);

            int useType = btnState == E_ApperanceUniversalState.UniversalExchange ? 1 : 0;

            var content = GetUseUniversalDesString(apperanceId, apperanceType, btnState);

            string title = CTools.GetTextByStrID(btnState == E_ApperanceUniversalState.UniversalExchange
                ? 90301114
                : 90301113);
            
            // Nothing is sent unless the player confirms the ask box.
            MoudlePlay.UiMessageBoxLogic.OpenAskBox(title, content,
                () =>
                {
                    var msg = new CRequestUniversalActivationMsg2816();
                    msg.activationId = apperanceId;
                    msg.activationType = (int) apperanceType;
                    msg.useType = useType;
                    ATPackage.Instance.SendToServer(msg, this.m_iMoudlePlay.Master.NetGame);
                });
        }

        /// <summary>
        /// 通用激活/兑换说明.
        /// </summary>
        public string GetUseUniversalDesString(int apperanceId, E_ApperanceType apperanceType, E_ApperanceUniversalState state)
        {
            string str = "";

            RENLABEX.Data.ItemNeed[] cost = null;
            RENLABEX.Data.ItemNeed[] needCost = null;
            string name = "";

            switch (apperanceType)
            {
                case E_ApperanceType.Wing:
                {
                    RENLABEX.Data.WingsData wingData = null;
                    if (RENLABEX.Data.WingsData.Dict.TryGetValue(apperanceId, out wingData) && wingData != null)
                    {
                        needCost = wingData.LtUniversalActiveCost;
                        cost = wingData.UnlockConsume;                       
                        name = wingData.Name;
                    }
                }
                    break;
                case E_ApperanceType.Mount:
                {
                    RENLABEX.Data.MountBaseData mountData = null;
                    if (RENLABEX.Data.MountBaseData.Dict.TryGetValue(apperanceId, out mountData) && mountData != null)
                    {
                        needCost = mountData.LtUniversalActiveCost;
                        // Mounts and footmarks are described as costing one of their own item.
                        cost = new RENLABEX.Data.ItemNeed[] {new RENLABEX.Data.ItemNeed(mountData.item_id, 1)};
                        name = mountData.name;
                    }
                }
                    break;
                case E_ApperanceType.FootMark:
                    RENLABEX.Data.FootMarkData footMarkData = null;
                    if (RENLABEX.Data.FootMarkData.Dict.TryGetValue(apperanceId, out footMarkData) && footMarkData != null)
                    {
                        needCost = footMarkData.LtUniversalActiveCost;
                        cost = new RENLABEX.Data.ItemNeed[] { new RENLABEX.Data.ItemNeed(footMarkData.item_id, 1) };
                        name = CTools.GetTextByStrID(footMarkData.name_id);
                    }
                    break;
                default:
                        break;
            }

            RENLABEX.Data.ItemNeed needItem = null;
            if (needCost != null && needCost.Length > 0)
            {
                needItem = needCost[0];
            }

            if (needItem != null)
            {
                if (state == E_ApperanceUniversalState.UniversalActive)
                {
                    str = CTools.GetTextByStrID(90301139, new object[] {needItem.aItemData.name, needItem.nNumber, name});
                }
                else if (cost != null)
                {
                    for (int i = 0; i < cost.Length; i++)
                    {
                        if (cost[i] != null && cost[i].aItemData != null)
                        {
                            if (i > 0)
                            {
                                StringBuilderEx.Instance.Append(",");
                            }
                            // Each cost item is formatted as name and amount with its own text id
                            // before joining.
                            StringBuilderEx.Instance.Append(CTools.GetTextByStrID(90301141,
                                new object[] { cost[i].aItemData.name, cost[i].nNumber }));
                        }
                    }

                    str = CTools.GetTextByStrID(90301140,
                        new object[] {needItem.aItemData.name, needItem.nNumber, StringBuilderEx.Instance.Get()});
                }
            }

            return str;
        }

		//存储单个外观信息
		public class ModelAppearanceInfo
		{
			/// <summary>
			/// Config id of the appearance, filled from backId in server messages.
			/// </summary>
			public int id;
			/// <summary>
			/// Stored layer, reported as -1 once a timed entry's limit time is behind server time,
			/// so expired entries read as not activated without being removed. Example: a limit of
			/// 5000 ms with server time 6000 reads -1; a limit of -1 never expires.
			/// </summary>
			public int activeLayer
			{
				get
				{
					//激活层数，-1时为未激活.
					if ( limitTime != -1 && limitTime < CGameMaster.Instance.CurServerTimeMS )
					{
						return -1;
					}

					return _activeLayer;
				}
				set
				{
					_activeLayer = value;
				}
			}

			/// <summary>
			/// Defaults to -1, meaning not activated, for entries whose layer was never set.
			/// </summary>
			private int _activeLayer = -1;

			/// <summary>
			/// -1 marks permanent ownership; any other value is a server time in milliseconds.
			/// </summary>
			public long limitTime;

			public Ui.eModelAppearanceType type;
			public int nCurrColorId;
			public List<ModelAppranceColorInfo> ltModelAppranceColorInfo = new List<ModelAppranceColorInfo>();
			/// <summary>
			/// Set from the server's current flag and moved by the replace-result handler.
			/// </summary>
			public bool IsCurUse;

			/// <summary>
			/// Copies a server entry and builds one colour scheme per colour info in the message; a
			/// null colour list leaves none.
			/// </summary>
			public ModelAppearanceInfo( message.BackWingInfo _info , Ui.eModelAppearanceType _type )
			{
				id = _info.backId;
				limitTime = _info.limitTime;
				activeLayer = _info.level;
				type = _type;
				nCurrColorId = _info.currColorId;
				ltModelAppranceColorInfo.Clear();
				IsCurUse = _info.isCurr;
				if ( _info.fasionColorInfo != null )
				{
					for ( int i = 0 ; i < _info.fasionColorInfo.Count ; i++ )
					{
						ltModelAppranceColorInfo.Add( new ModelAppranceColorInfo( _info.fasionColorInfo[ i ] ) );
					}
				}
			}

			/// <summary>
			/// Builds an entry with no colour schemes, current colour 0 and not in use.
			/// </summary>
			public ModelAppearanceInfo (int _id, long _limitTime, int _layer, Ui.eModelAppearanceType _type)
			{
			    id = _id;
                limitTime = _limitTime;
                activeLayer = _layer;
                type = _type;
			}

			/// <summary>
			/// Every scheme with a matching index gets the new colours; unmatched indexes are
			/// ignored, so this never adds schemes.
			/// </summary>
			public void UpdateFashionColorInfo( message.FasionColorInfo colorInfo )
			{
				if ( ltModelAppranceColorInfo != null )
				{
					for ( int i = 0 ; i < ltModelAppranceColorInfo.Count ; i++ )
					{
						if ( ltModelAppranceColorInfo[ i ].nIndexId == colorInfo.id )
						{
							ltModelAppranceColorInfo[ i ].UpdateColor( colorInfo );
						}
					}
				}
			}

			/// <summary>
			/// Returns the first scheme with the index, or null.
			/// </summary>
			public ModelAppranceColorInfo GetModelAppranceColorInfo( int nIndex )
			{
				for ( int i = 0 ; i < ltModelAppranceColorInfo.Count ; i++ )
				{
					if ( ltModelAppranceColorInfo[ i ].nIndexId == nIndex )
					{
						return ltModelAppranceColorInfo[ i ];
					}
				}
				return null;
			}
		}

		/// <summary>
		/// One colour scheme of an appearance: its index and its upper and lower colour ids.
		/// </summary>
		public class ModelAppranceColorInfo
		{
			public int nIndexId;
			public int nUpColorId;
			public int nDownColorId;

			public ModelAppranceColorInfo( message.FasionColorInfo colorInfo )
			{
				nIndexId = colorInfo.id;
				nUpColorId = colorInfo.upColorId;
				nDownColorId = colorInfo.downColorId;
			}

			/// <summary>
			/// Keeps nIndexId, so the scheme stays matched by the same index.
			/// </summary>
			public void UpdateColor( message.FasionColorInfo colorInfo )
			{
				nUpColorId = colorInfo.upColorId;
				nDownColorId = colorInfo.downColorId;
			}

			public ModelAppranceColorInfo()
			{
			}
		}

		/// <summary>
		/// Signature of EventUpdateFashionColorInfo: appearance id, scheme index, type and the
		/// scheme after the update, which may be null.
		/// </summary>
		public delegate void DelegateUpdateFashionColorInfo( int nId , int nIndex , Ui.eModelAppearanceType eType , ModelAppranceColorInfo m_aModelAppranceColorInfo );

	}
}

/*
 * Handles server traffic once the connection is up. On activation it registers the
 * client-to-server operations with the game's operation manager, and on deactivation it
 * unregisters them by type. Incoming events are read by EventDataReader, which gets this object as
 * the IEventDataDb; the handler that comes back runs one of the private OnEvent methods. Operation
 * responses go straight to the operation manager, and disconnect status codes switch the game to
 * the disconnected state. Item handlers other than subscription look the item up by type and id in
 * the game and do nothing when the client does not hold it.
 */
using UnityEngine;

using MMO.Common;
using MMO.Common.NetData;
using EType = MMO.Common.Operations.EType;
using MMO.Client.Unity;
using MMO.Client.Unity.Operations;
using MMO.Client.Unity.Items;

namespace MMO.Client.Unity.GameStates
{
	/// <summary>
	/// Игровое состояние: Соединение с сервером установлено.
	/// </summary>
	public class Connected : IGameState, IEventDataDb
	{
		/// <summary>
		/// Создает объект состояния.
		/// </summary>
		public static IGameState Create( NetGame game )
		{
			// The constructor is protected, so outside code gets this state only through this
			// factory.
			return new Connected( game );
		}
		
		public GameState State { get { return GameState.Connected; } }
		
		// protected
		
		protected Connected( NetGame game )
		{
			// Every handler below reads and changes the game through this reference, so the state
			// does nothing useful without it.
			m_game = game;
		}
		
		public void OnActivate()
		{
			// operations
			
			m_game.OpManager.Register( new EnterToWorld() );
			m_game.OpManager.Register( new Move() );
			m_game.OpManager.Register( new LookToPoint() );
			m_game.OpManager.Register( new TryAttack() );
			m_game.OpManager.Register( new CreateExplosion() );
			m_game.OpManager.Register( new GetProperties() );

            m_game.OpManager.Register(new TryPickUp());
            m_game.OpManager.Register(new Cl2Sv_CheatsDetected());

            m_game.OpManager.Register(new Cl2Sv_AiRequest());
            m_game.OpManager.Register(new Cl2Sv_EquipWeapon());
            m_game.OpManager.Register(new Cl2Sv_ChangeWeaponState());

            m_game.OpManager.Register(new Cl2Sv_TryChangeVehicle());
            m_game.OpManager.Register(new Cl2Sv_TrySpawn());

            m_game.OpManager.Register(new Cl2Sv_SendEmojiMessage ());
            m_game.OpManager.Register(new Cl2Sv_Jump());
            m_game.OpManager.Register(new Cl2Sv_ChangeActiveWeapon());

            m_game.OpManager.Register(new Cl2Sv_SendGameRulesEvent());
			
			// Resets the static counter that OnEventReceive and OnOperationResponse raise, so it
			// counts messages since the latest activation; being static, it is shared by every
			// Connected instance.
			s_iCount = 0;
		}
		
		public void OnDeactivate()
		{
			// operations
			
			m_game.OpManager.UnRegister( EType.EnterToWorld  );
			m_game.OpManager.UnRegister( EType.Move          );
			m_game.OpManager.UnRegister( EType.TryAttack        );
			m_game.OpManager.UnRegister( EType.LookToPoint   );
			m_game.OpManager.UnRegister( EType.CreateExplosion     );
			m_game.OpManager.UnRegister( EType.GetProperties );

            m_game.OpManager.UnRegister(EType.TryPickUp);
            m_game.OpManager.UnRegister(EType.Cl2Sv_CheatsDetected);

            m_game.OpManager.UnRegister(EType.Cl2Sv_AiRequest);
            m_game.OpManager.UnRegister(EType.Cl2Sv_EquipWeapon);
            m_game.OpManager.UnRegister(EType.Cl2Sv_ChangeWeaponState);

            m_game.OpManager.UnRegister(EType.Cl2Sv_TryChangeVehicle);
            m_game.OpManager.UnRegister(EType.Cl2Sv_TrySpawn);

            m_game.OpManager.UnRegister(EType.Cl2Sv_SendEmojiMessage);
            m_game.OpManager.UnRegister(EType.Cl2Sv_Jump);
            m_game.OpManager.UnRegister(EType.Cl2Sv_ChangeActiveWeapon);
            m_game.OpManager.UnRegister(EType.Cl2Sv_SendGameRulesEvent);
        }
		
		/// <summary>
		/// Maps an event type to a handler bound to the matching private method, and the generic
		/// argument must be the data class that method takes. Types not listed return null, so they
		/// get no handler.
		/// </summary>
		public IEventHandler Instance( EDataType type )
		{
			switch( type )
			{
			case EDataType.ItemSubscribed:
				return new EventHandler<ItemSubscribed>( OnEventItemSubscribed );
			case EDataType.ItemDestroyed:
				return new EventHandler<ItemDestroyed>( OnEventItemDestroyed );
			case EDataType.ItemUnsubscribed:
				return new EventHandler<ItemUnsubscribed>( OnEventItemUnsubscribed );
			case EDataType.ItemMoved:
				return new EventHandler<ItemMoved>( OnEventItemMoved );
			case EDataType.ItemLookToPoint:
				return new EventHandler<ItemLookToPoint>( OnEventItemLookToPoint );
			case EDataType.ItemChangeState:
				return new EventHandler<ItemChangeState>( OnEventItemChangeState );
			case EDataType.ItemTeleport:
				return new EventHandler<ItemTeleport>( OnEventItemTeleport );
			case EDataType.ItemProperties:
				return new EventHandler<ItemProperties>( OnEventItemProperties );
			case EDataType.ItemPropertiesChanged:
				return new EventHandler<ItemPropertiesChanged>( OnEventItemPropertiesChanged );
			case EDataType.SceneObjectReplication:
				return new EventHandler<SceneObjectReplication>( OnEventSceneObjectReplication );
			case EDataType.SceneObjectEvent:
				return new EventHandler<SceneObjectEvent>( OnEventSceneObjectEvent );
			case EDataType.CreateInteractor:
				return new EventHandler<CreateInteractor>( OnEventCreateInteractor );
			case EDataType.DestroyInteractor:
				return new EventHandler<DestroyInteractor>( OnEventDestroyInteractor );
			case EDataType.GameEnd:
				return new EventHandler<GameEnd>( OnEventGameEnd );
			case EDataType.Sv2Cl_ShowEmoji:
				return new EventHandler<Sv2Cl_ShowEmoji>( OnEventSv2Cl_ShowEmoji );
			case EDataType.ItemJump:
				return new EventHandler<ItemJump>(OnEvent_ItemJump);
			case EDataType.PlayerGameResult:
				return new EventHandler<PlayerGameResult>(OnEvent_PlayerGameResult);

			case EDataType.ItemChangeWeaponInSlot:
				return new EventHandler<ItemChangeWeaponInSlot>(OnEvent_ItemChangeWeaponInSlot);

			case EDataType.ItemWeaponChangeState:
				return new EventHandler<ItemWeaponChangeState>(OnEvent_ItemWeaponChangeState);

			case EDataType.Sv2Cl_DamageInfo:
				return new EventHandler<Sv2Cl_DamageInfo>(OnEvent_Sv2Cl_DamageInfo);

			case EDataType.ItemSynchPos:
				return new EventHandler<ItemSynchPos>(OnEvent_ItemSynchPos);
			}
			
			return null;
		}
		
		/// <summary>
		/// Nothing runs per frame in this state; all work is driven by network callbacks.
		/// </summary>
		public void OnUpdate()
		{
		}

		/// <summary>
		/// Returns the handler's own result when one is produced. Otherwise it logs the raw code
		/// cast to EDataType, which gives a readable name, and returns false.
		/// </summary>
		public bool OnEventReceive( ExitGames.Client.Photon.EventData eventData )
		{
			s_iCount++;
			
			IEventHandler handler = EventDataReader.ReadData( this
			                                                 , eventData.Code
			                                                 , eventData.Parameters
			                                                );
			
			if ( handler != null )
				return handler.Exec();
			
			m_game.GameListener.LogError( m_game, "NET: Invalid reading event data! Event:" + ((EDataType)eventData.Code).ToString() );
			
			return false;
		}
		
		/// <summary>
		/// Casts Photon's raw operation and return codes to the project's types and hands the
		/// response to the operation manager, whose result is returned unchanged.
		/// </summary>
		public bool OnOperationResponse( ExitGames.Client.Photon.OperationResponse operationResponse )
		{
			s_iCount++;
			
			return m_game.OpManager.OnOperationResponsed( (EType)operationResponse.OperationCode
			                                             , operationResponse.Parameters
			                                             , (ReturnCode)operationResponse.ReturnCode
			                                            );
		}
		
		/// <summary>
		/// Any of the five disconnect codes moves the game to the disconnected state and returns
		/// true; every other status, including Connect, returns false as unhandled.
		/// </summary>
		public bool OnStatusChanged( ExitGames.Client.Photon.StatusCode statusCode )
		{
			switch( statusCode )
			{
			case ExitGames.Client.Photon.StatusCode.Disconnect:
			case ExitGames.Client.Photon.StatusCode.TimeoutDisconnect:
			case ExitGames.Client.Photon.StatusCode.DisconnectByServer:
			case ExitGames.Client.Photon.StatusCode.DisconnectByServerUserLimit:
			case ExitGames.Client.Photon.StatusCode.DisconnectByServerLogic:
				m_game.SetDisconnected( statusCode );
                break;
            default:
				return false;
				
			}
			return true;
		}
		// private
		
		private void OnEventItemDestroyed( ItemDestroyed data )
		{
			// IsDestroyed takes whatever RemoveItem returns, so the flag follows the outcome of
			// the removal rather than being forced true.
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				item.IsDestroyed = m_game.RemoveItem( item );
			}
		}
		
		/// <summary>
		/// An interest area reports that the client now follows an item. A known item gets the area
		/// added to its subscribed set, and new items are built by type, placed, added to the game
		/// and subscribed.
		/// </summary>
		private void OnEventItemSubscribed( ItemSubscribed data )
		{
			Item item;
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// The client's own items skip the revision check and keep their local position.
				if ( item.IsMine )
				{
					item.AddSubscribedInterestArea( data.m_interestAreaId );
					item.AddVisibleInterestArea( data.m_interestAreaId );
				}
				else
				{
					// мета данные предмета
					
					if ( data.m_propertiesRevision == item.PropertyRevision )
					{
						// Matching revision: the cached properties are current, so the item can be
						// shown in this area at once.
						item.AddSubscribedInterestArea( data.m_interestAreaId );
						item.AddVisibleInterestArea( data.m_interestAreaId );
					}
					else
					{
						// Stale revision: the area is subscribed but not visible yet; when the
						// fresh properties arrive, OnEventItemProperties calls
						// MakeVisibleToSubscribedInterestAreas and shows it.
						item.AddSubscribedInterestArea( data.m_interestAreaId );
						
						item.GetProperties();
					}
					
					// A known foreign item is snapped to the position and rotation carried in the
					// subscription.
					Vector3 pos = new Vector3( data.m_positionX
					                          , data.m_positionY
					                          , data.m_positionZ
					                         );
					item.Teleport( pos, data.m_rotation );
				}
				return;
			}
			
			// Only avatar, bullet and weapon types build an item here; each constructor gets the
			// related avatar item id and the replication payload.
			switch( (EItemType)data.m_itemType )
			{
			case EItemType.Avatar:
				item = new ForeignItem( data.m_itemId
				                       , (EItemType)data.m_itemType
				                       , m_game
                                       ,data.m_avatarsItemId
                                       , data.m_replication
				                      );
				break;
			case EItemType.Bullet:
				item = new Bullet(data.m_itemId,(EItemType)data.m_itemType,m_game,data.m_avatarsItemId, data.m_replication);
				break;
			case EItemType.Weapon:
                item = new Items.Weapon(data.m_itemId, (EItemType)data.m_itemType, m_game, data.m_avatarsItemId, data.m_replication);
                break;
			}
			
			Vector3 pos2 = new Vector3( data.m_positionX
			                           , data.m_positionY
			                           , data.m_positionZ
			                          );
			// Placed before AddItem, so the item enters the game already at its server position.
			item.Teleport( pos2, data.m_rotation );
			
			m_game.AddItem( item );
			
			// A new item is only subscribed, not made visible; for avatars, visibility follows
			// once the property request below is answered in OnEventItemProperties.
			item.AddSubscribedInterestArea( data.m_interestAreaId );
			
			if ( data.m_itemType == (int)EItemType.Avatar )
			{
				item.GetProperties();
			}
		}
		
		private void OnEventItemUnsubscribed( ItemUnsubscribed data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// The visible area is dropped only when the subscribed area was actually removed.
				if ( item.RemoveSubscribedInterestArea( data.m_interestAreaId ) )
				{
					item.RemoveVisibleInterestArea( data.m_interestAreaId );
				}
				
				// Когда мы не видим предмет его могли заспавнить, а мы об этом не были в курсе
				// и мы можем уже не увидеть этот предмет
				// Но чтобы явно дать знать, что мы больше не следим за этим предметом
				// Отпускаем юнсабскрайб
				item.IsDestroyed = m_game.RemoveItem( item );
			}
		}
		
		private void OnEventItemMoved( ItemMoved data )
		{
			Item item;
			
			// The whole movement record goes to the item, which reads its own fields from it.
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				item.Move( data );
			}
		}
		
		private void OnEventItemLookToPoint( ItemLookToPoint data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// The look target arrives as three separate floats and is rebuilt into a point.
				Vector3 posTarget = new Vector3( data.m_fTargetX
				                                , data.m_fTargetY
				                                , data.m_fTargetZ
				                               );
				item.LookTo( posTarget );
			}
		}
		
		private void OnEventItemChangeState( ItemChangeState data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// States arrive as integers; both are cast to EItemStates and passed new first,
				// old second.
				item.OnChangeState( (EItemStates)data.m_iNewState, (EItemStates)data.m_iOldState );
			}
		}
		
		private void OnEventItemTeleport( ItemTeleport data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				Vector3 posTarget = new Vector3( data.m_fTargetX
				                                , data.m_fTargetY
				                                , data.m_fTargetZ
				                               );
				                                               
				// Unlike subscription, a teleport only moves the item and leaves its interest
				// areas alone.
				item.Teleport( posTarget, data.m_fRotation );
			}
		}
		
		private void OnEventItemProperties( ItemProperties data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// Replaces the item's properties with the server's full set at this revision, then
				// shows it in every area that subscribed while waiting for this data.
				item.OnSetPropertiesFromSv( data.m_properties.ToHashtable(), data.m_revisionId );
				item.MakeVisibleToSubscribedInterestAreas();
			}
		}
		
		private void OnEventItemPropertiesChanged( ItemPropertiesChanged data )
		{
			Item item;
			
			if ( m_game.TryGetItem( (EItemType)data.m_itemType, data.m_itemId, out item ) )
			{
				// Applies only the changed values, tagged with the new revision, and leaves
				// visibility as it is.
				item.OnChangePropertiesFromSv( data.m_newValues.ToHashtable(), data.m_revisionId );
			}
		}
		
		private void OnEventSceneObjectReplication( SceneObjectReplication data )
		{
			// Scene-object and interactor events skip the item table and go straight to the game's
			// scene.
			m_game.Scene.OnReplicationEvent( data );
		}
		
		private void OnEventSceneObjectEvent( SceneObjectEvent data )
		{
			m_game.Scene.OnSceneObjectEvent( data );
		}
		
		private void OnEventCreateInteractor( CreateInteractor data )
		{
			m_game.Scene.OnCreateInteractor( data );
		}
		
		private void OnEventDestroyInteractor( DestroyInteractor data )
		{
			m_game.Scene.OnDestroyInteractor( data );
		}
		
		private void OnEventGameEnd( GameEnd data )
		{
			// Game end is handed to the game itself, since it concerns no single item.
			m_game.OnGameEnd( data );
		}
		
		private void OnEventSv2Cl_ShowEmoji( Sv2Cl_ShowEmoji data )
		{
			Item item;
			// Emoji, jump and weapon-slot events carry only an id, so they look it up as an avatar
			// only.
			if ( m_game.TryGetItem( EItemType.Avatar, data.m_itemId, out item ) )
			{
                // The callback is optional; with no listener attached the event is dropped.
                if (item.OnShowEmoji != null)
				    item.OnShowEmoji( data.m_emoji );
			}
		}

		private void OnEvent_ItemJump(ItemJump data)
		{
			Item item;
			if (m_game.TryGetItem(EItemType.Avatar, data.m_itemId, out item))
			{
                if (item.onJump != null)
                    item.onJump();
			}
		}

		private void OnEvent_PlayerGameResult(PlayerGameResult data)
		{
			// The player's result goes to the game, which decides how to show it.
			m_game.OnPlaterGameResult(data);
		}

		private void OnEvent_ItemChangeWeaponInSlot(ItemChangeWeaponInSlot data)
		{
			Item item;
			if (m_game.TryGetItem(EItemType.Avatar, data.m_itemId, out item))
			{
				// The whole slot-change record is passed so the avatar reads slot and weapon
				// itself.
				item.ChangeWeaponInSlot(data);
			}
		}

		private void OnEvent_ItemWeaponChangeState(ItemWeaponChangeState data)
		{
			Item item;
			if (m_game.TryGetItem(EItemType.Avatar, data.m_itemId, out item))
			{
				item.ChangeWeaponState(data);
			}
		}

		private void OnEvent_Sv2Cl_DamageInfo(Sv2Cl_DamageInfo data)
		{
			// Damage info goes to the game rather than to any item.
			m_game.OnPlayerDamageInfo(data);
		}

		private void OnEvent_ItemSynchPos(ItemSynchPos data)
		{
			// Position sync always targets the client's own avatar, not an item looked up by id,
			// and is dropped while no avatar exists.
			if (m_game.Avatar != null)
				m_game.Avatar.OnItemSynchPos(data);
		}

		public static string s_strClientLogin;
		public static string s_strClientPassword;
		
		// data
		
		private NetGame		m_game;
		
		/// <summary>
		/// Counts events and responses handled since the last activation.
		/// </summary>
		private static int	s_iCount;
	}
}

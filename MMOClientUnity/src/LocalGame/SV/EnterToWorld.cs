/*
 * Server-side EnterToWorld for the local peer. OnStart fills the response with a world named
 * "local", with the spawn point at the origin. Before returning, it sends two events to the
 * client: an ItemSubscribed for avatar item 0 in Idle state, and an ItemProperties with that
 * avatar's starting stats. The client EnterToWorld handler copies the bounds and tile sizes into
 * WorldData and passes item 0 and the origin to OnEnterToWorld.
 */
using System;

using ExitGames.Client.Photon;

using MMO.Common;
using MMO.Common.NetData;
using MMO.Common.Operations;

namespace MMO.Client.Unity.LocalGame.SV
{
	/// <summary>
	/// Вход в мир.
	/// </summary>
	public class EnterToWorld : MMO.Common.Operations.EnterToWorld
	{
		internal PeerLocalServer SvPeer { get; set; }
		
		public EnterToWorld( PeerLocalServer peer )
		{
            SvPeer = peer;
		}

		public override IOperationHandler CreateHandler()
		{
			return new Handler( SvPeer );
		}

		// Handler

		public class Handler
            : SvBaseOperationHandler<EnterToWorld.Request
										, EnterToWorld.Response
		                                , PeerLocalServer>
		{
			internal Handler( PeerLocalServer peer )
				: base( peer )
			{}

			#region implemented abstract members of OperationHandler

			public override EOpRet OnStart()
			{
				// выдаем id
				Response.m_itemId        = 0;
				Response.m_fPositionX    = 0;
				Response.m_fPositionY    = 0;
				Response.m_fPositionZ    = 0;
				
				Response.m_strWorldName  = "local";
				
				// The corners span ±100000 on each axis: BottomRight has negative X and Z and
				// positive Y, and TopLeft has the reverse.
				Response.m_fBottomRightX         = -100000.0f;
				Response.m_fBottomRightY         = 100000.0f;
				Response.m_fBottomRightZ         = -100000.0f;
				
				Response.m_fTopLeftX             = 100000.0f;
				Response.m_fTopLeftY             = -100000.0f;
				Response.m_fTopLeftZ             = 100000.0f;
				
				// 20-unit tiles over a 200000-unit span give 10000 tiles per axis.
				Response.m_fTileDimensionsX      = 20;
				Response.m_fTileDimensionsY      = 20;
				Response.m_fTileDimensionsZ      = 20;

				
				ItemSubscribed IS = new ItemSubscribed();
				
				IS.m_interestAreaId				= 0;
				IS.m_itemId						= 0;
				IS.m_itemType					= (byte)EItemType.Avatar;
				IS.m_positionX					= 0;
				IS.m_positionY					= 0;
				IS.m_positionZ					= 0;
				IS.m_rotation					= 0;
				// Starts at INVALID_REVISION, while the ItemProperties that follows carries
				// revision 0.
				IS.m_propertiesRevision			= (Int32)EItemRevisions.INVALID_REVISION;
                IS.m_avatarsItemId              = 1;
                IS.m_replication                = new ItemReplicationSnapshot();
                IS.m_replication.m_state = (int)EItemStates.Idle;

                Peer.SendEvent2Client( IS );

                ItemProperties IP = new ItemProperties();
                IP.m_itemId                     = 0;
                IP.m_itemType = (int)EItemType.Avatar;
                IP.m_revisionId                 = 0;
                IP.m_properties                 = new ItemCustomProperties();
                IP.m_properties.SetInt("vehicleId", 0);
                IP.m_properties.SetInt("parId", -1);
                IP.m_properties.SetInt("hatId", -1);
                // Each stat comes with a .max pair: hp starts full at 400 of 400, while move_speed
                // starts at 10 of a 100 maximum.
                IP.m_properties.SetInt("hp", 400);
                IP.m_properties.SetInt("hp.max", 400);
                IP.m_properties.SetInt("move_speed", 10); 
                IP.m_properties.SetInt("move_speed.max", 100);
                IP.m_properties.SetInt("damage_mult", 1000);
                IP.m_properties.SetInt("damage_mult.max", 1000);
                IP.m_properties.SetInt("damage", 1000);
                IP.m_properties.SetInt("damage.max", 1000);
                IP.m_properties.SetInt("attack_cd", 10000);//big timer
                IP.m_properties.SetInt("attack_cd.max", 10000);
                IP.m_properties.SetInt("arm_h", 0);
                IP.m_properties.SetInt("arm_h.max", 0);
                IP.m_properties.SetInt("arm_b", 0);
                IP.m_properties.SetInt("arm_b.max", 0);

                Peer.SendEvent2Client(IP);
				return EOpRet.SUCCESS;
			}
			#endregion


		}
		internal static int s_itemId;
    }
}

/*
 * Event kinds and group commands carried as bytes, plus interfaces in which a database hands out a
 * handler for an EDataType and that handler runs against an EventDataReader. Members number upward
 * from 0, so each kind's byte is its position in the list.
 */
namespace MMO.Common.NetData
{
    public enum EDataType : byte
    {
        NewObjectInVisibleArea = 0,
        ItemDestroyed,
        ItemSubscribed,
        ItemUnsubscribed,
        WorldExited,
        ItemMoved,
        ItemLookToPoint,
        ItemChangeState,
        ItemTeleport,
        ItemProperties,
        ItemPropertiesChanged,
        SceneObjectReplication,
        SceneObjectEvent,
        CreateInteractor,
        DestroyInteractor,

        Rc2Sv_AddPlayer,

        Rc2Cl_JoinGame,

        GameEnd,

        Cl2Rc_StartRevardedAds,
        Cl2Rc_FinishRevardedAds,

        Rc2Sv_CreateWorld,

        Rc2Cl_StartSale,

        Rc2Cmd_Message,

        Rc2Cl_ChatMessage,

        Rc2Cl_AddFriendRequest,

        Rc2Cl_ChangeFriendState,

        Rc2Cl_ChangeGroupState,

        Rc2Cl_GroupRequest,

        Rc2Cl_ChangeItemUpgrade,

        Rc2Cl_HaveReward,

        Sv2Cl_ShowEmoji,

        Rc2Cl_UpdateStaticDb,

        Rc2Cl_QuestionTask,

        Rc2Cl_UpdateClanInfo,

        ItemSynchPos,
        ItemJump,

        PlayerGameResult,
        ItemChangeWeaponInSlot,

        ItemWeaponChangeState,
        Sv2Cl_DamageInfo,

        /// <summary>
        /// COUNT comes after every kind, so its value equals the number of kinds listed before it.
        /// </summary>
        COUNT
    }

    /// <summary>
    /// Byte-backed group commands, numbered 0 to 6 in the order listed.
    /// </summary>
    public enum EGroupStateCommand : byte
    {
        eCREATE_GROUP = 0,
        eDELETE_GROUP,
        eADD_MEMBER,
        eREMOVE_MEMBER,
        eREADY,
        eNOT_READY,
        eSTART_LOBBY
    }

    public interface IEventDataDb
	{
		IEventHandler Instance(EDataType type);
	}

	public interface IEventHandler
	{
		EventDataReader Data { get; set; }
		bool Exec();
	}
}

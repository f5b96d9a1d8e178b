/*
 * Enumerations shared by operations: account sync and account types, balancing state, chat, cheat
 * and group actions, login results, the operation codes themselves, upgrade kinds and weapon
 * state. EType is the code by which operations are registered and routed, and several of these
 * enums are byte-backed.
 */
namespace MMO.Common.Operations
{
    public enum EAccSynchType
    {
        NONE = 0,
        GOOGLE_PLAY
    }

    /// <summary>
    /// eADMIN and eCHAT_MODERATOR carry explicit values, so their numbers are fixed here rather
    /// than set by position.
    /// </summary>
    public enum EAccountType
    {
        eNORMAL = 0,
        eADMIN = 777,
        eCHAT_MODERATOR = 999
    }

    public enum EBalansingState
    {
        eOPEN = 0,
        eCLOSE,
        eINVALID_WORLD
    }

    public enum EChatMessageType : byte
    {
        eGLOBAL = 0,
        ePRIVATE
    }

    public enum EChatSatet : byte
    {
        ENTER = 0,
        LEAVE
    }

    public enum ECheatType : byte
    {
        POSITION = 0
    }

    public enum EGroupAction : byte
    {
        eEXIT = 0,
        eREADY,
        eNOT_READY,
        eSTART_LOBBY
    }

    /// <summary>
    /// Положение Enum-а для типа логина
    /// не менять, не добавлять!
    /// могут использоваться условия в коде на общий тип логина
    /// </summary>
    public enum ELoginType
    {

        /// <summary>
        /// The two error results use negative values, while account-type logins are zero or above;
        /// eNORMAL and eADMIN share their values with EAccountType.
        /// </summary>
        eFAULED = -1,
        ePROTOCOL_ERROR = -2,
        eNORMAL = 0,
        eADMIN = 777,


    }

    /// <summary>
    /// Backed by a byte and numbered from 0 by position, so at most 256 codes fit and inserting a
    /// member shifts every later code; Login is 0, EnterToWorld 1 and ExitWorld 2.
    /// </summary>
    public enum EType : byte
    {
        Login = 0,
        EnterToWorld,
        ExitWorld,
        Move,
        LookToPoint,
        TryAttack,
        CreateExplosion,
        GetProperties,
        TryPickUp,

        GameRequest,
        Sv2Rc_GameResult,
        TryBuyVehicle,

        Cl2Sv_CheatsDetected,

        Cl2Rc_TryChangeName,
        Sv2Rc_BalansingStateChange,

        Cl2Sv_BuyGolds,
        Cmd2Rc_ExecCommand,
        Sv2Rc_GameEnd,

        Cl2Rc_ChatState,
        Cl2Rc_ChatMessage,
        Cl2Rc_ChatBan,

        Cl2Rc_FindFriend,
        Cl2Rc_GetUserInfo,
        Cl2Rc_TryAddFriend,
        Cl2Rc_AddFriendSuccess,

        Cl2Rc_TryAddToGroup,
        Cl2Rc_AddToGroupSuccess,
        Cl2Rc_GroupAction,

        Cl2Rc_TryStartUpgrade,
        Cl2Rc_TryEndUpgrade,

        Cl2Sv_AiRequest,

        Cl2Rc_GetReward,

        Cl2Rc_GetTopInfo,

        Cl2Sv_EquipWeapon,
        Cl2Sv_ChangeWeaponState,

        Cl2Sv_TryChangeVehicle,

        Cl2Sv_TrySpawn,

        Cl2Rc_BuyVip,

        Cl2Sv_SendEmojiMessage,

        Cl2Rc_TrySaveLoadAcc,

        Cl2Rc_GetGameServersList,
        Cl2Rc_UpdateGameServersInfo,

        Cl2Rc_CreateCustomGame,
        Cl2Rc_GetOpenGameRooms,
        Cl2Rc_JoinToCustomGame,

        Cl2Rc_TryCreateClan,
        Cl2Rc_GetTopClans,
        Cl2Rc_GetClanInfo,

        Cl2Rc_KickFromClan,

        Cl2Rc_ServerQuestionResult,
        Cl2Rc_InviteToClan,
        Cl2Rc_TryBuyWeapon,

        Cl2Sv_Jump,
        Cl2Sv_ChangeActiveWeapon,
        Sv2Rc_PlayerGameResult,
        Cl2Sv_SendGameRulesEvent,
        Cl2Rc_TryBuyCustomItem,
        Cl2Rc_DeleteFriend
    }

    public enum EUpgradeType : byte
    {
        eTOWER = 0,
        eCANNON,
        eARMOR,
        eTRACK,
        eENGINE,
    }

    /// <summary>
    /// Weapon states, with IDLE as 0, FIRE as 1 and RELOAD as 2.
    /// </summary>
    public enum EWeaponState
    {
        IDLE = 0,
        FIRE,
        RELOAD
    }
}

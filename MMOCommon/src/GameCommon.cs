/*
 * Shared enumerations for game-server state, bullet properties, item state and kind, operation
 * results and reward types. Members without explicit values number upward from the one before
 * them, so reordering them changes their numeric values.
 */
namespace MMO.Common
{
    public enum EGameServerSate
    {
        IDLE = 0,
        WAIT_PLAYERS,
        REDY_TO_START_GAME,
        GAME,
        GAME_FINISHED
    }

    public enum EItemBulletProp
    {
        BULLET_ID = 0,
        CASTER,
        WEAPON_ID,
        SLOT,
        TARGET,
    }

    public enum EItemStates
    {
        Idle = 0,
        Death,
        Hide
    }

    /// <summary>
    /// Backed by a byte, so each item kind fits in a single byte.
    /// </summary>
    public enum EItemType : byte
    {
        Avatar = 0,
        Bullet,
        Weapon
    }

    public enum EOpRet
    {
        SUCCESS = 0,
        IN_PROGRESS,
        FAULED,
        SUCCESS_NO_RESPONCE,
        CLOSE_CONNECT,
    }

    /// <summary>
    /// -1 means the item's properties have not come yet.
    /// </summary>
    public enum EItemRevisions
    {
        INVALID_REVISION = -1
    }

    public enum ERewardType
    {
        eGAME_RESULT = 0,
        eGAME_RESULT_ADS
    }
}

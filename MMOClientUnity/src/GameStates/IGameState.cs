/*
 * Contract for client game states. Each state reports its GameState, gets activate and deactivate
 * hooks, and receives Photon events, operation responses, status changes and an update call.
 */
using ExitGames.Client.Photon;

namespace MMO.Client.Unity.GameStates
{
    public enum GameState
    {
        Connected,
        Disconnected,
        WaitForConnect,
        WorldEntered,
    }

    /// <summary>
    /// Abstraction for all game field states
    /// </summary>
    public interface IGameState
    {
        GameState State { get; }

        void OnActivate();
        void OnDeactivate();
        bool OnEventReceive(EventData eventData);
        bool OnOperationResponse(OperationResponse operationResponse);
        bool OnStatusChanged(StatusCode statusCode);
        void OnUpdate();
    }
}

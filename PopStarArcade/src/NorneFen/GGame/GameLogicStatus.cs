/*
 * The two states of the game logic: ready, and playing.
 */
namespace NorneFen.GGame
{
    public enum GameLogicStatus
    {
        Ready,
        Playing
    }
}

/*
 * The kinds of game: Single or SNS.
 */
namespace PopStarArcade
{
    public enum GameType
    {
        Single,
        SNS
    }
}

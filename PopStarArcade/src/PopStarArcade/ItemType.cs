/*
 * The kinds of item: coin, diamond, heart and resurrect.
 */
namespace PopStarArcade
{
    public enum ItemType
    {
        Coin,
        Diamond,
        Heart,
        Resurrect,
    }
}

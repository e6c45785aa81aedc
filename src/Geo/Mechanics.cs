/*
 * Two gameplay mechanics, with FindPair as the zero default value.
 */
namespace Geo
{
    public enum Mechanics
    {
        FindPair = 0,
        FindPairHidden
    }
}

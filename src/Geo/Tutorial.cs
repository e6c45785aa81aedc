/*
 * Tutorial step identifiers numbered from TouchTopic at 0 in declaration order.
 */
namespace Geo
{
    public enum Tutorial
    {
        TouchTopic=0,
        TouchSelectTopic,
        TopicWorld,
        ZonesOpenOneAfterAnother,
        LevelNameCapital,
        LevelNameFlag,
        LevelCapitalFlag
    }
}

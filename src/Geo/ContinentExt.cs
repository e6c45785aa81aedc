/*
 * Maps a continent onto the topic that holds its levels, so country data tagged with a continent
 * can be routed to a topic configuration.
 */
using System;

namespace Geo
{
    /// <summary>Расширение для типа/id Continent</summary>
    public static class ContinentExt
    {
        /// <summary>Конвертирование континента в тип тематики</summary>
        /// <param name="value">Тип континента</param>
        /// <returns>Тип тематики</returns>
        public static TypeTopic ToTypeTopic(this Continent value)
        {
            switch (value)
            {
                case Continent.Africa: return TypeTopic.Africa;
                case Continent.Asia: return TypeTopic.Asia;
                // Australia and Oceania and both Americas share one combined topic, and Any maps
                // to World. Any other value throws.
                case Continent.AustraliaAndOceania:
                case Continent.NorthAmerica:
                case Continent.SouthAmerica: return TypeTopic.AmericaAustraliaAndOceania;
                case Continent.Europe: return TypeTopic.Europe;
                case Continent.Any: return TypeTopic.World;
                default: throw new Exception("Invalid convert Continent: " + value + " to 'TypeTopic'.");
            }
        }
    }
}

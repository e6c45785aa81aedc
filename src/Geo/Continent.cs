/*
 * Continent values, with Any as the zero default before the six named continents.
 */
namespace Geo
{
    public enum Continent
    {
        Any=0,
        Africa,
        AustraliaAndOceania,
        Asia,
        Europe,
        NorthAmerica,
        SouthAmerica
    }
}

/*
 * Product kinds numbered from All at 0; their order differs from TypeTopic, so equal names don't
 * share values.
 */
namespace Geo
{
    public enum TypeProduct
    {
        All = 0,
        Africa,
        Asia,
        AmericaAustraliaAndOceania,
        Europe,
        World,
        States
    }
}

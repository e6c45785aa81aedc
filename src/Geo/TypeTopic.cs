/*
 * Topic kinds numbered from AmericaAustraliaAndOceania at 0 to All at 6, unlike TypeProduct's
 * order.
 */
namespace Geo
{
    public enum TypeTopic
    {
        AmericaAustraliaAndOceania = 0,
        Europe,
        Asia,
        Africa,
        World,
        States,
        All
    }
}

/*
 * Scene identifiers numbered from Main at 0 to Logo at 6.
 */
namespace Geo
{
    public enum NameScene
    {
        Main =0,
        Topic,
        Zone,
        Level,
        Shop,
        Settings,
        Logo
    }
}

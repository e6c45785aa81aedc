/*
 * String helpers that parse enum names and build localization term keys by adding a fixed prefix,
 * so "France" becomes "CountryFrance". ToLocale looks a term up through I2 Localization.
 */
using System;

namespace Geo
{
    public static class StringExt
    {
        public static Continent ToContinent( this string value )
        {
            // Enum.Parse is case-sensitive here and throws for null or unknown names.
            return (Continent)Enum.Parse( typeof( Continent ), value );
        }

        public static string ToTermCountry( this string value )
        {
            return "Country" + value;
        }

        public static string ToTermCapital( this string value )
        {
            return "Capital" + value;
        }

        public static string ToTermState( this string value )
        {
            return "State" + value;
        }

        public static string ToTermStateCapital( this string value )
        {
            return "StateCapital" + value;
        }

        public static TypeProduct ToTypeProduct( this string value )
        {
            return (TypeProduct)Enum.Parse( typeof( TypeProduct ), value );
        }

        public static string ToLocale( this string value )
        {
            return I2.Loc.ScriptLocalization.Get( value );
        }
    }
}

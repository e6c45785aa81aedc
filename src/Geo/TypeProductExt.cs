/*
 * Translates a purchasable product into the topic it unlocks, the reverse of
 * TypeTopic.ToTypeProduct. GeoController uses it to route purchase ids and purchase checks to
 * topic flags.
 */
using System;

namespace Geo
{
    /// <summary>Расширение для типа TypeProduct</summary>
    public static class TypeProductExt
    {
        /// <summary>Конвертирование типа Продукта в тип тематики</summary>
        /// <param name="product">Идентификатор продукта</param>
        /// <returns>Тип тематики</returns>
        public static TypeTopic ToTypeTopic(this TypeProduct product)
        {
            // Each of the seven products maps one-to-one to the topic of the same name, All
            // included. Any other value throws.
            switch (product)
            {
                case TypeProduct.All: return TypeTopic.All;
                case TypeProduct.Africa: return TypeTopic.Africa;
                case TypeProduct.AmericaAustraliaAndOceania: return TypeTopic.AmericaAustraliaAndOceania;
                case TypeProduct.Asia: return TypeTopic.Asia;
                case TypeProduct.Europe: return TypeTopic.Europe;
                case TypeProduct.World: return TypeTopic.World;
                case TypeProduct.States: return TypeTopic.States;
                default: throw new Exception("Unknown product: " + product.ToString());
            }
        }
    }
}

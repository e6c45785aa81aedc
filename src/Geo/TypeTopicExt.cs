using System;

namespace Geo
{
    /// <summary>Расширение для типа TypeTopic</summary>
    public static class TypeTopicExt
    {
        /// <summary>Конвертирование типа тематики в тип Продукта</summary>
        /// <param name="typeTopic">Идентификатор темы</param>
        /// <returns>Тип продукта</returns>
        public static TypeProduct ToTypeProduct(this TypeTopic typeTopic)
        {
            switch (typeTopic)
            {
                case TypeTopic.Africa: return TypeProduct.Africa;
                case TypeTopic.AmericaAustraliaAndOceania: return TypeProduct.AmericaAustraliaAndOceania;
                case TypeTopic.Asia: return TypeProduct.Asia;
                case TypeTopic.Europe: return TypeProduct.Europe;
                case TypeTopic.World: return TypeProduct.World;
                case TypeTopic.States: return TypeProduct.States;
                case TypeTopic.All: return TypeProduct.All;
                default: throw new Exception("Unknown topic: " + typeTopic.ToString());
            }
        }

        /// <summary>Конвертирование типа Тематики в строковый для терма</summary>
        /// <param name="typeTopic">Идентификатор темы</param>
        /// <returns>Строка</returns>
        public static string ToTerm(this TypeTopic typeTopic)
        {
            return "Topic" + typeTopic.ToString();
        }
    }
}

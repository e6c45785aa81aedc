namespace Geo
{
    /// <summary>Расширение для механики</summary>
    public static class MechanicsExt
    {
        /// <summary>Это механика матчинга</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Это механика матчинга?</returns>
        public static bool IsFindPair(this Mechanics mechanics)
        {
            return mechanics == Mechanics.FindPair;
        }

        /// <summary>Конвертирование типа в строковый для терма</summary>
        /// <param name="mechanics">Тип</param>
        /// <returns>Строка</returns>
        public static string ToTerm(this Mechanics mechanics)
        {
            return "Label" + mechanics.ToString();
        }

        /// <summary>Конвертирование в противоположный</summary>
        /// <param name="mechanics">Механика</param>
        /// <returns>Противоположная Mechanics</returns>
        public static Mechanics Other(this Mechanics mechanics)
        {
            return mechanics == Mechanics.FindPair ? Mechanics.FindPairHidden : Mechanics.FindPair;
        }
    }
}

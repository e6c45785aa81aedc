namespace I2.Loc
{
	using UnityEngine;

    /// <summary>
    /// This component will automatically switch the CultureInfo used by the game
    ///  based on the current Language. It's very useful to provide the correct
    ///  number and date formats.
    /// </summary>
    public class AutoChangeCultureInfo : MonoBehaviour
    {
		public void Start ()
		{
			LocalizationManager.EnableChangingCultureInfo (true);
		}
    }
}

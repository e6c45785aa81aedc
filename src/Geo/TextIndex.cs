/*
 * Shows the current zone number, counting from 1, through the localized LabelZone format.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class TextIndex : MonoBehaviour
	{
        private void Start()
	    {
            GetComponent<Text>().text = string.Format( "LabelZone".ToLocale(), GeoController.Zone + 1 );
	    }
	}
}

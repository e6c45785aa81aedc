/*
 * Shows one directory row: Directory calls Set with a ConfigElement to fill in the flag image, the
 * name and the capital.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Geo
{
	public class ElementDirectory : MonoBehaviour
	{
		[SerializeField] private Image _flag;
		[SerializeField] private Text _name;
		[SerializeField] private Text _capital;

		public void Set(ConfigElement config)
		{
			_flag.sprite = config.Flag;
			_name.text = config.Name;
			_capital.text = config.Capital;
		}
	}
}

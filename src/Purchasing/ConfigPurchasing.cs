/*
 * Asset listing the store products; each entry pairs a name with its Android and Apple IDs and its
 * Unity IAP product type.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace Purchasing
{
	[CreateAssetMenu]
	public class ConfigPurchasing : ScriptableObject
	{
		public ConfigProduct[] Products;
	}

	[System.Serializable]
	public class ConfigProduct
	{
		public string Name;
		public string AndroidId;
		public string AppleId;
		public ProductType ProductType;
	}
}

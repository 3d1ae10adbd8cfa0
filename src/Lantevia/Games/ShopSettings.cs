using System;
using UnityEngine;

namespace Lantevia.Games {
	[CreateAssetMenu(menuName = "Config/Shop Settings")]
	public class ShopSettings : ScriptableObject {
		public ShopItemDetails[] shopItems;
	}

	/// <summary>
	/// One chest for sale; currency is the DBManager funds id it is paid in.
	/// </summary>
	[Serializable]
	public class ShopItemDetails {
		public string name;
		public int price;
		public string description;
		public string currency;
	}
}
